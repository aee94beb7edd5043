using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

namespace ResponseUI
{
    public partial class FormTags : Form
    {
        private IContainer components;
        private System.Windows.Forms.Label labelSelectTags;
        private System.Windows.Forms.ListView listViewQuestionTags;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label labelTagsForThisQuestion;
        private ColumnHeader columnHeader1;
        private ContextMenuStrip contextMenuStripRemove;
        private ToolStripMenuItem removeToolStripMenuItem;
        private System.Windows.Forms.Label labelShowingTagsFor;
        private EXTCombo comboBoxSubjects;
        private EXTCombo comboBoxGrades;
        private LinkLabel linkLabelMoreOptions;
        private ComboBox comboBoxRegion;
        private ColumnHeader columnHeader2;
        private TagTree treeTags;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelSelectTags = new System.Windows.Forms.Label();
            this.listViewQuestionTags = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.contextMenuStripRemove = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelTagsForThisQuestion = new System.Windows.Forms.Label();
            this.labelShowingTagsFor = new System.Windows.Forms.Label();
            this.linkLabelMoreOptions = new System.Windows.Forms.LinkLabel();
            this.comboBoxRegion = new System.Windows.Forms.ComboBox();
            this.comboBoxGrades = new ResponseUI.EXTCombo();
            this.comboBoxSubjects = new ResponseUI.EXTCombo();
            this.contextMenuStripRemove.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelSelectTags
            // 
            this.labelSelectTags.AutoSize = true;
            this.labelSelectTags.Location = new System.Drawing.Point(9, 65);
            this.labelSelectTags.Name = "labelSelectTags";
            this.labelSelectTags.Size = new System.Drawing.Size(140, 13);
            this.labelSelectTags.TabIndex = 0;
            this.labelSelectTags.Text = "Select tags for this question:";
            // 
            // listViewQuestionTags
            // 
            this.listViewQuestionTags.AllowDrop = true;
            this.listViewQuestionTags.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.listViewQuestionTags.ContextMenuStrip = this.contextMenuStripRemove;
            this.listViewQuestionTags.FullRowSelect = true;
            this.listViewQuestionTags.GridLines = true;
            this.listViewQuestionTags.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listViewQuestionTags.HideSelection = false;
            this.listViewQuestionTags.Location = new System.Drawing.Point(12, 387);
            this.listViewQuestionTags.MultiSelect = false;
            this.listViewQuestionTags.Name = "listViewQuestionTags";
            this.listViewQuestionTags.ShowItemToolTips = true;
            this.listViewQuestionTags.Size = new System.Drawing.Size(773, 76);
            this.listViewQuestionTags.TabIndex = 6;
            this.listViewQuestionTags.UseCompatibleStateImageBehavior = false;
            this.listViewQuestionTags.View = System.Windows.Forms.View.Details;
            this.listViewQuestionTags.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.listViewQuestionTags_ItemDrag);
            this.listViewQuestionTags.SelectedIndexChanged += new System.EventHandler(this.listViewQuestionTags_SelectedIndexChanged);
            this.listViewQuestionTags.DragDrop += new System.Windows.Forms.DragEventHandler(this.listViewQuestionTags_DragDrop);
            this.listViewQuestionTags.DragOver += new System.Windows.Forms.DragEventHandler(this.listViewQuestionTags_DragOver);
            this.listViewQuestionTags.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewQuestionTags_KeyDown);
            this.listViewQuestionTags.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewQuestionTags_MouseDown);
            // 
            // contextMenuStripRemove
            // 
            this.contextMenuStripRemove.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.removeToolStripMenuItem});
            this.contextMenuStripRemove.Name = "contextMenuStripRemove";
            this.contextMenuStripRemove.ShowImageMargin = false;
            this.contextMenuStripRemove.Size = new System.Drawing.Size(83, 26);
            this.contextMenuStripRemove.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripRemove_Opening);
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            this.removeToolStripMenuItem.Size = new System.Drawing.Size(82, 22);
            this.removeToolStripMenuItem.Text = "Delete";
            this.removeToolStripMenuItem.Click += new System.EventHandler(this.removeToolStripMenuItem_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Location = new System.Drawing.Point(629, 469);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 7;
            this.buttonOk.Text = "Finish";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(710, 469);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 8;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // labelTagsForThisQuestion
            // 
            this.labelTagsForThisQuestion.AutoSize = true;
            this.labelTagsForThisQuestion.Location = new System.Drawing.Point(9, 371);
            this.labelTagsForThisQuestion.Name = "labelTagsForThisQuestion";
            this.labelTagsForThisQuestion.Size = new System.Drawing.Size(111, 13);
            this.labelTagsForThisQuestion.TabIndex = 6;
            this.labelTagsForThisQuestion.Text = "Tags for this question:";
            // 
            // labelShowingTagsFor
            // 
            this.labelShowingTagsFor.AutoSize = true;
            this.labelShowingTagsFor.Location = new System.Drawing.Point(9, 9);
            this.labelShowingTagsFor.Name = "labelShowingTagsFor";
            this.labelShowingTagsFor.Size = new System.Drawing.Size(75, 13);
            this.labelShowingTagsFor.TabIndex = 0;
            this.labelShowingTagsFor.Text = "Show tags for:";
            // 
            // linkLabelMoreOptions
            // 
            this.linkLabelMoreOptions.AutoSize = true;
            this.linkLabelMoreOptions.Location = new System.Drawing.Point(707, 28);
            this.linkLabelMoreOptions.Name = "linkLabelMoreOptions";
            this.linkLabelMoreOptions.Size = new System.Drawing.Size(68, 13);
            this.linkLabelMoreOptions.TabIndex = 4;
            this.linkLabelMoreOptions.TabStop = true;
            this.linkLabelMoreOptions.Text = "More options";
            this.linkLabelMoreOptions.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelMoreOptions_LinkClicked);
            // 
            // comboBoxRegion
            // 
            this.comboBoxRegion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRegion.FormattingEnabled = true;
            this.comboBoxRegion.Location = new System.Drawing.Point(12, 25);
            this.comboBoxRegion.Name = "comboBoxRegion";
            this.comboBoxRegion.Size = new System.Drawing.Size(200, 21);
            this.comboBoxRegion.TabIndex = 1;
            this.comboBoxRegion.DropDown += new System.EventHandler(this.comboBoxRegion_DropDown);
            this.comboBoxRegion.DropDownClosed += new System.EventHandler(this.comboBoxRegion_DropDownClosed);
            this.comboBoxRegion.SelectedValueChanged += new System.EventHandler(this.comboBoxRegion_SelectedValueChanged);
            // 
            // comboBoxGrades
            // 
            this.comboBoxGrades.FormattingEnabled = true;
            this.comboBoxGrades.Instruction = null;
            this.comboBoxGrades.Location = new System.Drawing.Point(218, 25);
            this.comboBoxGrades.Name = "comboBoxGrades";
            this.comboBoxGrades.Size = new System.Drawing.Size(250, 21);
            this.comboBoxGrades.TabIndex = 2;
            this.comboBoxGrades.TabStop = false;
            this.comboBoxGrades.RightToLeftChanged += new System.EventHandler(this.comboBoxGrades_RightToLeftChanged);
            this.comboBoxGrades.TextChanged += new System.EventHandler(this.comboBoxGrades_TextChanged);
            // 
            // comboBoxSubjects
            // 
            this.comboBoxSubjects.FormattingEnabled = true;
            this.comboBoxSubjects.Instruction = null;
            this.comboBoxSubjects.Location = new System.Drawing.Point(474, 25);
            this.comboBoxSubjects.Name = "comboBoxSubjects";
            this.comboBoxSubjects.Size = new System.Drawing.Size(230, 21);
            this.comboBoxSubjects.TabIndex = 3;
            this.comboBoxSubjects.TabStop = false;
            this.comboBoxSubjects.RightToLeftChanged += new System.EventHandler(this.comboBoxSubjects_RightToLeftChanged);
            this.comboBoxSubjects.TextChanged += new System.EventHandler(this.comboBoxSubjects_TextChanged);
            // 
            // FormTags
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(797, 499);
            this.Controls.Add(this.comboBoxRegion);
            this.Controls.Add(this.listViewQuestionTags);
            this.Controls.Add(this.labelTagsForThisQuestion);
            this.Controls.Add(this.labelSelectTags);
            this.Controls.Add(this.labelShowingTagsFor);
            this.Controls.Add(this.linkLabelMoreOptions);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.comboBoxGrades);
            this.Controls.Add(this.comboBoxSubjects);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormTags";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Tags";
            this.Shown += new System.EventHandler(this.FormTags_Shown);
            this.contextMenuStripRemove.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
