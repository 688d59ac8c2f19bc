using System;
using System.Windows.Forms;

namespace Com.MelsaTo.FormsFramework.Controls
{
    /// <summary>
    /// Diese Klasse ist der DataGridView ColumnTyp für die DataGridViewDateTimePickerCell.
    /// </summary>
    public class DataGridViewDateTimePickerColumn : DataGridViewColumn
    {
        /// <summary>
        /// Konstruktor für einen Column-Typ mit DateTimePicker dafuer muss das Binding auf DateTime gesetzt werden
        /// anderfalls klappt das ganze nicht
        /// </summary>
        public DataGridViewDateTimePickerColumn() :
            base(new DataGridViewDateTimePickerCell())
        { 
        }

        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            // Null and DataGridViewDateTimePickerCell or derived cells are passed through; any
            // other cell type throws.
            set
            {
                // Ensure that the cell used for the template is a DataGridViewDateTimePickerCell.
                if (value != null &&
                    !(value is DataGridViewDateTimePickerCell))
                {
                    throw new InvalidCastException("CellTemplate muss eine Instanz der DataGridViewDateTimePickerCell-Klasse oder einer davon abgeleiteten Klasse sein");
                }
                base.CellTemplate = value;
            }
        }
    }
}
