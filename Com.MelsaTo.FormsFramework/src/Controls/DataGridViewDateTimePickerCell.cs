/*
 * Grid cell edited through a DataGridDateTimePicker; it holds DateTime values, formats them with
 * the cell style format and loads the picker from the formatted value when editing starts.
 */
using System;
using System.Windows.Forms;

namespace Com.MelsaTo.FormsFramework.Controls
{
    /// <summary>
    /// DataGridView-Zelle, die zum Editieren einen DataGridDateTimePicker verwendet
    /// </summary>
    public class DataGridViewDateTimePickerCell : DataGridViewTextBoxCell
    {
        // Konstruktor der Klasse:
        public DataGridViewDateTimePickerCell()
        {
            //Floskel aus der Doku von DNET abgeschrieben
            // Use the short date format.
            this.Style.Format = "d";
        }

        /// <summary>
        /// Takes a format string such as "g", which the date-with-time column passes so time is
        /// shown too.
        /// </summary>
        public DataGridViewDateTimePickerCell(string cellFormat)
        {
            // Use the given format.
            this.Style.Format = cellFormat;
        }

        public override void InitializeEditingControl(int rowIndex, object
            initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            DataGridDateTimePicker ctl =
                DataGridView.EditingControl as DataGridDateTimePicker;
            // A non-empty formatted value is parsed back to a date with Convert.ToDateTime.
            if ((initialFormattedValue != null) && (initialFormattedValue.ToString().Length > 0))
            {
                ctl.Value = Convert.ToDateTime(initialFormattedValue);
            }
            else 
            {//99.99.9999; 31.12.9999; default values are non-useful
                // A null or empty value puts the picker on its earliest allowed date.
                ctl.Value = ctl.MinDate;
            }
            base.InitializeEditingControl(rowIndex, initialFormattedValue,
                dataGridViewCellStyle);
        }

        /// <summary>
        /// The grid creates and reuses an editing control of this type for the cell.
        /// </summary>
        public override Type EditType
        {
            get
            {
                return typeof(DataGridDateTimePicker);
            }
        }

        public override Type ValueType
        {
            get
            {
                return typeof(DateTime);
            }
        }

        /// <summary>
        /// New rows start with the current date and time.
        /// </summary>
        public override object DefaultNewRowValue
        {
            get
            {
                return DateTime.Now;
            }
        }
    }
}
