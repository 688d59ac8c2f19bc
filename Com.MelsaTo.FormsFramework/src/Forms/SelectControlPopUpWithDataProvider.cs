/*
 * Shows a lookup popup where the user picks one row from a table supplied by an
 * ISelectControlDataProvider. When the form is first shown, the provider's current table is bound
 * to the grid through a BindingSource. The search button replaces that table with the result of
 * LoadData for the search text. Clicks, keyboard moves and searches store the selected row and its
 * first-column text in fields, which callers read through the properties after the dialog closes
 * with OK or Cancel. The edit column and column-to-fill map are only stored here for callers to
 * read back.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Collections;

using Com.MelsaTo.FormsFramework.Controls;
using Com.MelsaTo.FormsFramework.DataProvider;

#endregion

namespace Com.MelsaTo.FormsFramework.Forms
{
	public class SelectControlPopUpWithDataProvider : Form
   	{
        #region CONSTANTS

        private const int SC_MOVE = 0xF010;
        private const int MF_BYCOMMAND = 0x00000000;
        #endregion

        #region INSTANCE FIELDS
        /// <summary>
        /// Sits between the provider's tables and the grid, so a new table can be swapped in by
        /// setting its DataSource while the grid's DataSource stays the same.
        /// </summary>
        private BindingSource m_bindingSource;
        /// <summary>
        /// Text of the first cell of the last selected row; null until a row is clicked, moved to
        /// or picked by a search.
        /// </summary>
        private string m_selectedValue;
        private DataGridViewRow m_selectedRow;
        /// <summary>
        /// Only read or written through SelectedKey; nothing in this class assigns it.
        /// </summary>
        private string m_selectedKey;
        private Hashtable columnToFillHt;
        private string editControlColumn;
        private string currentValue;
        private ISelectControlDataProvider _dataProvider;

        private IContainer components = null;
        private SplitContainer splitContainer1;
        private Button selectbutton;
        private Button cancelbutton;
        public DaltedorDataGridView lookupTabledataGridView;
        private TextBox searchtextBox;
        private Button searchbutton;
        private SplitContainer splitContainer2;
        protected GroupBox groupBox1;

        #endregion

        #region NATIVE METHODS

        [DllImport("user32.dll", EntryPoint = "GetSystemMenu")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, int bRevert);

        [DllImport("user32.dll", EntryPoint = "DeleteMenu")]
        private static extern IntPtr DeleteMenu(IntPtr hMenu, int uPosition, int uFlags);

        #endregion


        #region PROPERTIES
        /// <summary>
        /// The setter copies the value into the search box, so a later search uses it as the search
        /// text; setting it does not run a search.
        /// </summary>
        public string CurrentValue
        {
            get { return currentValue; }
            set
            {
                currentValue = value;
                searchtextBox.Text = value;
            }
        }
        public string EditControlColumn
        {
            get { return editControlColumn; }
            set { editControlColumn = value; }
        }

        public Hashtable ColumnToFillHt
        {
            get { return columnToFillHt; }
            set { columnToFillHt = value; }
        }
        #endregion


        #region CONSTRUCTORS
        /// <summary>
        /// No data is loaded here; loading waits for the Shown event, so the provider is first
        /// queried when the form appears.
        /// </summary>
        public SelectControlPopUpWithDataProvider(Point pLocation, int ParentWidth, string editControlColumn, Hashtable columnToFillHt, ISelectControlDataProvider dataProvider)
		{
			InitializeComponent();

            m_bindingSource = new BindingSource();

            this.Shown+=new EventHandler(SelectControlPopUpWithDataProvider_Shown);

            _dataProvider = dataProvider;

            // Giving the buttons a DialogResult makes a click close the modal form with that
            // result, and AcceptButton and CancelButton map Enter and Escape to them.
            cancelbutton.DialogResult = DialogResult.Cancel;
            CancelButton =  cancelbutton ;
            selectbutton .DialogResult = DialogResult.OK;
            AcceptButton = selectbutton;
            searchtextBox.Select();
            selectbutton.Focus();

            this.editControlColumn = editControlColumn;
            this.columnToFillHt = columnToFillHt;

        }

        /// <summary>
        /// Runs when the form is first displayed: it takes the provider's current table and then
        /// configures and binds the grid.
        /// </summary>
        void SelectControlPopUpWithDataProvider_Shown(object sender, EventArgs e)
        {

            m_bindingSource.DataSource = _dataProvider.GetCurrentTable();

            RenderDataToGrid();
        }

        #endregion


        #region PROPERTIES


        public string SelectedValue
        {
            get
            {
            
                return m_selectedValue;
            }
            set
            {
                m_selectedValue = value;
            }

        }

        /// <summary>
        /// Gets the current row from the datagrid view, this necessary 
        /// for the FillForm function which presents a list of values
        /// for the user to investigate
        /// </summary>
        public DataGridViewRow SelectedRowFromDataGrid
        {
            get
            {
                return lookupTabledataGridView.CurrentRow;    
            }
        }

        /// <summary>
        /// Gets the current row from the datatable, this is necessary
        /// for the NormalForm/DataLogic classes which need to get certain columns
        /// which aren't bound to the datagrid
        /// </summary>
        public DataRowView SelectedRowFromDataTable
        {
            // Returns null when the grid is not bound to a BindingSource, has no current item, or
            // the current item is not a DataRowView.
            get
            {
                BindingSource boundSource = lookupTabledataGridView.DataSource as BindingSource;
                if (boundSource != null && boundSource.Current != null && boundSource.Current is DataRowView)
                {
                    return boundSource.Current as DataRowView;
                }
                else
                {
                    return null;
                }
            }
        }


        public string SelectedKey
        {
            get
            {
                return m_selectedKey;
            }
            set
            {
                m_selectedKey = value;
            }
        }
        #endregion


        #region METHODS
        
        /// <summary>
        /// Function : Binds the data to the grid in the Select Control Popup
        /// </summary>
        private void RenderDataToGrid()
        {
            // Clearing runs before the grid is bound, because a bound grid's rows cannot be
            // cleared this way.
            lookupTabledataGridView.Rows.Clear();

            lookupTabledataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            lookupTabledataGridView.ReadOnly = true;
            lookupTabledataGridView.MultiSelect = false;
            lookupTabledataGridView.AreAllCellsSelected(false);
            lookupTabledataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            
            //Bind parent BindingSource to the Child DataGrid
            lookupTabledataGridView.DataSource = m_bindingSource;

            // Columns exist only after binding has generated them. For example, with three columns
            // the rows are sorted ascending by column 0, and column 2 stretches to fill the
            // remaining width.
            if (lookupTabledataGridView.Columns.Count>0)
            {
                lookupTabledataGridView.Sort(lookupTabledataGridView.Columns[0], ListSortDirection.Ascending);
                lookupTabledataGridView.Columns[lookupTabledataGridView.Columns.Count - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            }
        }

        private void lookupTabledataGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {

            // A row index of -1 means the column header was clicked, so no row is stored.
            if (e.RowIndex > -1)
            {
                m_selectedRow = lookupTabledataGridView.Rows[e.RowIndex];
                m_selectedRow.Selected = true;
                m_selectedValue = m_selectedRow.Cells[0].Value.ToString();
            }
        }

        private void lookupTabledataGridView_CurrentCellChanged(object sender, EventArgs e)
        {
            // Keyboard moves and rebinding after a search change the current row without a click.
            if (lookupTabledataGridView.CurrentRow != null)
            {
                m_selectedRow = lookupTabledataGridView.CurrentRow;
                m_selectedValue = m_selectedRow.Cells[0].Value.ToString();
            }
        }

        private void searchbutton_Click(object sender, EventArgs e)
        {
            FilterData();
        }

        /// <summary>
        /// Function : Filters the Data in Select Control popUp
        /// </summary>
        private void FilterData()
        {
            // Assigning the new table rebinds the grid through the binding source. If nothing ends
            // up selected but rows exist, the first row is chosen so that OK still returns a
            // value. For example, if the search returns five rows and none is selected, row 0
            // becomes the selection.
            DataTable dataTable = _dataProvider.LoadData(searchtextBox.Text);
            m_bindingSource.DataSource = dataTable;
            if (lookupTabledataGridView.SelectedRows.Count <= 0 && lookupTabledataGridView.RowCount > 0)
            {
                m_selectedRow = lookupTabledataGridView.Rows[0];
                m_selectedRow.Selected = true;
                m_selectedValue = m_selectedRow.Cells[0].Value.ToString();
            }
        }

        /// <summary>
        /// This handler is wired to CellDoubleClick, so a double-click on any cell triggers the
        /// select button and closes the dialog with OK.
        /// </summary>
        private void lookupTabledataGridView_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            selectbutton.PerformClick();
        }

        #endregion

        #region DESIGNER

        /// <summary>
        /// Releases the designer components container before the base form disposes its controls.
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
        /// Builds the layout: splitContainer1 puts the content above a fixed-size button panel, and
        /// splitContainer2 puts a fixed-size search group above the grid. Sizes and texts come from
        /// the form's resources, and layout is suspended until every control is added.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SelectControlPopUpWithDataProvider));
            DataGridViewCellStyle alternatingCellStyle = new DataGridViewCellStyle();
            this.splitContainer1 = new SplitContainer();
            this.splitContainer2 = new SplitContainer();
            this.searchbutton = new Button();
            this.searchtextBox = new TextBox();
            this.lookupTabledataGridView = new DaltedorDataGridView();
            this.selectbutton = new Button();
            this.cancelbutton = new Button();
            this.groupBox1 = new GroupBox();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((ISupportInitialize)(this.lookupTabledataGridView)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.FixedPanel = FixedPanel.Panel2;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            this.splitContainer1.Panel2.Controls.Add(this.selectbutton);
            this.splitContainer1.Panel2.Controls.Add(this.cancelbutton);
            // 
            // splitContainer2
            // 
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.FixedPanel = FixedPanel.Panel1;
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Panel1.Controls.Add(this.groupBox1);
            this.splitContainer2.Panel2.Controls.Add(this.lookupTabledataGridView);
            // 
            // searchbutton
            // 
            resources.ApplyResources(this.searchbutton, "searchbutton");
            this.searchbutton.Image = Com.MelsaTo.FormsFramework.Properties.Resources.search;
            this.searchbutton.Name = "searchbutton";
            this.searchbutton.UseVisualStyleBackColor = true;
            this.searchbutton.Click += new EventHandler(this.searchbutton_Click);
            // 
            // searchtextBox
            // 
            resources.ApplyResources(this.searchtextBox, "searchtextBox");
            this.searchtextBox.Name = "searchtextBox";
            // 
            // lookupTabledataGridView
            // 
            this.lookupTabledataGridView.AllowUserToAddRows = false;
            this.lookupTabledataGridView.AllowUserToDeleteRows = false;
            this.lookupTabledataGridView.AllowUserToResizeRows = false;
            alternatingCellStyle.BackColor = SystemColors.Control;
            this.lookupTabledataGridView.AlternatingRowsDefaultCellStyle = alternatingCellStyle;
            this.lookupTabledataGridView.BackgroundColor = SystemColors.Window;
            this.lookupTabledataGridView.DaltedorAutoResizeColumns = true;
            this.lookupTabledataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            resources.ApplyResources(this.lookupTabledataGridView, "lookupTabledataGridView");
            this.lookupTabledataGridView.Editable = true;
            this.lookupTabledataGridView.FillColumn = null;
            this.lookupTabledataGridView.GridData = null;
            this.lookupTabledataGridView.MaxRows = -1;
            this.lookupTabledataGridView.Name = "lookupTabledataGridView";
            this.lookupTabledataGridView.ReadOnly = true;
            this.lookupTabledataGridView.CellDoubleClick += new DataGridViewCellEventHandler(this.lookupTabledataGridView_CellContentDoubleClick);
            this.lookupTabledataGridView.CellMouseClick += new DataGridViewCellMouseEventHandler(this.lookupTabledataGridView_CellMouseClick);
            this.lookupTabledataGridView.CurrentCellChanged += new EventHandler(this.lookupTabledataGridView_CurrentCellChanged);
            // 
            // selectbutton
            // 
            resources.ApplyResources(this.selectbutton, "selectbutton");
            this.selectbutton.Name = "selectbutton";
            this.selectbutton.UseVisualStyleBackColor = true;
            // 
            // cancelbutton
            // 
            resources.ApplyResources(this.cancelbutton, "cancelbutton");
            this.cancelbutton.Name = "cancelbutton";
            this.cancelbutton.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.searchtextBox);
            this.groupBox1.Controls.Add(this.searchbutton);
            this.groupBox1.ForeColor = Color.FromArgb(0, 70, 213);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // SelectControlPopUpWithDataProvider
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.Name = "SelectControlPopUpWithDataProvider";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            ((ISupportInitialize)(this.lookupTabledataGridView)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
	}
}
