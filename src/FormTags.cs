/*
 * Runs the tagging dialog. The region, grade and subject selectors decide which standards the
 * TagTree shows, and the list view lists the tags chosen for the question. The list's drag-drop,
 * menu and Delete handlers never edit rows themselves; they ask treeTags through AddRemoveTag, and
 * TagHasChanged applies whatever the tree reports back through TagChanged. List rows and
 * m_tagNodeList are kept index-aligned, so row i stands for node i. m_bProcessValueChangeEvent is
 * cleared around every refill the form does itself, so the handlers ignore the events those
 * refills raise.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.ComponentModel;

namespace ResponseUI
{
    public partial class FormTags : System.Windows.Forms.Form
    {
        /// <summary>
        /// Grade and subject pick-lists hosted inside the EXTCombo controls; their selections drive
        /// what UIHelper loads next and what ParseCurriculum marks as selected.
        /// </summary>
        MultiSelectComboDropDownList m_gradeDropDownList;
        MultiSelectComboDropDownList m_subjectDropDownList;
        ResponseTeacher.ResponseDataStoreDotNet m_dataStore;
        /// <summary>
        /// Shared list that UIHelper's grade and subject loaders fill; GetCurriculum reads each
        /// entry's grade and subject selection flags from it.
        /// </summary>
        List<Curriculum> m_curriculumList;
        /// <summary>
        /// Tree node behind each row of listViewQuestionTags, at the same index; removal, dragging
        /// and selection turn a row index into its node through this list.
        /// </summary>
        List<TreeNode> m_tagNodeList;
        FormCustomize m_formCustomize;
        /// <summary>
        /// While false, the selector and list-selection handlers return at once, so refills done by
        /// the form do not start ValueChanged or tree selection.
        /// </summary>
        bool m_bProcessValueChangeEvent;
        /// <summary>
        /// Set by GetCountry; it is the empty string whenever the country lookup does not return
        /// exactly one row.
        /// </summary>
        string m_countryID;

        public FormTags()
        {
            InitializeComponent();
            
            // Designer controls follow the form's direction; treeTags is not in the collection yet
            // and sets Inherit itself in InitializeTagTree.
            foreach (Control ctrl in this.Controls)
            {
                ctrl.RightToLeft = RightToLeft.Inherit;
            }
            
            m_dataStore = new ResponseTeacher.ResponseDataStoreDotNet();
            m_gradeDropDownList = new MultiSelectComboDropDownList();
            m_gradeDropDownList.Name = "GradesDropDown";
            // The pick-list takes its host combo's width before it is attached.
            m_gradeDropDownList.Width = comboBoxGrades.Width;
            m_gradeDropDownList.MultiColumn = false;
            comboBoxGrades.AddControl(m_gradeDropDownList);
            comboBoxGrades.Instruction = ResourceManager.GetTranslatedString(ResourceManager.SELECT_GRADES);

            m_subjectDropDownList = new MultiSelectComboDropDownList();
            m_subjectDropDownList.Name = "SubjectsDropDown";
            m_subjectDropDownList.MultiColumn = false;
            m_subjectDropDownList.Width = comboBoxSubjects.Width;
            comboBoxSubjects.AddControl(m_subjectDropDownList);
            comboBoxSubjects.Instruction = ResourceManager.GetTranslatedString(ResourceManager.SELECT_SUBJECTS);

            m_curriculumList = new List<Curriculum>();
            m_tagNodeList = new List<TreeNode>();

            // Column 0 holds a copy of the tag text but is collapsed; DragOver compares against
            // this text. Column 1 shows it, 4 pixels narrower than the view.
            listViewQuestionTags.Columns[0].Width = 0;
            listViewQuestionTags.Columns[1].Width = listViewQuestionTags.Width - 4;
            // The tree is built in code after InitializeComponent, so the designer labels it is
            // placed between already exist.
            InitializeTagTree();
            m_formCustomize = new FormCustomize();
        }

        public void SetRightToLeft(bool rtol)
        {
            UIHelper.SetRightToLeft(this, m_gradeDropDownList, m_subjectDropDownList, rtol);
            listViewQuestionTags.RightToLeftLayout = rtol;
            treeTags.SetRightToLeft(rtol);
        }

        void InitializeTagTree()
        {
            treeTags = new TagTree();
            treeTags.RightToLeft = RightToLeft.Inherit;
            treeTags.Left = listViewQuestionTags.Left;
            treeTags.Top = labelSelectTags.Bottom + 3;
            treeTags.Width = listViewQuestionTags.Width;
            // With the designer layout: labelSelectTags bottom is 65 + 13 = 78, so Top = 81, and
            // Height = 371 - 3 - 81 = 287.
            treeTags.Height = labelTagsForThisQuestion.Top - 3 - treeTags.Top;
            treeTags.Anchor = AnchorStyles.Left;
            // Outside the clear in FormTags_Shown, rows are added and removed only by this
            // handler.
            treeTags.TagChanged+=new TagTree.TagChangeHandler(TagHasChanged);
            treeTags.TabIndex = 5;
            treeTags.TabStop = true;
            this.Controls.Add(treeTags);
        }

        /// <summary>
        /// Runs on each showing. Loaders go country, region, grades, subjects because each reads
        /// the selection left by the one before: GetGrades takes the region's SelectedValue and
        /// GetSubjects takes the grade list. The tree is built last.
        /// </summary>
        private void FormTags_Shown(object sender, EventArgs e)
        {
            comboBoxGrades.Instruction = ResourceManager.GetTranslatedString(ResourceManager.SELECT_GRADES);
            comboBoxSubjects.Instruction = ResourceManager.GetTranslatedString(ResourceManager.SELECT_SUBJECTS);
            UIHelper.LocalizeControls(this);
            SetRightToLeft(ResourceManager.IsRightToLeft());
            listViewQuestionTags.Items.Clear();
            m_tagNodeList.Clear();
            m_bProcessValueChangeEvent = false;
            GetCountry();
            UIHelper.GetAuthority(m_dataStore, m_countryID, comboBoxRegion);
            UIHelper.GetGrades(m_dataStore, m_curriculumList, m_countryID, comboBoxRegion.SelectedValue, comboBoxGrades, m_gradeDropDownList);
            UIHelper.GetSubjects(m_dataStore, m_curriculumList, comboBoxSubjects, m_gradeDropDownList, m_subjectDropDownList);
            treeTags.ConstructTree();
            UIHelper.UpdateControlStates(m_countryID, comboBoxRegion, comboBoxGrades, comboBoxSubjects, m_gradeDropDownList);
            m_bProcessValueChangeEvent = true;
        }

        /// <summary>
        /// ADD_TAG adds a row, DELETE_TAG removes one, UPDATE_TAG updates one in place. The gate is
        /// dropped so that changing the list's selection here does not call back into the tree.
        /// </summary>
        public void TagHasChanged(Object sender, TagChangeEventArgs data)
        {
            m_bProcessValueChangeEvent = false;
            
            if (data.Operation == TagTree.ADD_TAG)
            {
                ListViewItem item = new ListViewItem(new string[2] { data.Text, data.Text });
                // Add returns the inserted item, and its index is where the node goes, so both
                // lists stay aligned.
                item = listViewQuestionTags.Items.Add(item);
                int nSelected = listViewQuestionTags.Items.IndexOf(item);
                item.Selected = true;
                listViewQuestionTags.EnsureVisible(nSelected);
                m_tagNodeList.Insert(nSelected, data.Node);
                // Above four rows, column 1 gives up the vertical scroll bar's width: with a
                // 773-pixel view and a 17-pixel bar, 773 - 17 - 4 = 752.
                if (listViewQuestionTags.Items.Count > 4)
                {
                    listViewQuestionTags.Columns[1].Width = listViewQuestionTags.Width - SystemInformation.VerticalScrollBarWidth - 4;
                }
            }
            else if (data.Operation == TagTree.DELETE_TAG)
            {
                // A node that has no row is ignored.
                int nSelected = m_tagNodeList.IndexOf(data.Node);
                if (nSelected < 0)
                {
                    m_bProcessValueChangeEvent = true;
                    return;
                }
                listViewQuestionTags.Items.RemoveAt(nSelected);
                m_tagNodeList.RemoveAt(nSelected);
                if (listViewQuestionTags.Items.Count <= 4)
                {
                    listViewQuestionTags.Columns[1].Width = listViewQuestionTags.Width - 4;
                }
                if (listViewQuestionTags.Items.Count > 0)
                {
                    // The row that moved into the removed slot is selected, or the new last row
                    // when the last was removed: removing index 2 of 3 leaves 2 rows, so index 1
                    // is selected.
                    if (nSelected == listViewQuestionTags.Items.Count)
                    {
                        nSelected--;
                    }
                    listViewQuestionTags.Items[nSelected].Selected = true;
                }
            }
            else if (data.Operation == TagTree.UPDATE_TAG)
            {
                int nSelected = m_tagNodeList.IndexOf(data.Node);
                if (nSelected < 0)
                {
                    // A checked node without a row replaces the first list entry whose node has a
                    // null Tag; that row's text is not changed here. An unchecked node without a
                    // row changes nothing.
                    if (data.Node.Checked) // this is an optional tag and no tag holder has been found
                    {
                        for (int i = 0; i < m_tagNodeList.Count; i++)
                        {
                            if (m_tagNodeList[i].Tag == null)
                            {
                                m_tagNodeList.RemoveAt(i);
                                m_tagNodeList.Insert(i, data.Node);
                                m_bProcessValueChangeEvent = true;
                                return; // a null tagNode is updated with this optional tag
                            }
                        }
                    }
                    m_bProcessValueChangeEvent = true;
                    return; // this means an unchecked standard cb is cleared
                }
                // Both columns get the new text, matching how rows are created.
                listViewQuestionTags.Items[nSelected].Text = data.Text;
                listViewQuestionTags.Items[nSelected].SubItems[1].Text = data.Text;
            }

            m_bProcessValueChangeEvent = true;
        }
 
        // Select the items under the mouse pointer
        private void listViewQuestionTags_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // A press on a row selects it and focuses the view, so the Delete menu and the Delete
            // key act on that row.
            ListView listView = (ListView)sender;
            ListViewItem item = listView.GetItemAt(e.X, e.Y);
            if (item != null)
            {
                item.Selected = true;
                listView.Select();
            }
        }
 
        // Set the DragDropEffects to Copy when a tree node not yet in the list is dragged over the ListView.
        private void listViewQuestionTags_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Copy is set only when no row's text equals the node's trimmed text, so duplicates
            // are found by text, not by node identity.
            if (e.Data.GetDataPresent(typeof(TreeNode)))
            {
                TreeNode node = (TreeNode)e.Data.GetData(typeof(TreeNode));
                foreach (ListViewItem item in listViewQuestionTags.Items)
                {
                    if (item.Text == node.Text.Trim()) // already added
                    {
                        return;
                    }
                }
                e.Effect = DragDropEffects.Copy;
            }
        }

        // Add the dragged node when the mouse button is released.
        private void listViewQuestionTags_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Dropping only asks the tree to add the node; the row appears when TagHasChanged
            // receives ADD_TAG.
            if (e.Data.GetDataPresent(typeof(TreeNode)) && e.Effect == DragDropEffects.Copy)
            {
                TreeNode node = (TreeNode)e.Data.GetData(typeof(TreeNode));
                treeTags.AddRemoveTag(TagTree.ADD_TAG, node);
            }
        }

        // Start dragging when the mouse button is held down over an item.
        private void listViewQuestionTags_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
        {
            ListViewItem item = (ListViewItem)e.Item;
            if (item != null)
            {
                int nSelect = listViewQuestionTags.Items.IndexOf(item);
                // The payload is the row's tree node, found through the shared index, and is
                // offered only as Move.
                listViewQuestionTags.DoDragDrop(m_tagNodeList[nSelect], DragDropEffects.Move);
            }
        }

        private void contextMenuStripRemove_Opening(object sender, CancelEventArgs e)
        {
            // Delete is enabled only when a row is selected at the moment the menu opens.
            if (listViewQuestionTags.SelectedIndices.Count > 0)
            {
                removeToolStripMenuItem.Enabled = true;
            }
            else
            {
                removeToolStripMenuItem.Enabled = false;
            }
        }

        private void removeToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            if (listViewQuestionTags.SelectedIndices.Count > 0)
            {
                // MultiSelect is off, so index 0 is the only selection. The row is removed only
                // when TagHasChanged receives DELETE_TAG.
                treeTags.AddRemoveTag(TagTree.DELETE_TAG, m_tagNodeList[listViewQuestionTags.SelectedIndices[0]]);
            }
        }

        private void listViewQuestionTags_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                if (listViewQuestionTags.SelectedIndices.Count > 0)
                {
                    treeTags.AddRemoveTag(TagTree.DELETE_TAG, m_tagNodeList[listViewQuestionTags.SelectedIndices[0]]);
                }
            }
        }

        void GetCountry()
        {
            m_dataStore.SetDatabaseDirectory(DBHelper.GetDBExtractPath());
            DataTable table = m_dataStore.GetCountryId(DBHelper.GetCountryProfile());
            // The data store is pointed at the extracted database first. Any row count other than
            // one leaves the country empty.
            if (table.Rows.Count == 1)
            {
                m_countryID = table.Rows[0][0].ToString();
            }
            else
            {
                m_countryID = string.Empty;
            }
        }

        /// <summary>
        /// Saves as the curriculum profile the extension-less file names of curricula whose grade
        /// and subject are both selected, for example a.xml and b.xml give a and b. Returns whether
        /// the saved string has non-blank text.
        /// </summary>
        bool GetCurriculum()
        {
            UIHelper.ParseCurriculum(m_curriculumList, m_gradeDropDownList, m_subjectDropDownList);

            List<string> lFileName = new List<string>();
            foreach (Curriculum curriculum in m_curriculumList)
            {
                if (curriculum.GradeSelected && curriculum.SubjectSelected)
                {
                    lFileName.Add(Path.GetFileNameWithoutExtension(curriculum.FileName));
                }
            }

            string curriculumProfile = DBHelper.CreateCSVString(lFileName);
            DBHelper.SaveCurriculumProfile(curriculumProfile);
            return !string.IsNullOrWhiteSpace(curriculumProfile);
        }

        /// <summary>
        /// level gives the selector that changed: 1 region, 2 grades, 3 subjects. Only what depends
        /// on it is reloaded. For example, level 2 skips the region block, saves grades, reloads
        /// subjects, then saves subjects. The curriculum profile is rewritten before the standards
        /// tree is refreshed.
        /// </summary>
        void ValueChanged(int level)
        {
            m_bProcessValueChangeEvent = false;
            if (level < 2)
            {
                UIHelper.SaveRegion(comboBoxRegion);
                UIHelper.GetGrades(m_dataStore, m_curriculumList, m_countryID, comboBoxRegion.SelectedValue, comboBoxGrades, m_gradeDropDownList);
            }
            if (level < 3)
            {
                UIHelper.SaveGrade(m_gradeDropDownList);
                UIHelper.GetSubjects(m_dataStore, m_curriculumList, comboBoxSubjects, m_gradeDropDownList, m_subjectDropDownList);
            }
            UIHelper.SaveSubject(m_subjectDropDownList);
            GetCurriculum();
            UIHelper.UpdateControlStates(m_countryID, comboBoxRegion, comboBoxGrades, comboBoxSubjects, m_gradeDropDownList);
            treeTags.ChangeStandardsTree();
            treeTags.MoveMruTreeToTop();
            m_bProcessValueChangeEvent = true;
        }
       
        #region gui interface
        private void comboBoxRegion_SelectedValueChanged(System.Object sender, System.EventArgs e)
        {
            if (!m_bProcessValueChangeEvent)
            {
                return;
            }
            ValueChanged(1);
        }

        /// <summary>
        /// Regions are refilled each time the list opens, with the gate closed so that the refill
        /// does not run ValueChanged.
        /// </summary>
        private void comboBoxRegion_DropDown(object sender, EventArgs e)
        {
            m_bProcessValueChangeEvent = false;
            UIHelper.PopulateRegion(m_dataStore, m_countryID, comboBoxRegion);

            m_bProcessValueChangeEvent = true;
        }

        private void comboBoxRegion_DropDownClosed(object sender, EventArgs e)
        {
            UIHelper.UpdateControlStates(m_countryID, comboBoxRegion, comboBoxGrades, comboBoxSubjects, m_gradeDropDownList);
        }

        private void comboBoxGrades_TextChanged(System.Object sender, System.EventArgs e)
        {
            if (!m_bProcessValueChangeEvent)
            {
                return;
            }
            ValueChanged(2);
        }

        private void comboBoxSubjects_TextChanged(System.Object sender, System.EventArgs e)
        {
            if (!m_bProcessValueChangeEvent)
            {
                return;
            }

            ValueChanged(3);
        }

        /// <summary>
        /// After the modal options dialog closes, the country is read again and every selector is
        /// reloaded as on Shown. The extension tree is rebuilt as well as the standards tree.
        /// </summary>
        private void linkLabelMoreOptions_LinkClicked(System.Object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            m_bProcessValueChangeEvent = false;
            // The form's layout direction is passed on to the options dialog.
            m_formCustomize.SetRightToLeft(RightToLeftLayout);
            m_formCustomize.ShowDialog();
            GetCountry();
            UIHelper.GetAuthority(m_dataStore, m_countryID, comboBoxRegion);
            UIHelper.GetGrades(m_dataStore, m_curriculumList, m_countryID, comboBoxRegion.SelectedValue, comboBoxGrades, m_gradeDropDownList);
            UIHelper.GetSubjects(m_dataStore, m_curriculumList, comboBoxSubjects, m_gradeDropDownList, m_subjectDropDownList);
            UIHelper.UpdateControlStates(m_countryID, comboBoxRegion, comboBoxGrades, comboBoxSubjects, m_gradeDropDownList);
            treeTags.ChangeStandardsTree();
            treeTags.ChangeExtensionTree();
            treeTags.MoveMruTreeToTop();
            m_bProcessValueChangeEvent = true;
        }

        /// <summary>
        /// Finish carries DialogResult OK, so the dialog closes after this click. The tags are
        /// saved only here, so Cancel writes nothing.
        /// </summary>
        private void buttonOk_Click(System.Object sender, System.EventArgs e)
        {
            treeTags.SaveAllTags();
        }
        #endregion

        public void SetOutputDBPath(string value)
        {
            // The tree gets the path, and its containing directory is created if it does not exist
            // yet.
            treeTags.OutputDBPath = value;
            string dir = Path.GetDirectoryName(value);
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
        }

        private void comboBoxGrades_RightToLeftChanged(object sender, EventArgs e)
        {
            // The combo rebuilds what it shows when its direction changes.
            comboBoxGrades.UpdateContent();
        }

        private void comboBoxSubjects_RightToLeftChanged(object sender, EventArgs e)
        {
            comboBoxSubjects.UpdateContent();
        }

        private void listViewQuestionTags_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_bProcessValueChangeEvent)
            {
                return;
            }
            // With no selection the index falls back to 0, so the first row's node is used. The
            // tree selects the node only if it is checked.
            int nSelected = 0;
            if (listViewQuestionTags.SelectedIndices.Count > 0)
            {
                nSelected = listViewQuestionTags.SelectedIndices[0];
            }
            if (m_tagNodeList.Count > nSelected)
            {
                if (m_tagNodeList[nSelected].Checked)
                {
                    treeTags.SelectNode(m_tagNodeList[nSelected]);
                }
            }
        }
    }
}
