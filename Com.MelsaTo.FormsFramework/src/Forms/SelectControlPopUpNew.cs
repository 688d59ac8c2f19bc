#region Using Directives

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Com.MelsaTo.FormsFramework.Controls;

#endregion

namespace Com.MelsaTo.FormsFramework.Forms
{
	/// <summary>
	/// Modal lookup dialog of SelectControlNew. It lists the rows of the control's BindingSource,
	/// filtered by prefix on the edit column while the user types in the search box. After it
	/// closes with OK, the caller reads SelectedRow.
	/// </summary>
	public class SelectControlPopUpNew : Form
	{
		#region INSTANCE FIELDS
		private BindingSource m_bindingSource;
		private string m_currentValue;
		private string m_editControlColumn;

		private Label searchLabel;
		private TextBox searchtextBox;
		private Panel searchPanel;
		private DaltedorDataGridView lookupTabledataGridView;
		private FlowLayoutPanel buttonPanel;
		private Button selectbutton;
		private Button cancelbutton;
		#endregion

		#region CONSTRUCTORS
		/// <summary>
		/// The dialog opens at the control's screen position, as wide as its form (within the
		/// screen). The caller fills the fields of columnToFillHt from SelectedRow.
		/// </summary>
		public SelectControlPopUpNew(Point location, int parentWidth, string editControlColumn, Hashtable columnToFillHt)
		{
			InitializeComponent();

			m_editControlColumn = editControlColumn;

			Rectangle screen = Screen.FromPoint(location).WorkingArea;
			Width = Math.Min(Math.Max(parentWidth, Width), screen.Width);
			Location = new Point(Math.Max(screen.Left, Math.Min(location.X, screen.Right - Width)),
			                     Math.Max(screen.Top, Math.Min(location.Y, screen.Bottom - Height)));

			this.Shown += new EventHandler(SelectControlPopUpNew_Shown);
		}
		#endregion

		#region PROPERTIES
		/// <summary>
		/// The rows to choose from; the dialog filters this BindingSource itself.
		/// </summary>
		public BindingSource GridBindingSource
		{
			get { return m_bindingSource; }
			set
			{
				m_bindingSource = value;
				FilterData();
			}
		}

		/// <summary>
		/// The text of the field: it prefills the search box and so filters the rows.
		/// </summary>
		public string CurrentValue
		{
			get { return m_currentValue; }
			set
			{
				m_currentValue = value;
				searchtextBox.Text = value;
			}
		}

		/// <summary>
		/// The chosen row; null when the list is empty.
		/// </summary>
		public DataGridViewRow SelectedRow
		{
			get { return lookupTabledataGridView.CurrentRow; }
		}
		#endregion

		#region METHODS
		private void SelectControlPopUpNew_Shown(object sender, EventArgs e)
		{
			lookupTabledataGridView.DataSource = m_bindingSource;
			if (lookupTabledataGridView.Columns.Count > 0)
			{
				// The rows are sorted by the edit column; the last column takes the rest of the width.
				DataGridViewColumn editColumn = m_editControlColumn != null ? lookupTabledataGridView.Columns[m_editControlColumn] : null;
				if (m_bindingSource.SupportsSorting)
				{
					lookupTabledataGridView.Sort(editColumn ?? lookupTabledataGridView.Columns[0], ListSortDirection.Ascending);
				}
				lookupTabledataGridView.Columns[lookupTabledataGridView.Columns.Count - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			}
			searchtextBox.Focus();
			searchtextBox.SelectionStart = searchtextBox.TextLength;
		}

		/// <summary>
		/// Shows the rows whose edit column starts with the search text (all rows for an empty
		/// text). The characters [ ] * % match literally.
		/// </summary>
		private void FilterData()
		{
			if (m_bindingSource == null || m_editControlColumn == null || !m_bindingSource.SupportsFiltering)
			{
				return;
			}
			if (string.IsNullOrEmpty(searchtextBox.Text))
			{
				m_bindingSource.RemoveFilter();
			}
			else
			{
				string prefix = Regex.Replace(searchtextBox.Text, @"[\[\]\*%]", "[$0]").Replace("'", "''");
				m_bindingSource.Filter = m_editControlColumn + " Like '" + prefix + "*'";
			}
		}

		private void searchtextBox_TextChanged(object sender, EventArgs e)
		{
			FilterData();
		}

		/// <summary>
		/// Up and down in the search box move through the list, so the user can type and choose
		/// without leaving it.
		/// </summary>
		private void searchtextBox_KeyDown(object sender, KeyEventArgs e)
		{
			if ((e.KeyCode == Keys.Down || e.KeyCode == Keys.Up) && m_bindingSource != null)
			{
				m_bindingSource.Position += e.KeyCode == Keys.Down ? 1 : -1;
				e.Handled = true;
			}
		}

		/// <summary>
		/// Enter in the list chooses the row instead of moving to the next one.
		/// </summary>
		private void lookupTabledataGridView_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				e.Handled = true;
				selectbutton.PerformClick();
			}
		}

