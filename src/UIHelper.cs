/*
 * Static helpers drive a cascading country, region, grades, subjects selection on a form.
 * GetAuthority fills the region combo and restores a saved authority. GetGrades extracts each
 * matching curriculum database and builds a grade list ordered by gradeInteger. GetSubjects then
 * queries subjects for the chosen grades across those curricula. The shared List<Curriculum> links
 * these calls: GetGrades clears and refills it, and GetSubjects and ParseCurriculum read and
 * annotate it, so grades must be loaded before subjects. The Save methods pass the current choices
 * to DBHelper profile calls, and UpdateControlStates enables or disables the combos to match what
 * is chosen.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;

using ResponseTeacher;

namespace ResponseUI
{
    public class UIHelper
    {
        // find grades and curriculum based on country, authority, curriculumList
        public static GradeInfo GetFilteredGradesAndCurriculum( ResponseDataStoreDotNet dataStore, string countryId, string authorityName, List<Curriculum> curriculumList )
        {
            // Only rows with a filename whose extraction returns a non-empty path produce a
            // Curriculum. Others are skipped and never reach curriculumList, which is appended to
            // here, not cleared.
            GradeInfo gradeInfo = new GradeInfo();
            DataTable dt = dataStore.GetCurriculumBasedOnCountryIDAuthorityName( countryId, authorityName );
            foreach ( DataRow row in dt.Rows )
            {
                string filename = row["filename"] as string;
                if ( filename != null )
                {
                    Curriculum curriculum = new Curriculum();
                    curriculum.FileName = filename;
                    string extractedPath = DBHelper.ExtractDB( filename, DBHelper.GetDBInstallPath(), DBHelper.GetDBExtractPath() );
                    if ( !string.IsNullOrEmpty( extractedPath ) )
                    {
                        dataStore.SetDatabaseDirectory( DBHelper.GetDBExtractPath() );
                        DataTable grades = dataStore.GetAllGrades( filename );
                        foreach ( DataRow gradeRow in grades.Rows )
                        {
                            string gradeString = gradeRow.Field<string>( "grade" );
                            // Digit-led grades go through the translated GRADE template, with its
                            // %d turned into a .NET {0} slot; e.g. "Grade %d" with "3" gives
                            // "Grade 3". Other grades are translated as keys. The value must be
                            // non-null and non-empty because its first character is read.
                            if ( Char.IsNumber( gradeString[0] ) )
                            {
                                string gradeFormat = ResourceManager.GetTranslatedString( ResourceManager.GRADE );
                                gradeFormat = gradeFormat.Replace( "%d", "{0}" );
                                gradeString = string.Format( gradeFormat, gradeString );
                            }
                            else // this is the case for "kindergarten" and other non-numerical grades
                            {
                                gradeString = ResourceManager.GetTranslatedString( gradeString );
                            }

                            // Every grade row's integer is recorded on its curriculum, even when
                            // the display string is already listed, so each curriculum knows all
                            // grades it offers.
                            int gradeInt = gradeRow.Field<int>( "gradeInteger" );
                            curriculum.AddGradeInt( gradeInt.ToString() );

                            // insert based on gradeInteger order
                            if ( !gradeInfo.Grades.Contains( gradeString ) )
                            {
                                // Keeps Grades and GradeInts parallel and sorted. The new entry
                                // goes before the first stored value greater than it, or at the
                                // end; e.g. stored 0, 3, 5 and new 4 give index 2. Duplicates are
                                // matched by display text, and stored values are parsed as 16-bit
                                // integers.
                                int index = -1;
                                for ( int i = 0; i < gradeInfo.GradeInts.Count; i++ )
                                {
                                    if ( Convert.ToInt16( gradeInfo.GradeInts[i] ) > gradeInt )
                                    {
                                        index = i;
                                        break;
                                    }
                                }
                                if ( index < 0 )
                                    index = gradeInfo.GradeInts.Count;

                                gradeInfo.Grades.Insert( index, gradeString );
                                gradeInfo.GradeInts.Insert( index, gradeInt.ToString() );
                            }
                        }

                        curriculumList.Add( curriculum );
                    }
                }
            }

            return gradeInfo;
        }

        /// <summary>
        /// Applies the saved grade profile to the checkbox list, with labels from Grades and IDs
        /// from GradeInts. On success the combo shows the list's display text, otherwise its
        /// instruction prompt; the same bool is returned.
        /// </summary>
        public static bool SetGradesDropdownText( GradeInfo gradeInfo, EXTCombo comboBoxGrades, MultiSelectComboDropDownList gradeDropDownList )
        {
            string gradeProfile = DBHelper.GetGradeProfile();
            bool result = gradeDropDownList.SetCheckBoxInfo( gradeInfo.Grades, gradeInfo.GradeInts, gradeProfile );
            if ( result )
            {
                comboBoxGrades.SetText( gradeDropDownList.DisplayText );
            }
            else
            {
                comboBoxGrades.SetText( comboBoxGrades.Instruction );
            }
            return result;
        }

        /// <summary>
        /// Binds only when nothing is bound yet, so repeated calls keep the existing list and
        /// selection. The authority name serves as both text and value, and index -1 leaves nothing
        /// chosen.
        /// </summary>
        public static void PopulateRegion( ResponseDataStoreDotNet dataStore, string countryId, ComboBox comboBoxRegion )
        {
            if ( comboBoxRegion.DataSource == null )
            {
                DataTable dt = dataStore.GetAuthorityBasedOnCountryID( countryId );
                comboBoxRegion.DataSource = dt;
                comboBoxRegion.DisplayMember = "authorityName";
                comboBoxRegion.ValueMember = "authorityName";
                comboBoxRegion.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Returns the union of subject descriptions across all curricula in first-seen order,
        /// without duplicates. Each curriculum still records every subject its own query returned.
        /// An empty curriculum list gives an empty result.
        /// </summary>
        public static List<string> GetFilteredSubjects( ResponseDataStoreDotNet dataStore, List<Curriculum> curriculumList, string gradeSet )
        {
            List<string> subjectList = new List<string>();
            foreach ( Curriculum curric in curriculumList )
            {
                // query subject based on grade
                DataTable subjects = dataStore.GetAllSubjects( curric.FileName, gradeSet );
                foreach ( DataRow subjectRow in subjects.Rows )
                {
                    string subject = subjectRow.Field<string>( "description" );
                    if ( !subjectList.Contains( subject ) )
                    {
                        subjectList.Add( subject );
                    }

                    curric.AddSubject( subject );
                }
            }
            return subjectList;
        }

        /// <summary>
        /// Subjects use the description as both label and ID, whereas grades use integer strings as
        /// IDs.
        /// </summary>
        public static bool SetSubjectsDropDownText( List<string> subjectList, EXTCombo comboBoxSubjects, MultiSelectComboDropDownList subjectDropDownList )
        {
            string subjectProfile = DBHelper.GetSubjectProfile();
            bool result = subjectDropDownList.SetCheckBoxInfo( subjectList, subjectList, subjectProfile );
            if ( result )
            {
                comboBoxSubjects.SetText( subjectDropDownList.DisplayText );
            }
            else
            {
                comboBoxSubjects.SetText( comboBoxSubjects.Instruction );
            }
            return result;
        }

        // clears region combobox data source and sets it back to default text
        public static void ResetRegion( ComboBox comboBoxRegion, string defaultText )
        {
            // A data-bound ComboBox rejects direct Items changes, so the source is cleared first.
            // The single prompt entry is then selected so it shows as the combo's text.
            comboBoxRegion.DataSource = null;
            comboBoxRegion.SelectedValue = null;
            comboBoxRegion.Items.Clear();
            comboBoxRegion.Items.Add( defaultText );
            comboBoxRegion.SelectedIndex = 0;
            comboBoxRegion.SelectAll();
        }

        /// <summary>
        /// The original text is cached in Tag on first use, so later calls translate from that key
        /// rather than from already translated text. Only the form's direct controls are visited.
        /// Only labels and buttons get new text, but context menu items of any visited control are
        /// translated.
        /// </summary>
        public static void LocalizeControls( Form form )
        {
            if ( form.Tag == null ) form.Tag = form.Text;
            form.Text = ResourceManager.GetTranslatedString( form.Tag as string );
            foreach ( Control ctrl in form.Controls )
            {
                if ( ctrl.Tag == null ) ctrl.Tag = ctrl.Text;
                if ( ctrl is Label || ctrl is Button )
                    ctrl.Text = ResourceManager.GetTranslatedString( ctrl.Tag as string );

                if ( ctrl.ContextMenuStrip != null )
                {
                    foreach ( ToolStripItem item in ctrl.ContextMenuStrip.Items )
                    {
                        if ( item.Tag == null )
                            item.Tag = item.Text;
                        item.Text = ResourceManager.GetTranslatedString( item.Tag as string );
                    }
                }
            }
        }

        /// <summary>
        /// With no selection an empty string is saved, which GetAuthority treats as no stored
        /// region.
        /// </summary>
        public static void SaveRegion( ComboBox comboBoxRegion )
        {
            string authority = "";

            // store user's authority settings
            if ( comboBoxRegion.SelectedValue != null )
            {
                authority = comboBoxRegion.SelectedValue.ToString();
            }
            DBHelper.SaveAuthorityProfile( authority );
        }

        /// <summary>
        /// Saves DisplayID, the same value GetSubjects passes as the grade set and ParseCurriculum
        /// parses as CSV.
        /// </summary>
        public static void SaveGrade( MultiSelectComboDropDownList gradeDropDownList )
        {
            string grades = gradeDropDownList.DisplayID;
            DBHelper.SaveGradeProfile( grades );
        }

        public static void SaveSubject( MultiSelectComboDropDownList subjectDropDownList )
        {
            string subjects = subjectDropDownList.DisplayID;
            DBHelper.SaveSubjectProfile( subjects );
        }

        /// <summary>
        /// RightToLeftLayout mirrors a form only when RightToLeft is also Yes, so both are set
        /// together; the drop-downs take RightToLeft alone.
        /// </summary>
        public static void SetRightToLeft( Form form, MultiSelectComboDropDownList gradeDropDownList, 
            MultiSelectComboDropDownList subjectDropDownList, bool rtol )
        {
            if ( rtol )
            {
                gradeDropDownList.RightToLeft = RightToLeft.Yes;
                subjectDropDownList.RightToLeft = RightToLeft.Yes;
                form.RightToLeft = RightToLeft.Yes;
                form.RightToLeftLayout = true;
            }
            else
            {
                gradeDropDownList.RightToLeft = RightToLeft.No;
                subjectDropDownList.RightToLeft = RightToLeft.No;
                form.RightToLeft = RightToLeft.No;
                form.RightToLeftLayout = false;
            }
        }

        /// <summary>
        /// Flags a curriculum as grade-selected if any ID in the grade CSV is a grade it holds, and
        /// as subject-selected likewise. E.g. selected "3,4" with a curriculum holding 4 gives
        /// GradeSelected true. Both CSVs are reparsed for every curriculum.
        /// </summary>
        public static void ParseCurriculum( List<Curriculum> curriculumList, MultiSelectComboDropDownList gradeDropDownList, MultiSelectComboDropDownList subjectDropDownList )
        {
            foreach ( Curriculum curriculum in curriculumList )
            {
                // parse grades
                List<string> selectedIds = new List<string>();
                DBHelper.ParseCSVString( selectedIds, gradeDropDownList.DisplayID );

                bool gradeFound = false;
                foreach ( string grade in selectedIds )
                {
                    if ( curriculum.ContainGrade( grade ) )
                    {
                        gradeFound = true;
                        break;
                    }
                }
                curriculum.GradeSelected = gradeFound;

                // parse subjects
                selectedIds.Clear();
                // The list was emptied just above, so only subject IDs are matched here.
                DBHelper.ParseCSVString( selectedIds, subjectDropDownList.DisplayID );

                bool subjectFound = false;
                foreach ( string subj in selectedIds )
                {
                    if ( curriculum.ContainSubject( subj ) )
                    {
                        subjectFound = true;
                        break;
                    }
                }
                curriculum.SubjectSelected = subjectFound;
            }
        }

        /// <summary>
        /// -1 and 0 map to pre-kindergarten and kindergarten text. Every other value goes through
        /// the GRADE template, e.g. 5 with "Grade %d" gives "Grade 5".
        /// </summary>
        public static string GetGradeString( int gradeInt )
        {
            string gradeString = "";
            switch ( gradeInt )
            {
                case -1:
                    gradeString = ResourceManager.GetTranslatedString( ResourceManager.PRE_KINDERGARTEN );
                    break;
                case 0:
                    gradeString = ResourceManager.GetTranslatedString( ResourceManager.KINDERGARTEN );
                    break;
                default:
                    gradeString = ResourceManager.GetTranslatedString( ResourceManager.GRADE );
                    gradeString = gradeString.Replace( "%d", "{0}" );
                    gradeString = string.Format( gradeString, gradeInt );
                    break;
            }
            return gradeString;
        }

        /// <summary>
        /// An empty country id or short.MaxValue counts as no country: the region combo is disabled
        /// and reset. An unbound or unselected region is reset and enabled, and grades and subjects
        /// are disabled. Afterwards grades are enabled only with a bound, selected region, and
        /// subjects only with a bound region and non-empty grade text. countryid must be non-null
        /// and convertible to a 16-bit integer.
        /// </summary>
        public static void UpdateControlStates( object countryid, ComboBox comboBoxRegion, EXTCombo comboBoxGrades, EXTCombo comboBoxSubjects, MultiSelectComboDropDownList gradeDropDownList )
        {
            // short.MaxValue serves as the no-country value here, in GetAuthority and in
            // GetGrades.
            if ( string.IsNullOrEmpty( countryid.ToString() ) || Convert.ToInt16( countryid ) == Int16.MaxValue )
            {
                comboBoxRegion.Enabled = false;
                UIHelper.ResetRegion( comboBoxRegion, ResourceManager.GetTranslatedString( ResourceManager.SELECT_REGION ) );
            }
            else if ( comboBoxRegion.DataSource == null || comboBoxRegion.SelectedIndex < 0 )
            {
                UIHelper.ResetRegion( comboBoxRegion, ResourceManager.GetTranslatedString( ResourceManager.SELECT_REGION ) );
                comboBoxRegion.Enabled = true;
                comboBoxRegion.SelectAll();
                comboBoxGrades.DisableControls();
                comboBoxSubjects.DisableControls();
            }
            else
            {
                // this is the case where country and region is set in properties panel
                comboBoxRegion.Enabled = true;
            }

            if ( comboBoxRegion.DataSource == null || comboBoxRegion.SelectedValue == null )
            {
                comboBoxGrades.DisableControls();
            }
            else
            {
                comboBoxGrades.Enabled = true;
            }

            if ( comboBoxRegion.DataSource == null || string.IsNullOrEmpty( gradeDropDownList.DisplayText ) )
            {
                comboBoxSubjects.DisableControls();
            }
            else
            {
                comboBoxSubjects.Enabled = true;
            }
        }
        /// <summary>
        /// Returns true only when a country is set, a non-empty authority profile exists, and that
        /// name becomes the selected value. Every other path resets the combo to the prompt. Index
        /// -1 is set before SelectedValue so no earlier choice survives.
        /// </summary>
        public static bool GetAuthority( ResponseDataStoreDotNet dataStore, object countryid, ComboBox comboBoxRegion )
        {
            if ( string.IsNullOrEmpty( countryid.ToString() ) || Convert.ToInt16( countryid ) == short.MaxValue )
            {
                ResetRegion( comboBoxRegion, ResourceManager.GetTranslatedString( ResourceManager.SELECT_REGION ) );
                return false;
            }

            string authority = DBHelper.GetAuthorityProfile();
            if ( string.IsNullOrEmpty( authority ) )
            {
                ResetRegion( comboBoxRegion, ResourceManager.GetTranslatedString( ResourceManager.SELECT_REGION ) );
                return false;
            }
            else
            {
                DataTable dt = dataStore.GetAuthorityBasedOnCountryID( countryid.ToString() );
                comboBoxRegion.DataSource = dt;
                comboBoxRegion.DisplayMember = "authorityName";
                comboBoxRegion.ValueMember = "authorityName";
                comboBoxRegion.SelectedIndex = -1;
                comboBoxRegion.SelectedValue = authority;

                if ( comboBoxRegion.SelectedValue == null )
                {
                    ResetRegion( comboBoxRegion, ResourceManager.GetTranslatedString( ResourceManager.SELECT_REGION ) );
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Always clears curriculumList and the grade drop-down first, so a failed lookup leaves
        /// both empty. The null checks run before the 16-bit conversion, so a null country never
        /// reaches it. Without country or authority, an empty GradeInfo is still applied to refresh
        /// the combo text.
        /// </summary>
        public static bool GetGrades( ResponseDataStoreDotNet dataStore, List<Curriculum> curriculumList, object countryid, 
            object authority, EXTCombo comboBoxGrades, MultiSelectComboDropDownList gradeDropDownList )
        {
            curriculumList.Clear();

            // clear grade dropdown list
            gradeDropDownList.Clear();

            GradeInfo gradeInfo = new GradeInfo();
            if ( countryid == null || authority == null || Convert.ToInt16( countryid ) == short.MaxValue )
            {
                UIHelper.SetGradesDropdownText( gradeInfo, comboBoxGrades, gradeDropDownList );
                return false;
            }
            else
            {
                gradeInfo = UIHelper.GetFilteredGradesAndCurriculum( dataStore, countryid.ToString(), authority.ToString(), curriculumList );
            }


            // set dropdown based on user profile
            if ( UIHelper.SetGradesDropdownText( gradeInfo, comboBoxGrades, gradeDropDownList ) )
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// Needs curriculumList filled by GetGrades; the grade drop-down's DisplayID is the grade
        /// set for every subject query. Returns whether the saved subject profile could be applied.
        /// </summary>
        public static bool GetSubjects( ResponseDataStoreDotNet dataStore, List<Curriculum> curriculumList, EXTCombo comboBoxSubjects, 
            MultiSelectComboDropDownList gradeDropDownList, MultiSelectComboDropDownList subjectDropDownList )
        {
            List<string> subjectList = UIHelper.GetFilteredSubjects( dataStore, curriculumList, gradeDropDownList.DisplayID );

            // set text based on user profile
            return UIHelper.SetSubjectsDropDownText( subjectList, comboBoxSubjects, subjectDropDownList );
        }
    }
}
