/*
 * Tests that Finish on the Tags form writes the question's tag file and updates the recent tags,
 * and that Cancel writes nothing. Each test sets up a teacher profile, runs the dialog once to
 * check tags and finish, then opens the same question path again and asserts what the tree and the
 * row list show. Recent tags carry over from one question to the next, so one question's Finish
 * shows up when another question is opened.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;
using static ResponseUI.Tests.Host;

namespace ResponseUI.Tests
{
    // J5, J6: Finish saves the question's tags and the recent tags
    public class SaveTests
    {
        /// <summary>
        /// Path of a leaf in the tag-set part of the tree, under the Thinking Skills group rather
        /// than a curriculum.
        /// </summary>
        static readonly string[] TagSetTag = { "Thinking Skills", "Remembering", "Recall facts" };

        /// <summary>
        /// Checks the leaf at each given path, then clicks buttonOk; a path that is not in the tree
        /// makes Node return null and the step fails.
        /// </summary>
        static Step CheckAndFinish(params string[][] paths)
        {
            return On("FormTags", form =>
            {
                foreach (string[] path in paths)
                {
                    Node(Tree(form), path).Checked = true;
                }
                Get<Button>(form, "buttonOk").PerformClick();
            });
        }

        [Fact]
        public void FinishSavesTheTagsAndReopeningShowsThemCheckedOrUnderOtherTags()
        {
            OhioTeacher();
            string question = NewQuestion();
            Assert.Equal(DialogResult.OK, Show(question, CheckAndFinish(OhioStandard, TagSetTag)));
            Assert.True(File.Exists(question));

            Show(question, On("FormTags", form =>
            {
                Assert.True(Node(Tree(form), OhioStandard).Checked);
                Assert.True(Node(Tree(form), TagSetTag).Checked);
                // Rows follow the order the tags were checked in: the standard first, then the
                // tag-set tag.
                Assert.Equal(new[] { OhioStandard[4], TagSetTag[2] }, Rows(form));
                Assert.Null(Node(Tree(form), "Other Tags"));
                form.Close();
            }));

            // the standards tree no longer holds the saved standard
            Teacher("US", "Texas", "0", "Number", "Texas Math", "1,2");
            Show(question, On("FormTags", form =>
            {
                TreeNode other = Node(Tree(form), new[] { "Other Tags", "Ohio Math", "Grade 3", "Number", OhioStandard[3], OhioStandard[4] });
                Assert.True(other.Checked);
                Assert.True(Node(Tree(form), TagSetTag).Checked);
                Assert.Contains(OhioStandard[4], Rows(form));
                form.Close();
            }));
        }

        [Fact]
        public void CancelSavesNothing()
        {
            OhioTeacher();
            string question = NewQuestion();
            Assert.Equal(DialogResult.Cancel, Show(question, On("FormTags", form =>
            {
                Node(Tree(form), OhioStandard).Checked = true;
                Get<Button>(form, "buttonCancel").PerformClick();
            })));
            Assert.False(File.Exists(question));
        }

        [Fact]
        public void FinishedTagsAreRecentTagsCheckedWhereTheQuestionHasThem()
        {
            OhioTeacher();
            string question = NewQuestion();
            Show(question, CheckAndFinish(OhioStandard));

            Show(NewQuestion(), On("FormTags", form =>
            {
                // The first question's tag is now a recent tag, but it starts unchecked because
                // this new question does not have it.
                Assert.Equal(new[] { OhioStandard[4] }, Texts(Node(Tree(form), "Recent Tags").Nodes));
                Assert.False(Node(Tree(form), "Recent Tags", OhioStandard[4]).Checked);
                Node(Tree(form), TagSetTag).Checked = true;
                Get<Button>(form, "buttonOk").PerformClick();
            }));

            Show(question, On("FormTags", form =>
            {
                // The newest finished tag is listed first: the tag-set tag from the second
                // question comes before the first question's standard, and only the standard this
                // question holds is checked.
                Assert.Equal(new[] { TagSetTag[2], OhioStandard[4] }, Texts(Node(Tree(form), "Recent Tags").Nodes));
                Assert.True(Node(Tree(form), "Recent Tags", OhioStandard[4]).Checked);
                Assert.False(Node(Tree(form), "Recent Tags", TagSetTag[2]).Checked);
                form.Close();
            }));
        }
    }
}
