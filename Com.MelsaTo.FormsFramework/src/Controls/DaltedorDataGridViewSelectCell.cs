using System.Windows.Forms;
using System.Data;
using System;
using System.Collections;

namespace Com.MelsaTo.FormsFramework.Controls
{
	/// <summary>
	/// Zelle mit Auswahl-Popup als Editing-Control.
	/// </summary>
	public class DaltedorDataGridViewSelectCell : DataGridViewTextBoxCell 
	{
		/// <summary>
		/// EditControlType
		/// </summary>
		public override System.Type EditType
		{
            get
            {
                // The grid uses this control type whenever a cell of this kind enters edit mode.
                return typeof(DaltedorDataGridViewSelectControl);
            }
		}

		private DataTable dataTable;

		/// <summary>
		/// Tabelle, deren Rows im Dialog aufgelistet werden
		/// Darf nicht null sein!
		/// </summary>
		public virtual DataTable DataTable
		{
			get
			{
				return dataTable;
			}
			set
			{
				dataTable = value;
            }
		}
		
		private System.Collections.Hashtable columnHt;
		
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
		
		private string editControlColumn;


		/// <summary>
		/// Schlüsselspalte der datatable
		/// </summary>
		public string EditControlColumn
		{
			get
			{
				return editControlColumn;
			}
			set
			{
				editControlColumn = value;
			}
		}
		
		/// <summary>
		/// contructor
		/// </summary>
		public DaltedorDataGridViewSelectCell()
		{
			// Null means the table of the owning column is used.
			dataTable = null;
		}

		/// <summary>
		/// Passes in the popup list, and initalizes the base and data member variables.
		/// </summary>
		/// <param name="rowIndex"></param>
		/// <param name="initialFormattedValue"></param>
		/// <param name="dataGridViewCellStyle"></param>
		public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
		{
			base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

			// The editing control is expected to be an DaltedorDataGridViewSelectControl. Otherwise
			// ctl is null.
			DaltedorDataGridViewSelectControl ctl = this.DataGridView.EditingControl as DaltedorDataGridViewSelectControl;
			
				// If the cell has no defined datasource, use the column's.
			DataGridViewColumn column = this.OwningColumn;
			
			// For each setting, a value on the cell wins and null falls back to the column. In any
			// other column type, the control keeps its previous settings.
			if ( column is DaltedorDataGridViewSelectColumn)
			{
				DaltedorDataGridViewSelectColumn nuCol  = column as DaltedorDataGridViewSelectColumn;
				if (dataTable == null)
				{
					// Assigning the table reloads the popup data at once.
					ctl.DataTable = nuCol.DataTable;
				}
				else
				{
				ctl.DataTable = dataTable;
                }

				if (columnHt == null)
				{
					ctl.ColumnHt = nuCol.ColumnHt;
				}
				else
				{
					ctl.ColumnHt = columnHt;
                }

				if (editControlColumn == null)
				{
					ctl.EditControlColumn = nuCol.EditControlColumn;
                }
				else
				{
					ctl.EditControlColumn = editControlColumn;
				}
			}
		}
	}
}
