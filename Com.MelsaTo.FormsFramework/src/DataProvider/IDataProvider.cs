using System.Windows.Forms;

using Com.MelsaTo.FormsFramework.Controls;

namespace Com.MelsaTo.FormsFramework.DataProvider
{
	/// <summary>
	/// Lazy data source of a DaltedorTreeView. The provider adds the nodes to the tree itself; a
	/// node whose children load later gets a dummy child (TreeNodeBase.AddDummyNode).
	/// </summary>
	public interface IDataProvider
	{
		/// <summary>
		/// Adds the root nodes to the (cleared) tree.
		/// </summary>
		void RequestRootNodes(DaltedorTreeView treeView);

		/// <summary>
		/// Adds the children of a node that is being expanded; e can cancel the expansion.
		/// </summary>
		void RequestNodes(DaltedorTreeView treeView, TreeNodeBase node, TreeViewCancelEventArgs e);

		/// <summary>
		/// Fills the (cleared) context menu opened on empty space of the tree.
		/// </summary>
		void QueryContextMenuItems(DaltedorTreeView treeView, ContextMenuStrip menu);

		/// <summary>
		/// Fills the (cleared) context menu opened on a node.
		/// </summary>
		void QueryContextMenuItems(DaltedorTreeView treeView, ContextMenuStrip menu, TreeNodeBase node);
	}
}
