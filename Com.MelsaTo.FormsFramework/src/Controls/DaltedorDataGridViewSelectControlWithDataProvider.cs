/*
 * Editing control the grid hosts for select cells: the select control with the
 * IDataGridViewEditingControl members added. On Enter it copies the current cell's value into the
 * text box and builds the fill map from ColumnHt. The map pairs each source column name with the
 * current row's cell in the mapped grid column, so a lookup writes straight into sibling cells.
 * Each text change is written into the current cell and reported to the grid as a dirty cell, and
 * Leave writes the text once more. ColumnHt and EditingControlDataGridView must be set before
 * these handlers run; the cell's InitializeEditingControl and the grid set them.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Com.MelsaTo.FormsFramework.Forms;


namespace Com.MelsaTo.FormsFramework.Controls
{
    public class DaltedorDataGridViewSelectControlWithDataProvider : SelectControlWithDataProvider, IDataGridViewEditingControl
    {
        /// <summary>
        /// These fields back EditingControlRowIndex and EditingControlDataGridView, which the grid
        /// assigns.
        /// </summary>
        protected int rowIndex;
        protected DataGridView dataGridView;

        /// <summary>
        /// Set by NotifyDataGridViewOfValueChange, then read and cleared by the grid through
        /// EditingControlValueChanged.
        /// </summary>
        protected bool valueChanged = false;

        
        
        private Hashtable columnHt;
        public Hashtable ColumnHt
        {
            get { return columnHt; }
            set { columnHt = value; }
        }


        #region Konstruktion
        /// <summary>
        /// Konstruktor
        /// </summary>
        public DaltedorDataGridViewSelectControlWithDataProvider()
        {
            // These handlers run after those the base constructor attaches to the same events. No
            // border and Fill docking let the text box blend into the cell and cover it.
            this.Enter += DataGridViewSelectControl_Enter;
            this.Leave += DaltedorDataGridViewSelectControlWithDataProvider_Leave;
            this.maskedTextBox1.BorderStyle = BorderStyle.None;

            this.maskedTextBox1.TextChanged += new EventHandler(maskedTextBox1_TextChanged);
            this.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Copies every keystroke into the current cell, raises the control's TextChanged through
        /// the base implementation, then marks the cell dirty. It needs the grid and a current
        /// cell.
        /// </summary>
        private void maskedTextBox1_TextChanged(object sender, EventArgs e)
        {
            this.dataGridView.CurrentCell.Value = this.maskedTextBox1.Text;
            base.OnTextChanged(e);
            NotifyDataGridViewOfValueChange();
        }

        /// <summary>
        /// Leaves the cell holding whatever the text box holds as focus goes, including text a
        /// lookup put there.
        /// </summary>
        void DaltedorDataGridViewSelectControlWithDataProvider_Leave(object sender, EventArgs e)
        {
            EditingControlDataGridView.CurrentCell.Value = this.maskedTextBox1.Text;
        }

        private void DataGridViewSelectControl_Enter(object sender, EventArgs e)
        {
            // Null and DBNull (a new or empty data row) give empty text; other values their string form.
            maskedTextBox1.Text = Convert.ToString(((IDataGridViewEditingControl) sender).EditingControlDataGridView.CurrentCell.Value);
            // Builds a new map on each Enter, since the current row changes between edits.
            // Example: ColumnHt {"A" → "ColB"} gives {"A" → the current row's ColB cell}, so
            // column A of a lookup result lands in that cell. ColumnHt must not be null, and each
            // of its values must name a column of the grid.
            Hashtable columnToFillHashTable = new Hashtable();
            foreach (object key in columnHt.Keys)
            {
                DataGridViewCell tempCell = ((IDataGridViewEditingControl) sender).EditingControlDataGridView.CurrentRow.Cells[(string) columnHt[key]];
                columnToFillHashTable.Add((string) key, tempCell);
            }
            ColumnToFillHt = columnToFillHashTable;
        }
        #endregion

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);

            // Let the DataGridView know about the value change
            NotifyDataGridViewOfValueChange();
        }

        /// <summary>
        /// Sets the flag the grid reads through EditingControlValueChanged. NotifyCurrentCellDirty
        /// makes the grid treat the cell as holding an uncommitted change. The null check covers
        /// calls made before the grid has been assigned.
        /// </summary>
        protected virtual void NotifyDataGridViewOfValueChange()
        {
            valueChanged = true;
            if (dataGridView != null)
            {
                dataGridView.NotifyCurrentCellDirty(true);
            }
        }

        public Cursor EditingPanelCursor
        {
            get { return Cursors.IBeam; }
        }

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

        // Implements the 
        // IDataGridViewEditingControl.EditingControlFormattedValue 
        // property.
        public object EditingControlFormattedValue
        {
            get
            {
                return Text;
            }
            // Setting Text goes to the text box, whose TextChanged handler also writes the current
            // cell.
            set
            {
                Text = value.ToString();
                NotifyDataGridViewOfValueChange();
            }
        }

        // Implements the 
        // IDataGridViewEditingControl.GetEditingControlFormattedValue 
        // method.
        public object GetEditingControlFormattedValue(
            DataGridViewDataErrorContexts context)
        {
            return Text;
        }

        // Implements the 
        // IDataGridViewEditingControl.EditingControlWantsInputKey method.
        public bool EditingControlWantsInputKey(
            Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Let the control handle the keys listed.
            switch (keyData & Keys.KeyCode)
            {
                // The caret keys and Delete stay with the text box whatever the grid wants.
                // Masking with Keys.KeyCode drops modifiers first, so Shift+Left counts as Left.
                // Any other key, such as Up or Tab, goes to the grid when the grid wants it.
                case Keys.Left:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                case Keys.Delete:
                    return true;
                default:
                    return !dataGridViewWantsInputKey;
            }
        }

        // Implements the IDataGridViewEditingControl
        // .PrepareEditingControlForEdit method.
        public void PrepareEditingControlForEdit(bool selectAll)
        {
            // No preparation needs to be done.
        }

        // Implements the IDataGridViewEditingControl
        // .RepositionEditingControlOnValueChange property.
        public bool RepositionEditingControlOnValueChange
        {
            get
            {
                // The grid does not re-lay out the control when its value changes.
                return false;
            }
        }

        // Implements the IDataGridViewEditingControl
        // .EditingControlRowIndex property.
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

        // Implements the IDataGridViewEditingControl
        // .ApplyCellStyleToEditingControl method.
        public void ApplyCellStyleToEditingControl(
            DataGridViewCellStyle dataGridViewCellStyle)
        {
            // Only font and colours are taken from the cell style; alignment and padding are not
            // applied.
            this.Font = dataGridViewCellStyle.Font;
            this.ForeColor = dataGridViewCellStyle.ForeColor;
            this.BackColor = dataGridViewCellStyle.BackColor;
        }

        // Implements the IDataGridViewEditingControl.EditingControlValueChanged property.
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

        private static HorizontalAlignment translateAlignment(DataGridViewContentAlignment align)
        {
            switch (align)
            {
                case DataGridViewContentAlignment.TopLeft:
                case DataGridViewContentAlignment.MiddleLeft:
                case DataGridViewContentAlignment.BottomLeft:
                    return HorizontalAlignment.Left;
                case DataGridViewContentAlignment.TopCenter:
                case DataGridViewContentAlignment.BottomCenter:
                case DataGridViewContentAlignment.MiddleCenter:
                    return HorizontalAlignment.Center;
                case DataGridViewContentAlignment.TopRight:
                case DataGridViewContentAlignment.MiddleRight:
                case DataGridViewContentAlignment.BottomRight:
                    return HorizontalAlignment.Right;
                default:
                    throw new ArgumentException("Error: Invalid Content Alignment!");
            }
        }



        #region Hack

        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DaltedorDataGridViewSelectControlWithDataProvider));
            ((ISupportInitialize)(this.m_popupDaten)).BeginInit();
            this.SuspendLayout();

            resources.ApplyResources(this.maskedTextBox1, "maskedTextBox1");

            resources.ApplyResources(this, "$this");
            Name = "DaltedorDataGridViewSelectControlWithDataProvider";
            ((ISupportInitialize)(this.m_popupDaten)).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion

    }
}
