/*
 * A TreeNode carrying a CheckboxHidden flag; each constructor forwards to the matching TreeNode
 * constructor and leaves the flag false.
 */
using System.Windows.Forms;

namespace ResponseUI
{
    public class HiddenCheckBoxTreeNode : TreeNode
    {
        /// <summary>
        /// Writable only inside this assembly; ResetState sets it back to false.
        /// </summary>
        internal bool CheckboxHidden { get; set; }

        public HiddenCheckBoxTreeNode() : base()
        {
        }

        public HiddenCheckBoxTreeNode(string text) : base(text)
        {
        }

        public HiddenCheckBoxTreeNode(string text, TreeNode[] children) : base(text, children)
        {
        }

        public HiddenCheckBoxTreeNode(string text, int imageIndex, int selectedImageIndex) : base(text, imageIndex, selectedImageIndex)
        {
        }

        public HiddenCheckBoxTreeNode(string text, int imageIndex, int selectedImageIndex, TreeNode[] children) : base(text, imageIndex, selectedImageIndex, children)
        {
        }

        public void ResetState()
        {
            CheckboxHidden = false;
        }

        /// <summary>
        /// Serialization constructor; the flag is not read from the serialized data and starts
        /// false.
        /// </summary>
        protected HiddenCheckBoxTreeNode(System.Runtime.Serialization.SerializationInfo serializationInfo, System.Runtime.Serialization.StreamingContext context) : base(serializationInfo, context)
        {
        }
    }
}
