/*
 * Tree node that can hold a placeholder child so it shows an expand glyph before its real children
 * are loaded.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Com.MelsaTo.FormsFramework.Controls
{
    public class TreeNodeBase : TreeNode
    {
        public TreeNodeBase(string text)
            : base(text)
        {
        }

        public virtual bool HasDummyNode
        {
            get
            {
                return this.Nodes.Count > 0 && this.Nodes[0].Text == "@@Dummy@@";
            }
        }

        public virtual void AddDummyNode()
        {
            this.Nodes.Add(new TreeNodeBase("@@Dummy@@"));
        }

        public virtual void RemoveDummyNode()
        {
            // Removes the placeholder only when it is the sole child, leaving any loaded children
            // untouched.
            if (this.Nodes.Count == 1 && this.Nodes[0].Text == "@@Dummy@@")
            {
                this.Nodes[0].Remove();
            }
        }
    }
}