		private void lookupTabledataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// A double click on the header row (-1) only sorts.
			if (e.RowIndex > -1)
			{
				selectbutton.PerformClick();
			}
		}
		#endregion

		#region DESIGNER
		private void InitializeComponent()
		{
			this.searchPanel = new Panel();
			this.searchLabel = new Label();
			this.searchtextBox = new TextBox();
			this.lookupTabledataGridView = new DaltedorDataGridView();
			this.buttonPanel = new FlowLayoutPanel();
			this.selectbutton = new Button();
			this.cancelbutton = new Button();
			((ISupportInitialize)(this.lookupTabledataGridView)).BeginInit();
			this.searchPanel.SuspendLayout();
			this.buttonPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// searchPanel
			// 
			this.searchPanel.Dock = DockStyle.Top;
			this.searchPanel.Size = new Size(392, 34);
			this.searchPanel.Controls.Add(this.searchtextBox);
			this.searchPanel.Controls.Add(this.searchLabel);
			this.searchPanel.Name = "searchPanel";
			// 
			// searchLabel
			// 
			this.searchLabel.AutoSize = true;
			this.searchLabel.ForeColor = Color.FromArgb(0, 70, 213);
			this.searchLabel.Location = new Point(8, 10);
			this.searchLabel.Name = "searchLabel";
			this.searchLabel.Text = "Suche:";
			// 
			// searchtextBox
			// 
			this.searchtextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.searchtextBox.Location = new Point(60, 6);
			this.searchtextBox.Name = "searchtextBox";
			this.searchtextBox.Size = new Size(322, 20);
			this.searchtextBox.TextChanged += new EventHandler(this.searchtextBox_TextChanged);
			this.searchtextBox.KeyDown += new KeyEventHandler(this.searchtextBox_KeyDown);
			// 
			// lookupTabledataGridView
			// 
			this.lookupTabledataGridView.AllowUserToAddRows = false;
			this.lookupTabledataGridView.AllowUserToDeleteRows = false;
			this.lookupTabledataGridView.AllowUserToResizeRows = false;
			this.lookupTabledataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
			this.lookupTabledataGridView.BackgroundColor = SystemColors.Window;
			this.lookupTabledataGridView.DaltedorAutoResizeColumns = false;
			this.lookupTabledataGridView.Dock = DockStyle.Fill;
			this.lookupTabledataGridView.MultiSelect = false;
			this.lookupTabledataGridView.Name = "lookupTabledataGridView";
			this.lookupTabledataGridView.ReadOnly = true;
			this.lookupTabledataGridView.RowHeadersVisible = false;
			this.lookupTabledataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.lookupTabledataGridView.CellDoubleClick += new DataGridViewCellEventHandler(this.lookupTabledataGridView_CellDoubleClick);
			this.lookupTabledataGridView.KeyDown += new KeyEventHandler(this.lookupTabledataGridView_KeyDown);
			// 
			// buttonPanel
			// 
			this.buttonPanel.Controls.Add(this.cancelbutton);
			this.buttonPanel.Controls.Add(this.selectbutton);
			this.buttonPanel.Dock = DockStyle.Bottom;
			this.buttonPanel.FlowDirection = FlowDirection.RightToLeft;
			this.buttonPanel.Height = 36;
			this.buttonPanel.Padding = new Padding(0, 3, 4, 0);
			this.buttonPanel.Name = "buttonPanel";
			// 
			// selectbutton
			// 
			this.selectbutton.DialogResult = DialogResult.OK;
			this.selectbutton.Name = "selectbutton";
			this.selectbutton.Size = new Size(75, 23);
			this.selectbutton.Text = "Auswählen";
			this.selectbutton.UseVisualStyleBackColor = true;
			// 
			// cancelbutton
			// 
			this.cancelbutton.DialogResult = DialogResult.Cancel;
			this.cancelbutton.Name = "cancelbutton";
			this.cancelbutton.Size = new Size(75, 23);
			this.cancelbutton.Text = "Abbrechen";
			this.cancelbutton.UseVisualStyleBackColor = true;
			// 
			// SelectControlPopUpNew
			// 
			this.AcceptButton = this.selectbutton;
			this.CancelButton = this.cancelbutton;
			this.ClientSize = new Size(392, 260);
			this.Controls.Add(this.lookupTabledataGridView);
			this.Controls.Add(this.searchPanel);
			this.Controls.Add(this.buttonPanel);
			this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			this.Name = "SelectControlPopUpNew";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.Text = "Auswahl";
			((ISupportInitialize)(this.lookupTabledataGridView)).EndInit();
			this.searchPanel.ResumeLayout(false);
			this.searchPanel.PerformLayout();
			this.buttonPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
