using System;
using System.Windows.Forms;

namespace Com.MelsaTo.FormsFramework.Controls
{
    /// <summary>
    /// Diese Klasse ist der DataGridView ColumnTyp für die DataGridViewDateTimePickerCell mit Datum und Uhrzeit.
    /// </summary>
    public class DataGridViewDateWithTimeColumn : DataGridViewColumn
    {
        /// <summary>
        /// Konstruktor für einen Column-Typ der ein DateWithTime anzeigt
        /// </summary>
        public DataGridViewDateWithTimeColumn() :
            base(new DataGridViewDateTimePickerCell("g"))//DateWithTime
        { 
        }

        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            // Same rule as the date column. The "g" format shows the current culture's short date
            // and short time.
            set
            {
                // Ensure that the cell used for the template is a DataGridViewDateTimePickerCell.
                if (value != null && !(value is DataGridViewDateTimePickerCell))
                {
                    throw new InvalidCastException("CellTemplate muss eine Instanz der DataGridViewDateTimePickerCell-Klasse oder einer davon abgeleiteten Klasse sein");
                }
                base.CellTemplate = value;
            }
        }
    }
}
