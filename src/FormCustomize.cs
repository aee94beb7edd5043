/*
 * Lets the user build a tag library profile by picking a country, a regional standards authority,
 * grades and subjects, then ticking which extension categories and curricula to include. The
 * constructor makes sure the extracted database copy matches the installed one and builds one
 * check box per extension category. On first show the form fills the chain country → region →
 * grades → subjects from the data store and the saved profile. Later edits re-enter through
 * ValueChanged, which refreshes only the links below the changed control and writes each choice
 * back through DBHelper. m_bProcessValueChangeEvent is cleared around every programmatic
 * repopulation so the resulting change events are ignored.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.IO;
using ResponseTeacher;
using System.Globalization;

namespace ResponseUI
{
    public partial class FormCustomize : Form
    {
        /// <summary>
        /// Levels of the selection chain, ordered top to bottom; ValueChanged refreshes every stage
        /// whose level is greater than the one passed, so a lower value means more work.
        /// </summary>
        private const int COUNTRY_CHANGED = 0;
        private const int REGION_CHANGED = 1;
        private const int GRADES_CHANGED = 2;
        private const int SUBJECTS_CHANGED = 3;

        /// <summary>
        /// Pointed at the install directory only long enough to read its version, then left
        /// pointing at the extract directory for all later queries.
        /// </summary>
        private ResponseDataStoreDotNet m_dataStore;

        private string m_dbInstallPath;
        private string m_dbExtractPath;

        private MultiSelectComboDropDownList m_gradeDropDownList;
        private MultiSelectComboDropDownList m_subjectDropDownList;

        /// <summary>
        /// Guard against re-entry: when false, the value-changed, text-changed and check-changed
        /// handlers return at once, so changes made by code are not treated as user edits.
        /// </summary>
        private bool m_bProcessValueChangeEvent;

        /// <summary>
        /// Curricula for the current country and region, filled by UIHelper.GetGrades and marked
        /// with grade and subject selection flags by UIHelper.ParseCurriculum.
        /// </summary>
        List<Curriculum> m_curriculumList;
        List<CheckBox> m_extensionCheckBoxes;
        List<CheckBox> m_curriculumCheckBoxes;

        public FormCustomize()
        {
            // Setting each control to Inherit lets one RightToLeft value on the form reach every
            // child control.
            InitializeComponent();
            foreach (Control ctrl in this.Controls)
            {
                ctrl.RightToLeft = RightToLeft.Inherit;
            }
            m_dbInstallPath = DBHelper.GetDBInstallPath();
            m_dbExtractPath = DBHelper.GetDBExtractPath();

            m_dataStore = new ResponseDataStoreDotNet();
            m_dataStore.SetDatabaseDirectory(m_dbInstallPath);
            // The installed version is read first so it can be compared with the extracted copy
            // below.
            string strInstallVersion = m_dataStore.GetVersion();

            m_dataStore.SetDatabaseDirectory(m_dbExtractPath);
            if (File.Exists(Path.Combine(m_dbExtractPath, "index.db")))
            {
                string strVersion = m_dataStore.GetVersion();

                // The extracted index database is replaced whenever its version differs from the
                // installed one; the connection is closed first because the data store is still
                // open on the extract directory.
                if (strVersion != strInstallVersion)
                {
                    //update extracted database
                    m_dataStore.CloseConnection();
                    DBHelper.InitDataBase("index.db", m_dbInstallPath, m_dbExtractPath);
                }
            }
            else
            {
                //extract the new database
                DBHelper.InitDataBase("index.db", m_dbInstallPath, m_dbExtractPath);
            }

            // Events are accepted again before the drop-down lists and extension boxes are built
            // and before the form is shown.
            m_bProcessValueChangeEvent = true;

            m_curriculumList = new List<Curriculum>();
            m_extensionCheckBoxes = new List<CheckBox>();
            m_curriculumCheckBoxes = new List<CheckBox>();

            // The grade and subject lists are multi-select lists hosted inside the two EXTCombo
            // controls; the Instruction text is the prompt the combos show.
            m_gradeDropDownList = new MultiSelectComboDropDownList();
            m_gradeDropDownList.Name = "GradesDropDown";
            m_gradeDropDownList.Width = comboBoxGrades.Width;
            m_gradeDropDownList.MultiColumn = false;
            comboBoxGrades.AddControl(m_gradeDropDownList);
            comboBoxGrades.Instruction = ResourceManager.GetTranslatedString(ResourceManager.SELECT_GRADES);

            m_subjectDropDownList = new MultiSelectComboDropDownList();
            m_subjectDropDownList.Name = "SubjectDropDown";
            m_subjectDropDownList.MultiColumn = false;
            m_subjectDropDownList.Width = comboBoxSubjects.Width;
            comboBoxSubjects.AddControl(m_subjectDropDownList);
            comboBoxSubjects.Instruction = ResourceManager.GetTranslatedString(ResourceManager.SELECT_SUBJECTS);

            int XOrigin = labelGrades.Left;
            // Extension boxes start 12 pixels under the question label and stack downward with a 2
            // pixel gap; curriculum boxes are later placed under the last of them.
            int YOrigin = labelWhichTagSetsDoYouWantToInclude.Bottom + 12;

            DBHelper.ExtractDB("extension.db", m_dbInstallPath, m_dbExtractPath);
            DataTable dtCategory = m_dataStore.GetAllExtensionCateogries();
            foreach (DataRow drCategory in dtCategory.Rows)
            {
                string categoryName = drCategory.Field<string>("name");
                CheckBox checkBoxCategory = new CheckBox();
                // The category id is kept in Tag so the profile can store ids and GetExtensions
                // can match them back with Tag.ToString().
                checkBoxCategory.Tag = drCategory.Field<long>("id");
                checkBoxCategory.Text = ResourceManager.GetTranslatedString(categoryName);
                checkBoxCategory.Name = "checkBoxExtension" + m_extensionCheckBoxes.Count.ToString();
                checkBoxCategory.Checked = false;
                checkBoxCategory.AutoSize = true;
                checkBoxCategory.RightToLeft = RightToLeft.Inherit;
                checkBoxCategory.Left = XOrigin;
                checkBoxCategory.Top = YOrigin;
                checkBoxCategory.CheckedChanged += new EventHandler(checkBox_CheckedChanged);
                this.Controls.Add(checkBoxCategory);
                m_extensionCheckBoxes.Add(checkBoxCategory);
                YOrigin = YOrigin + checkBoxCategory.Height + 2;
            }
        }

        public void SetRightToLeft(bool rtol)
        {
            // Passes both drop-down lists as well, because they are not children of the form and
            // would not pick up the direction on their own.
            UIHelper.SetRightToLeft(this, m_gradeDropDownList, m_subjectDropDownList, rtol);
        }

        private void FormCustomize_Shown(object sender, EventArgs e)
        {
            //localize UI
            UIHelper.LocalizeControls(this);
            SetRightToLeft(ResourceManager.IsRightToLeft());
            // Everything below repopulates controls in dependency order with events suppressed:
            // the region list needs the selected country, grades need country and region, subjects
            // need the grade selection, and the curriculum boxes need the flags all of these set
            // on m_curriculumList.
            m_bProcessValueChangeEvent = false;

            GetExtensions();
            GetCountries();
            SaveCountry();
            UIHelper.GetAuthority(
                m_dataStore,
                comboBoxCountries.SelectedValue,
                comboBoxRegion);

            UIHelper.GetGrades(m_dataStore,
                m_curriculumList,
                comboBoxCountries.SelectedValue,
                comboBoxRegion.SelectedValue,
                comboBoxGrades,
                m_gradeDropDownList);

            UIHelper.GetSubjects(m_dataStore,
                m_curriculumList,
                comboBoxSubjects,
                m_gradeDropDownList,
                m_subjectDropDownList);

            // firstShow is true here so the check states come from the saved curriculum profile
            // instead of from earlier boxes.
            CreateCurriculumCheckBoxes(true);

            UIHelper.UpdateControlStates(
                comboBoxCountries.SelectedValue,
                comboBoxRegion,
                comboBoxGrades,
                comboBoxSubjects,
                m_gradeDropDownList);

            m_bProcessValueChangeEvent = true;

            // The prompts are set again at the end, after the controls have been localized and
            // repopulated.
            comboBoxGrades.Instruction = ResourceManager.GetTranslatedString(ResourceManager.SELECT_GRADES);
            comboBoxSubjects.Instruction = ResourceManager.GetTranslatedString(ResourceManager.SELECT_SUBJECTS);
        }

        private void GetExtensions()
        {
            // The profile has three forms: empty (no profile yet, nothing checked), the literal
            // "N/A" (every category checked), or a CSV list of category ids to check.
            String extProfileStr = DBHelper.GetExtensionProfile();
            if (string.IsNullOrEmpty(extProfileStr))
            {
                //no profile yet, uncheck all boxes
                foreach (CheckBox checkBox in m_extensionCheckBoxes)
                {
                    checkBox.Checked = false;
                }
            }
            else if (extProfileStr == "N/A")
            {
                foreach (CheckBox checkBox in m_extensionCheckBoxes)
                {
                    checkBox.Checked = true;
                }
            }
            else
            {
                // All boxes are cleared first, so any category whose id is missing from the list
                // ends up unchecked; ids that match no box are skipped.
                foreach (CheckBox checkBox in m_extensionCheckBoxes)
                {
                    checkBox.Checked = false;
                }
                List<String> extCategories = new List<String>();
                DBHelper.ParseCSVString(extCategories, extProfileStr);
                foreach (String ext in extCategories)
                {
                    foreach (CheckBox checkBox in m_extensionCheckBoxes)
                    {
                        if (checkBox.Tag.ToString() == ext)
                        {
                            checkBox.Checked = true;
                            break;
                        }
                    }
                }
            }
        }

        private void GetCountries()
        {
            // The country table is loaded only once; an extra "Other" row with id short.MaxValue
            // (32767) and code "OTHER" is appended as the last row and starts with nothing
            // selected.
            if (comboBoxCountries.Items.Count == 0)
            {
                DataTable datatable = m_dataStore.GetAllCountries();
                object[] others = new object[] { short.MaxValue, "OTHER", ResourceManager.GetTranslatedString(ResourceManager.OTHER) };
                datatable.Rows.Add(others);

                comboBoxCountries.DataSource = datatable;
                comboBoxCountries.DisplayMember = "countryname";
                comboBoxCountries.ValueMember = "id";
                comboBoxCountries.SelectedIndex = -1;
            }
            else
            {
                // On later shows only the display name of that last "Other" row is re-translated,
                // in case the language changed.
                DataTable datatable = comboBoxCountries.DataSource as DataTable;
                datatable.Rows[comboBoxCountries.Items.Count-1]["countryname"] = ResourceManager.GetTranslatedString(ResourceManager.OTHER);
            }

            string strProfileCountryCode = DBHelper.GetCountryProfile();
            if (string.IsNullOrEmpty(strProfileCountryCode))
            {
                // With no saved country, the current system region's two-letter code is used, with
                // "GB" mapped to "UK" so it can match the country table's code.
                strProfileCountryCode = RegionInfo.CurrentRegion.Name;
                if (strProfileCountryCode == "GB")
                    strProfileCountryCode = "UK";
            }

            DataTable dt = comboBoxCountries.DataSource as DataTable;
            bool bFoundCountry = false;
            foreach (DataRow drCountry in dt.Rows)
            {
                string countryCode = drCountry.Field<string>("countrycode");
                if (countryCode == strProfileCountryCode)
                {
                    int countryId = drCountry.Field<int>("id");
                    comboBoxCountries.SelectedValue = countryId;
                    bFoundCountry = true;
                    break;
                }
            }

            // A code that matches no row, for example an unsupported region, falls back to the
            // "Other" row.
            if (!bFoundCountry)
                comboBoxCountries.SelectedValue = (int)short.MaxValue;

            // Selecting "Other" shows the warning icon and the no-standards message.
            if (Convert.ToInt16(comboBoxCountries.SelectedValue) == short.MaxValue)
            {
                labelNoStandards.Visible = true;
                pictureBoxWarning1.Visible = true;
            }
            else
            {
                labelNoStandards.Visible = false;
                pictureBoxWarning1.Visible = false;
            }
        }

        /// <summary>
        /// Runs each refresh block whose threshold is above level. Example: REGION_CHANGED (1)
        /// skips the country block but saves the region, reloads grades, saves grades and reloads
        /// subjects; SUBJECTS_CHANGED (3) skips all three blocks. Every level then saves the
        /// subjects, rebuilds the curriculum boxes carrying over their checks, saves the curriculum
        /// profile and updates which controls are enabled.
        /// </summary>
        private void ValueChanged(int level)
        {
            // Suppresses the change events raised while the dependent combos and boxes are
            // repopulated; restored at the end.
            m_bProcessValueChangeEvent = false;
            
            if (level < REGION_CHANGED)
            {
                SaveCountry();
                UIHelper.GetAuthority(
                    m_dataStore,
                    comboBoxCountries.SelectedValue,
                    comboBoxRegion);

                if (Convert.ToInt16(comboBoxCountries.SelectedValue) == short.MaxValue)
                {
                    labelNoStandards.Visible = true;
                    pictureBoxWarning1.Visible = true;
                }
                else
                {
                    labelNoStandards.Visible = false;
                    pictureBoxWarning1.Visible = false;
                }
            }

            if (level < GRADES_CHANGED)
            {
                // The region is saved before grades are reloaded because the grade query uses the
                // region now selected.
                UIHelper.SaveRegion(comboBoxRegion);
                UIHelper.GetGrades(m_dataStore,
                    m_curriculumList,
                    comboBoxCountries.SelectedValue,
                    comboBoxRegion.SelectedValue,
                    comboBoxGrades,
                    m_gradeDropDownList);
            }

            if (level < SUBJECTS_CHANGED)
            {
                UIHelper.SaveGrade(m_gradeDropDownList);
                UIHelper.GetSubjects(m_dataStore,
                    m_curriculumList,
                    comboBoxSubjects,
                    m_gradeDropDownList,
                    m_subjectDropDownList);
            }

            UIHelper.SaveSubject(m_subjectDropDownList);
            CreateCurriculumCheckBoxes(false);
            // Saved explicitly because the rebuilt boxes changed their checks while events were
            // suppressed.
            SaveCurriculum();

            UIHelper.UpdateControlStates(
                comboBoxCountries.SelectedValue,
                comboBoxRegion,
                comboBoxGrades,
                comboBoxSubjects,
                m_gradeDropDownList);
            
            m_bProcessValueChangeEvent = true;
        }


        private void comboBoxCountries_SelectedValueChanged(object sender, EventArgs e)
        {
            if (!m_bProcessValueChangeEvent)
            {
                return;
            }

            ValueChanged(COUNTRY_CHANGED);
        }

        private void comboBoxRegion_DropDown(object sender, EventArgs e)
        {
            // The region list is rebuilt for the current country each time it opens; events are
            // suppressed so the rebuild does not start a full ValueChanged pass.
            m_bProcessValueChangeEvent = false;
            UIHelper.PopulateRegion(m_dataStore,
                comboBoxCountries.SelectedValue.ToString(),
                comboBoxRegion);
            m_bProcessValueChangeEvent = true;
        }

        private void comboBoxRegion_DropDownClosed(object sender, EventArgs e)
        {
            // Closing the list without picking a new value raises no value change, so control
            // states are refreshed here directly.
            UIHelper.UpdateControlStates(
                comboBoxCountries.SelectedValue,
                comboBoxRegion,
                comboBoxGrades,
                comboBoxSubjects,
                m_gradeDropDownList);
        }

        private void comboBoxRegion_SelectedValueChanged(object sender, EventArgs e)
        {
            if (!m_bProcessValueChangeEvent)
            {
                return;
            }

            ValueChanged(REGION_CHANGED);
        }

        /// <summary>
        /// The grade and subject combos are refreshed through TextChanged rather than a
        /// selected-value event.
        /// </summary>
        private void comboBoxGrades_TextChanged(object sender, EventArgs e)
        {
            if (!m_bProcessValueChangeEvent)
            {
                return;
            }

            ValueChanged(GRADES_CHANGED);
        }

        private void comboBoxSubjects_TextChanged(object sender, EventArgs e)
        {
            if (!m_bProcessValueChangeEvent)
            {
                return;
            }

            ValueChanged(SUBJECTS_CHANGED);
        }

        private void ClearCurriculumCheckBoxes()
        {
            // Boxes are only detached from the form here; disposing them is left to the caller so
            // their Text and Checked can still be read.
            foreach (CheckBox checkBox in m_curriculumCheckBoxes)
            {
                Controls.Remove(checkBox);
            }
            m_curriculumCheckBoxes.Clear();
        }
        
        private void CreateCurriculumCheckBoxes(bool firstShow)
        {
            // On later rebuilds the old boxes are kept in this list so their check states can be
            // copied onto boxes with the same text.
            List<CheckBox> checkBoxCurriculumList = new List<CheckBox>();
            if (!firstShow)
            {
                foreach (CheckBox checkBox in m_curriculumCheckBoxes)
                {
                    checkBoxCurriculumList.Add(checkBox);
                }
            }
            ClearCurriculumCheckBoxes();

            UIHelper.ParseCurriculum(m_curriculumList, m_gradeDropDownList, m_subjectDropDownList);
        
            // Curriculum boxes are laid out directly below the last extension category box.
            int XOrigin = m_extensionCheckBoxes[m_extensionCheckBoxes.Count - 1].Left;
            int YOrigin = m_extensionCheckBoxes[m_extensionCheckBoxes.Count - 1].Bottom+2;

            //read from profile settings
            string curriculumProfileStr = DBHelper.GetCurriculumProfile();
            int i = 0;
            foreach (Curriculum curriculum in m_curriculumList)
            {
                // Only curricula flagged for both a selected grade and a selected subject get a
                // box.
                if (curriculum.GradeSelected && curriculum.SubjectSelected)
                {
                    CheckBox checkBoxCurriculum = new CheckBox();
                    checkBoxCurriculum.Name = "checkBoxCurriculum" + i.ToString();
                    // The box text and Tag are the file name without its last extension, e.g.
                    // "Algebra.std" becomes "Algebra", and that is the name stored in the
                    // curriculum profile.
                    String curriculumName = curriculum.FileName.Substring(0, curriculum.FileName.LastIndexOf('.'));
                    checkBoxCurriculum.Tag = curriculumName;
                    checkBoxCurriculum.Text = curriculumName;
                    checkBoxCurriculum.Checked = true;
                    checkBoxCurriculum.AutoSize = true;
                    checkBoxCurriculum.RightToLeft = RightToLeft.Inherit;
                    checkBoxCurriculum.CheckedChanged += new EventHandler(checkBox_CheckedChanged);
                    i++;
                    m_curriculumCheckBoxes.Add(checkBoxCurriculum);

                    if (firstShow)
                    {
                        // With a real profile, a box is checked only if its name appears in the
                        // CSV list; unmatched names stay unchecked.
                        if (curriculumProfileStr != "N/A")
                        {
                            List<string> curriculums = new List<string>();
                            DBHelper.ParseCSVString(curriculums, curriculumProfileStr);
                            bool bChecked = false;
                            foreach (string curstr in curriculums)
                            {
                                if (curstr == curriculumName)
                                {
                                    bChecked = true;
                                    break;
                                }
                            }
                            checkBoxCurriculum.Checked = bChecked;
                        }
                        else
                        {
                            //don't show curricula, still create a default profile
                            SaveCurriculum();
                        }
                    }
                    else
                    {
                        //carry over what are already checked
                        foreach (CheckBox prevCheckBox in checkBoxCurriculumList)
                        {
                            // If several old boxes share the text, the last matching one decides
                            // the check state.
                            if (prevCheckBox.Text == checkBoxCurriculum.Text)
                            {
                                checkBoxCurriculum.Checked = prevCheckBox.Checked;
                            }
                        }
                    }

                    checkBoxCurriculum.AutoSize = true;
                    checkBoxCurriculum.Left = XOrigin;
                    checkBoxCurriculum.Top = YOrigin;
                    this.Controls.Add(checkBoxCurriculum);
                    YOrigin = YOrigin + checkBoxCurriculum.Height + 2;
                }
            }

            foreach (CheckBox prevCheckBox in checkBoxCurriculumList)
            {
                // The old boxes are removed from the form and no longer referenced, so they are
                // disposed once their states have been copied.
                prevCheckBox.Dispose();
            }

            // The form only grows, never shrinks: with boxes ending at 520 and a client height of
            // 490, Height grows by 32.
            if (YOrigin > ClientRectangle.Height)
            {
                Height = Height + (YOrigin - ClientRectangle.Height + 2);
            }
        }

        private void SaveCountry()
        {
            object selectedValue = comboBoxCountries.SelectedValue;
            // Acts only when the selected value is a boxed integer type, whose type name contains
            // "Int"; otherwise nothing is saved.
            if (selectedValue.GetType().Name.Contains("Int"))
            {
                int selectedCountryId = Convert.ToInt16(selectedValue);
                DataTable dt = comboBoxCountries.DataSource as DataTable;

                if (selectedCountryId == short.MaxValue)
                {
                    //others
                    string currentCountryCode = DBHelper.GetCountryProfile();
                    bool foundStandard = false;
                    foreach (DataRow dr in dt.Rows)
                    {
                        string countryCode = dr.Field<string>("countrycode");
                        if (currentCountryCode == countryCode)
                        {
                            foundStandard = true;
                            break;
                        }
                    }

                    // For "Other", the profile becomes "OTHER" with an empty authority only if no
                    // country is saved yet or the saved code is one in the table; a saved code
                    // absent from the table is kept as it is.
                    if (string.IsNullOrEmpty(currentCountryCode) || foundStandard)
                    {
                        DBHelper.SaveCountryProfile("OTHER");
                        DBHelper.SaveAuthorityProfile("");
                    }
                }
                else
                {
                    // For a real country its country code, not its id, is stored as the profile.
                    foreach (DataRow row in dt.Rows)
                    {
                        int countryId = row.Field<int>("id");
                        if (selectedCountryId == countryId)
                        {
                            string countryCode = row.Field<string>("countrycode");
                            DBHelper.SaveCountryProfile(countryCode);
                            break;
                        }
                    }
                }
            }
        }

        private void SaveCurriculum()
        {
            // Extension category ids of the checked boxes are always saved, even when no
            // curriculum boxes exist.
            List<String> extCategories = new List<string>();
            foreach (CheckBox checkBox in m_extensionCheckBoxes)
            {
                if (checkBox.Checked)
                {
                    extCategories.Add(checkBox.Tag.ToString());
                }
            }
            string strExtCategories = DBHelper.CreateCSVString(extCategories);
            DBHelper.SaveExtensionProfile(strExtCategories);

            // With no curriculum boxes at all, the curriculum profile is deleted instead of being
            // saved as an empty list.
            if (m_curriculumCheckBoxes.Count == 0)
            {
                DBHelper.DeleteCurriculumProfile();
                return;
            }
        
            List<String> curriculums = new List<String>();
            foreach (CheckBox checkBox in m_curriculumCheckBoxes)
            {
                if (checkBox.Checked)
                {
                    curriculums.Add(checkBox.Tag.ToString());
                }
            }

            // When boxes exist but none is checked, an empty list is still saved, which differs
            // from the deleted profile above.
            string str = DBHelper.CreateCSVString(curriculums);
            DBHelper.SaveCurriculumProfile(str);
        }

        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            // Suppressed while boxes are created or restored by code, so only a user click saves
            // the profile at once.
            if (!m_bProcessValueChangeEvent)
            {
                return;
            }

            SaveCurriculum();
        }

        private void comboBoxGrades_RightToLeftChanged(object sender, EventArgs e)
        {
            // The EXTCombo content is updated again whenever its text direction changes.
            comboBoxGrades.UpdateContent();
        }

        private void comboBoxSubjects_RightToLeftChanged(object sender, EventArgs e)
        {
            comboBoxSubjects.UpdateContent();
        }
    }
}
