/*
 * A tree with check boxes on tags and none on group nodes: a HiddenCheckBoxTreeNode never takes a
 * check, by mouse, keyboard or code. On Windows its box is also hidden by clearing the node's
 * state image; Mono has no such message and draws the box, which then changes nothing.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ResponseUI
{
    public class MixedCheckBoxesTreeView : TreeView
    {
        private const int WM_PAINT = 0x000F;
        private const int TVM_SETITEM = 0x1100 + 63;
        private const int TVIF_STATE = 0x0008;
        private const int TVIF_HANDLE = 0x0010;
        private const int TVIS_STATEIMAGEMASK = 0xF000;

        [StructLayout(LayoutKind.Sequential)]
        private struct TVITEM
        {
            public int mask;
            public IntPtr hItem;
            public int state;
            public int stateMask;
            public IntPtr pszText;
            public int cchTextMax;
            public int iImage;
            public int iSelectedImage;
            public int cChildren;
            public IntPtr lParam;
        }

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref TVITEM lParam);

        protected override void OnBeforeCheck(TreeViewCancelEventArgs e)
        {
            if (e.Node is HiddenCheckBoxTreeNode)
            {
                e.Cancel = true;
                return;
            }
            base.OnBeforeCheck(e);
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_PAINT && Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                HideCheckBoxes(Nodes);
            }
            base.WndProc(ref m);
        }

        private void HideCheckBoxes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                HiddenCheckBoxTreeNode hidden = node as HiddenCheckBoxTreeNode;
                if (hidden != null && !hidden.CheckboxHidden)
                {
                    TVITEM item = new TVITEM();
                    item.mask = TVIF_STATE | TVIF_HANDLE;
                    item.hItem = node.Handle;
                    item.stateMask = TVIS_STATEIMAGEMASK;
                    SendMessage(Handle, TVM_SETITEM, IntPtr.Zero, ref item);
                    hidden.CheckboxHidden = true;
                }
                if (node.IsExpanded)
                {
                    HideCheckBoxes(node.Nodes);
                }
            }
        }
    }
}
