/*
 * Lookup field made of a masked text box and a select button. When the text box is left with text
 * in it, the data provider is queried with that text. Exactly one result row fills the field at
 * once; otherwise a modal popup lets the user choose. A fill writes the edit column's value into
 * the text box and each column named in the fill map into its target: a grid cell, a combo box or
 * any other control. m_textBoxLeaving limits lookups to one per entry or text change, and
 * DirtyStateChanged reports text that differs from InitText.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Com.MelsaTo.FormsFramework.DataProvider;
using Com.MelsaTo.FormsFramework.Forms;
using Com.MelsaTo.FormsFramework.GuiConfig;
using Com.MelsaTo.FormsFramework.Utility.Feldhilfe;
using MultiLang;

namespace Com.MelsaTo.FormsFramework.Controls
{
    public class SelectControlWithDataProvider : UserControl
    {
        /// <summary>
        /// Baseline for the dirty check in maskedTextBox1_TextChanged.
        /// </summary>
        private string m_initText = "";
        protected BindingSource m_popupDaten = new BindingSource();
        /// <summary>
        /// True once a lookup has run for the current text; cleared on Enter and on every text
        /// change.
        /// </summary>
        private bool m_textBoxLeaving;
        /// <summary>
        /// Maps a source column name of the result rows to the object that receives its value.
        /// </summary>
        private Hashtable columnToFillHt;
        private string editControlColumn;

        private bool m_editable = true;

        private IContainer components;
        protected DaltedorMaskedTextBox maskedTextBox1;
        protected Button buttonSelect;

        public event EventHandler DirtyStateChanged;

        #region Properties

        private ISelectControlDataProvider _dataProvider;
  
        /// <summary>
        /// Set-only. It must be set before a lookup runs, since maskedTextBox1_Leave and the popup
        /// both use it.
        /// </summary>
        public ISelectControlDataProvider DataProvider
        {
            set
            {
                _dataProvider = value;
            }
        }

        public ControlBindingsCollection GetTextBoxDataBindings()
        {
            return this.maskedTextBox1.DataBindings;
        }

      
        public string EditControlColumn
        {
            get { return editControlColumn; }
            set { editControlColumn = value; }
        }

        /// <summary>
        /// Lazily created here. OpenPopUp and the fill methods read the field instead, so they see
        /// null until this property has been read or set.
        /// </summary>
        public Hashtable ColumnToFillHt
        {
            get
            {
                if(columnToFillHt == null)
                {
                    columnToFillHt = new Hashtable();
                }
                return columnToFillHt;
            }
            set
            {
                columnToFillHt = value;
            }
        }

        /// <summary>
        /// When false, maskedTextBox1_EnabledChanged keeps the control disabled.
        /// </summary>
        public bool Editable
        {
            get { return this.m_editable; }
            set { this.m_editable = value; }
        }

        public string Format
        {
            get { return this.maskedTextBox1.Format; }
            set { this.maskedTextBox1.Format = value; }
        }

        public string FormatErrorText
        {
            get { return this.maskedTextBox1.FormatErrorText; }
            set { this.maskedTextBox1.FormatErrorText = value; }
        }

        public Icon ErrorIcon
        {
            get { return this.maskedTextBox1.ErrorIcon; }
            set { this.maskedTextBox1.ErrorIcon = value; }
        }

        #endregion

        #region Konstruktion

        /// <summary>
        /// Konstruktor
        /// </summary>
        public SelectControlWithDataProvider()
        {
            InitializeComponent();
            if (GuiConfigHelper.UseGuiConfig)
            {
                // The configured value is cast straight to a border style.
                this.maskedTextBox1.BorderStyle =
                (System.Windows.Forms.BorderStyle)
                GuiConfigHelper.GetControlLayout(GuiConfigHelper.ControlLayout.borderStyleTextBox);
            }
            if(!DesignMode)
            {
                // Enter and Leave manage field help, the text box's Leave runs the lookup, and
                // BindingContextChanged moves a Text binding onto the text box.
                this.Enter += SelectControl_Enter;
                this.Leave += SelectControlWithDataProvider_Leave;
                this.maskedTextBox1.Leave += maskedTextBox1_Leave;
                this.BindingContextChanged += SelectControl_BindingContextChanged;
            }

        }

        /// <summary>
        /// This constructor wires only Enter and Leave (which ends the help suppression). There is
        /// no lookup on leave, no binding move, and no configured border.
        /// </summary>
        public SelectControlWithDataProvider(bool textBoxVisible)
        {
            InitializeComponent();
            this.Enter += SelectControl_Enter;
            this.Leave += SelectControlWithDataProvider_Leave;
            // Hiding the text box leaves the button as the only visible part.
            maskedTextBox1.Visible = textBoxVisible;
        }

        void SelectControl_BindingContextChanged(object sender, EventArgs e)
        {

            // Takes the last binding on Text and rebuilds it on the text box with the same source,
            // member, formatting and update mode. It then removes the original, so the data source
            // talks to the text box directly. Once the original is removed, later calls find no
            // Text binding and do nothing.
            if (!DesignMode && DataBindings.Count > 0)
            {
                Binding binding = null;
                foreach (Binding currentBinding in this.DataBindings)
                {
                    if (currentBinding.PropertyName.Equals("Text"))
                    {
                        binding = currentBinding;
                    }
                }

                if (binding != null)
                {
                    Binding textBoxBinding = new Binding(binding.PropertyName,binding.DataSource,binding.BindingMemberInfo.BindingMember,binding.FormattingEnabled,binding.DataSourceUpdateMode);
                    this.maskedTextBox1.DataBindings.Add(textBoxBinding);
                    this.DataBindings.Remove(binding);
                }    
                
            }
        }

        #endregion

        private void maskedTextBox1_Leave(object sender, EventArgs e)
        {
            // Skips the lookup when one already ran for this text, when the control is on no form,
            // or when the text is empty.
            if (!this.m_textBoxLeaving)
            {   

                if(this.FindForm() != null)
                {
                    if (maskedTextBox1.Text != string.Empty)
                    {
                        DataTable results = _dataProvider.LoadData(maskedTextBox1.Text);
                    // DefaultView.Count counts the rows visible through the default view. One row
                    // fills the field at once; none or several open the popup, and when nothing
                    // was filled focus returns to the text box.
                    if (results.DefaultView.Count == 1)
                    {
                        FillFieldsFromDataTable(results.DefaultView[0]);
                        }
                        else
                        {
                            bool found = OpenPopUp(this);  
                            if (!found)
                            {
                                maskedTextBox1.Focus();
                            }
                        }
                    } 

                }

                // Set after the fill, because writing the text box raises TextChanged, which
                // clears the flag.
                this.m_textBoxLeaving = true;
            }
        }

        private void SelectControl_Enter(object sender, EventArgs e)
        {
            // Field help is requested once on entry; further help requests are then suppressed
            // until Leave lifts the suppression.
            FeldhilfeManager.FeldHilfe.HelpRequested(sender);
            FeldhilfeManager.FeldHilfe.SuppressHelpRequest = true;
            this.m_textBoxLeaving = false;
        }

        private void SelectControlWithDataProvider_Leave(object sender, EventArgs e)
        {
            FeldhilfeManager.FeldHilfe.SuppressHelpRequest = false;
        }


        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            DrawSelectControl();
        }

        private void DrawSelectControl()
        {
            int distance = 5;

            // Fits the text box beside the button with a 5-pixel gap on every paint: a 200-pixel
            // control with a 25-pixel button gets a 170-pixel text box.
            this.maskedTextBox1.Width = this.Width - buttonSelect.Width - distance;
        }

        /// <summary>
        /// Bestimmt Screen Position des Controls
        /// </summary>
        /// <param name="control">control</param>
        /// <returns>Point</returns>
        protected Point GetScreenPositionOfControl(Control control)
        {
            // Adds the location of each parent between the control and its form to get a point in
            // the form's client area, then converts that point to screen coordinates. Example: a
            // control at (10, 5) inside a panel at (20, 30) gives (30, 35) before conversion. A
            // control on no form throws ArgumentException with a localized message.
            int positionX = control.Location.X;
            int positionY = control.Location.Y;

            //übergeordnete form
            System.Windows.Forms.Form parentForm = control.FindForm();

            if (parentForm != null)
            {
                for (Control tempControl = control.Parent; tempControl != parentForm; tempControl = tempControl.Parent)
                {
                    positionX += tempControl.Location.X;
                    positionY += tempControl.Location.Y;
                }

                return parentForm.PointToScreen(new Point(positionX, positionY ));
            }
            throw new ArgumentException(ml.ml_string(173, "Kein ParentForm!"));
        }


        /// <summary>
        /// The sender is the button, so the popup is placed at the button; a lookup from the text
        /// box's Leave passes the whole control instead.
        /// </summary>
        protected virtual void buttonSelect_Click(object sender, EventArgs e)
        {
           OpenPopUp(sender);
        }

        private bool OpenPopUp(Object sender)
        {
            bool filled = false;
            // The popup gets the screen point, the parent form's width, the edit column, the fill
            // map and the provider, and starts with the current text.
            SelectControlPopUpWithDataProvider popUp = new SelectControlPopUpWithDataProvider(GetScreenPositionOfControl((Control)sender), ParentForm.Width,editControlColumn,columnToFillHt,this._dataProvider);
            popUp.CurrentValue = maskedTextBox1.Text;
            DialogResult result = popUp.ShowDialog();
            switch (result)
            {
                case DialogResult.OK:

                    DataGridViewRow selectedRow = popUp.SelectedRowFromDataGrid;
                    DataRowView selectedDataRow = popUp.SelectedRowFromDataTable;
                    
                    // On OK, a row from the data table wins over a grid row. Cancel, any other
                    // result, or an OK without a row returns false. The dialog is disposed in
                    // every case, since ShowDialog does not dispose it.
                    if(selectedDataRow != null)
                    {
                        filled = FillFieldsFromDataTable(selectedDataRow);
                    } else if(selectedRow != null)
                    {
                        filled = FillFieldsFromDataGrid(selectedRow);
                    }
                    break;
                case DialogResult.Cancel:
                    //Do nothing
                    break;
            }
            popUp.Dispose();
            return filled;
        }

        private bool FillFieldsFromDataTable(DataRowView dataRow)
        {
            // The edit column's value must be a string; it replaces the text in the text box.
            string editValue = (string) dataRow[editControlColumn];
            maskedTextBox1.Text = editValue;
            if (columnToFillHt != null)
            {
                foreach (object obj in columnToFillHt.Keys)
                {
                    editValue = null;
                    string sourceColumn = (string) obj;
                    
                    Object columnObject =  dataRow[sourceColumn];
                    // Null, DBNull and empty strings all become null, so a target is cleared
                    // rather than set to blank. An empty value sets a grid cell to null, a combo
                    // box to its first item and any other control's Text to null. ComboBox is
                    // tested before Control because a combo box is also a control; targets of
                    // other types are left unchanged.
                    if (columnObject != null && !(columnObject is DBNull))
                    {
                        editValue = (string) columnObject;
                    }
                    if(String.IsNullOrEmpty(editValue))
                    {
                        editValue = null;
                    }
                    Object target = columnToFillHt[sourceColumn];
                    if (target is DataGridViewCell)
                    {
                        ((DataGridViewCell) target).Value = editValue;
                    }
                    else if (target is ComboBox)
                    {
                        if(string.IsNullOrEmpty(editValue))
                        {
                          ((ComboBox)target).SelectedIndex = 0;
                        }
                        else
                        {
                        ((ComboBox) target).SelectedValue = editValue;
                        }
                    }
                    else if (target is Control)
                    {
                        ((Control) target).Text = editValue;
                    }
                    


                }
            }
            // Returns true once the fields are written, which OpenPopUp passes back as filled.
            return true;
        }

        private bool FillFieldsFromDataGrid(DataGridViewRow row)
        {
            // Works like FillFieldsFromDataTable but reads the grid row's cells. There is no combo
            // box case, so a combo box target only gets its Text set.
            string editValue = (string)row.Cells[editControlColumn].Value;
            maskedTextBox1.Text = editValue;
            if (columnToFillHt != null)
            {
                foreach (object obj in columnToFillHt.Keys)
                {
                    editValue = null;
                    string sourceColumn = (string)obj;

                    Object columnObject = row.Cells[sourceColumn].Value;
                    if (columnObject != null && !(columnObject is DBNull))
                    {
                        editValue = (string)columnObject;
                    }
                    if (String.IsNullOrEmpty(editValue))
                    {
                        editValue = null;
                    }
                    Object target = columnToFillHt[sourceColumn];
                    if (target is DataGridViewCell)
                    {
                        ((DataGridViewCell)target).Value = editValue;
                    }
                    else if (target is Control)
                    {
                        ((Control)target).Text = editValue;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Reads and writes the text box, so bindings on Text and assignments to Text act on the
        /// text box.
        /// </summary>
        [Bindable(true)]
        public override string Text
        {
            get
            {
              return maskedTextBox1.Text;
            }
            set
            {
                maskedTextBox1.Text = value;
            }
        }

        public string InitText
        {
            get
            {
                return this.m_initText;
            }
            set
            {
                // The baseline is stored before the text, so the TextChanged this raises finds the
                // two equal and reports no dirty state.
                this.m_initText = value;
                this.maskedTextBox1.Text = value;
            }
        }

        public void setPopUpData(DataTable data)
        {
            m_popupDaten.DataSource = data;
        }

        /// <summary>
        /// Wired to the EnabledChanged events of both the text box and the button.
        /// </summary>
        private void maskedTextBox1_EnabledChanged(object sender, EventArgs e)
        {
            // Benutzer kann Enabled nicht reaktivieren
            if (!this.Editable && this.Enabled)
                this.Enabled = false;
        }

        private void maskedTextBox1_TextChanged(object sender, EventArgs e)
        {
            
            // Any change allows a fresh lookup the next time the text box is left.
            this.m_textBoxLeaving = false;

            // Raised on each change that leaves the text different from InitText. With InitText
            // "A", typing "AB" raises it, and going back to "A" raises nothing.
            if(m_initText != null && !m_initText.Equals(maskedTextBox1.Text) && DirtyStateChanged != null)
            {
                DirtyStateChanged(this, e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }


        /// <summary>
        /// Both inner controls share the enabled handler, and the button opens the popup.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SelectControlNew));
            this.maskedTextBox1 = new Com.MelsaTo.FormsFramework.Controls.DaltedorMaskedTextBox();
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
