using System;
using System.Windows.Forms;
using System.Drawing;
using Com.MelsaTo.FormsFramework.Controls;

namespace Com.MelsaTo.FormsFramework.Controls
{
    /// <summary>
    /// Editing control hosted by DataGridViewDateTimePickerCell. The grid sets the row and grid
    /// references through the interface members.
    /// </summary>
    public class DataGridDateTimePicker : DateTimePicker, IDataGridViewEditingControl
    {
        // Change the value of the flag when the value of
        // the editing control changes.
        protected override void OnValueChanged(EventArgs eventargs)
        {
            valueChanged = true;
            // Tells the grid the cell is dirty so the value is committed. Before the grid has
            // assigned itself (the cell sets the first value), only the flag is set.
            if (dataGridView != null)
            {
                dataGridView.NotifyCurrentCellDirty(true);
            }
            base.OnValueChanged(eventargs);
        }

        private bool valueChanged = false;

        public DataGridDateTimePicker()
        {//Floskel aus der Doku von DNET abgeschrieben zur Gestaltung der Anzeige des 3. DateTime-Pickers
            Format = DateTimePickerFormat.Short;
        }

        #region IDataGridViewEditingControl

        DataGridView dataGridView;
        int rowIndex;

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

        public Cursor EditingPanelCursor
        {
            get
            {
                return this.Cursor;
            }
        }

        public object EditingControlFormattedValue
        {
            get
            {
                // Date and time, so the date-with-time column keeps the time when the value is
                // parsed back.
                return this.Value.ToString();
            }
            set
            {
                // Null is ignored. DateTime.Parse uses the current culture and throws on text it
                // cannot parse.
                if (value != null)
                {
                    this.Value = DateTime.Parse(value.ToString());
                }
            }
        }

        public object GetEditingControlFormattedValue(
            DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            this.Font = dataGridViewCellStyle.Font;
            this.CalendarForeColor = dataGridViewCellStyle.ForeColor;
            this.CalendarMonthBackground = dataGridViewCellStyle.BackColor;
        }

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

        public bool EditingControlWantsInputKey(
            Keys keys, bool dataGridViewWantsInputKey)
        {
            // Let the IDateTimePickerControl know that keys 
            // of type Keys.Up, Down, Left, Right, Home, End, PageUp or PageDown are used 
            // in the editing control. Rather than let the grid 
            // handle them.
            switch (keys & Keys.KeyCode)
            {
                case Keys.PageUp:
                case Keys.PageDown:
                case Keys.End:
                case Keys.Home:
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// No text to select, so nothing needs preparing.
        /// </summary>
        public void PrepareEditingControlForEdit(bool selectAll) { }

        public bool RepositionEditingControlOnValueChange
        {
            get
            {
                // The control keeps its size and position when the value changes.
                return false;
            }
        }
        #endregion
    }
}
