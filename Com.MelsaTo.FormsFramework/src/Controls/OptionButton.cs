/*
 * Presents one yes/no value as two radio buttons; m_checked true means the first button is
 * selected. Checked, InitChecked and CheckState push a value into the buttons through
 * SetCheckStatus. The buttons' CheckedChanged handlers feed the selection back into m_checked,
 * raise DirtyStateChanged when it differs from the initial value, and write it as 0 or 1 into the
 * bound object. The text setters and TwoRows recompute position and size from the buttons' current
 * sizes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Com.MelsaTo.FormsFramework.GuiConfig;
using Com.MelsaTo.FormsFramework.Utility.Feldhilfe;

namespace Com.MelsaTo.FormsFramework.Controls
{
    public class OptionButton : UserControl
    {
        private bool m_checked;

        private bool m_initChecked;
        /// <summary>
        /// When false, an Enabled change on the control or either button disables the whole control
        /// again while it is enabled.
        /// </summary>
        private bool m_editable = true;

        /// <summary>
        /// Read by both text setters and by TwoRows, so the texts and TwoRows may be set in either
        /// order.
        /// </summary>
        private bool _twoRows = false;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.RadioButton radioButtonYes;
        private System.Windows.Forms.RadioButton radioButtonNo;

        [Description("Text für Button 1")]
        [Category("Layout")]
        public string TextButton1
        {
            get { return radioButtonYes.Text; }
            set
            {
                radioButtonYes.Text = value;
                
                if (!_twoRows)
                {
                    // Side by side, the second button sits 10 px past the first's width and the
                    // control is both widths plus 10: widths 50 and 60 place it at x 60 and make
                    // the control 120 wide.
                    radioButtonNo.Location = new Point(radioButtonYes.Width + 10, radioButtonNo.Location.Y);
                    this.Width = (radioButtonYes.Width + radioButtonNo.Width + 10);
                }
                else if (radioButtonYes.Width > radioButtonNo.Width)
                {
                    this.Width = (radioButtonYes.Width + 10);
                }
                else
                {
                    this.Width = (radioButtonNo.Width + 10);
                }
            }
        }
        [Description("Text für Button 2")]
        [Category("Layout")]
        public string TextButton2
        {
            get { return radioButtonNo.Text; }
            set
            {
                radioButtonNo.Text = value;

                
                // The second button's position depends only on the first's width, so only the
                // control width is recomputed here.
                if (!_twoRows)
                {
                    this.Width = (radioButtonYes.Width + radioButtonNo.Width + 10);
                }
                else
                {
                    if (radioButtonYes.Width > radioButtonNo.Width)
                    {
                        this.Width = (radioButtonYes.Width + 10);
                    }
                    else
                    {
                        this.Width = (radioButtonNo.Width + 10);
                    }
                }
            }
        }

        [Description("Gibt an, ob die Buttons in zwei Zeilen dargestellt werden")]
        [Category("Layout")]
        public bool TwoRows
        {
            get { return _twoRows; }
            set
            {
                _twoRows = value;
                if (_twoRows)
                {
                    // The second button sits 3 px below the first.
                    radioButtonNo.Location = new Point(radioButtonYes.Location.X, radioButtonYes.Location.Y + radioButtonYes.Height +3);
                    // Height is both heights plus 7, so two 17 px buttons give 41; width follows
                    // the wider button plus 10.
                    this.Height = (radioButtonYes.Height + radioButtonNo.Height + 7);
                    if (radioButtonYes.Width > radioButtonNo.Width)
                    {
                        this.Width = (radioButtonYes.Width + 10);
                    }
                    else
                    {
                        this.Width = (radioButtonNo.Width + 10);
                    }
                }
                else
                {
                    // Switching back puts the second button on the first's row again and shrinks
                    // the height to one row plus 7.
                    radioButtonNo.Location = new Point(radioButtonYes.Width + 10, radioButtonYes.Location.Y);
                    this.Width = (radioButtonYes.Width + radioButtonNo.Width + 10);
                    this.Height = (radioButtonYes.Height + 7);
                }
            }
        }

        public bool Editable
        {
            get { return m_editable; }
            set { m_editable = value; }
        }

        public OptionButton()
        {
            InitializeComponent();
            this.Enter += new System.EventHandler(OptionButton_Enter);
            if( GuiConfigHelper.UseGuiConfig )
            {
                this.radioButtonYes.FlatStyle = (FlatStyle)GuiConfig.GuiConfigHelper.GetControlLayout( GuiConfig.GuiConfigHelper.ControlLayout.flatStyle );
                this.radioButtonNo.FlatStyle = (FlatStyle)GuiConfig.GuiConfigHelper.GetControlLayout( GuiConfig.GuiConfigHelper.ControlLayout.flatStyle );
            }
        }

        void OptionButton_Enter(object sender, EventArgs e)
        {
            FeldhilfeManager.FeldHilfe.HelpRequested(sender);
        }

        /// <summary>
        /// Attached to the control and both buttons, but it tests the control's own Enabled.
        /// Setting Editable alone changes nothing until the next Enabled change.
        /// </summary>
        private void OptionButton_EnabledChanged(object sender, EventArgs e)
        {
            if (!Editable && Enabled)
            {
                Enabled = false;
            }
        }

        /// <summary>
        /// Selecting a button here also runs its CheckedChanged handler, which may raise
        /// DirtyStateChanged and writes to the binding. No handler runs if that button was already
        /// selected.
        /// </summary>
        public bool Checked
        {
            get { return m_checked; }
            set 
            { 
                m_checked = value;
                SetCheckStatus(m_checked);
            }
        }

        /// <summary>
        /// Sets the baseline the CheckedChanged handlers compare against and selects the matching
        /// button.
        /// </summary>
        public bool InitChecked
        {
            get { return m_initChecked; }
            set 
            { 
                m_initChecked = value;
                SetCheckStatus(m_initChecked);
            }
        }

        private void SetCheckStatus(bool checkedVal)
        {
            radioButtonYes.Checked = checkedVal;
            radioButtonNo.Checked = !checkedVal;
        }

        private void radioButtonNo_CheckedChanged( Object sender, EventArgs e )
        {
            if( radioButtonNo.Checked )
            {
                m_checked = false;
                // Fires only while the value differs from m_initChecked; returning to the initial
                // value raises nothing.
                if( (m_initChecked != m_checked) && (DirtyStateChanged != null) )
                {
                    DirtyStateChanged( this, e );
                }
                // The selection is written on every change, including changes made through the
                // setters.
                BindOnCheckChange();
            }
        }

        private void radioButtonYes_CheckedChanged( Object sender, EventArgs e )
        {
            if( radioButtonYes.Checked )
            {
                m_checked = true;
                if ((m_initChecked != m_checked) && (DirtyStateChanged != null))
                {
                    DirtyStateChanged(this, e);
                }
                BindOnCheckChange();
            }
        }

        private void BindOnCheckChange()
        {
            // Stored as a boxed 0 or 1, so the bound property must be an Int32 for SetValue to
            // accept it.
            object checkState = Convert.ToInt32(m_checked);

            // Only a single binding is handled. Its DataSource must be a BindingSource with a
            // Current item, and the property named by BindingField is set on that item by
            // reflection.
            if (this.DataBindings.Count == 1)
            {
                Binding b = this.DataBindings[0];
                BindingSource onBs = (BindingSource)b.DataSource;
                PropertyInfo propInfo = onBs.Current.GetType().GetProperty(b.BindingMemberInfo.BindingField);

                propInfo.SetValue(onBs.Current, checkState, null);
            }
        }

        public event EventHandler DirtyStateChanged;



        /// <summary>
        /// Disables only the two buttons; the control's own Enabled is not changed here.
        /// </summary>
        public void setToView()
        {
            radioButtonYes.Enabled = false;
            radioButtonNo.Enabled = false;
        }

        public void setToEdit()
        {
            radioButtonYes.Enabled = true;
            radioButtonNo.Enabled = true;
        }

        [Bindable(true)]
        public int CheckState
        {
            get { return Convert.ToInt32(m_checked); }
            set
            {
                // Negative values leave the state unchanged. 0 gives false and any positive value
                // gives true, so setting 2 reads back as 1.
                if (value > -1)
                {
                    this.m_checked = Convert.ToBoolean(value);
                    this.SetCheckStatus(this.m_checked);
                }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionButton));
            this.radioButtonYes = new System.Windows.Forms.RadioButton();
            this.radioButtonNo = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // radioButtonYes
            // 
            resources.ApplyResources(this.radioButtonYes, "radioButtonYes");
            this.radioButtonYes.Name = "radioButtonYes";
            this.radioButtonYes.UseVisualStyleBackColor = true;
            this.radioButtonYes.CheckedChanged += new System.EventHandler(this.radioButtonYes_CheckedChanged);
            this.radioButtonYes.EnabledChanged += new System.EventHandler(this.OptionButton_EnabledChanged);
            // 
            // radioButtonNo
            // 
            resources.ApplyResources(this.radioButtonNo, "radioButtonNo");
            this.radioButtonNo.Name = "radioButtonNo";
            this.radioButtonNo.UseVisualStyleBackColor = true;
            this.radioButtonNo.CheckedChanged += new System.EventHandler(this.radioButtonNo_CheckedChanged);
            this.radioButtonNo.EnabledChanged += new System.EventHandler(this.OptionButton_EnabledChanged);
            // 
            // OptionButton
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.radioButtonNo);
            this.Controls.Add(this.radioButtonYes);
            this.Name = "OptionButton";
            this.EnabledChanged += new System.EventHandler(this.OptionButton_EnabledChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
