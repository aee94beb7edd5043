/*
 * Drives the tag dialog's custom-tag context-menu handlers by name and checks that created,
 * renamed and removed custom tags, and checks placed on them, carry over into later dialog
 * sessions through customtags.db. Create and Rename stand in for the mouse and keyboard: each
 * selects a node, invokes the menu handler, then settles the label edit the way a user would. The
 * second test also shows that a saved row for a deleted custom tag survives under "Other Tags"
 * until a custom tag of the same name is made again.
 */
using System;
using System.Windows.Forms;
using Xunit;
using static ResponseUI.Tests.Host;

namespace ResponseUI.Tests
{
    // J7: custom tags from the tree's context menu, kept in customtags.db
    public class CustomTagsTests
    {
        static TreeNode Create(TagTree tagTree, TreeView tree, TreeNode under)
        {
            // The create handler adds under the selected node, so the parent must be selected
            // first.
            tree.SelectedNode = under;
            Call(tagTree, "createCustomTagToolStripMenuItem_Click", null, EventArgs.Empty);
            // The handler leaves the new node selected, which is how the helper finds it.
            TreeNode created = tree.SelectedNode;
            // Ends the open label edit without cancelling, so the node keeps its default name.
            created.EndEdit(false);
            return created;
        }

        static void Rename(TagTree tagTree, TreeView tree, TreeNode node, string text)
        {
            tree.SelectedNode = node;
            Call(tagTree, "renameCustomTagToolStripMenuItem_Click", null, EventArgs.Empty);
            // No typing happens, so the after-edit handler is called directly with the new text,
            // as the tree would call it.
            Call(tagTree, "treeViewTags_AfterLabelEdit", tree, new NodeLabelEditEventArgs(node, text));
            // Cancelling here drops the live edit, so the text checked afterwards is only what the
            // after-edit handler left on the node.
            node.EndEdit(true);
        }

        [Fact]
        public void CreateRenameAndDeleteAreKeptAcrossRuns()
        {
            OhioTeacher();
            string warning = null;
            Show(NewQuestion(),
                On("FormTags", form =>
                {
                    TagTree tagTree = Get<TagTree>(form, "treeTags");
                    TreeView tree = Tree(form);
                    TreeNode root = Node(tree, "Custom Tags");
                    TreeNode first = Create(tagTree, tree, root);
                    TreeNode second = Create(tagTree, tree, root);
                    // A second default name under the same parent gets " 1" appended, so sibling
                    // names stay unique.
                    Assert.Equal(new[] { "New Tag", "New Tag 1" }, Texts(root.Nodes));

                    Rename(tagTree, tree, second, "Fractions");
                    // Renaming to the sibling's name is refused: the node keeps "Fractions", and
                    // the MessageBoxForm step records the warning.
                    Rename(tagTree, tree, second, "New Tag");
                    Assert.Equal(new[] { "New Tag", "Fractions" }, Texts(root.Nodes));

                    Create(tagTree, tree, Node(tree, "Custom Tags", "Fractions"));
                    // Adding a child turns the tag into a group node, which the tree never lets
                    // take a check.
                    Assert.IsType<HiddenCheckBoxTreeNode>(Node(tree, "Custom Tags", "Fractions"));
                    Assert.NotNull(Node(tree, "Custom Tags", "Fractions", "New Tag"));

                    tree.SelectedNode = first;
                    Call(tagTree, "removeCustomTagToolStripMenuItem_Click", null, EventArgs.Empty);
                    Assert.Equal(new[] { "Fractions" }, Texts(root.Nodes));
                    form.Close();
                }),
                On("MessageBoxForm", box =>
                {
                    warning = box.Text;
                    box.Close();
                }));
            // The caption of the box raised by the refused rename.
            Assert.Equal("Rename", warning);

            Show(NewQuestion(), On("FormTags", form =>
            {
                TreeView tree = Tree(form);
                // Nothing in the first session was saved with OK, so the custom tags reached this
                // session only through customtags.db.
                Assert.Equal(new[] { "New Tag" }, Texts(Node(tree, "Custom Tags", "Fractions").Nodes));
                Node(tree, "Custom Tags", "Fractions", "New Tag").Checked = true;
                // The saved row joins the group and tag names with a colon.
                Assert.Equal(new[] { "Fractions:New Tag" }, Rows(form));

                tree.SelectedNode = Node(tree, "Custom Tags", "Fractions");
                // Removing the group takes its child with it, which the third session confirms.
                Call(Get<TagTree>(form, "treeTags"), "removeCustomTagToolStripMenuItem_Click", null, EventArgs.Empty);
                form.Close();
            }));

            Show(NewQuestion(), On("FormTags", form =>
            {
                Assert.Empty(Node(Tree(form), "Custom Tags").Nodes);
                form.Close();
            }));
        }

        [Fact]
        public void ACustomTagMadeAgainTakesOverItsRowUnderOtherTags()
        {
            OhioTeacher();
            string question = NewQuestion();
            Show(question, On("FormTags", form =>
            {
                TreeView tree = Tree(form);
                Create(Get<TagTree>(form, "treeTags"), tree, Node(tree, "Custom Tags")).Checked = true;
                Get<Button>(form, "buttonOk").PerformClick();
            }));
            Show(NewQuestion(), On("FormTags", form =>
            {
                Tree(form).SelectedNode = Node(Tree(form), "Custom Tags", "New Tag");
                Call(Get<TagTree>(form, "treeTags"), "removeCustomTagToolStripMenuItem_Click", null, EventArgs.Empty);
                form.Close();
            }));

            Show(question, On("FormTags", form =>
            {
                TreeView tree = Tree(form);
                // The question's saved row outlives the deleted custom tag and shows under "Other
                // Tags", still checked.
                Assert.True(Node(tree, "Other Tags", "New Tag").Checked);
                TreeNode again = Create(Get<TagTree>(form, "treeTags"), tree, Node(tree, "Custom Tags"));
                // A new tag with the same default name takes over the saved row: it starts
                // checked, "Other Tags" goes away and only one row remains.
                Assert.True(again.Checked);
                Assert.Null(Node(tree, "Other Tags"));
                Assert.Single(Rows(form));

                Choose(form, "comboBoxGrades", "m_gradeDropDownList", "Grade 1", "Grade 3");
                // Changing the grades reloads the tree; the curriculum node then holds exactly the
                // chosen grades, in grade order.
                Assert.Equal(new[] { "Grade 1", "Grade 3" }, Texts(Node(tree, "Ohio Math").Nodes));
                form.Close();
            }));
        }
    }
}
