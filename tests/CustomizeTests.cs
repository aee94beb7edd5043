/*
 * Opens FormCustomize through the tag dialog and checks that its lists come from index.db and the
 * curriculum databases, that every choice is written to the teacher profile as soon as it is made,
 * without OK, and that labels and right-to-left layout come through the localization library. The
 * check-box assertions depend on the order in which the form holds its controls.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static ResponseUI.Tests.Host;

namespace ResponseUI.Tests
{
    // J2: FormCustomize as TagDialog shows it; J10: its text and direction
    public class CustomizeTests
    {
        static string[] BoxTexts(Form form, string prefix)
        {
            // The order follows form.Controls, so the arrays asserted below are in the form's
            // creation order, not sorted.
            return form.Controls.OfType<CheckBox>().Where(c => c.Name.StartsWith(prefix)).Select(c => c.Text).ToArray();
        }

        [Fact]
        public void ChoicesComeFromTheStandardsAndAreSavedToTheProfile()
        {
            NewTeacher();
            Show(NewQuestion(), On("FormCustomize", form =>
            {
                ComboBox countries = Get<ComboBox>(form, "comboBoxCountries");
                Assert.Equal(new[] { "Canada", "United States", "Other" },
                    ((DataTable)countries.DataSource).Rows.Cast<DataRow>().Select(r => r["countryname"]).ToArray());
                // With value 32767 selected, the asserts expect the no-standards warning and a
                // disabled region box.
                countries.SelectedValue = 32767;
                Assert.True(Get<Label>(form, "labelNoStandards").Visible);
                Assert.True(Get<PictureBox>(form, "pictureBoxWarning1").Visible);
                Assert.False(Get<ComboBox>(form, "comboBoxRegion").Enabled);

                countries.SelectedValue = 1;
                Assert.False(Get<Label>(form, "labelNoStandards").Visible);
                // The country code is in the profile already, before any OK.
                Assert.Equal("US", Profile("countrycode"));
                SelectRegion(form, "Texas");
                Assert.Equal(new[] { "Ohio", "Texas" },
                    ((DataTable)Get<ComboBox>(form, "comboBoxRegion").DataSource).Rows.Cast<DataRow>().Select(r => r["authorityName"]).ToArray());
                // Grades follow their integer order, as GetAllGrades sorts them.
                Assert.Equal(new[] { "Kindergarten", "Grade 1", "Grade 2" }, Offered(form, "m_gradeDropDownList"));

                Choose(form, "comboBoxGrades", "m_gradeDropDownList", "Kindergarten");
                Assert.Equal("Kindergarten", Get<EXTCombo>(form, "comboBoxGrades").Text);
                // Only subjects that have standards in the chosen grades are offered, ordered by
                // subject id.
                Assert.Equal(new[] { "Number", "Geometry", "Life Science", "Earth Science" }, Offered(form, "m_subjectDropDownList"));
                Choose(form, "comboBoxSubjects", "m_subjectDropDownList", "Number");

                Assert.Equal(new[] { "Thinking Skills", "Question Types" }, BoxTexts(form, "checkBoxExtension"));
                Assert.Equal(new[] { "Texas Math" }, BoxTexts(form, "checkBoxCurriculum"));
                Assert.Equal("Texas", Profile("authorityName"));
                // The grade is stored as its integer, 0 for Kindergarten, not as its label.
                Assert.Equal("0", Profile("grade"));
                Assert.Equal("Number", Profile("subject"));
                Assert.Equal("Texas Math", Profile("curriculum"));
                // Extension categories are stored as a comma-separated list of their ids.
                Assert.Equal("1,2", Profile("extension"));

                ((CheckBox)form.Controls["checkBoxCurriculum0"]).Checked = false;
                // Unchecking the only curriculum box empties the profile entry.
                Assert.Equal("", Profile("curriculum"));
                form.Close();
            }));
        }

        [Fact]
        public void AProfileWithoutCurriculaGetsEveryMatchingCurriculum()
        {
            // Texas is chosen with two subjects and no curriculum; the curriculum profile is then
            // removed, so Customize has to work the curricula out again.
            Teacher("US", "Texas", "0", "Number,Life Science", "", "1,2");
            DBHelper.DeleteCurriculumProfile();
            Show(NewQuestion(),
                On("FormTags", form => Call(form, "linkLabelMoreOptions_LinkClicked", null, null)),
                On("FormCustomize", form =>
                {
                    Assert.Equal(new[] { "Texas Math", "Texas Science" }, BoxTexts(form, "checkBoxCurriculum"));
                    // Every curriculum matching the region and subjects is checked and saved, one
                    // for each subject here.
                    Assert.Equal("Texas Math,Texas Science", Profile("curriculum"));
                    form.Close();
                }),
                On("FormTags", form => form.Close()));
        }

        [Fact]
        public void ChosenRegionIsStillChosenInTagsAndAfterARestart()
        {
            NewTeacher();
            // The same step objects are reused across both sessions; only the first session goes
            // through FormCustomize.
            Step chooseTexas = On("FormCustomize", form =>
            {
                Get<ComboBox>(form, "comboBoxCountries").SelectedValue = 1;
                SelectRegion(form, "Texas");
                Get<Button>(form, "buttonOK").PerformClick();
            });
            Step regionIsTexas = On("FormTags", form =>
            {
                Assert.Equal("Texas", Get<ComboBox>(form, "comboBoxRegion").SelectedValue);
                // With a region chosen, the grades box is enabled.
                Assert.True(Get<EXTCombo>(form, "comboBoxGrades").Enabled);
                form.Close();
            });
            Show(NewQuestion(), chooseTexas, regionIsTexas);
            // The second session, like a restart, opens the tag form straight away with the region
            // read back from the profile.
            Show(NewQuestion(), regionIsTexas);
        }

        [Fact]
        public void LabelsComeThroughTheLocalizationLibraryUnchanged()
        {
            NewTeacher();
            Show(NewQuestion(), On("FormCustomize", form =>
            {
                Assert.Equal("Customize Tag Library", form.Text);
                Assert.Equal("Country:", Get<Label>(form, "labelCountry").Text);
                // The instruction shown while no grade is chosen.
                Assert.Equal("Select Grade(s)", Get<EXTCombo>(form, "comboBoxGrades").Instruction);
                form.Close();
            }));
        }

        [Fact]
        public void RightToLeftLanguageLaysCustomizeOutRightToLeft()
        {
            string lang = Environment.GetEnvironmentVariable("LANG");
            // An Arabic locale selects right-to-left; the finally block puts the old value back so
            // later tests keep their language.
            Environment.SetEnvironmentVariable("LANG", "ar_EG.UTF-8");
            try
            {
                NewTeacher();
                Show(NewQuestion(), On("FormCustomize", form =>
                {
                    Assert.Equal(RightToLeft.Yes, form.RightToLeft);
                    Assert.True(form.RightToLeftLayout);
                    Get<ComboBox>(form, "comboBoxCountries").SelectedValue = 1;
                    SelectRegion(form, "Texas");
                    Choose(form, "comboBoxGrades", "m_gradeDropDownList", "Kindergarten", "Grade 1");
                    Choose(form, "comboBoxSubjects", "m_subjectDropDownList", "Number", "Geometry");
                    // In right-to-left layout the chosen items are joined in reverse order:
                    // Kindergarten then Grade 1 shows as "Grade 1, Kindergarten".
                    Assert.Equal("Grade 1, Kindergarten", Get<EXTCombo>(form, "comboBoxGrades").Text);
                    Assert.Equal("Geometry, Number", Get<EXTCombo>(form, "comboBoxSubjects").Text);
                    form.Close();
                }));
            }
            finally
            {
                Environment.SetEnvironmentVariable("LANG", lang);
            }
        }
    }
}
