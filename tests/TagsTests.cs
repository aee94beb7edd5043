/*
 * Tests the Tags form's selectors, tree and question-tag list as TagDialog shows them for a
 * teacher with a saved profile. Grade and subject choices made through the multi-select combos
 * rebuild the standards tree and are written back to the profile at once. Leaves are added and
 * removed as rows by check boxes, double-click, Enter, drag and drop, the Delete key and the
 * context menu, with the private handlers called directly by name instead of through real input.
 * Group nodes refuse checks, and the More Options link reopens Customize and rebuilds the form
 * from the new choices.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static ResponseUI.Tests.Host;

namespace ResponseUI.Tests
{
    // J3, J4, J8: FormTags and its TagTree as TagDialog shows them
    public class TagsTests
    {

        [Fact]
        public void ChoosingGradesAndSubjectsRebuildsTheStandardsAndSavesTheChoice()
        {
            OhioTeacher();
            Show(NewQuestion(), On("FormTags", form =>
            {
                TreeView tree = Tree(form);
                // The Ohio teacher's saved grade "3" offers only the subjects of Grade 3, here
                // just Number.
                Assert.Equal(new[] { "Number" }, Offered(form, "m_subjectDropDownList"));
                Assert.Equal(new[] { "Grade 3" }, Texts(Node(tree, "Ohio Math").Nodes));

                // Choosing Grade 1 and Grade 3 shows them joined by ", " in the combo and saves
                // the profile grade as "1,3", the grade numbers alone.
                Choose(form, "comboBoxGrades", "m_gradeDropDownList", "Grade 1", "Grade 3");
                Assert.Equal("Grade 1, Grade 3", Get<EXTCombo>(form, "comboBoxGrades").Text);
                Assert.Equal(new[] { "Number", "Measurement" }, Offered(form, "m_subjectDropDownList"));
                Assert.Equal("1,3", Profile("grade"));
                Assert.Equal(new[] { "Grade 1", "Grade 3" }, Texts(Node(tree, "Ohio Math").Nodes));
                Assert.Equal(new[] { "Number" }, Texts(Node(tree, "Ohio Math", "Grade 1").Nodes));

                // With Measurement as the only subject, Grade 1 keeps only its Measurement strand
                // and Grade 3, which has no Measurement, drops out of the tree.
                Choose(form, "comboBoxSubjects", "m_subjectDropDownList", "Measurement");
                Assert.Equal("Measurement", Profile("subject"));
                Assert.Equal(new[] { "Measurement" }, Texts(Node(tree, "Ohio Math", "Grade 1").Nodes));
                Assert.Null(Node(tree, "Ohio Math", "Grade 3"));
                form.Close();
            }));
        }

        [Fact]
        public void ACurriculumWithNoneOfTheChosenSubjectsIsLeftEmpty()
        {
            // The profile grade "0" shows as Kindergarten, and the Number subject matches nothing
            // in Texas Science, whose curriculum node is kept with no children.
            Teacher("US", "Texas", "0", "Number", "Texas Math,Texas Science", "1,2");
            Show(NewQuestion(), On("FormTags", form =>
            {
                Assert.Equal(new[] { "Kindergarten" }, Texts(Node(Tree(form), "Texas Math").Nodes));
                Assert.Empty(Node(Tree(form), "Texas Science").Nodes);
                form.Close();
            }));
        }

        [Fact]
        public void CheckingALeafAddsARowUncheckingRemovesItAndARowSelectsItsNode()
        {
            OhioTeacher();
            Show(NewQuestion(), On("FormTags", form =>
            {
                TreeView tree = Tree(form);
                TreeNode leaf = Node(tree, OhioStandard);
                leaf.Checked = true;
                Assert.Equal(new[] { OhioStandard[4] }, Rows(form));

                ListView list = Get<ListView>(form, "listViewQuestionTags");
                // The tree selection is moved away and the row is deselected, then selected again,
                // so that a fresh selection of the row is what brings the selection back to the
                // leaf.
                tree.SelectedNode = Node(tree, "Custom Tags");
                list.Items[0].Selected = false;
                list.Items[0].Selected = true;
                Assert.Same(leaf, tree.SelectedNode);

                leaf.Checked = false;
                Assert.Empty(Rows(form));
                form.Close();
            }));
        }

        [Fact]
        public void DoubleClickEnterAndDragAddRowsAndDeleteKeyMenuAndDragBackRemoveThem()
        {
            OhioTeacher();
            Show(NewQuestion(), On("FormTags", form =>
            {
                TagTree tagTree = Get<TagTree>(form, "treeTags");
                TreeView tree = Tree(form);
                ListView list = Get<ListView>(form, "listViewQuestionTags");
                TreeNode leaf = Node(tree, OhioStandard);
                tree.SelectedNode = leaf;

                // Handlers are invoked directly with a sender and event arguments, the same way
                // the form's events would call them.
                Call(tagTree, "treeViewTags_DoubleClick", tree, EventArgs.Empty);
                Assert.True(leaf.Checked);
                list.Items[0].Selected = true;
                Call(form, "listViewQuestionTags_KeyDown", list, new KeyEventArgs(Keys.Delete));
                Assert.Empty(Rows(form));

                Call(tagTree, "treeViewTags_KeyDown", tree, new KeyEventArgs(Keys.Return));
                Assert.Equal(new[] { OhioStandard[4] }, Rows(form));
                list.Items[0].Selected = true;
                // The menu handler gets a null sender, so it has to act on the list's selected
                // row.
                Call(form, "removeToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Empty(Rows(form));
                Assert.False(leaf.Checked);

                // The dragged data wraps the leaf TreeNode itself: a Copy drop on the list adds
                // its row, and a Move drop on the tree removes it.
                DataObject dragged = new DataObject(leaf);
                Call(form, "listViewQuestionTags_DragDrop", list, new DragEventArgs(dragged, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                Assert.Equal(new[] { OhioStandard[4] }, Rows(form));
                Call(tagTree, "treeViewTags_DragDrop", tree, new DragEventArgs(dragged, 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move));
                Assert.Empty(Rows(form));

                // a node with no row dropped on the tree leaves the selectors working
                Call(tagTree, "treeViewTags_DragDrop", tree, new DragEventArgs(dragged, 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move));
                Choose(form, "comboBoxGrades", "m_gradeDropDownList", "Grade 1", "Grade 3");
                Assert.Equal(new[] { "Grade 1", "Grade 3" }, Texts(Node(tree, "Ohio Math").Nodes));
                form.Close();
            }));
        }

        [Fact]
        public void GroupNodesNeverTakeACheck()
        {
            OhioTeacher();
            Show(NewQuestion(), On("FormTags", form =>
            {
                TreeView tree = Tree(form);
                Assert.IsType<MixedCheckBoxesTreeView>(tree);
                // Three group kinds: a strand under a grade, a curriculum root and a tag-set
                // category; setting Checked on each must leave it unchecked and add no row.
                foreach (TreeNode group in new[] { Node(tree, OhioStandard.Take(4).ToArray()), Node(tree, "Ohio Math"), Node(tree, "Thinking Skills", "Remembering") })
                {
                    Assert.IsType<HiddenCheckBoxTreeNode>(group);
                    group.Checked = true;
                    Assert.False(group.Checked);
                }
                Assert.Empty(Rows(form));
                form.Close();
            }));
        }

        [Fact]
        public void MoreOptionsOpensCustomizeAndRebuildsTheSelectorsAndTrees()
        {
            OhioTeacher();
            Show(NewQuestion(),
                On("FormTags", form =>
                {
                    Assert.NotNull(Node(Tree(form), "Question Types"));
                    // The link handler opens FormCustomize modally, so this call blocks while the
                    // next step runs on its own timer; when it returns, the tree and combos
                    // already show the choices confirmed in Customize.
                    Call(form, "linkLabelMoreOptions_LinkClicked", null, null);
                    Assert.Null(Node(Tree(form), "Question Types"));
                    Assert.NotNull(Node(Tree(form), "Thinking Skills"));
                    Assert.Equal("Number, Measurement", Get<EXTCombo>(form, "comboBoxSubjects").Text);
                    Assert.Equal(new[] { "Grade 1", "Grade 3" }, Texts(Node(Tree(form), "Ohio Math").Nodes));
                    form.Close();
                }),
                On("FormCustomize", form =>
                {
                    // Customize opens with the profile's saved region already selected.
                    Assert.Equal("Ohio", Get<ComboBox>(form, "comboBoxRegion").SelectedValue);
                    ((CheckBox)form.Controls["checkBoxExtension1"]).Checked = false;
                    Choose(form, "comboBoxGrades", "m_gradeDropDownList", "Grade 1", "Grade 3");
                    Choose(form, "comboBoxSubjects", "m_subjectDropDownList", "Number", "Measurement");
                    Get<Button>(form, "buttonOK").PerformClick();
                }));
        }
    }
}
