/*
 * Tests the DialogResult that TagDialog.ShowDialog hands back to the host. A new teacher is shown
 * FormCustomize before FormTags and gets OK after confirming and finishing. Closing Customize
 * unconfirmed gives Cancel. A support path with no standards gives Abort before any form needs a
 * step.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;
using static ResponseUI.Tests.Host;

namespace ResponseUI.Tests
{
    // J1: the host's entry, TagDialog.ShowDialog
    public class TagDialogTests
    {
        [Fact]
        public void NewTeacherCustomizesFirstThenTagsAndFinishGivesOK()
        {
            NewTeacher();
            string question = NewQuestion();
            // The steps must come in the order the forms appear: FormCustomize first for a teacher
            // with no profile, then FormTags.
            Assert.Equal(DialogResult.OK, Show(question,
                On("FormCustomize", form =>
                {
                    ((CheckBox)form.Controls["checkBoxExtension1"]).Checked = false;
                    Get<Button>(form, "buttonOK").PerformClick();
                }),
                Click("FormTags", "buttonOk")));

            // a tag-set choice is saved: straight to Tags
            Assert.Equal(DialogResult.Cancel, Show(question, Click("FormTags", "buttonCancel")));
        }

        [Fact]
        public void CustomizeNotConfirmedGivesCancel()
        {
            NewTeacher();
            Assert.Equal(DialogResult.Cancel, Show(NewQuestion(), On("FormCustomize", form => form.Close())));
        }

        [Fact]
        public void NoStandardsInstalledGivesAbort()
        {
            // A fresh, empty temp folder stands in as the install's SupportPath, so no standards
            // can be found there.
            string empty = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(empty);
            NewTeacher(empty);
            // No steps are passed, so Show only returns the result; had a form needed a step, the
            // 30-second deadline in Show would have failed the test.
            Assert.Equal(DialogResult.Abort, Show(NewQuestion()));
        }
    }
}
