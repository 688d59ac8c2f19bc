/*
 * Grid column that holds the default settings for select cells: a data provider, a map from source
 * column names to grid column names, and the name of the edit column. Setting the edit column or
 * the provider, or adding a map entry, writes the value into the cell template and into this
 * column's cell in every row, so new and existing cells agree. The template is always a select
 * cell or null: the constructor creates one and the CellTemplate setter rejects other types.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Com.MelsaTo.FormsFramework.DataProvider;

namespace Com.MelsaTo.FormsFramework.Controls
{
   
    public class DaltedorDataGridViewSelectColumnWithDataProvider : DataGridViewColumn
    {
        private string editControlColumn;
        /// <summary>
        /// Starts empty so AddColumEntry can add to it at once. The same table object is handed to
        /// the template and the cells, so they see later entries too.
        /// </summary>
        private Hashtable columnHt = new Hashtable();
        private ISelectControlDataProvider _dataProvider;

        public string EditControlColumn
        {
            get { return editControlColumn; }
            set
            {
                editControlColumn = value;
                ((DaltedorDataGridViewSelectCellWithDataProvider) CellTemplate).EditControlColumn = value;
                // Runs only when the column sits in a grid. SharedRow reads rows without unsharing
                // them, and a shared cell stands for every row that shares it, so one assignment
                // covers them all. Cells of other types in this column are skipped.
                if (DataGridView != null && DataGridView.Rows != null)
                {
                    int count = DataGridView.Rows.Count;
                    for (int i = 0; i < count; i++)
                    {
                        DataGridViewCell cell = DataGridView.Rows.SharedRow(i).Cells[Index];
                        if (cell is DaltedorDataGridViewSelectCellWithDataProvider)
                        {
                            ((DaltedorDataGridViewSelectCellWithDataProvider) cell).EditControlColumn = value;
                        }
                        
                    }
                }
            }
        }

        public Hashtable ColumnHt
        {
            get
            {
                return columnHt;
            }
            // Replaces only the column's own table. The template and the existing cells keep the
            // table they were given; only cells whose own map is null reach this one, through the
            // fallback in InitializeEditingControl.
            set
            {
                columnHt = value;
                
            }
        }

        /// <summary>
        /// The key is a column name in the provider's result rows, and the value is the grid column
        /// whose cell in the current row receives it, as the editing control's Enter builds its
        /// fill map. Hashtable.Add throws on a duplicate key before anything is passed on.
        /// </summary>
        public virtual void AddColumEntry(string key, string columnName)
        {
            columnHt.Add(key,columnName);
            
            ((DaltedorDataGridViewSelectCellWithDataProvider)CellTemplate).ColumnHt = columnHt;
            if (DataGridView != null && DataGridView.Rows != null)
            {
                int count = DataGridView.Rows.Count;
                for (int i = 0; i < count; i++)
                {
                    DataGridViewCell cell = DataGridView.Rows.SharedRow(i).Cells[Index];
                    if(cell is DaltedorDataGridViewSelectCellWithDataProvider)
                    {
                        ((DaltedorDataGridViewSelectCellWithDataProvider)cell).ColumnHt = columnHt;
                    }
                    
                }
            }
        }

        /// <summary>
        /// Uses a select cell as template from the start, so the casts of CellTemplate in the
        /// setters hold.
        /// </summary>
        public DaltedorDataGridViewSelectColumnWithDataProvider() : base(new DaltedorDataGridViewSelectCellWithDataProvider())
        {
        }

        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            // Null passes the check; any cell that is not a select cell or derived from one is
            // rejected.
            set
            {
                // Ensure that the cell used for the template is a DaltedorDataGridViewSelectCellWithDataProvider.
                if (value != null &&
                    !typeof(DaltedorDataGridViewSelectCellWithDataProvider).IsAssignableFrom(value.GetType()))
                {
                    throw new InvalidCastException("Cell type is not based upon the DataGridViewSelectCell.");
                }
                base.CellTemplate = value;
            }
        }

        public virtual ISelectControlDataProvider DataProvider
        {
            get
            {
                return _dataProvider;
            }
            set
            {
                _dataProvider = value;
                ((DaltedorDataGridViewSelectCellWithDataProvider)CellTemplate).DataProvider = value;
                if (DataGridView != null && DataGridView.Rows != null)
                {
                    int count = DataGridView.Rows.Count;
                    for (int i = 0; i < count; i++)
                    {
                        DataGridViewCell cell = DataGridView.Rows.SharedRow(i).Cells[Index];
                        if (cell is DaltedorDataGridViewSelectCellWithDataProvider)
                        {
                            ((DaltedorDataGridViewSelectCellWithDataProvider)cell).DataProvider = value;
                        }
                        
                    }
                }
            }
        }
    }
}
