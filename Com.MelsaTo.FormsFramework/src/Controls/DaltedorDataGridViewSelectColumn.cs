/*
 * A grid column whose cells are DaltedorDataGridViewSelectCell. It holds the popup data table, the
 * key column name and a key-to-column map. The DataTable and EditControlColumn setters and
 * AddColumEntry write each value into the cell template and into this column's cell in every
 * current row. Later rows get these values from the template. When editing starts, a cell with no
 * value of its own falls back to the column's.
 */
using System.Windows.Forms;
using System.Data;
using System;
using System.Collections;

namespace Com.MelsaTo.FormsFramework.Controls
{
	/// <summary>
	/// Spalte mit Auswahl-Popup-Zellen.
	/// </summary>
	public class DaltedorDataGridViewSelectColumn : DataGridViewColumn
	{
		/// <summary>
		/// constructor
		/// </summary>
		public DaltedorDataGridViewSelectColumn()
			: base(new DaltedorDataGridViewSelectCell())
		{
		}

		/// <summary>
		/// CellTemplate
		/// </summary>
		public override DataGridViewCell CellTemplate
		{
			get
			{
				return base.CellTemplate;
			}
			set
			{
				// Ensure that the cell used for the template is a DataGridViewSelectCell.
                if (value != null && !typeof(DaltedorDataGridViewSelectCell).IsAssignableFrom(value.GetType()))
                {
                    // Any other template type is rejected because the setters below cast
                    // CellTemplate to DaltedorDataGridViewSelectCell. Null is let through.
                    throw new System.InvalidCastException("Cell type is not based upon the DataGridViewSelectCell.");
                }
                base.CellTemplate = value;
			}
		}

		private DataTable dataTable;

		/// <summary>
		/// DataTable
		/// </summary>
		public virtual DataTable DataTable
		{
			get
			{
				return dataTable;
			}
			set
			{
				// Setting the template covers rows added later. The loop below updates the rows
				// that already exist.
				dataTable = value;
				((DaltedorDataGridViewSelectCell)CellTemplate).DataTable = value;

				if (this.DataGridView != null && this.DataGridView.Rows != null)
				{
					DataGridViewCell dataGridViewCell;

					int count = this.DataGridView.Rows.Count;

					for (int rowIndex=0; rowIndex<count; rowIndex++)
					{
						// SharedRow reads the row without unsharing it. Cells of any other type in
						// this column are skipped.
						dataGridViewCell = this.DataGridView.Rows.SharedRow(rowIndex).Cells[this.Index];
						if (dataGridViewCell is DaltedorDataGridViewSelectCell)
						{
							((DaltedorDataGridViewSelectCell)dataGridViewCell).DataTable = value;
                        }
					}
				}
			}
		}
	
		private string editControlColumn;

		/// <summary>
		/// Name der Schlüsselspalte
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
				((DaltedorDataGridViewSelectCell)CellTemplate).EditControlColumn = value;

				if (this.DataGridView != null && this.DataGridView.Rows != null)
				{
					DataGridViewCell dataGridViewCell;

					int count = this.DataGridView.Rows.Count;
					
					for (int rowIndex=0; rowIndex<count; rowIndex++)
					{
						dataGridViewCell = this.DataGridView.Rows.SharedRow(rowIndex).Cells[this.Index];
						if (dataGridViewCell is DaltedorDataGridViewSelectCell)
						{
							((DaltedorDataGridViewSelectCell)dataGridViewCell).EditControlColumn = value;
                        }
					}
				}
			}
		}
		
		/// <summary>
		/// The map starts empty so AddColumEntry can be called at once. Cells receive this same
		/// instance, so later entries reach them as well.
		/// </summary>
		private Hashtable columnHt = new Hashtable();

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
		/// AddColumEntry
		/// </summary>
		/// <param name="key"></param>
		/// <param name="columnName"></param>
		public virtual void AddColumEntry(string key, string columnName)
		{
			// Hashtable.Add throws on a duplicate key, so each key can be added only once.
			columnHt.Add(key,columnName);
			((DaltedorDataGridViewSelectCell)CellTemplate).ColumnHt = columnHt;

			if (this.DataGridView != null && this.DataGridView.Rows != null)
			{
				DataGridViewCell dataGridViewCell;

				int count = this.DataGridView.Rows.Count;

				for (int rowIndex=0; rowIndex<count; rowIndex++)
				{
					dataGridViewCell = this.DataGridView.Rows.SharedRow(rowIndex).Cells[this.Index];
					if (dataGridViewCell is DaltedorDataGridViewSelectCell)
					{
						((DaltedorDataGridViewSelectCell)dataGridViewCell).ColumnHt = columnHt;
					}
				}
			}
		}		
	}
}
