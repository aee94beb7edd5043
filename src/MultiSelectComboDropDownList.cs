/*
 * A user control that lists choices as checkboxes in a scrolling flow panel and reports the
 * checked ones back as a joined text string and a CSV string of IDs. SetCheckBoxInfo rebuilds the
 * boxes from parallel text and ID lists, checks those whose IDs occur in a CSV selection, and
 * decides whether the panel may wrap into two columns. DisplayText and DisplayID read the live
 * check state, so they reflect what the user has ticked since setup. The host can store a close
 * callback through CloseComboDelegate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ResponseUI
{
    public class MultiSelectComboDropDownList : UserControl, IEXTCombo
    {

        //List of Checkboxes to show in the control
        List<CheckBox> m_listCheckBoxes;
        /// <summary>
        /// Requested wrapping only; SetCheckBoxInfo still turns wrapping off when two columns would
        /// not fit. The constructor starts it as true.
        /// </summary>
        bool m_multiColumn;

        private System.ComponentModel.IContainer components;
        private FlowLayoutPanel flowLayoutPanel1;

        public MultiSelectComboDropDownList()
        {

            InitializeComponent();
            // Inheriting RightToLeft from the host also decides the order DisplayText joins names
            // in.
            this.RightToLeft = RightToLeft.Inherit;
            m_listCheckBoxes = new List<CheckBox>();
            m_multiColumn = true;

        }

        public void SetUserInterface() {
            BorderStyle = BorderStyle.None;
            Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        }

        public bool MultiColumn
        {
            get
            {
                return m_multiColumn;
            }

            set
            {
                m_multiColumn = value;
            }
        }

        //Clear the control
        public void Clear()
        {
            foreach (CheckBox check in m_listCheckBoxes)
            {
                check.Dispose();
            }
            // The panel's own Controls collection is emptied separately by SetCheckBoxInfo, after
            // this call.
            m_listCheckBoxes.Clear();

        }

        //Method used to set the text and ID of the checkboxes
        public bool SetCheckBoxInfo(List<String> listText, List<String> listID, string selectedIDs)
        {

            flowLayoutPanel1.RightToLeft = RightToLeft.Inherit;
            flowLayoutPanel1.WrapContents = m_multiColumn;
            Clear();
            flowLayoutPanel1.Controls.Clear();


            // listID is read at the same index, so it needs at least as many entries as listText
            // or indexing throws.
            for (int i = 0; i < listText.Count; i++)
            {
                CheckBox checkBox = new CheckBox();

                // The ID kept in Tag is what selection matching and DisplayID compare and return,
                // as a string.
                checkBox.Tag = listID[i];
                checkBox.Text = listText[i];
                checkBox.AutoSize = true;
                checkBox.Name = "checkBox" + i.ToString();

                checkBox.Font = this.Font;
                checkBox.RightToLeft = RightToLeft.Inherit;

                m_listCheckBoxes.Add(checkBox);
                flowLayoutPanel1.Controls.Add(checkBox);
            }

            //Determine max width of a checkbox
            int maxWidth = 0;
            // Widths are read after each AutoSize box has been added to the panel; the widest one
            // sets the two-column test below.
            foreach (CheckBox check in m_listCheckBoxes)
            {
                if (check.Width > maxWidth)
                {
                    maxWidth = check.Width ;
                }
            }

            //If two columns of checkboxes do not fit in the control, turn off ColumnWrap
            //verticalscrollbar below: only want to turn on wrapping if will not result in a hoirzontal scroll bar, so
            //will also fit the vertical scrollbar if it is needed
            if ((maxWidth + flowLayoutPanel1.Padding.All) * 2 + SystemInformation.VerticalScrollBarWidth >= Width)
            {
                // Example: maxWidth 100, padding 3, scrollbar 17 gives 103*2+17 = 223, under a
                // width of 232, so wrapping stays on; with maxWidth 110 it is 243, so the list
                // stays in one column.
                flowLayoutPanel1.WrapContents = false;
            }

            //Mark as selected the checkboxes with an ID that is in selectedIDs
            bool found = false;
            // A null or empty selection leaves every box unchecked and the method returns false.
            if (!string.IsNullOrEmpty(selectedIDs))
            {
                List<string> selectedIDList = new List<string>();
                DBHelper.ParseCSVString(selectedIDList, selectedIDs);

                foreach (string selectedText in selectedIDList)
                {

                    foreach (CheckBox check in m_listCheckBoxes)
                    {

                        // Every box with a matching Tag is checked, so duplicate IDs all become
                        // checked.
                        if (check.Tag.ToString() == selectedText)
                        {
                            check.Checked = true;
                            found = true;

                        }

                    }
                

                }

            }

            // True when at least one selected ID matched a box.
            return found;
        }

        //Used to let this control inform it's parent (in this application the EXTCombobox which hosts this control) that
        //the ComboBox should be closed
        CloseComboHandler CloseEXTCombo;
        public CloseComboHandler CloseComboDelegate
        {
            get
            {
                return CloseEXTCombo;
            }

            set
            {
                CloseEXTCombo = value;
            }
        }
       
        //Created a "fake" DisplayText by appending all the checkboxes that are checked
        public string DisplayText {
            get
            {
                List<string> displayNames = new List<string>();
                foreach (CheckBox check in m_listCheckBoxes)
                {
                    if (check.Checked)
                    {
                        // In right-to-left mode each checked text is put at the front, reversing
                        // the order: checked A, B, C give "C, B, A".
                        if (RightToLeft == RightToLeft.No)
                        {
                            displayNames.Add(check.Text);
                        }
                        else
                        {
                            displayNames.Insert(0, check.Text);
                        }
                    }
                }

                string displayString = "";
                // Joins with ", " between names and none after the last; no checked boxes gives an
                // empty string.
                for (int i = 0; i < displayNames.Count; i++)
                {
                    if (i < displayNames.Count-1)
                    {
                        displayString += displayNames[i] + ", ";
                    }
                    else
                    {
                        displayString += displayNames[i];
                    }
                }

                return displayString;
            }
        }

        //Created a "fake" DisplayID by appending all the checkboxes that are checked
        public string DisplayID
        {
            get
            {
                List<string> displayIDs = new List<string>();
                foreach (CheckBox check in m_listCheckBoxes)
                {
                    if (check.Checked)
                    {
                        // IDs stay in box order whatever the RightToLeft setting, unlike
                        // DisplayText.
                        displayIDs.Add(check.Tag.ToString());
                    }
                }

                return DBHelper.CreateCSVString(displayIDs);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit dispose, not during finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            flowLayoutPanel1 = new FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            flowLayoutPanel1.AutoScroll = true;
            flowLayoutPanel1.Dock = DockStyle.Fill;
            flowLayoutPanel1.FlowDirection = FlowDirection.TopDown;
            flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Size = new System.Drawing.Size(232, 156);
            flowLayoutPanel1.TabIndex = 1;
            // 
            // MultiSelectComboDropDownList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(flowLayoutPanel1);
            this.Name = "MultiSelectComboDropDownList";
            this.Size = new System.Drawing.Size(232, 156);
            this.ResumeLayout(false);
        }
    }
}
