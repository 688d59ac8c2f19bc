using System;
using System.Xml.Serialization;
using System.Resources;
using System.Windows.Forms;
using System.Data;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using Com.MelsaTo.FormsFramework.Utility;
using Com.MelsaTo.FormsFramework.GuiConfig;

namespace Com.MelsaTo.FormsFramework.Controls
{
	/// <summary>
	/// Editing-Control der DaltedorDataGridViewSelectCell.
	/// </summary>
	public class DaltedorDataGridViewSelectControl : SelectControlNew, IDataGridViewEditingControl
	{
		/// <summary>
		/// Zeilenindex des Editing-Controls
		/// </summary>
		protected int rowIndex;

		/// <summary>
		/// Das DataGridView, in dem editiert wird
		/// </summary>
		protected DataGridView dataGridView;

		/// <summary>
		/// Wert wurde geändert
		/// </summary>
		protected bool valueChanged;

        /// <summary>
        /// Die ColumnHt muss befüllt sein für Autofill und Col2Col Mapping im Popup.
        /// [ ( opt, Col2Col-Mapping)  (req, Autofill) ] 
        /// </summary>
		private Hashtable columnHt;
		/// <summary>
		/// ColumnHt
		/// </summary>
		public Hashtable ColumnHt
		{
			get 
			{
				return columnHt;
			}
			set 
			{
				columnHt = value;
			}
		}

		/// <summary>
		/// Die Datatabelle, welche die Vorbelegung des Popups bildet.
		/// </summary>
		private DataTable dataTable;

		/// <summary>
		/// DataTable
		/// </summary>
		public DataTable DataTable
		{
			get 
			{
				return dataTable;
			}
			set 
			{
				dataTable = value;
				// Setting the table refills the popup immediately.
				setPopUpData(dataTable);
			}
		}

		/// <summary>
		/// constructor
		/// </summary>
		public DaltedorDataGridViewSelectControl()
		{
			// Event-Handler zuweisen
			this.Enter += new EventHandler(DataGridViewSelectControl_Enter);
			this.Leave += new EventHandler(DaltedorDataGridViewSelectControl_Leave);
			this.maskedTextBox1.BorderStyle = BorderStyle.None;
			this.maskedTextBox1.TextChanged += new EventHandler(maskedTextBox1_TextChanged);

			this.Dock = DockStyle.Fill; 
		}

		/// <summary>
		/// Every keystroke is written straight into the current cell, then the grid is told the
		/// cell is dirty.
		/// </summary>
		private void maskedTextBox1_TextChanged(object sender, EventArgs e)
		{
			// Wert im DataGridView alle Mal setzen, da unklar ist, ob das jetzt
			// auch schon der geänderte Wert ist. Wert-Sicherheit vor Performance.
			dataGridView.CurrentCell.Value = maskedTextBox1.Text;

			// bring change to GUI
			base.OnTextChanged(e);
			this.NotifyDataGridViewOfValueChange();
		}

		private void DaltedorDataGridViewSelectControl_Leave(object sender, EventArgs e)
		{
            // Writes the text back once more when focus leaves, so the last edit reaches the cell.
            EditingControlDataGridView.CurrentCell.Value = maskedTextBox1.Text;
		}

		/// <summary>
		/// DataGridViewSelectControl_Enter
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DataGridViewSelectControl_Enter(object sender, EventArgs e)
		{
			// Null and DBNull (a new or empty data row) give empty text, any other value its string
			// form.
			maskedTextBox1.Text = Convert.ToString(((IDataGridViewEditingControl)sender).EditingControlDataGridView.CurrentCell.Value);
			Hashtable ht = new System.Collections.Hashtable();
			// columnHt must not be null here. Each value must name a column of the grid. Each key
			// is then mapped to that column's cell in the current row, so the popup can fill those
			// cells.
			foreach (string key in columnHt.Keys)
			{
				DataGridViewCell cell = ((IDataGridViewEditingControl)sender).EditingControlDataGridView.CurrentRow.Cells[(string)columnHt[key]];
				ht.Add(key, cell);
			}
			this.ColumnToFillHt = ht;
		}

		/// <summary>
		/// SelectControl_TextChanged
		/// </summary>
		/// <param name="e"></param>
		protected override void OnTextChanged(EventArgs e)
		{
			// Let the DataGridView know about the value change
			base.OnTextChanged (e);
			this.NotifyDataGridViewOfValueChange();
		}

		/// <summary>
		/// NotifyDataGridViewOfValueChange
		/// </summary>
		protected virtual void NotifyDataGridViewOfValueChange() 
		{
			valueChanged = true;
			// Before the grid assigns itself, only the flag is set.
			if (dataGridView != null)
			{
				// Let the DataGridView know the value changed.
				dataGridView.NotifyCurrentCellDirty(true);
			}
		} 

