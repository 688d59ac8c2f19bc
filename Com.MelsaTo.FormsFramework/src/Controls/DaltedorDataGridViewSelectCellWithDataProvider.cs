/*
 * Grid cell whose editing is done by the select control. When editing starts, the cell gives the
 * hosted control three settings: a data provider, a map of columns to fill and the name of the
 * edit column. Each setting comes from the cell when the cell has its own value, and otherwise
 * from its owning column. The column's setters also push their values into the cells, so the two
 * usually agree.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Com.MelsaTo.FormsFramework.DataProvider;

namespace Com.MelsaTo.FormsFramework.Controls
{

    public class DaltedorDataGridViewSelectCellWithDataProvider : DataGridViewTextBoxCell
    {
        /// <summary>
        /// Cell-level settings. Each stays null until it is set here or by the owning column, and
        /// null means InitializeEditingControl falls back to the column's value.
        /// </summary>
        private Hashtable columnHt;
        private string editControlColumn;
        private ISelectControlDataProvider _dataProvider;

        public virtual ISelectControlDataProvider DataProvider
        {
            get { return _dataProvider; }
            set { _dataProvider = value; }
        }

        public string EditControlColumn
        {
            get { return editControlColumn; }
            set { editControlColumn = value; }
        }

        public Hashtable ColumnHt
        {
            get { return columnHt; }
            set { columnHt = value; }
        }



        /// <summary>
        /// Runs when the grid starts editing this cell, after the grid has placed the control of
        /// EditType in DataGridView.EditingControl. The three settings are chosen one by one: a
        /// cell with its own DataProvider but a null ColumnHt hands the control its own provider
        /// and the column's map. When the owning column is not the select column, nothing is
        /// assigned to the control.
        /// </summary>
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue,
                                                      DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            DaltedorDataGridViewSelectControlWithDataProvider ctl =
                DataGridView.EditingControl as DaltedorDataGridViewSelectControlWithDataProvider;

            DataGridViewColumn dataGridViewColumn = OwningColumn;
            if(dataGridViewColumn is DaltedorDataGridViewSelectColumnWithDataProvider)
            {
                DaltedorDataGridViewSelectColumnWithDataProvider column = (DaltedorDataGridViewSelectColumnWithDataProvider) dataGridViewColumn;

                if (this._dataProvider == null)
                {
                    ctl.DataProvider = column.DataProvider;
                }
                else
                {
                    ctl.DataProvider = this.DataProvider;
                }

                if (columnHt == null)
                {
                    ctl.ColumnHt = column.ColumnHt;
                }
                else
                {
                    ctl.ColumnHt = columnHt;
                }

                if (editControlColumn == null)
                {
                    ctl.EditControlColumn = column.EditControlColumn;
                }
                else
                {
                    ctl.EditControlColumn = editControlColumn;
                }
            }
            
        }

        // The DataGridView calls the EditType method to determine the 
        // type of the cell's editing control. 
        public override Type EditType
        {
            get
            {
                // Return the type of the editing control that this cell uses. 
                return typeof(DaltedorDataGridViewSelectControlWithDataProvider);
            }
        }
    }
}
