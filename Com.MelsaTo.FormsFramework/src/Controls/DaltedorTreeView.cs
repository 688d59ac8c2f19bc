using System;
using System.Windows.Forms;
using Com.MelsaTo.FormsFramework.DataProvider;
using System.ComponentModel;

namespace Com.MelsaTo.FormsFramework.Controls
{
    /// <summary>
    /// Tree whose children are loaded from an IDataProvider when a node with a dummy child is
    /// expanded. Double-clicks can be kept from expanding or collapsing nodes.
    /// </summary>
    public class DaltedorTreeView : TreeView
    {
        public EventHandler DataSourceChanged;

        private IDataProvider _dataProvider;
        private const int WM_DOUBLECLICK = 0x203;
        private const int WM_LBUTTONDOWN = 0x201;
        private const int WM_RBUTTONDOWN = 0x204;
        private bool _doubleClick = false;
        private bool _expandOnDoubleClick = false;
        private bool _expanding;

        /// <summary>
        /// Kann eingestellt werden, ob ein Start/Stop-Knoten bei Doppelklick auf ein Knoten expandieren soll
        /// Standard ist false, damit bei Doppelklick kein expandieren/zusammenfahren stattfindet
        /// </summary>
        public bool ExpandOnDoubleClick
        {
            get
            {
                return _expandOnDoubleClick;
            }
            set
            {
                _expandOnDoubleClick = value;
            }
        }

        /// <summary>
        /// Konstruktur des DaltedorTreeView
        /// </summary>
        public DaltedorTreeView()
        {
            this.ContextMenuStrip = new ContextMenuStrip();
            this.ContextMenuStrip.Opening += new CancelEventHandler(ContextMenuStrip_Opening);
        }

        private void ContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // Uses the node under the mouse, not the selected node. Null means the menu was opened
            // on empty space. Items are cleared each time, so the provider rebuilds them on every
            // opening.
            TreeNodeBase node = this.GetNodeAt(this.PointToClient(Cursor.Position)) as TreeNodeBase;
            this.ContextMenuStrip.Items.Clear();
            if (node == null)
            {
                _dataProvider.QueryContextMenuItems(this, this.ContextMenuStrip);
                return;
            }
            _dataProvider.QueryContextMenuItems(this, this.ContextMenuStrip, node);
        }

        public IDataProvider DataSource
        {
            get { return _dataProvider; }
            set
            {
                _dataProvider = value;
                // Raised on every assignment, even of the same provider. The tree is not refilled;
                // call Fill.
                OnDataSourceChanged(EventArgs.Empty);
            }
        }

        public void Fill()
        {
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                Nodes.Clear();
                // The provider adds the root nodes to the tree itself.
                _dataProvider.RequestRootNodes(this);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        protected virtual void OnDataSourceChanged(EventArgs e)
        {
            if (DataSourceChanged != null) DataSourceChanged(this, e);
        }

        /// <summary>
        /// Wird ausgeführt, wenn ein Knoten aufgeklappt wird.
        /// Hierbei wird vermerkt sofern der doppelklick ausgewertet wird, beide Funktionen OnBeforeExpand und
        /// OnBeforeCollapse ausgeführt werden, wenn ein Knoten expandiert/zusammengefahren wird.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            // The flag set in WndProc cancels exactly one expand or collapse and is then consumed.
            if (this._doubleClick)
            {
                e.Cancel = true;
                this._doubleClick = false;
                return;
            }
            // Marks the next NodeMouseClick to be swallowed, so clicking the expand glyph does not
            // raise it. The next mouse button press clears the mark.
            this._expanding = true;

            TreeNodeBase node = (TreeNodeBase)e.Node;
            if (node.HasDummyNode)
            {
                // The dummy is removed before loading, so the provider runs only once per node.
                // The provider is expected to add the children, plus dummies for any children that
                // load lazily.
                node.RemoveDummyNode();
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    _dataProvider.RequestNodes(this, node, e);
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }

            base.OnBeforeExpand(e);
        }

        /// <summary>
        /// Wird ausgeführt, wenn ein Knoten zugemacht wird.
        /// Hierbei wird vermerkt sofern der doppelklick ausgewertet wird, beide Funktionen OnBeforeExpand und
        /// OnBeforeCollapse ausgeführt werden, wenn ein Knoten expandiert/zusammengefahren wird.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnBeforeCollapse(TreeViewCancelEventArgs e)
        {
            if (this._doubleClick)
            {
                e.Cancel = true;
                this._doubleClick = false;
                return;
            }
            this._expanding = true;

            base.OnBeforeCollapse(e);
        }

        /// <summary>
        /// Überschriebene Funktion, um ein unerwünschtes doppelklickaktivierung auszuwerten
        /// </summary>
        /// <param name="e"></param>
        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            if (!this._expanding)
            {
                base.OnNodeMouseClick(e);
            }
            // Reset after each click, so only the click that belongs to an expand or collapse is
            // swallowed.
            this._expanding = false;
        }

        /// <summary>
        /// Sobald ein Doppelklick erkannt wird, auf true setzen
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            // A mark left by an expand or collapse without a click (keyboard, code) must not
            // swallow the click that starts here.
            if (m.Msg == WM_LBUTTONDOWN || m.Msg == WM_RBUTTONDOWN)
            {
                this._expanding = false;
            }
            if (m.Msg == WM_DOUBLECLICK)
            {
                // The flag is only set when double-click expanding is off; otherwise the default
                // behaviour applies.
                if (this._expandOnDoubleClick == false)
                {
                    this._doubleClick = true;

                }
            }
            base.WndProc(ref m);
            if (m.Msg == WM_DOUBLECLICK)
            {
                // A double-click that expanded or collapsed nothing (a leaf, empty space) must not
                // cancel the next expand or collapse.
                this._doubleClick = false;
            }
        }
    }
}
