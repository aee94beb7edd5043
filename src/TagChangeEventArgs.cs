/*
 * Event data bundling an integer operation code, a tree node and text; internal setters restrict
 * changes to this assembly.
 */
using System;
using System.Windows.Forms;

namespace ResponseUI
{
    public class TagChangeEventArgs : EventArgs
    {
        public int Operation { get; internal set; }
        public TreeNode Node { get; internal set; }
        public string Text { get; internal set; }

        public TagChangeEventArgs( int operation, TreeNode node, string text )
        {
            Operation = operation;
            Node = node;
            Text = text;
        }
    }

}