		#region IDataGridViewEditingControl Members
		/// <summary>
		/// IDataGridViewEditingControl.EditingPanelCursor
		/// </summary>
		public Cursor EditingPanelCursor
		{
			get
			{
				return Cursors.IBeam;
			}
		}
		
		/// <summary>
		/// IDataGridViewEditingControl.EditingControlDataGridView
		/// </summary>
		public DataGridView EditingControlDataGridView
		{
			get
			{
				return dataGridView;
			}
			set
			{
				dataGridView = value;
			}
		}
		
		/// <summary>
		/// IDataGridViewEditingControl.EditingControlFormattedValue
		/// </summary>
		public Object EditingControlFormattedValue
		{
			get
			{
				return this.Text;
			}
			set
			{
				// A null value throws here because of ToString.
				Text = value.ToString();

				// Let the DataGridView know the value changed.
				this.NotifyDataGridViewOfValueChange();
			}
		}
		
		/// <summary>
		/// IDataGridViewEditingControl.GetEditingControlFormattedValue
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public Object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
		{
			return Text;
		}
		
		/// <summary>
		/// IDataGridViewEditingControl.EditingControlWantsInputKey
		/// </summary>
		/// <param name="keyData"></param>
		/// <param name="dataGridViewWantsInputKey"></param>
		/// <returns></returns>
		public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
		{
			// Let the SelectControl Deal with keys they would like to.
			switch (keyData & Keys.KeyCode)
			{
				// These keys stay in the control for caret movement and deleting inside the text.
				case Keys.Left:
				case Keys.Right:
				case Keys.Home:
				case Keys.End:
				case Keys.Delete:
					return true;
				default:
					// Example: Up or Down is wanted by the grid, so false is returned and the grid
					// moves to another row.
					return !dataGridViewWantsInputKey;
			}
		}
		
		/// <summary>
		/// IDataGridViewEditingControl.PrepareEditingControlForEdit
		/// </summary>
		/// <param name="selectAll"></param>
		public void PrepareEditingControlForEdit(bool selectAll)
		{
		}
		
		/// <summary>
		/// IDataGridViewEditingControl.RepositionEditingControlOnValueChange
		/// </summary>
		public bool RepositionEditingControlOnValueChange
		{
			get
			{
				return false;
			}
		}
		
		/// <summary>
		/// IDataGridViewEditingControl.EditingControlRowIndex
		/// </summary>
		public int EditingControlRowIndex
		{
			get
			{
				return rowIndex;
			}
			set
			{
				rowIndex = value;
			}
		}

		/// <summary>
		/// IDataGridViewEditingControl.ApplyCellStyleToEditingControl
		/// </summary>
		/// <param name="dataGridViewCellStyle"></param>
		public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
		{
			this.Font = dataGridViewCellStyle.Font;
			this.ForeColor = dataGridViewCellStyle.ForeColor;
			this.BackColor = dataGridViewCellStyle.BackColor;
		}

		/// <summary>
		/// EditingControlValuedChanged
		/// </summary>
		public bool EditingControlValueChanged
		{
			get
			{
				return valueChanged;
			} 
			set 
			{
				valueChanged = value;
			}
		}

		#endregion
		
		private static HorizontalAlignment translateAlignment(DataGridViewContentAlignment align)
		{
			switch (align)
			{
				case DataGridViewContentAlignment.TopLeft: case DataGridViewContentAlignment.MiddleLeft: case DataGridViewContentAlignment.BottomLeft: return HorizontalAlignment.Left;
				case DataGridViewContentAlignment.TopCenter: case DataGridViewContentAlignment.MiddleCenter: case DataGridViewContentAlignment.BottomCenter: return HorizontalAlignment.Center;
				case DataGridViewContentAlignment.TopRight: case DataGridViewContentAlignment.MiddleRight: case DataGridViewContentAlignment.BottomRight:return HorizontalAlignment.Right;
				// NotSet and any other value not listed above throw.
				default: throw new ArgumentException("Error: Invalid Content Alignment!");
			}
		}

		/// <summary>
		/// InitializeComponent
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DaltedorDataGridViewSelectControl));
			((System.ComponentModel.ISupportInitialize)(this.m_popupDaten)).BeginInit();
			this.SuspendLayout();
			// 
			// maskedTextBox1
			// 
			resources.ApplyResources(this.maskedTextBox1, "maskedTextBox1");
			// 
			// DaltedorDataGridViewSelectControl
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "DaltedorDataGridViewSelectControl";
			((System.ComponentModel.ISupportInitialize)(this.m_popupDaten)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
