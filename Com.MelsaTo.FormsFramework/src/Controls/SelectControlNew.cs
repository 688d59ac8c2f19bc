/*
 * Lets the user fill a text box by choosing a row from a DataTable given through setPopUpData. On
 * leaving the text box, the rows are filtered by a prefix LIKE on editControlColumn. One match
 * copies that row into the text box and into the cells or controls in columnToFillHt; zero or
 * several matches open SelectControlPopUpNew; empty text clears those targets. The select button
 * opens the same popup, and a chosen grid row is copied the same way. m_textBoxLeaving and
 * doSetTextBoxLeaving keep the lookup from repeating after it or a popup pick has run. A Text
 * binding set on this control is moved to the inner text box.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Com.MelsaTo.FormsFramework.Forms;
using Com.MelsaTo.FormsFramework.GuiConfig;
using Com.MelsaTo.FormsFramework.Utility.Feldhilfe;


namespace Com.MelsaTo.FormsFramework.Controls
{
    public class SelectControlNew : UserControl
    {
        /// <summary>
        /// Guard for the leave lookup: set after it runs, cleared by TextChanged and by Enter.
        /// </summary>
        protected bool m_textBoxLeaving = false;
        /// <summary>
        /// Baseline for DirtyStateChanged; InitText sets it together with the text.
        /// </summary>
        private string m_initText = "";
        /// <summary>
        /// Rows for the leave lookup and the popup; setPopUpData assigns a DataTable, so its items
        /// are DataRowView.
        /// </summary>
        protected BindingSource m_popupDaten = new BindingSource();
        protected bool m_editable=true;

        /// <summary>
        /// Maps a column name of the popup data to a DataGridViewCell or Control that receives that
        /// column's value; values of other types are skipped.
        /// </summary>
        protected Hashtable columnToFillHt;
        /// <summary>
        /// Column matched against the typed text and copied back into the text box; its values are
        /// cast to string.
        /// </summary>
        protected string editControlColumn;
        /// <summary>
        /// OpenPopUp sets this false after a pick so the next Enter keeps m_textBoxLeaving set;
        /// that Enter then restores it to true.
        /// </summary>
        protected bool doSetTextBoxLeaving = true;

        private System.ComponentModel.IContainer components = null;
        protected DaltedorMaskedTextBox maskedTextBox1;
        protected System.Windows.Forms.Button buttonSelect;

        public event EventHandler DirtyStateChanged;

        public System.Windows.Forms.ControlBindingsCollection  GetTextBoxDataBindings()
        {
            return maskedTextBox1.DataBindings;
        }

        public string EditControlColumn
        {
            get { return editControlColumn; }
            set { editControlColumn = value; }
        }

        public Hashtable ColumnToFillHt
        {
            get
            {
                // Created on first read. Internal code uses the field directly, so filling is
                // skipped until this getter is read or a table is assigned.
                if (columnToFillHt == null)
                {
                    columnToFillHt = new Hashtable();
                }
                return columnToFillHt;
            }
            set { columnToFillHt = value; }
        }
        

        

        public bool Editable
        {
            get { return m_editable; }
            set
            {
                m_editable = value;
            }
        }

        public string Format
        {
            get { return maskedTextBox1.Format; }
            set { maskedTextBox1.Format = value; }
        }

        public string FormatErrorText
        {
            get { return maskedTextBox1.FormatErrorText; }
            set { maskedTextBox1.FormatErrorText = value; }
        }

        public System.Drawing.Icon ErrorIcon
        {
            get { return maskedTextBox1.ErrorIcon; }
            set { maskedTextBox1.ErrorIcon = value; }
        }

        #region Contstructor

        public SelectControlNew()
        {
            InitializeComponent();
            if (Com.MelsaTo.FormsFramework.GuiConfig.GuiConfigHelper.UseGuiConfig)
            {
                this.maskedTextBox1.BorderStyle = (BorderStyle)Com.MelsaTo.FormsFramework.GuiConfig.GuiConfigHelper.GetControlLayout(Com.MelsaTo.FormsFramework.GuiConfig.GuiConfigHelper.ControlLayout.borderStyleTextBox);
            }
            // Handlers are wired only when DesignMode reports false.
            if (!this.DesignMode)
            {
                this.Enter += new EventHandler(SelectControl_Enter);
                this.Leave += new EventHandler(SelectControlNew_Leave);
                this.maskedTextBox1.Leave += new EventHandler(maskedTextBox1_Leave);
                this.BindingContextChanged +=new EventHandler(SelectControl_BindingContextChanged);
            }
        }

        private void SelectControl_BindingContextChanged(object sender, EventArgs e)
        {
            if (!this.DesignMode)
            {
                //Falls der SelectControl ein Text-Binding zur Datenbank hat, wird dieser vom SelectControl herunter zur MaskedTextBox durchgereicht
                if (this.DataBindings.Count > 0)
                {
                    Binding textBinding = null;
                    // If several Text bindings exist, the last one found is moved.
                    foreach (Binding b in this.DataBindings)
                    {
                        if (b.PropertyName.Equals("Text"))
                        {
                            textBinding = b;
                        }
                    }
                    if (textBinding != null)
                    {
                        // Rebuilt with the same source, member, formatting flag and update mode.
                        // Removing the original leaves no Text binding here, so later
                        // BindingContextChanged events find nothing to move.
                        Binding bindingObject = new Binding(textBinding.PropertyName, textBinding.DataSource, textBinding.BindingMemberInfo.BindingMember, textBinding.FormattingEnabled, textBinding.DataSourceUpdateMode);
                        this.maskedTextBox1.DataBindings.Add(bindingObject);
                        this.DataBindings.Remove(textBinding);
                    }
                }
            }
        }

        protected virtual void maskedTextBox1_Leave(object sender, EventArgs e)
        {
            // Runs once per edit: the flag stays set until the text changes or Enter clears it.
            if (!m_textBoxLeaving)
            {
                if (this.FindForm() != null && this.m_popupDaten != null)
                {
                    // Clearing an earlier filter first makes Count the total row count. With no
                    // rows nothing below runs, not even the clearing of targets.
                    m_popupDaten.RemoveFilter();
                    if (m_popupDaten.Count > 0)
                    {
                        if (this.maskedTextBox1.Text != string.Empty)
                        {
                            // Prefix search: for column Name and text O'Br* the filter is Name
                            // Like 'O''Br[*]*', which matches values beginning with O'Br*
                            // literally.
                            string bindingFilter = editControlColumn + " Like '" + EscapeLikeValue(this.maskedTextBox1.Text) + "*'";
                            //Dieser ist immer ein Wildcard search
                            m_popupDaten.Filter = bindingFilter;
                        }
                        else
                        {
                            //Filter entfernen weil kein Text eingegeben ist
                            m_popupDaten.RemoveFilter();
                        }
                        //Wenn genau ein Ergebnis angefunden worden ist
                        if (m_popupDaten.Count == 1 && this.maskedTextBox1.Text != string.Empty)
                        {
                            //dann gib diesen direkt zurück
                            object data = m_popupDaten[0];
                            if (data != null)
                            {
                                // Only DataRowView items are copied; DataTable sources always give
                                // this type.
                                if (data is DataRowView)
                                {
                                    DataRowView row = data as DataRowView;
                                    // The edit column's value is cast to string, so a DBNull there
                                    // throws InvalidCastException.
                                    string text = (string)row[editControlColumn];
                                    // Setting Text raises TextChanged, which clears
                                    // m_textBoxLeaving; the assignment at the end of the method
                                    // sets it again.
                                    this.maskedTextBox1.Text = text;

                                    //Die ColumnToFillHastable verwenden
                                    if (columnToFillHt != null)
                                    {
                                        foreach (string key in columnToFillHt.Keys)
                                        {   //DGVCell oder anderes Control??
                                            object columnObject = row[key];
                                            string content = null;
                                            if (columnObject != null && !(columnObject is DBNull))
                                            {
                                                // Non-null values are cast to string. Empty strings
                                                // become null, so targets are cleared rather than
                                                // set to "".
                                                content = (string)columnObject;
                                                if (string.IsNullOrEmpty(content)) { content = null; }
                                            }
                                            object target = columnToFillHt[key];
                                            if (target is DataGridViewCell)
                                            {
                                                ((DataGridViewCell)target).Value = content;
                                            }
                                            else if (target is Control)
                                            {
                                                ((Control)target).Text = content;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                            else if (this.maskedTextBox1.Text != string.Empty)
                            {
                        
                            // Reached for zero or several matches; the popup is anchored at this
                            // control. If nothing is chosen, focus returns to the text box.
                            if(!(OpenPopUp(this)))
                            {
                                this.maskedTextBox1.Focus();
                            }
                        }
                        else if (this.maskedTextBox1.Text == string.Empty)
                        {

                            // Empty text clears every target to null.
                            if (columnToFillHt != null)
                            {
                                foreach (string key in columnToFillHt.Keys)
                                {   //DGVCell oder anderes Control??
                                    object target = columnToFillHt[key];
                                    if (target is DataGridViewCell)
                                    {
                                        ((DataGridViewCell)target).Value = null;
                                    }
                                    else if (target is Control)
                                    {
                                        ((Control)target).Text = null;
                                    }
                                }
                            }
                        }
                    }
                }


                // Set even when no lookup ran, so leaving again without editing does nothing.
                m_textBoxLeaving = true;
            }
        }

        /// <summary>
        /// Escapes text for a DataColumn LIKE literal: [, ], * and % are wrapped in brackets and a
        /// single quote is doubled, so a[b' becomes a[[]b''.
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            StringBuilder escaped = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    case '[':
                    case ']':
                    case '*':
                    case '%':
                        escaped.Append('[').Append(c).Append(']');
                        break;
                    case '\'':
                        escaped.Append("''");
                        break;
                    default:
                        escaped.Append(c);
                        break;
                }
            }
            return escaped.ToString();
        }

        #endregion
        
        /// <summary>
        /// This constructor attaches only Enter and Leave. There is no lookup on leave and no Text
        /// binding hand-over; Leave only ends the help suppression that Enter starts.
        /// </summary>
        public SelectControlNew(bool textBoxVisible)
        {
            InitializeComponent();
            this.Enter += new EventHandler(SelectControl_Enter);
            this.Leave += new EventHandler(SelectControlNew_Leave);
            // With false only the button shows, though DrawSelectControl still sizes the hidden
            // box.
            this.maskedTextBox1.Visible = textBoxVisible;
        }

        /// <summary>
        /// Help is requested on entry. Further requests are then suppressed until
        /// SelectControlNew_Leave clears the flag.
        /// </summary>
        private void SelectControl_Enter(object sender, EventArgs e)
        {
            FeldhilfeManager.FeldHilfe.HelpRequested( sender );

            FeldhilfeManager.FeldHilfe.SuppressHelpRequest = true;
            // After a popup pick this is false: this Enter keeps the guard set so the lookup does
            // not repeat, and restores the flag for later entries.
            if (doSetTextBoxLeaving)
            {
                m_textBoxLeaving = false;
            }
            else
            {
                doSetTextBoxLeaving = true;
            }
            
        }

        private void SelectControlNew_Leave(Object sender, EventArgs e)
        {
            FeldhilfeManager.FeldHilfe.SuppressHelpRequest = false;
        }


        #region swm
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            DrawSelectControl();
        }

        /// <summary>
        /// Zeichnet das Control
        /// </summary>
        private void DrawSelectControl()
        {
            // Runs on every paint so the text box, a 5 px gap and the button fill the width: 200
            // px with a 25 px button gives a 170 px box.
            int dist = 5; //Abstand Textbox und Button
            this.maskedTextBox1.Width = this.Width - buttonSelect.Width - dist;
        }

        /// <summary>
        /// Ermittelt die Bildschirm-Position des übergebenen Controls.
        /// Hierbei ist egal ob sich das Control in einem Control, oder
        /// GroupBox befindet.
        /// </summary>
        protected Point GetScreenPositionOfControl(Control control)
        {
            // Adds each ancestor's location up to the form, giving form client coordinates: a
            // control at (10,5) in a GroupBox at (20,30) gives (30,35), which PointToScreen then
            // converts. Throws ArgumentException when the control has no form.
            int controlX = control.Location.X;
            int controlY = control.Location.Y;

            Form parentForm = control.FindForm();
            if (parentForm != null)
            {
                Control tmpControl = control.Parent;
                while (tmpControl != parentForm)
                {
                    controlX += tmpControl.Location.X;
                    controlY += tmpControl.Location.Y;
                    tmpControl = tmpControl.Parent;
                }

                return parentForm.PointToScreen(new Point(controlX, controlY));
            }
            else
            {
                throw new ArgumentException(global::MultiLang.ml.ml_string(173, "Kein ParentForm!"));
            }
        }

        /// <summary>
        /// öffnet die PopUp
        /// </summary>
        protected virtual void buttonSelect_Click(object sender, EventArgs e)
        {
            // sender is the button, so the popup is anchored at the button.
            OpenPopUp(sender);
        }

        private bool OpenPopUp(object sender)
        {
            bool ret = false;
            // Without a data source no popup opens and false is returned.
            if (m_popupDaten.DataSource != null)
            {
                SelectControlPopUpNew popup = new SelectControlPopUpNew(this.GetScreenPositionOfControl(sender as Control), this.ParentForm.Width, editControlColumn, columnToFillHt);
                popup.GridBindingSource = this.m_popupDaten;
                popup.CurrentValue = this.maskedTextBox1.Text;

                // Only OK with a selected row changes anything; any other result keeps the text
                // and targets as they were.
                switch (popup.ShowDialog())
                {
                    case DialogResult.OK:
                        if (popup.SelectedRow != null)
                        {
                            DataGridViewRow selectedRow = popup.SelectedRow;
                            
                            // Cell values are cast to string, as in the leave lookup.
                            string text = (string)(selectedRow.Cells[editControlColumn].Value);
                            this.maskedTextBox1.Text = text;

                            //Die ColumnToFillHt verwenden
                            if (columnToFillHt != null)
                            {
                                foreach (object key in columnToFillHt.Keys)
                                {   //DGVCell oder anderes Control??
                                    text = null;
                                    string columnKey = (string)key;
                                    object columnObject = selectedRow.Cells[columnKey].Value;
                                    if (columnObject != null && !(columnObject is DBNull))
                                    {
                                        text = (string)columnObject;
                                    }
                                    // DBNull and empty values both reach the targets as null.
                                    if(string.IsNullOrEmpty(text)) { text = null; }
                                    object target = columnToFillHt[key];
                                    if (target is DataGridViewCell)
                                    {
                                        ((DataGridViewCell)target).Value = text;
                                    }
                                    else if (target is Control)
                                    {
                                        ((Control)target).Text = text;
                                    }
                                }
                            }
                            ret = true;
                            // Comes after the text is set, whose TextChanged cleared the guard.
                            // Setting it here makes the Leave after the dialog skip the lookup,
                            // and doSetTextBoxLeaving false protects it from the next Enter.
                            m_textBoxLeaving = true;
                            doSetTextBoxLeaving = false;
                        }
                        break;

                    case DialogResult.Cancel:
                        break;
                }
                // A form shown with ShowDialog is not disposed when it closes, so it is disposed
                // here whatever the result.
                popup.Dispose();
            }
            return ret;
        }
        #endregion

        /// <summary>
        /// Reads and writes the inner text box; BindingContextChanged moves any Text binding there.
        /// </summary>
        [Bindable(true)]
        public override string Text
        {
            get { return maskedTextBox1.Text; }
            set { maskedTextBox1.Text = value; }
        }

        public string InitText
        {
            get { return m_initText; }
            set 
            { 
                m_initText = value;
                // The TextChanged raised here finds text equal to the new baseline, so no
                // DirtyStateChanged fires.
                this.maskedTextBox1.Text = value;
            }
        }

        #region public methodes

        /// <summary>
        /// Überträgt die Daten für die PopUp, wird auch verwendet,
        /// um die Daten für die PopUp von außen zu setzen
        /// </summary>
        public void setPopUpData(System.Data.DataTable data)
        {
            // Rows are wrapped by m_popupDaten, so the leave lookup and popup see them as
            // DataRowView items.
            m_popupDaten.DataSource = data;
        }


        #endregion

        /// <summary>
        /// Shared by the text box and the button, but it tests this control's Enabled; with
        /// Editable false, any Enabled change of either part disables the whole control while it is
        /// enabled.
        /// </summary>
        private void maskedTextBox1_EnabledChanged( Object sender, EventArgs e)
        {
            if( !Editable && Enabled)
            {
                Enabled = false;
            }
        }

        private void maskedTextBox1_TextChanged(Object sender, EventArgs e)
        {
            // Any text change re-arms the leave lookup.
            m_textBoxLeaving = false;
            // Raised on every change that leaves the text different from InitText, not only the
            // first one; a null InitText suppresses it.
            if ((m_initText != null) && !m_initText.Equals(maskedTextBox1.Text) && (DirtyStateChanged != null))
            {
                DirtyStateChanged(this, e);
            }
          }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectControlNew));
            this.maskedTextBox1 = new DaltedorMaskedTextBox();
            this.buttonSelect = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // maskedTextBox1
            // 
            this.maskedTextBox1.Editable = true;
            this.maskedTextBox1.ErrorIcon = null;
            this.maskedTextBox1.Format = "";
            this.maskedTextBox1.FormatErrorText = "Format stimmt nicht überein.";
            this.maskedTextBox1.InitText = "";
            resources.ApplyResources(this.maskedTextBox1, "maskedTextBox1");
            this.maskedTextBox1.Name = "maskedTextBox1";
            this.maskedTextBox1.EnabledChanged += new System.EventHandler(this.maskedTextBox1_EnabledChanged);
            this.maskedTextBox1.TextChanged += new System.EventHandler(this.maskedTextBox1_TextChanged);
            // 
            // buttonSelect
            // 
            resources.ApplyResources(this.buttonSelect, "buttonSelect");
            this.buttonSelect.Name = "buttonSelect";
            this.buttonSelect.UseVisualStyleBackColor = true;
            this.buttonSelect.Click += new System.EventHandler(this.buttonSelect_Click);
            this.buttonSelect.EnabledChanged += new System.EventHandler(this.maskedTextBox1_EnabledChanged);
            // 
            // SelectControlNew
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonSelect);
            this.Controls.Add(this.maskedTextBox1);
            this.Name = "SelectControlNew";
            this.ResumeLayout(false);
            this.PerformLayout();
        }


    }
}
