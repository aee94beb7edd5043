/*
 * A WinForms user control that shows one checkable tree of tags gathered from several sources:
 * curriculum standards and extension categories read through ResponseDataStoreDotNet,
 * user-editable custom tags, "other" tags saved earlier to the output database that have no live
 * node, and a flat recent-tags branch. Every check or uncheck goes through AddRemoveTag. It keeps
 * m_checkedNodes and m_MruCheckedNodes current, copies the check state to every node in the leaf's
 * SameGUIDNodeList, and raises TagChanged. Code that sets Checked itself clears m_nodeEvent first,
 * so the AfterCheck handler does not call back in. ConstructTree must run first because it fills
 * the GUID lookup tables that the change, save and MRU methods read. SaveAllTags writes the
 * checked tags to OutputDBPath and then the recent tags to the MRU database.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;

using ResponseTeacher;

namespace ResponseUI {
    public class TagTree : UserControl {
        /// <summary>
        /// TagChanged is raised from OnTagChanged for each add, delete or update that passes
        /// through AddRemoveTag; a node with blank text raises nothing.
        /// </summary>
        public delegate void TagChangeHandler(object sender, TagChangeEventArgs data);
        public event TagChangeHandler TagChanged;
        /// <summary>
        /// Operation codes passed to AddRemoveTag, UpdateNodeTag and TagChangeEventArgs, and also
        /// stored in m_customTagAction to tell a newly created custom tag apart from a rename.
        /// </summary>
        public const int ADD_TAG = 0;
        public const int DELETE_TAG = 1;
        public const int UPDATE_TAG = 2;

        /// <summary>
        /// SelectNode sends WM_HSCROLL with SB_LEFT to scroll the tree fully to the left after a
        /// node is selected.
        /// </summary>
        private const int WM_HSCROLL = 276; // Horizontal scroll 
        private const int SB_LEFT = 6;

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int wMsg, int wParam, int lParam);
        
        private static string STANDARD_TAG = "standard";
        private static string EXTENSION_TAG = "extension";
        /// <summary>
        /// Caps how many recent leaf tags SaveMruTags writes. Each tag can add several rows,
        /// because SaveNode also writes its ancestors.
        /// </summary>
        private static int NUMBER_MRU_RECORDS = 10; // number of recent tags

        /// <summary>
        /// This store is repointed with SetDatabaseDirectory, either to the extract directory or to
        /// the directory of OutputDBPath. Callers set the directory they need before each use.
        /// </summary>
        private ResponseDataStoreDotNet m_dataStore;
        private String m_dbInstallPath;
        private String m_dbExtractPath;

        /// <summary>
        /// The three tables map a GUID to a checkable leaf. Standards are filled by
        /// ConstructCurriculumTree. This extension table is filled by ConstructExtensionTree and
        /// also by ConstructCustomTagTree, so custom leaves are found here as well. Other tags are
        /// filled by ConstructOtherTagTree.
        /// </summary>
        private Hashtable m_hashtableExtension;
        private Hashtable m_hashtableStandards;
        private Hashtable m_hashtableOtherTags;
        /// <summary>
        /// Kept in the order tags were checked. AddRemoveTag appends without removing duplicates,
        /// and SaveAllTags walks this list.
        /// </summary>
        private List<TreeNode> m_checkedNodes; //the checked nodes in the current tree
        /// <summary>
        /// While this is false, treeViewTags_AfterCheck ignores check changes. That way a Checked
        /// assignment made by code does not re-enter AddRemoveTag.
        /// </summary>
        private bool m_nodeEvent;

        private HiddenCheckBoxTreeNode m_customTagsRootNode;   // the root node of the custom tags
        private HiddenCheckBoxTreeNode m_otherTagsRootNode;   // the root node of the other tags

        private TreeNode m_currentEditNode;                    // current edited node
        /// <summary>
        /// Scratch table reused by ChangeStandardsTree and ChangeExtensionTree. It holds the
        /// checked tags of a branch while that branch is rebuilt, and then feeds them back through
        /// ConstructOtherTagTree.
        /// </summary>
        private DataTable m_standardTable;
        /// <summary>
        /// Set to ADD_TAG when a freshly created custom tag enters edit mode and to UPDATE_TAG for
        /// a rename. treeViewTags_AfterLabelEdit reads it when an edit is cancelled.
        /// </summary>
        private int m_customTagAction;

        private ResponseDataStoreDotNet m_mruDataStore;            // MRU Data Structure
        private String m_mruDbPath;
        HiddenCheckBoxTreeNode m_mruRootNode;                     // the root node of the MRU tree   
        /// <summary>
        /// Holds the visible leaves under m_mruRootNode in database row order. SaveMruTags removes
        /// entries that were checked again, so they are not written twice.
        /// </summary>
        private List<TreeNode> m_mruNodeList;                     // MRU List
        /// <summary>
        /// Maps a GUID to the leaf inside m_mruCacheTree, not to the flat visible leaf. SaveNode
        /// can therefore walk the cached ancestors and write the full path.
        /// </summary>
        private Hashtable m_hashtableMruLeaves;                   // A lookup table for MRU leaf nodes
        /// <summary>
        /// A root that is never added to the view. It rebuilds each saved recent tag with its
        /// complete ancestry.
        /// </summary>
        private HiddenCheckBoxTreeNode m_mruCacheTree;            // cache MRU Nodes
        /// <summary>
        /// Nodes checked since the MRU tree was last built, oldest first. ConstructMruTree clears
        /// it, and SaveMruTags reads it from the end.
        /// </summary>
        private List<TreeNode> m_MruCheckedNodes;                 // MRU checked nodes

        private System.ComponentModel.IContainer components;
        private MixedCheckBoxesTreeView treeViewTags;
        private ContextMenuStrip contextMenuStripCustomTags;
        private ToolStripMenuItem createCustomTagToolStripMenuItem;
        private ToolStripMenuItem renameCustomTagToolStripMenuItem;
        private ToolStripMenuItem removeCustomTagToolStripMenuItem;
        private Timer timer1;

		/// <summary>
		/// Both data stores start out pointing at the extract directory. The MRU database shares
		/// that directory with the extracted tag databases.
		/// </summary>
		public TagTree() {
			this.InitializeComponent();

			m_dbInstallPath = DBHelper.GetDBInstallPath ();
			m_dbExtractPath = DBHelper.GetDBExtractPath ();
			m_mruDbPath = DBHelper.GetDBExtractPath ();

			// 1. open the extract database
			m_dataStore = null;

			m_mruRootNode = null;
			m_mruNodeList = new List<TreeNode> ();

			// m_dataStore was set to null just above, so this branch always creates the store.
			if (m_dataStore == null) {
				m_dataStore = new ResponseDataStoreDotNet ();
				m_dataStore.SetDatabaseDirectory (m_dbExtractPath);
			}

			m_mruDataStore = new ResponseDataStoreDotNet ();
			m_mruDataStore.SetDatabaseDirectory (m_mruDbPath);


			foreach (Control ctl in this.Controls) {
				ctl.RightToLeft = RightToLeft.Inherit;
			}

			m_checkedNodes = new List<TreeNode>();
			m_nodeEvent = true;

			m_MruCheckedNodes = new List<TreeNode> ();

			// A single click on a selected custom tag only begins a rename after one double-click
			// interval. A double click within that time disables the timer first.
			this.timer1.Interval = SystemInformation.DoubleClickTime;

			m_currentEditNode = null;

			m_otherTagsRootNode = null;

			m_hashtableStandards = new Hashtable ();
			m_hashtableExtension = new Hashtable ();
			m_hashtableOtherTags = new Hashtable ();

			// The scratch table schema has to exist before ChangeStandardsTree or
			// ChangeExtensionTree clears and fills it.
			CreateStandardTable ();

			// The same menu is also attached to treeViewTags in InitializeComponent.
			this.ContextMenuStrip = this.contextMenuStripCustomTags;
		}

		public void SetRightToLeft(Boolean rtol) {
			this.treeViewTags.RightToLeftLayout = rtol;
		}

		/// <summary>
		/// Used by ConstructTree to load previously saved tags and by SaveAllTags as the target
		/// database. Set it before either is called.
		/// </summary>
		public String OutputDBPath { private get; set; }

		public void SelectNode(TreeNode node) {
			treeViewTags.SelectedNode = node;
            node.EnsureVisible();
            // EnsureVisible can leave the view scrolled sideways; this message scrolls it back to
            // the left edge.
            SendMessage(treeViewTags.Handle, WM_HSCROLL, SB_LEFT, node.Level * treeViewTags.Indent); 
		}

		/// <summary>
		/// Recurses to the parent first, so the ancestors are appended before the node and the
		/// strings run from root to leaf. Recursion stops at the first ancestor whose Tag is not a
		/// NodeInfo, such as curriculum, grade, subject, category or root nodes. For example, a
		/// standard leaf under two branch standards yields three strings: two with istag 0, then
		/// the leaf with istag 1.
		/// </summary>
		private void SaveNode(TreeNode node, List<String> nodeStrings) {
			if (node == null || !(node.Tag is NodeInfo)) {
				return;
			}

			SaveNode (node.Parent, nodeStrings);

			NodeInfo info = node.Tag as NodeInfo;

			// Branch nodes (HiddenCheckBoxTreeNode) are written with istag 0 and checkable leaves
			// with 1. ConstructOtherTagTree and ConstructMruTree use this flag to find where each
			// root-to-leaf run ends.
			int isTag = 1;
			if (node is HiddenCheckBoxTreeNode) {
				isTag = 0;
			}

			// Builds one SQL value list. Single quotes are doubled in GUID, category, curriculum,
			// subject and node text, and the last field, istag, is an unquoted number.
			String value = String.Format ("'{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}',{10}",
				                info.GUID.Replace ("'", "''"), 
				                info.Category.Replace ("'", "''"), 
				                info.Curriculum.Replace ("'", "''"), 
				                info.Grade, 
				                info.Subject.Replace ("'", "''"), 
				                info.ResourceID, 
				                info.Year, 
				                info.Position, 
				                info.Number, 
				                node.Text.Replace ("'", "''"), 
				                isTag);

			nodeStrings.Add (value);
		}

		/// <summary>
		/// Same root-to-leaf recursion as the list overload, but it fills rows that match the
		/// CreateStandardTable schema.
		/// </summary>
		private void SaveNode (TreeNode node, DataTable table)
		{
			if (node == null || !(node.Tag is NodeInfo)) {
				return;
			}

			SaveNode (node.Parent, table);

			NodeInfo info = node.Tag as NodeInfo;

			int isTag = 1;
			if (node is HiddenCheckBoxTreeNode) {
				isTag = 0;
			}

			DataRow row = table.NewRow ();
			// The id is the row count before the add, so rows are numbered 0, 1, 2 in insertion
			// order, which satisfies the unique id column.
			row.SetField<long> ("id", table.Rows.Count);
			row.SetField<string> ("guid", info.GUID);
			row.SetField<string> ("parentguid", info.ParentGUID);
			row.SetField<string> ("category", info.Category);
			row.SetField<string> ("curriculum", info.Curriculum);
			row.SetField<string> ("grade", info.Grade);
			row.SetField<string> ("subject", info.Subject);
			row.SetField<string> ("year", info.Year);
			// The position column receives the node's numeric ID as text.
			row.SetField<string> ("position", info.ID.ToString());
			row.SetField<string> ("number", info.Number);
			row.SetField<string> ("description", node.Text);
			row.SetField<long> ("istag", isTag);
			table.Rows.Add (row);

		}

		/// <summary>
		/// Matches by GUID, not by node identity, so a live node whose tag also appears in the
		/// recent list counts as in the list. Both Tags are read as NodeInfo.
		/// </summary>
		private Boolean IsInMruList(TreeNode node) {
			Boolean found = false;
			foreach (TreeNode listNode in m_mruNodeList) {
				NodeInfo listInfo = listNode.Tag as NodeInfo;
				NodeInfo info = node.Tag as NodeInfo;

				if (listInfo.GUID == info.GUID) {
					found = true;
					break;
				}
			}

			return found;
		}

		/// <summary>
		/// Returns the index of the first entry with the same GUID, or -1 when there is none.
		/// </summary>
		private int IndexOfNodeInList(TreeNode node, List<TreeNode> list) {
			Boolean found = false;

			int i;
			for (i = 0; i < list.Count; i++) {
				TreeNode listNode = list[i];
				NodeInfo listInfo = listNode.Tag as NodeInfo;
				NodeInfo info = node.Tag as NodeInfo;

				if (listInfo.GUID == info.GUID) {
					found = true;
					break;
				}
			}

			if (!found) {
				return -1;
			}
			return i;
		}

		// Save the URL selected
		public void SaveAllTags() {
			// Collects root-to-leaf value strings for every checked tag and all of its twins. A
			// checked node whose GUID is in the recent list is written either from its cached MRU
			// ancestry, when it has no twins, or through each twin. Any other node is written with
			// its twins, skipping twins that match the recent list.
			List<String> nodeStrings = new List<String> ();

			foreach(TreeNode node in m_checkedNodes) {
				if (IsInMruList (node)) {
					// With no twins, the only ancestry available is the cache-tree copy that
					// m_hashtableMruLeaves points to.
					if ((node.Tag as NodeInfo).SameGUIDNodeList.Count == 0) {
						NodeInfo info = node.Tag as NodeInfo;
						TreeNode mruNode = m_hashtableMruLeaves [info.GUID] as TreeNode;
						SaveNode (mruNode, nodeStrings);
					} else {
						foreach (TreeNode sameNode in (node.Tag as NodeInfo).SameGUIDNodeList) {
							SaveNode (sameNode, nodeStrings);
						}
					}
				} else {
					SaveNode (node, nodeStrings);
					foreach (TreeNode sameNode in (node.Tag as NodeInfo).SameGUIDNodeList) {
						if (!IsInMruList (sameNode)) {
							SaveNode (sameNode, nodeStrings);
						}
					}
				}
			}

			// The meta-tag database lives next to OutputDBPath and is created only when that file
			// is missing. Afterwards m_dataStore points at that directory; ConstructTree points it
			// back.
			m_dataStore.SetDatabaseDirectory (System.IO.Path.GetDirectoryName (OutputDBPath));
			if (!File.Exists (OutputDBPath)) {
				m_dataStore.CreateMetaTagDatabase ();
			}

			m_dataStore.SaveMetaDataTags (nodeStrings);
			m_dataStore.CloseConnection ();

			// Runs after the tag database is closed and uses the separate MRU store.
			SaveMruTags ();
		}

		private void SaveMruTags() {
			// Builds the new recent list: the newest checks first, then older recent entries, up
			// to NUMBER_MRU_RECORDS leaves. For example, with 13 checked nodes the first loop
			// visits indexes 12 down to 3, which is ten entries, and the second loop adds nothing.
			int count = 0;
			List<String> nodeStrings = new List<String> ();

            // 2. Save the produce tags
            for (int i = m_MruCheckedNodes.Count - 1; i >= 0 && i >= m_MruCheckedNodes.Count - NUMBER_MRU_RECORDS; i--)
            {
                // A re-checked recent tag is taken out of m_mruNodeList, so the fill-up loop below
                // does not write it again. It is written from its cached ancestry.
                TreeNode node = m_MruCheckedNodes[i];
                if (IsInMruList(node))
                {
                    // 2.1 remove the node from the mru list if already there
                    int index = IndexOfNodeInList(node, m_mruNodeList);
                    if (index > -1)
                    {
                        m_mruNodeList.RemoveAt(index);
                    }

                    // 2.2 save the node in the mru lookup table
                    NodeInfo info = node.Tag as NodeInfo;
                    TreeNode mruNode = m_hashtableMruLeaves[info.GUID] as TreeNode;
                    SaveNode(mruNode, nodeStrings);
                }
                else
                {
                    SaveNode(node, nodeStrings);
                }
                count++;
            }
            // 3. save from MRU
            for(int i = 0; count < NUMBER_MRU_RECORDS && i < m_mruNodeList.Count; count++, i++)
            {
                // Fills the remaining slots from the old recent list in its stored order. For
                // example, 4 new checks leave room for 6 older entries.
                NodeInfo info = m_mruNodeList[i].Tag as NodeInfo;
                TreeNode mruNode = m_hashtableMruLeaves[info.GUID] as TreeNode;
                SaveNode(mruNode, nodeStrings);
            }

            // The MRU table is created only when its database file does not yet exist in
            // m_mruDbPath.
            String mrudbFileName = m_mruDataStore.GetMruDbFileName();
            m_mruDataStore.SetDatabaseDirectory(this.m_mruDbPath);
            if (!File.Exists(System.IO.Path.Combine(this.m_mruDbPath, mrudbFileName)))
            {
                this.m_mruDataStore.CreateMruTagTable();
            }
            m_mruDataStore.SaveMruTags(mrudbFileName, nodeStrings);
            m_mruDataStore.CloseConnection();
        }

		/// <summary>
		/// The columns match what SaveNode(DataTable) writes and what ConstructOtherTagTree reads
		/// back from a table: guid, category, curriculum, grade, description and istag.
		/// </summary>
		private void CreateStandardTable() {
			m_standardTable = new DataTable ();

			DataColumn dtc = new DataColumn ();
			dtc.DataType = System.Type.GetType ("System.Int64");
			dtc.ColumnName = "id";
			dtc.Unique = true;
			m_standardTable.Columns.Add (dtc);

			dtc = new DataColumn ();
			dtc.DataType = System.Type.GetType ("System.String");
			dtc.ColumnName = "guid";
			m_standardTable.Columns.Add (dtc);

			dtc = new DataColumn ();
			dtc.DataType = System.Type.GetType ("System.String");
			dtc.ColumnName = "parentguid";
			m_standardTable.Columns.Add (dtc);

			dtc = new DataColumn ();
			dtc.DataType = System.Type.GetType ("System.String");
			dtc.ColumnName = "category";
			m_standardTable.Columns.Add (dtc);

			dtc = new DataColumn ();
			dtc.DataType = System.Type.GetType ("System.String");
			dtc.ColumnName = "curriculum";
			m_standardTable.Columns.Add (dtc);

			dtc = new DataColumn ();
			dtc.DataType = System.Type.GetType ("System.String");
			dtc.ColumnName = "grade";
			m_standardTable.Columns.Add (dtc);

			dtc = new DataColumn ();
			dtc.DataType = System.Type.GetType ("System.String");
			dtc.ColumnName = "subject";
			m_standardTable.Columns.Add (dtc);

			dtc = new DataColumn ();
			dtc.DataType = System.Type.GetType ("System.String");
			dtc.ColumnName = "year";
			m_standardTable.Columns.Add (dtc);

			dtc = new DataColumn ();
			dtc.DataType = System.Type.GetType ("System.String");
			dtc.ColumnName = "position";
			m_standardTable.Columns.Add (dtc);

			dtc = new DataColumn ();
			dtc.DataType = System.Type.GetType ("System.String");
			dtc.ColumnName = "number";
			m_standardTable.Columns.Add (dtc);

			dtc = new DataColumn ();
			dtc.DataType = System.Type.GetType ("System.String");
			dtc.ColumnName = "description";
			m_standardTable.Columns.Add (dtc);

			dtc = new DataColumn ();
			dtc.DataType = System.Type.GetType ("System.Int64");
			dtc.ColumnName = "istag";
			m_standardTable.Columns.Add (dtc);
		}

		/// <summary>
		/// Rebuilds only the curriculum branches after the profile changes and keeps the user's
		/// standard checks. Checked standards and their non-MRU twins are copied to m_standardTable
		/// and unchecked. The curriculum nodes and the standard-shaped Other Tags branches are then
		/// removed, the curricula are rebuilt, and the saved rows are replayed. Rows whose GUID
		/// exists in the new tree are re-checked there; the rest go under Other Tags.
		/// </summary>
		public void ChangeStandardsTree() {
			m_standardTable.Clear ();
			int i = 0;
			// i advances only past non-standard entries. For a standard entry, the DELETE_TAG call
			// removes an entry from m_checkedNodes instead.
			while (i < m_checkedNodes.Count) {
				TreeNode node = m_checkedNodes.ElementAt (i);
				if ((node.Tag as NodeInfo).Category == STANDARD_TAG) {
					SaveNode (node, m_standardTable);
					foreach (TreeNode sameNode in (node.Tag as NodeInfo).SameGUIDNodeList) {
						// Twins under the recent-tags root are skipped, so only real ancestries
						// are saved.
						if (m_mruRootNode != sameNode.Parent) {
							SaveNode (sameNode, m_standardTable);
						}
					}
					AddRemoveTag (DELETE_TAG, node);
					m_hashtableOtherTags.Remove ((node.Tag as NodeInfo).GUID);
				} else {
					i++;
				}
			}

			if (m_otherTagsRootNode != null) {
				i = 0;
				while (i < m_otherTagsRootNode.Nodes.Count) {
					TreeNode node = m_otherTagsRootNode.Nodes [i];
					// Standard runs under Other Tags are built as curriculum, then grade, then
					// subject, all with null Tags. A top-level child whose first child also has a
					// null Tag is therefore a standard branch. Extension branches have a NodeInfo
					// leaf directly under their category node.
					if (node.Tag == null && node.Nodes.Count > 0 && node.Nodes [0].Tag == null) {
						m_otherTagsRootNode.Nodes.Remove (node);
					} else {
						i++;
					}
				}
				if (m_otherTagsRootNode.Nodes.Count == 0) {
					treeViewTags.Nodes.Remove (m_otherTagsRootNode);
				}
				m_otherTagsRootNode.ResetState ();
			}

			// Curriculum nodes are the only top-level nodes whose Tag is the string "standard".
			List<TreeNode> removeNodes = new List<TreeNode>();
			foreach (TreeNode node in treeViewTags.Nodes) {
				if ((node.Tag as String) == STANDARD_TAG) {
					removeNodes.Add (node);
				}
			}

			foreach (TreeNode node in removeNodes) {
				treeViewTags.Nodes.Remove (node);
			}

			// The curricula are inserted again from index 0, ahead of the recent-tags root.
			// MoveMruTreeToTop rebuilds that root at index 0.
			m_hashtableStandards.Clear ();
			m_dataStore.SetDatabaseDirectory (m_dbExtractPath);
			String curriculumIntList = DBHelper.GetCurriculumProfile ();
			String gradeIntList = DBHelper.GetGradeProfile ();
			String subjectIntList = DBHelper.GetSubjectProfile ();
			
			if (!String.IsNullOrWhiteSpace (curriculumIntList) && !String.IsNullOrWhiteSpace (gradeIntList) && !String.IsNullOrWhiteSpace (subjectIntList)) {
				List<String> curriculumList = new List<String> ();
				List<String> gradeList = new List<String> ();
				List<String> subjectList = new List<String> ();
				
				DBHelper.ParseCSVString (curriculumList, curriculumIntList);
				DBHelper.ParseCSVString (gradeList, gradeIntList);
				DBHelper.ParseCSVString (subjectList, subjectIntList);
				
				ConstructCurriculumTree (curriculumList, gradeList, subjectList);
			}
			ConstructOtherTagTree(m_standardTable);
		}

		/// <summary>
		/// Same rebuild as ChangeStandardsTree, for extension categories. Checked extension leaves
		/// are saved without their twins, extension-shaped branches are removed from Other Tags and
		/// from the top level, and the saved rows are replayed afterwards.
		/// </summary>
		public void ChangeExtensionTree() {
			m_standardTable.Clear ();
			int i=0;
			while (i < m_checkedNodes.Count) {
				TreeNode node = m_checkedNodes [i];
				if ((node.Tag as NodeInfo).Category == EXTENSION_TAG) {
					SaveNode (node, m_standardTable);
					AddRemoveTag (DELETE_TAG, node);
					m_hashtableOtherTags.Remove ((node.Tag as NodeInfo).GUID);
				} else {
					i++;
				}
			}

			if (m_otherTagsRootNode != null) {
				i = 0;
				while (i < m_otherTagsRootNode.Nodes.Count) {
					TreeNode node = m_otherTagsRootNode.Nodes [i];
					// An extension branch is recognised by a null-Tag node whose first child
					// carries a NodeInfo with category "extension".
					if (node.Tag == null && node.Nodes.Count > 0 && node.Nodes [0].Tag != null && (node.Nodes [0].Tag as NodeInfo).Category == EXTENSION_TAG) {
						m_otherTagsRootNode.Nodes.Remove (node);
					} else {
						i++;
					}
				}
				
				if (m_otherTagsRootNode.Nodes.Count == 0) {
					treeViewTags.Nodes.Remove (m_otherTagsRootNode);
				}
				m_otherTagsRootNode.ResetState ();
			}

			i = 0;
			while (i < treeViewTags.Nodes.Count) {
				TreeNode node = treeViewTags.Nodes[i];
				if (node.Tag == null && node.Nodes.Count > 0 && node.Nodes[0].Tag != null && (node.Nodes[0].Tag as NodeInfo).Category == EXTENSION_TAG) {
					treeViewTags.Nodes.Remove (node);
				} else {
					i++;
				}
			}

			// Counts the leading top-level nodes with a non-null Tag, which is how curriculum
			// nodes look, and stops at the first null Tag. The new extension categories are
			// inserted at that index.
			i = 0;
			while (treeViewTags.Nodes.Count > i && treeViewTags.Nodes [i].Tag != null) {
				i++;
			}


			// "N/A" in the profile means no extension categories are selected.
			String extensionIntList = DBHelper.GetExtensionProfile ();
			m_hashtableExtension.Clear ();
			if (!String.IsNullOrWhiteSpace (extensionIntList)) {

				if (extensionIntList != "N/A") {
					ConstructExtensionTree (extensionIntList, i);
				}
			}

			ConstructOtherTagTree (m_standardTable);
		}

		public void ConstructTree() {
			// 0. reset 
            m_checkedNodes.Clear();
			// Full rebuild, and the order of steps matters. Curricula, extensions and custom tags
			// fill the lookup tables that ConstructOtherTagTree uses to re-check live nodes. The
			// MRU tree comes last because it links its leaves to nodes in all three tables.
			treeViewTags.Nodes.Clear ();

			// 2. fill the standard tags (curricula, grades, subject)
			m_dataStore.SetDatabaseDirectory (m_dbExtractPath);
			String curriculumIntList = DBHelper.GetCurriculumProfile ();
			String gradeIntList = DBHelper.GetGradeProfile ();
			String subjectIntList = DBHelper.GetSubjectProfile ();

			int i = 0;

			// Curricula are built only when all three profile strings are present and the
			// curriculum profile is not "N/A".
			if (!String.IsNullOrWhiteSpace (curriculumIntList) && curriculumIntList != "N/A" && !String.IsNullOrWhiteSpace (gradeIntList) && !String.IsNullOrWhiteSpace (subjectIntList)) {
				List<String> curriculumList = new List<String> ();
				List<String> gradeList = new List<String> ();
				List<String> subjectList = new List<String> ();

				DBHelper.ParseCSVString (curriculumList, curriculumIntList);
				DBHelper.ParseCSVString (gradeList, gradeIntList);
				DBHelper.ParseCSVString (subjectList, subjectIntList);

				// The number of curricula becomes the insertion index for the extension
				// categories, placing them right after the curricula.
				i = ConstructCurriculumTree (curriculumList, gradeList, subjectList);
			}

			// 3. fill the selected extension categories
			String extensionIntList = DBHelper.GetExtensionProfile ();
			m_hashtableExtension.Clear ();
			if (!String.IsNullOrWhiteSpace (extensionIntList)){

				if (extensionIntList != "N/A") {
					ConstructExtensionTree (extensionIntList, i);
				}
			}

			// 4. construct custom tags
			ConstructCustomTagTree();

			// 5. construct other tags
			if(System.IO.File.Exists(this.OutputDBPath)){
				// With no output database yet, there are no previously saved tags to show.
				this.ConstructOtherTagTree();
			}

			// 6. construct mru tree
			this.ConstructMruTree();

			// ConstructOtherTagTree pointed the store at the output directory, so it is pointed
			// back here.
			m_dataStore.SetDatabaseDirectory (m_dbExtractPath);
		}

		/// <summary>
		/// Builds curriculum, grade, subject and standard levels, one curriculum per list entry,
		/// inserted at the top in list order. A standard whose grade range covers several selected
		/// grades gets one copy per grade, and the copies are linked as twins. The return value is
		/// the curriculum count. It is returned early, at full count, if a curriculum's subject
		/// table cannot be read, leaving the later curricula unbuilt.
		/// </summary>
		private int ConstructCurriculumTree(List<string> curriculumList, List<string> gradeIntList, List<String> subjectList) {
			m_hashtableStandards.Clear ();
			// 1. construct all necessary lists
			List<int> gradeList = new List<int> ();                   // grade int list
			// For each selected grade k: currentGradeNodeList[k] is that grade's node under the
			// current curriculum, created lazily. currentGradeSubjectList[k] is the last subject
			// id seen, with 0 meaning none. currentSubjectNodeList[k] is the last node added,
			// where the search for the next row's parent starts.
			List<String> gradeStringList = new List<string> ();       // grade string list
			List<int> currentGradeSubjectList = new List<int> ();
			List<TreeNode> currentSubjectNodeList = new List<TreeNode> ();
			List<TreeNode> currentGradeNodeList = new List<TreeNode> ();

			// 2. convert to int
			foreach (String s in gradeIntList) {
				// Convert.ToInt16 throws on a grade string that is not a 16-bit integer.
				int grade = Convert.ToInt16 (s);
				gradeList.Add (grade);
				gradeStringList.Add (UIHelper.GetGradeString (grade));
			}

			// 3. initialize all necessary list
			for (int i = 0; i < gradeIntList.Count; i++) {
				currentGradeSubjectList.Add (0);
				currentSubjectNodeList.Add (null);
				currentGradeNodeList.Add (null);
			}

			// 4. construct tree
			for (int i = 0; i < curriculumList.Count; i++) {
				// 4.1 reset current states
				currentGradeSubjectList.Clear ();
				// Per-grade state is reset for every curriculum, so grade and subject nodes are
				// never shared across curricula.
				currentSubjectNodeList.Clear ();
				currentGradeNodeList.Clear ();

				// 4.2 initialize all necessary list
				for (int r = 0; r < gradeIntList.Count; r++) {
					currentGradeSubjectList.Add (0);
					currentSubjectNodeList.Add (null);
					currentGradeNodeList.Add (null);
				}

				// 4.3 get each curriculum
				String curriculumName = curriculumList [i];
				HiddenCheckBoxTreeNode curriculumNode = new HiddenCheckBoxTreeNode (curriculumName);
                curriculumNode.Name = "curriculum" + i.ToString();
				curriculumNode.Tag = STANDARD_TAG; // use the category as the tag
				treeViewTags.Nodes.Insert (i, curriculumNode);

				// 4.4 query all standards
				String curriculum = curriculumName + ".db";
				DataTable subjectDBTable = m_dataStore.GetAllSubjects (curriculum);
				// A missing subject table ends the whole build, not just this curriculum.
				if (subjectDBTable == null) {
					return curriculumList.Count;
				}

				// Builds a quoted id list for the selected subjects found in this curriculum. For
				// example, ids 3 and 7 give "'3','7'" once the trailing comma is cut. With no
				// match the curriculum node stays empty.
				String subjectIntList = "";
				foreach (string subjectName in subjectList) {
					foreach (DataRow row in subjectDBTable.Rows) {
						if (row.Field<String> ("description") == subjectName) {
							subjectIntList = subjectIntList + "'" + row.Field<int> ("id").ToString () + "',";
							break;
						}
					}
				}
				if (subjectIntList.Length == 0) {
					continue;
				}
				subjectIntList = subjectIntList.Substring (0, subjectIntList.Length - 1);

				// Passes the last and the first selected grade strings together with the subject
				// id list.
				DataTable standardTable = m_dataStore.GetStandardsOnSubjects (curriculum, gradeIntList [gradeIntList.Count - 1], gradeIntList [0], subjectIntList);

				if (standardTable.Rows.Count == 0) {
					continue;
				}

				String currentSubject = "";
				// 4.5 construct standard tree
				foreach (DataRow row in standardTable.Rows) {
					// The grade range decides which selected grades receive a copy. For example,
					// with grades 3, 4 and 5 selected, a row spanning 4 to 5 is added under grades
					// 4 and 5.
					int lowGrade = row.Field<int> ("lowGradeInteger");
					int highGrade = row.Field<int> ("highGradeInteger");
					List<TreeNode> sameSubNodeList = new List<TreeNode> ();

					for (int k = 0; k < gradeList.Count; k++) {
						// 4.5.1 construct grade nodes
						if (gradeList[k] >= lowGrade && gradeList[k] <= highGrade) {
							if (currentGradeNodeList [k] == null) {
								HiddenCheckBoxTreeNode gradeNode = new HiddenCheckBoxTreeNode (gradeStringList [k]);
                                gradeNode.Name = "grade" + k.ToString();
								curriculumNode.Nodes.Add (gradeNode);
								currentGradeNodeList [k] = gradeNode;
							}

							// 4.5.2 construct subject nodes
							int subject = row.Field<int> ("subject");
							// A new subject node starts whenever the subject id changes within a
							// grade. Its name is read from the subject-table row at position id
							// minus one.
							if (subject != currentGradeSubjectList [k]) {
								currentSubject = subjectDBTable.Rows [subject - 1].Field<String> ("description");
								HiddenCheckBoxTreeNode subjectNode = new HiddenCheckBoxTreeNode (currentSubject);
								currentGradeNodeList [k].Nodes.Add (subjectNode);
								subjectNode.Tag = null;
								currentSubjectNodeList [k] = subjectNode;
								currentGradeSubjectList [k] = subject;
							}

							// 4.5.3 construct the leave nodes
							int nChildrenCount = row.Field<int> ("children");
							TreeNode leafNode = null;
							if (nChildrenCount == 0) {
								leafNode = new TreeNode (row.Field<string> ("number") + " " + row.Field<string> ("description"));

								if (!m_hashtableStandards.ContainsKey (row.Field<String> ("GUID"))) {
									m_hashtableStandards.Add (row.Field<String> ("GUID"), leafNode);
								}
							} else {
								leafNode = new HiddenCheckBoxTreeNode (row.Field<string> ("number") + " " + row.Field<string> ("description"));

							}

							// Each copy records the grade string of the grade it was placed under,
							// so copies of one standard differ in grade.
							NodeInfo info = new NodeInfo (row.Field<long> ("id"), 
								                row.Field<String> ("GUID"), 
								                row.Field<String> ("parentGuid"), 
								                STANDARD_TAG, 
								                curriculumName, 
								                gradeIntList [k],
								                currentSubject, 
								                row.Field<String> ("year"), 
								                row.Field<String> ("number"));
							leafNode.Tag = info;

							// Walks up from the last node added until it reaches the node whose
							// GUID equals this row's parent GUID, or the subject node, whose Tag
							// is null. A parent can only be found if it was added earlier for this
							// grade.
							TreeNode parentNode = currentSubjectNodeList [k];
							while (parentNode.Tag != null && (parentNode.Tag as NodeInfo).GUID != info.ParentGUID) {
								parentNode = parentNode.Parent;
							}
							parentNode.Nodes.Add (leafNode);
							currentSubjectNodeList [k] = leafNode;

							// Only standards spanning more than one grade collect copies.
							// Afterwards every copy lists every other copy, so two copies list one
							// each.
							if (lowGrade < highGrade) {
								sameSubNodeList.Add (leafNode);
							}
						}
					}

					foreach (TreeNode node1 in sameSubNodeList) {
						foreach (TreeNode node2 in sameSubNodeList) {
							if (node1 != node2) {
								(node1.Tag as NodeInfo).SameGUIDNodeList.Add (node2);
							}
						}
					}
				}
			}
			return curriculumList.Count;
		}

		/// <summary>
		/// Each row is one extension tag. A new category id starts a top-level node, inserted at
		/// startIndex, which then advances so the categories keep row order. The category name
		/// comes from the category-table row at id minus one. Tags are nested by their parent id.
		/// Only leaves are registered in m_hashtableExtension.
		/// </summary>
		private void ConstructExtensionTree(String extensions, int startIndex) {
			DataTable extensionCategoryTable = m_dataStore.GetAllExtensionCateogries ();
			DataTable extensionTable = m_dataStore.GetTagsBasedOnCategoryID (extensions);

			long parentID = 0;
			TreeNode currentNode = null;
			String currentExtensionName = "";
			for (int i = 0; i < extensionTable.Rows.Count; i++) {
				DataRow row = extensionTable.Rows [i];

				// 1.construct the extension category hierarchies
				long categoryID = row.Field<long> ("categoryid");
				if (categoryID != parentID) {
					currentExtensionName = extensionCategoryTable.Rows [(int)categoryID - 1].Field<string> ("name");
					HiddenCheckBoxTreeNode enNode = new HiddenCheckBoxTreeNode (currentExtensionName);
					treeViewTags.Nodes.Insert (startIndex, enNode);
					startIndex++;
					enNode.Tag = null;
					currentNode = enNode;
					parentID = categoryID;
				}

				// 2. construct the extension tree
				DataRow nextRow = null;
				if (i < extensionTable.Rows.Count - 1) {
					nextRow = extensionTable.Rows [i + 1];
				}

				TreeNode node = null;
				String extensionDescription = row.Field<String> ("description");
				// A row is a branch only when the next row names it as parent. Otherwise it
				// becomes a checkable leaf.
				if (nextRow == null || nextRow.Field<long> ("parentID") != row.Field<long> ("id")) {
					node = new TreeNode (extensionDescription);
				} else {
					node = new HiddenCheckBoxTreeNode (extensionDescription);
				}

				NodeInfo info = new NodeInfo (row.Field<long> ("id"), 
					row.Field<long> ("id").ToString (), 
					row.Field<long> ("parentID").ToString (), 
					EXTENSION_TAG, 
					currentExtensionName, 
					"",
					"", 
					"", 
					row.Field<string> ("hierarchy"));

				// Climbs from the previous node until it finds the node whose numeric ID equals
				// this row's parent id, or the category node, whose Tag is null.
				while (currentNode.Tag != null && (currentNode.Tag as NodeInfo).ID.ToString () != info.ParentGUID) {
					currentNode = currentNode.Parent;
				}

				String preGUID = currentNode.Tag == null ? currentExtensionName : (currentNode.Tag as NodeInfo).GUID;
				// The GUID is the parent's GUID (or the category name), plus the description, plus
				// the new level. For example, "Phonics" directly under a category "Reading" gets
				// "ReadingPhonics1", and a child "Vowels" gets "ReadingPhonics1Vowels2".
				info.GUID = preGUID + extensionDescription + (currentNode.Level + 1).ToString ();

				node.Tag = info;
				currentNode.Nodes.Add (node);

				if (!(node is HiddenCheckBoxTreeNode)) {
					// Hashtable.Add throws if an earlier leaf produced the same GUID.
					m_hashtableExtension.Add (info.GUID, node);
				}

				currentNode = node;
			}
		}

		/// <summary>
		/// Appends the custom-tags root at the end of the tree. When customtags.db is missing, it
		/// creates the table and leaves the root empty. Otherwise it nests the rows by parent id,
		/// as ConstructExtensionTree does, using "custom" as the GUID prefix.
		/// </summary>
		private void ConstructCustomTagTree() {
			// 1. create the root node
			m_customTagsRootNode = new HiddenCheckBoxTreeNode (ResourceManager.GetTranslatedString(ResourceManager.CUSTOM_TAGS));
			treeViewTags.Nodes.Add (m_customTagsRootNode);

			if (!System.IO.File.Exists (Path.Combine(m_dbExtractPath, "customtags.db"))) {
				m_dataStore.CreateCustomTagsTable ();
				return;
			}

			// 2. get the custom table
			DataTable table =  m_dataStore.GetAllCustomTags();

			// 3. construct the tree
			TreeNode currentNode = m_customTagsRootNode;
			for (int i = 0; i < table.Rows.Count; i++) {
				DataRow row = table.Rows [i];
				DataRow nextRow = null;

				if (i < table.Rows.Count - 1) {
					nextRow = table.Rows [i + 1];
				}

				TreeNode node = null;
				String desc = row.Field<String> ("description");
				if (nextRow == null || nextRow.Field<long> ("parentID") != row.Field<long> ("id")) {
					node = new TreeNode (desc);
				} else {
					node = new HiddenCheckBoxTreeNode (desc);
				}

				NodeInfo info = new NodeInfo (row.Field<long> ("id"), 
					                row.Field<long> ("id").ToString (), 
					                row.Field<long> ("parentID").ToString (), 
					                "custom", 
					                "", 
					                "", 
					                "", 
					                "",
					                row.Field<String> ("hierarchy"));

				while (currentNode.Tag != null && (currentNode.Tag as NodeInfo).ID.ToString () != info.ParentGUID) {
					currentNode = currentNode.Parent;
				}

				// The GUID rule is the same one CreateNewCustomTagNode and UpdateNodeTag use, so a
				// reloaded tag keeps the GUID it was saved under.
				String preGUID = currentNode.Tag == null ? "custom" : (currentNode.Tag as NodeInfo).GUID;
				info.GUID = preGUID + desc + (currentNode.Level + 1).ToString ();

				node.Tag = info;
				currentNode.Nodes.Add (node);

				// Custom leaves share the extension lookup table. Saved custom tags are matched
				// back to live nodes through it.
				if (!(node is HiddenCheckBoxTreeNode)) {
					m_hashtableExtension.Add (info.GUID, node);
				}

				currentNode = node;
			}
		}

		/// <summary>
		/// Reuses an existing child with the same text and ignores info in that case. Otherwise it
		/// creates a checkable leaf or a branch with a hidden check box. This lets repeated
		/// ancestors in saved runs share one node.
		/// </summary>
		private TreeNode CreateChildNode(TreeNode parent, String text, Boolean isLeafNode, NodeInfo info) {
			foreach (TreeNode node in parent.Nodes) {
				if (node.Text == text) {
					return node;
				}
			}

			TreeNode child = null;
			if (isLeafNode) {
				child = new TreeNode (text);
			} else {
				child = new HiddenCheckBoxTreeNode (text);
			}
			child.Tag = info;
			parent.Nodes.Add (child);
			return child;
		}

		/// <summary>
		/// Replays saved rows, which come as root-to-leaf runs ending in an istag 1 row. Each run
		/// whose leaf GUID matches a live standard or extension node checks that node instead.
		/// Every other run is rebuilt under the Other Tags root and checked there. The root is
		/// removed and nulled if nothing ends up under it.
		/// </summary>
		private void ConstructOtherTagTree(DataTable tagTable) {
			if (m_otherTagsRootNode == null) {
				m_otherTagsRootNode = new HiddenCheckBoxTreeNode (ResourceManager.GetTranslatedString (ResourceManager.OTHER_TAGS));
				m_otherTagsRootNode.Tag = null;
			}

			if (!treeViewTags.Nodes.Contains (m_otherTagsRootNode)) {
				treeViewTags.Nodes.Add (m_otherTagsRootNode);
			}

			int startIndex = 0;
			int endIndex = 0;
			// startIndex marks the first row of the current run and endIndex its leaf. For
			// example, rows 0 and 1 are branches and row 2 is a leaf, so the run is 0 to 2.
			for(int i = 0; i < tagTable.Rows.Count; i ++) {
				DataRow row = tagTable.Rows [i];

				// get the standard tag
				if (row.Field<Int64> ("istag") == 1) {
					endIndex = i;
					String guid = row.Field<String> ("guid");
					TreeNode currentNode = m_hashtableStandards [guid] as TreeNode;
					if (currentNode == null) {
						currentNode = m_hashtableExtension [guid] as TreeNode;
					}

					if (currentNode != null) {
						currentNode.Parent.Expand ();
						treeViewTags.SelectedNode = currentNode;
						// The live node is checked with events on, so AddRemoveTag records it. Its
						// twins are then checked silently.
						if (!currentNode.Checked) {
							currentNode.Checked = true;
							this.m_nodeEvent = false;
							foreach (TreeNode node in (currentNode.Tag as NodeInfo).SameGUIDNodeList) {
								node.Checked = true;
								node.Parent.Expand ();
								treeViewTags.SelectedNode = node;
							}
							this.m_nodeEvent = true;
						}

						startIndex = i + 1;
						continue;
					}

					// Standard runs are nested under curriculum, grade and subject nodes with null
					// Tags. Extension runs go under their category name. Other categories attach
					// directly to the root.
					TreeNode parentNode = this.m_otherTagsRootNode;
					if (row.Field<String> ("category") == STANDARD_TAG) {
						// construct the curriculum
						String curriculum = row.Field<String> ("curriculum");
						String gradeString = UIHelper.GetGradeString(Convert.ToInt16 (row.Field<String> ("grade")));
						String subject = row.Field<String> ("subject");

						parentNode = this.CreateChildNode (parentNode, curriculum, false, null);
						parentNode = this.CreateChildNode (parentNode, gradeString, false, null);
						parentNode = this.CreateChildNode (parentNode, subject, false, null);
					} else if (row.Field<String> ("category") == EXTENSION_TAG) {
						String category = row.Field<String> ("curriculum");
						parentNode = this.CreateChildNode (parentNode, category, false, null);
					}

					for (int k = startIndex; k <= endIndex; k++) {
						NodeInfo info = new NodeInfo (tagTable.Rows [k]);
						TreeNode current = this.CreateChildNode (parentNode, tagTable.Rows [k].Field<String> ("description"), k == endIndex, info);
						parentNode = current;
						if (k == endIndex) {
							// The first node for a GUID is registered and checked with events on,
							// so AddRemoveTag records it. A later node with the same GUID is
							// linked as a twin of that node and of all its twins, and checked
							// silently.
							TreeNode otherNode = m_hashtableOtherTags [info.GUID] as TreeNode;
							if (otherNode == null) {
								this.m_hashtableOtherTags.Add (info.GUID, current);
								current.Checked = true;
							} else {
								foreach (TreeNode node in (otherNode.Tag as NodeInfo).SameGUIDNodeList) {
									(current.Tag as NodeInfo).SameGUIDNodeList.Add (node);
									(node.Tag as NodeInfo).SameGUIDNodeList.Add (current);
								}
								(current.Tag as NodeInfo).SameGUIDNodeList.Add (otherNode);
								(otherNode.Tag as NodeInfo).SameGUIDNodeList.Add (current);

								this.m_nodeEvent = false;
								current.Checked = true;
								this.m_nodeEvent = true;
							}
						}
					}

					startIndex = i + 1;
				}

			}

			// The field is nulled so the next call creates a fresh root.
			if (this.m_otherTagsRootNode.Nodes.Count == 0) {
				treeViewTags.Nodes.Remove (m_otherTagsRootNode);
				m_otherTagsRootNode = null;
			} else {
				m_otherTagsRootNode.ExpandAll ();
			}
		}

		/// <summary>
		/// Loads every saved tag row from the output database and starts Other Tags from scratch.
		/// </summary>
		private void ConstructOtherTagTree() {
			m_dataStore.SetDatabaseDirectory (System.IO.Path.GetDirectoryName (this.OutputDBPath));

			DataTable table = m_dataStore.GetAllMetaDataTags ();
			m_hashtableOtherTags.Clear ();
			m_otherTagsRootNode = null;

			this.ConstructOtherTagTree (table);
		}

		/// <summary>
		/// Reads the saved recent runs. Each run is rebuilt with full ancestry in the hidden
		/// m_mruCacheTree. Each leaf is also added as a flat, checkable node under a new root
		/// inserted at index 0. Custom leaves are labelled with their path joined by ":", for
		/// example "Math:Fractions"; other leaves use their own description.
		/// </summary>
		private void ConstructMruTree() {
			m_mruDataStore.SetDatabaseDirectory (m_mruDbPath);
            
			DataTable mruTagTable = null;
            String db = m_mruDataStore.GetMruDbFileName();
			if (File.Exists (Path.Combine (m_mruDbPath, db))) {
				mruTagTable =  m_mruDataStore.GetAllMruTags (db);
			}

			m_mruRootNode = new HiddenCheckBoxTreeNode (ResourceManager.GetTranslatedString(ResourceManager.RECENT_TAGS));
			m_mruCacheTree = new HiddenCheckBoxTreeNode ();
			m_hashtableMruLeaves = new Hashtable ();
			this.treeViewTags.Nodes.Insert (0, m_mruRootNode);

			if (mruTagTable != null) {
				m_mruNodeList.Clear ();
				String text = "";
				TreeNode currentNode = m_mruCacheTree;
				foreach (DataRow row in mruTagTable.Rows) {
					NodeInfo info = new NodeInfo (row);
					String guid = info.GUID;
					String description = row.Field<String> ("description");
					Boolean isLeafNode = row.Field<Int64> ("istag") == 1;
					Boolean found = false;
					TreeNode newNode = null;
					if (info.Category == "custom" && text != "") {
						text = text + ":" + description;
					} else {
						text = description;
					}

					// Descends into an existing cache child with the same GUID, so runs that share
					// ancestors share cache nodes.
					foreach (TreeNode node in currentNode.Nodes) {
						if ((node.Tag as NodeInfo).GUID == guid) {
							currentNode = node;
							found = true;
							break;
						}
					}

					if (!found) {
						newNode = CreateChildNode (currentNode, description, isLeafNode, info);
						currentNode = newNode;

						if (isLeafNode) {
                            // This flat leaf is the visible entry. The cache-tree node keeps the
                            // ancestry that SaveNode needs.
                            TreeNode leafNode = CreateChildNode(m_mruRootNode, text, true, info);
							m_hashtableMruLeaves.Add (info.GUID, newNode);

							// update the sameGUID list;
							TreeNode tagNode = null;
							// Links the visible leaf as a twin of the live node with this GUID,
							// found in the first table that has it, and of all that node's twins,
							// in both directions.
							if ((tagNode = m_hashtableStandards [info.GUID] as TreeNode) != null ||
							(tagNode = m_hashtableExtension [info.GUID] as TreeNode) != null ||
							(tagNode = m_hashtableOtherTags [info.GUID] as TreeNode) != null) {
								foreach (TreeNode node in (tagNode.Tag as NodeInfo).SameGUIDNodeList) {
									(leafNode.Tag as NodeInfo).SameGUIDNodeList.Add (node);
									(node.Tag as NodeInfo).SameGUIDNodeList.Add (leafNode);
								}
								(leafNode.Tag as NodeInfo).SameGUIDNodeList.Add (tagNode);
								(tagNode.Tag as NodeInfo).SameGUIDNodeList.Add (leafNode);
							}

							// After a leaf, the walk restarts at the cache root for the next run
							// and the label is reset.
							this.m_mruNodeList.Add (leafNode);
							currentNode = m_mruCacheTree;
							text = "";
						}
					}
				}
				// Re-checks recent entries that match tags already checked, then clears
				// m_MruCheckedNodes so the next save counts only later checks.
				CheckMruTreeNodes ();
				m_mruRootNode.ExpandAll ();
				m_mruRootNode.EnsureVisible ();
				m_MruCheckedNodes.Clear ();
			}
		}

		/// <summary>
		/// Rebuilds the recent-tags branch at the top, reading the MRU database again. First every
		/// visible recent leaf is removed from its twins' lists. Otherwise the discarded nodes
		/// would remain twins for AddRemoveTag and SaveAllTags.
		/// </summary>
		public void MoveMruTreeToTop() {
			// required to clean up
			foreach (TreeNode node in m_mruNodeList) {
				foreach (TreeNode sameNode in (node.Tag as NodeInfo).SameGUIDNodeList) {
					(sameNode.Tag as NodeInfo).SameGUIDNodeList.Remove(node);
				}
			}
			m_mruNodeList.Clear ();

			if (this.treeViewTags.Nodes.Contains (m_mruRootNode)) {
				treeViewTags.Nodes.Remove (m_mruRootNode);
			}

			ConstructMruTree ();
		}
        			
		// apply tags could be checked
		private void CheckMruTreeNodes() {
			// Checks silently, so no node is added to the checked lists a second time.
			for (int k = 0; k < m_checkedNodes.Count; k++) {
				TreeNode checkedNode = m_checkedNodes [k];
				foreach (TreeNode node in m_mruRootNode.Nodes) {
					if ((checkedNode.Tag as NodeInfo).GUID == (node.Tag as NodeInfo).GUID) {
						this.m_nodeEvent = false;
						node.Checked = true;
						this.m_nodeEvent = true;
						break;
					}
				}
			}
		}

		//***************************************************
		// event
		//***************************************************
		protected void OnTagChanged(System.Object sender, TagChangeEventArgs data) {
			// The sender argument is not used; listeners always receive this control.
			if (TagChanged != null) {
				TagChanged(this, data);
			}
		}

		/// <summary>
		/// Keeps the checked lists, the twin check states and TagChanged in step. ADD appends the
		/// node to both lists and checks it with all its twins. DELETE removes from each list a
		/// twin that is present, and removes the node itself only when no twin was found in that
		/// list; it then unchecks everything. UPDATE changes no lists and only reports the tag
		/// text.
		/// </summary>
		public void AddRemoveTag(int operation, TreeNode node) {
			///step 1 construct the tag
			String tag = node.Text;
			
			// A blank node text ends the call before any list or check state changes.
			if (String.IsNullOrWhiteSpace(tag)) {
				return;
			}

			TreeNode checkedSameNode = null;
			TreeNode mruSameNode = null;

			if (operation == ADD_TAG) {
				this.m_nodeEvent = false;
				this.m_checkedNodes.Add (node);
				this.m_MruCheckedNodes.Add (node);
				
				foreach (TreeNode sameNode in (node.Tag as NodeInfo).SameGUIDNodeList) {
					sameNode.Checked = true;
				}
				node.Checked = true;
				this.m_nodeEvent = true;
			} else if (operation == DELETE_TAG) {
				this.m_nodeEvent = false;
				foreach (TreeNode sameNode in (node.Tag as NodeInfo).SameGUIDNodeList) {
					if (m_checkedNodes.Contains (sameNode)) {
						this.m_checkedNodes.Remove (sameNode);
						checkedSameNode = sameNode;
					}

					if (m_MruCheckedNodes.Contains (sameNode)) {
						this.m_MruCheckedNodes.Remove (sameNode);
						mruSameNode = sameNode;
					}
					sameNode.Checked = false;
				}

				if (checkedSameNode == null) {
					this.m_checkedNodes.Remove (node);
				}

				if (mruSameNode == null) {
					this.m_MruCheckedNodes.Remove (node);
				}
				node.Checked = false;
				this.m_nodeEvent = true;
			}

			if ((node.Tag as NodeInfo).Category == "custom") {
				TreeNode parent = node.Parent;
				// A custom tag's text becomes its path up to the custom root, whose Tag is null.
				// For example, "Unit1" under "Math" gives "Math:Unit1", or "Unit1:Math" when
				// RightToLeft is Yes.
				while (parent.Tag != null && parent.Tag is NodeInfo) {
					if (this.RightToLeft == RightToLeft.Yes) {
						tag = tag + ":" + parent.Text;
					} else {
						tag = parent.Text + ":" + tag;
					}

					parent = parent.Parent;
				}
			}

			// When a twin was the entry held in m_checkedNodes, the event names that twin.
			if (checkedSameNode != null) {
				OnTagChanged (this, new TagChangeEventArgs (operation, checkedSameNode, tag));
			} else {
				OnTagChanged (this, new TagChangeEventArgs (operation, node, tag));
			}
		}

		private void treeViewTags_AfterCheck(object sender, TreeViewEventArgs e) {
			// Checks made by code with m_nodeEvent cleared are ignored here.
			if (!this.m_nodeEvent) {
				return;
			}

			if (e.Node.Checked) {
				AddRemoveTag (ADD_TAG, e.Node);
			} else {
				AddRemoveTag (DELETE_TAG, e.Node);
			}
		}

		/// <summary>
		/// A move drop of a tree node removes that node's tag.
		/// </summary>
		private void treeViewTags_DragDrop(object sender, DragEventArgs e) {
			if (e.Data.GetDataPresent (typeof(TreeNode)) && e.Effect == DragDropEffects.Move) {
				this.AddRemoveTag(DELETE_TAG, (TreeNode)e.Data.GetData (typeof(TreeNode)));
			}
		}

		private void treeViewTags_DragOver(object sender, DragEventArgs e) {
			if (e.Data.GetDataPresent (typeof(TreeNode))) {
				e.Effect = DragDropEffects.Move;
			}
		}

		private void treeViewTags_ItemDrag(object sender, ItemDragEventArgs e) {
			//start drag operation
			TreeNode node = (TreeNode)e.Item;
			// Only unchecked, checkable leaves can be dragged out.
			if (node != null && !(node is HiddenCheckBoxTreeNode) && !node.Checked) {
				treeViewTags.DoDragDrop (node, DragDropEffects.Copy);
			}
		}

		/// <summary>
		/// Enter adds the selected leaf's tag. Branches and leaves already checked are ignored.
		/// </summary>
		private void treeViewTags_KeyDown(object sender, KeyEventArgs e) {
			if (e.KeyCode == Keys.Return) {
				TreeNode node = treeViewTags.SelectedNode;
				if (node == null || node is HiddenCheckBoxTreeNode || node.Checked) {
					return;
				}
				AddRemoveTag (ADD_TAG, node);
			}
		}

		private void treeViewTags_DoubleClick(object sender, EventArgs e) {
			// Stops a pending delayed rename started by the first click of this double click.
			timer1.Enabled = false;
			TreeNode node = treeViewTags.SelectedNode;
			if (node == null || node is HiddenCheckBoxTreeNode) {
				return;
			}

			if (node.Checked) {
				AddRemoveTag (DELETE_TAG, node);
			} else {
				AddRemoveTag (ADD_TAG, node);
			}
		}

		private void treeViewTags_MouseClick(object sender, MouseEventArgs e) {
			// Only single left clicks are handled; the second click of a double click is left to
			// treeViewTags_DoubleClick.
			if (e.Button != System.Windows.Forms.MouseButtons.Left || e.Clicks > 1) {
				return;
			}

			TreeView tree = (TreeView)sender;
			TreeNode selectedNode = tree.GetNodeAt (e.X, e.Y);
			if (tree.SelectedNode == selectedNode) {
				//1. calculate the label area
				int textOffset = (selectedNode.Level + 1) * tree.Indent;

				// Estimates where the label starts: one indent per level plus one, plus 16 pixels
				// for a visible check box. For example, a level-2 leaf with an indent of 19 gives
				// 57 + 16 = 73.
				if (!(selectedNode is HiddenCheckBoxTreeNode)) {
					textOffset += 16;
				}

				//2. check if the node is a custom tag
				TreeNode parent = selectedNode;
				// The walk ends at the custom root only for nodes inside that subtree. Copies of
				// custom tags under Other Tags or the recent root end at null.
				while (parent != m_customTagsRootNode && parent != null) {
					parent = parent.Parent;
				}

				//3. if the mouse is down in the label area and the node tag is a custom tag
				if (e.X > textOffset && selectedNode.Tag != null && selectedNode.Tag is NodeInfo && (selectedNode.Tag as NodeInfo).Category == "custom" && parent == m_customTagsRootNode) {

					// windows behavior, a user has to press after a while to edit the text
					// a double click is NOT required
					if (selectedNode == m_currentEditNode) {
						// the node is already in edit mode
						m_currentEditNode.EndEdit (false);
						treeViewTags.LabelEdit = false;
						m_currentEditNode = null;
					} else {
						// start a timer, so user double left click does not trigger edit mode
						timer1.Enabled = true;
					}
				}
			} else {
				// A click on a node that is not yet selected only selects it. A rename needs a
				// second, later click.
				tree.SelectedNode = selectedNode;
			}
		}

		/// <summary>
		/// One-shot: it starts a rename on the selected node and disables itself.
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e) {
			treeViewTags.LabelEdit = true;
			m_customTagAction = UPDATE_TAG;
			treeViewTags.SelectedNode.BeginEdit ();
			m_currentEditNode = treeViewTags.SelectedNode;
			timer1.Enabled = false;
		}
		//***********************************************
		// custom tags window
		//*********************************************
		private void contextMenuStripCustomTags_Opening(object sender, CancelEventArgs e) {
			TreeNode selectedNode = treeViewTags.SelectedNode;
			TreeNode parent = selectedNode;

			while (parent != m_customTagsRootNode && parent != null) {
				parent = parent.Parent;
			}

			if (selectedNode == null) {
				// no node is selected
				e.Cancel = true;
			} else if (selectedNode == m_customTagsRootNode ||
				(selectedNode.Tag != null && selectedNode.Tag is NodeInfo &&
			          (selectedNode.Tag as NodeInfo).Category == "custom" && parent == m_customTagsRootNode)) {
				// you are able to add a custom tag, if the node is the root custom node or you are in a branch of the tree 
				// that is fine
				createCustomTagToolStripMenuItem.Enabled = true;
				if (selectedNode == m_customTagsRootNode) {
					renameCustomTagToolStripMenuItem.Enabled = false;
					removeCustomTagToolStripMenuItem.Enabled = false;
				} else {
					renameCustomTagToolStripMenuItem.Enabled = true;
					removeCustomTagToolStripMenuItem.Enabled = true;
				}
			} else {
					createCustomTagToolStripMenuItem.Enabled = false;
					renameCustomTagToolStripMenuItem.Enabled = false;
					removeCustomTagToolStripMenuItem.Enabled = false;
					e.Cancel = true;

			}
		}

		/// <summary>
		/// Adds a custom tag under the selected node, with a unique default name and the next sort
		/// number. It saves the tag to the database and opens the label for editing. A checkable
		/// leaf selected as parent first loses its tag and is swapped for a branch node at the same
		/// index.
		/// </summary>
		private void CreateNewCustomTagNode() {
			TreeNode currentNode = treeViewTags.SelectedNode; // m_customTagsRootNode

			// 1. find the existing tag name
			String txt = ResourceManager.GetTranslatedString(ResourceManager.NEW_TAG);
			// The translated name carries a %d placeholder, turned into a format slot. The first
			// try uses an empty value, trimmed, and the later tries use 1, 2 and so on. For
			// example, "New Tag %d" gives "New Tag", then "New Tag 1".
			txt = txt.Replace ("%d", "{0}");

			String tagText = String.Format (txt, "").Trim();

			int counter = 1;
			while (true) {
				Boolean found = false;
				foreach (TreeNode node in currentNode.Nodes) {
					if (node.Text == tagText) {
						found = true;
						break;
					}
				}

				if (!found) {
					break;
				} 

				tagText = String.Format (txt, counter);
				counter++;
			}

			// 2. create a new tag
			String nextNumber = "";
			if (currentNode is HiddenCheckBoxTreeNode) {
				foreach (TreeNode node in currentNode.Nodes) {
					// Takes the largest sibling Number by string comparison.
					if ((node.Tag as NodeInfo).Number.CompareTo (nextNumber) > 0) {
						nextNumber = (node.Tag as NodeInfo).Number;
					}
				}

				// Increments the last letter of that Number. For example, "" gives "A", "B" gives
				// "C", and "Z" gives "ZA".
				if (nextNumber == "" || nextNumber.EndsWith("Z")) {
					nextNumber += "A";
				} else {
					char lastChar = nextNumber [nextNumber.Length - 1];
					lastChar++;
					nextNumber = nextNumber.Substring(0, nextNumber.Length - 1)+lastChar;
				}
			} else {
				// Children of a former leaf are numbered under it, for example "A" gives "A.A" for
				// the first child.
				nextNumber = (currentNode.Tag as NodeInfo).Number + ".A";

				TreeNode newParent = currentNode.Parent;

				// The branch keeps the leaf's NodeInfo, so its ID and GUID still serve as parent
				// id and GUID prefix.
				HiddenCheckBoxTreeNode hiddenNode = new HiddenCheckBoxTreeNode (currentNode.Text);
				hiddenNode.Tag = currentNode.Tag;

				AddRemoveTag (DELETE_TAG, currentNode);

				int index = newParent.Nodes.IndexOf (currentNode);
				newParent.Nodes.RemoveAt (index);
				newParent.Nodes.Insert (index, hiddenNode);

				currentNode = hiddenNode;
			}

			// Tags created directly under the custom root get parent id 0 and the "custom" GUID
			// prefix.
			String parentID = "0";
			String newTagGuid = "custom";
			if (currentNode != this.m_customTagsRootNode) {
				parentID = (currentNode.Tag as NodeInfo).ID.ToString();
				newTagGuid = (currentNode.Tag as NodeInfo).GUID;
			}

			String value = String.Format ("'{0}','{1}',{2}", tagText.Replace("'", "''"), nextNumber, parentID);
			long newTagID = m_dataStore.InsertCustomTag (value);

			// The new node sits one level below its parent, so the GUID follows the same prefix,
			// text and level rule as reloaded custom tags.
			NodeInfo info = new NodeInfo (newTagID, newTagGuid + tagText + (currentNode.Level + 1).ToString(), parentID, "custom", "", "", "","", nextNumber);
			TreeNode newNode = new TreeNode (tagText);
			newNode.Tag = info;

			currentNode.Nodes.Add (newNode);
			currentNode.Expand ();
			newNode.EnsureVisible ();
			treeViewTags.SelectedNode = newNode;
			// Marks a creation, so cancelling the first edit still runs UpdateNodeTag in
			// treeViewTags_AfterLabelEdit.
			m_customTagAction = ADD_TAG;
			EditCustomTagNode ();
		}

		private void EditCustomTagNode() {
			TreeNode node = treeViewTags.SelectedNode;
			// Label editing is enabled only for this edit and turned off again in
			// treeViewTags_AfterLabelEdit.
			treeViewTags.LabelEdit = true;
			node.BeginEdit ();
			m_currentEditNode = node;
		}

		private void createCustomTagToolStripMenuItem_Click(object sender, EventArgs e) {
			CreateNewCustomTagNode ();
		}

		private void renameCustomTagToolStripMenuItem_Click(object sender, EventArgs e) {
			m_customTagAction = UPDATE_TAG;
			EditCustomTagNode ();
		}

		/// <summary>
		/// Deletes the selected custom tag and its whole subtree, both from the database and from
		/// the view.
		/// </summary>
		private void removeCustomTagToolStripMenuItem_Click(object sender, EventArgs e) {
			TreeNode node = treeViewTags.SelectedNode;

			List<long> removeIDList = new List<long> ();
			// Collects the IDs of the node and all its descendants and unchecks every checked leaf
			// among them. The list always holds at least the node itself.
			UpdateNodeTag (DELETE_TAG, node, removeIDList);

			string ids = "";
			foreach(long id in removeIDList) {
				ids = ids + id.ToString () + ",";
			}
			// Cuts the trailing comma. For example, ids 12, 13 and 15 become "12,13,15".
			ids = ids.Substring (0, ids.Length - 1);

			m_dataStore.DeleteCustomTag (ids);

			TreeNode parent = node.Parent;
			parent.Nodes.Remove (node);

			// A non-root branch left without children becomes a checkable TreeNode again, at the
			// same index and with the same NodeInfo.
			if (parent != m_customTagsRootNode && parent.Nodes.Count == 0) {
				TreeNode parentNode = new TreeNode (parent.Text);
				parentNode.Tag = parent.Tag;
				TreeNode grandParent = parent.Parent;
				int index = grandParent.Nodes.IndexOf (parent);
				grandParent.Nodes.RemoveAt (index);
				grandParent.Nodes.Insert (index, parentNode);
				treeViewTags.SelectedNode = parentNode;
			}
		}

		/// <summary>
		/// Walks a custom subtree in pre-order and recomputes each GUID from the parent GUID, the
		/// text and the level, collecting IDs when a list is given. For UPDATE, a leaf whose new
		/// GUID matches an Other Tags node takes over that node's check state, its place in
		/// m_checkedNodes and its twins. The Other Tags node is then removed. Checked leaves are
		/// finally passed to AddRemoveTag.
		/// </summary>
		private void UpdateNodeTag(int operation, TreeNode node, List<long> idList) {
			if (idList != null) {
				idList.Add ((node.Tag as NodeInfo).ID);
			}

			// Direct children of the custom root use the "custom" prefix; deeper nodes use their
			// parent's current GUID. Parents are visited first, so each GUID is built on one just
			// recomputed.
			if (node.Parent != m_customTagsRootNode) {
				(node.Tag as NodeInfo).GUID = (node.Parent.Tag as NodeInfo).GUID + node.Text + node.Level.ToString ();

			} else {
				(node.Tag as NodeInfo).GUID = "custom" + node.Text + node.Level.ToString ();

			}

			// Branches have no check state of their own; only their leaves are processed further.
			if (node is HiddenCheckBoxTreeNode) {
				foreach (TreeNode child in node.Nodes) {
					UpdateNodeTag (operation, child, idList);
				}
			} else {
				if (operation == UPDATE_TAG) {
					TreeNode otherNode = m_hashtableOtherTags [(node.Tag as NodeInfo).GUID] as TreeNode;
					if (otherNode != null) {
						// A saved copy that was checked hands its check to the live custom node in
						// place, keeping its position in the checked order.
						if (otherNode.Checked && !node.Checked) {
							// remove the other checked node
							this.m_nodeEvent = false;
							otherNode.Checked = false;
							node.Checked = true;

							int index = m_checkedNodes.IndexOf (otherNode);
							if (index >= 0) {
								m_checkedNodes.RemoveAt (index);
								m_checkedNodes.Insert (index, node);
							}
							this.m_nodeEvent = true;
						} 

						// Removes the saved copy together with any ancestors that would be left
						// empty. The climb stops at a wrapper node with a null Tag.
						TreeNode currentNode = otherNode.Parent;
						TreeNode nextNode = otherNode;
						while (currentNode.Nodes.Count == 1 && currentNode.Tag != null) {
							nextNode = currentNode;
							currentNode = currentNode.Parent;
						}
						currentNode.Nodes.Remove (nextNode);

						if (m_otherTagsRootNode != null && m_otherTagsRootNode.Nodes.Count == 0) {
							treeViewTags.Nodes.Remove (m_otherTagsRootNode);
							m_otherTagsRootNode = null;
						}

						foreach (TreeNode sameNode in (otherNode.Tag as NodeInfo).SameGUIDNodeList) {
							(sameNode.Tag as NodeInfo).SameGUIDNodeList.Remove (otherNode);
							(sameNode.Tag as NodeInfo).SameGUIDNodeList.Add (node);
							(node.Tag as NodeInfo).SameGUIDNodeList.Add (sameNode);
						}
						// The saved copy's Tag is cleared after unlinking, so nothing reaches it
						// through the lookup tables any more.
						m_hashtableOtherTags.Remove ((otherNode.Tag as NodeInfo).GUID);
						otherNode.Tag = null;
					}

				}

				// UPDATE reports the new path to listeners, and DELETE unchecks the leaf and
				// removes it from the lists.
				if (node.Checked) {
					AddRemoveTag (operation, node);
				}
			}
		}

		/// <summary>
		/// Saves a rename to the database after rejecting blank, unchanged or duplicate sibling
		/// names. The node's GUIDs are then recomputed so saved and recent tags match the new name.
		/// </summary>
		private void treeViewTags_AfterLabelEdit(object sender, NodeLabelEditEventArgs e) {
			//1. ignore case where the label is empty or blank
			if (String.IsNullOrWhiteSpace (e.Label) || e.Label == e.Node.Text) {
				// A new tag whose default name was kept still needs its GUID matched against saved
				// Other Tags.
				if (m_customTagAction == ADD_TAG) {
					UpdateNodeTag (UPDATE_TAG, e.Node, null);
				}
				e.CancelEdit = true;
				treeViewTags.LabelEdit = false;
				return;
			}

			TreeNode node = e.Node;
			String newLabel = e.Label;

			//2. check if a tag with the same name exists in the same node
			foreach (TreeNode sibling in node.Parent.Nodes) {
				// Names must be unique among siblings, because GUIDs are built from the text and
				// CreateChildNode reuses children by text.
				if (sibling != node && sibling.Text == newLabel) {
					e.CancelEdit = true;
					treeViewTags.LabelEdit = false;
					MessageBox.Show (ResourceManager.GetTranslatedString (ResourceManager.SAME_TAG_WARNING), 
						             ResourceManager.GetTranslatedString (ResourceManager.RENAME_TAG), 
						             MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}

			//3. update the node label in the database
			m_dataStore.UpdateCustomTag ((node.Tag as NodeInfo).ID.ToString(), newLabel.Replace("'", "''"));
			// Text has to be set before UpdateNodeTag, since the GUID is built from node.Text.
			node.Text = newLabel;
			UpdateNodeTag (UPDATE_TAG, node, null);
			treeViewTags.LabelEdit = false;
		}

		/// <summary>
		/// Removes a node together with each ancestor that has it as its only child. It stops below
		/// the first ancestor with a null Tag, or one with other children.
		/// </summary>
		private void RemoveNode(TreeNode node) {
			TreeNode parent = node.Parent;
			TreeNode nextNode = node;
			while (parent.Nodes.Count == 1 && parent.Tag != null) {
				nextNode = parent;
				parent = parent.Parent;
			}
			parent.Nodes.Remove (nextNode);
		}
        /// <summary>
        /// Disposes the designer container, which owns the context menu and the timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

			/// <summary>
			/// Creates the check-box tree that fills the control, its three-item custom-tag menu
			/// and the rename timer, and wires all the handlers above.
			/// </summary>
			private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.contextMenuStripCustomTags = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.createCustomTagToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.renameCustomTagToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.removeCustomTagToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.treeViewTags = new MixedCheckBoxesTreeView();
			this.contextMenuStripCustomTags.SuspendLayout();
			this.SuspendLayout();
			// 
			// contextMenuStripCustomTags
			// 
			this.contextMenuStripCustomTags.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.createCustomTagToolStripMenuItem,
            this.renameCustomTagToolStripMenuItem,
            this.removeCustomTagToolStripMenuItem});
			this.contextMenuStripCustomTags.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.contextMenuStripCustomTags.Name = "contextMenuStripAdd";
			this.contextMenuStripCustomTags.ShowImageMargin = false;
			this.contextMenuStripCustomTags.ShowItemToolTips = false;
			this.contextMenuStripCustomTags.Size = new System.Drawing.Size(152, 92);
			this.contextMenuStripCustomTags.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripCustomTags_Opening);
			// 
			// createCustomTagToolStripMenuItem
			// 
			this.createCustomTagToolStripMenuItem.Name = "createCustomTagToolStripMenuItem";
			this.createCustomTagToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
			this.createCustomTagToolStripMenuItem.Text = "Create Custom Tag";
			this.createCustomTagToolStripMenuItem.Click += new System.EventHandler(this.createCustomTagToolStripMenuItem_Click);
			// 
			// renameCustomTagToolStripMenuItem
			// 
			this.renameCustomTagToolStripMenuItem.Name = "renameCustomTagToolStripMenuItem";
			this.renameCustomTagToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
			this.renameCustomTagToolStripMenuItem.Text = "Rename";
			this.renameCustomTagToolStripMenuItem.Click += new System.EventHandler(this.renameCustomTagToolStripMenuItem_Click);
			// 
			// removeCustomTagToolStripMenuItem
			// 
			this.removeCustomTagToolStripMenuItem.Name = "removeCustomTagToolStripMenuItem";
			this.removeCustomTagToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
			this.removeCustomTagToolStripMenuItem.Text = "Delete";
			this.removeCustomTagToolStripMenuItem.Click += new System.EventHandler(this.removeCustomTagToolStripMenuItem_Click);
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// treeViewTags
			// 
			this.treeViewTags.AllowDrop = true;
			this.treeViewTags.CheckBoxes = true;
			this.treeViewTags.ContextMenuStrip = this.contextMenuStripCustomTags;
			this.treeViewTags.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeViewTags.HideSelection = false;
			this.treeViewTags.Location = new System.Drawing.Point(0, 0);
			this.treeViewTags.Name = "treeViewTags";
			this.treeViewTags.Size = new System.Drawing.Size(367, 265);
			this.treeViewTags.TabIndex = 0;
			this.treeViewTags.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeViewTags_AfterLabelEdit);
			this.treeViewTags.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeViewTags_AfterCheck);
			this.treeViewTags.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeViewTags_ItemDrag);
			this.treeViewTags.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeViewTags_DragDrop);
			this.treeViewTags.DragOver += new System.Windows.Forms.DragEventHandler(this.treeViewTags_DragOver);
			this.treeViewTags.DoubleClick += new System.EventHandler(this.treeViewTags_DoubleClick);
			this.treeViewTags.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeViewTags_KeyDown);
			this.treeViewTags.MouseClick += new System.Windows.Forms.MouseEventHandler(this.treeViewTags_MouseClick);
			// 
			// TagTree
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.treeViewTags);
			this.Name = "TagTree";
			this.Size = new System.Drawing.Size(367, 265);
			this.contextMenuStripCustomTags.ResumeLayout(false);
			this.ResumeLayout(false);

		}
    }
}
