using System;
using System.Data;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;
using Com.MelsaTo.FormsFramework;
using Com.MelsaTo.FormsFramework.DataProvider;
using Com.MelsaTo.FormsFramework.Utility;
using Com.MelsaTo.FormsFramework.Utility.Feldhilfe;
using System.Reflection;
using System.ComponentModel;
using System.Diagnostics;
using Com.MelsaTo.FormsFramework.Constants;
using Com.MelsaTo.FormsFramework.GuiConfig;
using System.Drawing.Design;
using Com.MelsaTo.FrameworkCommon.Constants;


namespace Com.MelsaTo.FormsFramework.Controls
{
    public class DaltedorComboBox : ComboBox
    {
        #region Constants

        private const int WS_HSCROLL = 0x00100000;
        private const int CB_SETHORIZONTALEXTENT = 0x015E; // Sends the control a CB_SETHORIZONTALEXTENT message.

        #endregion
        #region Members

        private int selectedIndex;
        private bool ctrlHit;

        #endregion

        #region DATENZUGRIFFE

        private Com.MelsaTo.FormsFramework.DataProvider.ICodelistDataProvider _codeListDataProvider = null;

        private string _codeListNumber = null;

        private bool _codeListLoaded = false;

        #endregion

        #region Visual Studio Functions

        public bool DesignMode
        {
            get
            {
                // Design mode is taken to be any run inside the devenv process, so the code list
                // is never loaded there.
                return Process.GetCurrentProcess().ProcessName == "devenv";
            }
        }

        [Description("Nummer der Codeliste")]
        [Category("Data")]
        public string CodeListNumber
        {
            get
            {
                return _codeListNumber;
            }
            set
            {
                _codeListNumber = value;
                // Either setter may trigger the load, so the order in which number and provider
                // are assigned does not matter.
                LoadCodelist();
            }
        }

        private bool _editable = true;
        public bool Editable
        {
            get
            {
                return _editable;
            }
            set
            {
                _editable = value;
            }
        }

        public Com.MelsaTo.FormsFramework.DataProvider.ICodelistDataProvider CodeListDataProvider
        {
            get
            {
                return _codeListDataProvider;
            }
            set
            {
                _codeListDataProvider = value;
                LoadCodelist();
            }
        }

        /// <summary>
        /// lädt die Codeliste einmalig in die Combobox, sobald Datenprovider und Nummer gesetzt sind
        /// </summary>
        private void LoadCodelist()
        {
            // Loads at most once: after the first attempt _codeListLoaded stays true even if the
            // provider returned null, so a later change of number or provider does not reload.
            if (!DesignMode && !_codeListLoaded && _codeListDataProvider != null && !string.IsNullOrEmpty(_codeListNumber))
            {
                DataTable codeList = _codeListDataProvider.GetCodeListAsDataTable(_codeListNumber);
                if (codeList != null)
                {
                    ControlUtil.FillComboBox2(this, codeList,
                        Constants.Enumerations.ComboBoxColumn.Bezeichnung.ToString(),
                        Constants.Enumerations.ComboBoxColumn.Wert.ToString(),
                        true,
                        Constants.Enumerations.ComboBoxColumn.Bezeichnung.ToString());
                }
                _codeListLoaded = true;
            }
        }

        public event EventHandler DirtyStateChanged;


        #endregion

        /// <summary>
        /// generiert den tooltip für das Control
        /// </summary>
        System.Windows.Forms.ToolTip toolTip = new System.Windows.Forms.ToolTip();

        private string m_initText = "";

        public DaltedorComboBox()
        {
            this.PreviewKeyDown += new PreviewKeyDownEventHandler(DaltedorComboBox_PreviewKeyDown);
            this.SelectedIndexChanged += new EventHandler(DaltedorComboBox_SelectedIndexChanged);
            this.SelectedValueChanged += new EventHandler(DaltedorComboBox_SelectedValueChanged);
            this.DropDown += new EventHandler(AdjustWidthComboBox_DropDown);
            this.MouseEnter += new EventHandler(DaltedorComboBox_MouseEnter);
            this.Enter += new EventHandler(DaltedorComboBox_Enter);
            this.EnabledChanged += new EventHandler(DaltedorComboBox_EnabledChanged);

            // hier wird in Abhängigkeit der GUIConfig die Speziellen Einstellungen für dieses
            // zu erstellende Control vorbelegt
            if (GuiConfigHelper.UseGuiConfig)
            {
                this.FlatStyle = (FlatStyle)GuiConfigHelper.GetControlLayout(GuiConfigHelper.ControlLayout.flatStyle);
            }
        }

        private void DaltedorComboBox_EnabledChanged(object sender, EventArgs e)
        {
            // die Combobox kann disabled und editable sein. Wenn das Control editable ist und man den
            // Enabled- Wert umschaltet, erhält man Fehlermeldungen
            if (!Editable && this.Enabled)
            {
                this.Enabled = false;
            }
        }

        public string InitText
        {
            get
            {
                return m_initText;
            }
            set
            {
                m_initText = value;
                // Setting InitText also selects the matching value, which can itself raise
                // SelectedValueChanged.
                if (value != null)
                {
                    this.SelectedValue = value;
                }
            }
        }

        private void DaltedorComboBox_Enter(object sender, EventArgs e)
        {
            FeldhilfeManager.FeldHilfe.HelpRequested(sender);
        }


        /// <summary>
        /// eine Combobox die unberücksichtigt der TabIndeces über Control+KeyUp umgeschaltet wird
        /// wird für Seiten benötigt, bei denen in jeder Tabpage ein Control vorhanden ist
        /// das per Control+KeyUp umgeschaltet werden kann
        /// bei Visual Studio ist das jedoch ein Kopieren des Textes
        /// das behebt dieser Code
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void DaltedorComboBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Remembers the index when a modifier key combination is pressed, so the selection
            // change it causes can be undone in SelectedIndexChanged.
            if (e.Control || e.Alt)
            {
                if (e.KeyCode != Keys.ControlKey && e.KeyCode != Keys.Menu)
                {
                    this.selectedIndex = this.SelectedIndex;
                    this.ctrlHit = true;
                    // Only this key press may be undone: the mark ends once its message is done.
                    this.BeginInvoke(new MethodInvoker(delegate { this.ctrlHit = false; }));
                }
            }
            else
            {
                this.ctrlHit = false;
            }
        }


        /// <summary>
        /// Zurücksetzen des SelectedIndex, 
        /// wenn dieser in Verbindung mit CTRL geändert wird
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void DaltedorComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            DaltedorComboBox_UpdateDataSource(sender, e);

            // The bound value is written before the index is restored, so the restore raises a
            // second change that writes the old value back.
            if (this.SelectedIndex != this.selectedIndex && this.ctrlHit)
            {
                this.SelectedIndex = this.selectedIndex;
                this.ctrlHit = false;
            }
        }

        void DaltedorComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            // Raised only when the new value differs from InitText; a null InitText or null
            // SelectedValue never marks the box dirty.
            if (this.m_initText != null
                && this.SelectedValue != null
                && !this.m_initText.Equals(this.SelectedValue.ToString())
                && DirtyStateChanged != null)
            {
                DirtyStateChanged(this, e);
            }
        }




        /// <summary>
        /// set the width of the drop down list to the width of the largest item.
        /// The ComboBox control doesn't provide automatic resizing to display the entire contents text of drop-down list items.
        /// You can display longer text with the ItemHeight property, but if the text is longer than the width of the drop-down region, it will not be displayed in full.
        /// The recommended technique is to handle the DropDown event and resize the drop-down region to display the text.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void AdjustWidthComboBox_DropDown(object sender, EventArgs e)
        {
            Console.WriteLine(this.Name);
            this.ctrlHit = false;

            ComboBox senderComboBox = (ComboBox)sender;


            //http://www.codeproject.com/KB/combobox/AdjustComboBoxWidth.aspx?display=Print


            //http://www.codeproject.com/KB/combobox/AdjustComboBoxWidth.aspx
            senderComboBox.DropDownWidth = 10;
            SetHorizontalExtent(0); // to get a horizontal scroll bar if needed

            int width = senderComboBox.DropDownWidth;
            using (Graphics g = senderComboBox.CreateGraphics())
            {
                Font font = senderComboBox.Font;
                int vertScrollBarWidth =
                    (senderComboBox.Items.Count > senderComboBox.MaxDropDownItems)
                    ? SystemInformation.VerticalScrollBarWidth : 0;


                int newWidth = 0;

                Point cLocation;
                int overlap = 0;
                int thisLocationX = 0;
                Control ctrl = this.TopLevelControl;
                if (ctrl is Control)
                {
                    cLocation = ctrl.Location;
                    thisLocationX = this.PointToScreen(this.Location).X;
                    // The drop-down width is capped so the list does not extend past the right
                    // edge of the top-level window; with no top-level control overlap stays 0 and
                    // no cap applies.
                    overlap = ((cLocation.X + ctrl.Width) - thisLocationX) + this.Width;
                }


                int maxTextWidth = 0;
                int textWidth = 0;
                foreach (var item in ((ComboBox)sender).Items)
                {
                    string s = "";
                    if (item is System.Data.DataRowView)
                    {
                        DataRowView view = (DataRowView)item;

                        // For data rows the text measured is the last column of the row.
                        int count = view.Row.ItemArray.Length;
                        s = view.Row.ItemArray[count - 1].ToString();
                    }
                    else
                    {
                        s = item.ToString();
                    }
                    // maxTextWidth tracks the widest text for the horizontal scroll extent,
                    // separately from the drop-down width, which also includes the vertical scroll
                    // bar when more items exist than MaxDropDownItems.
                    textWidth = TextRenderer.MeasureText(s, this.Font).Width;

                    if (maxTextWidth < textWidth)
                    {
                        maxTextWidth = textWidth;
                    }

                    newWidth = (int)g.MeasureString(s, font).Width
                        + vertScrollBarWidth;
                    if (width < newWidth)
                    {
                        width = newWidth;

                        if (overlap > 0)
                        {
                            if (width > overlap)
                            {
                                width = overlap;
                            }
                        }
                    }
                }

                senderComboBox.DropDownWidth = width;
                SetHorizontalExtent(maxTextWidth);
            }
        }




        void DaltedorComboBox_MouseEnter(object sender, EventArgs e)
        {

            string txt = this.Text;
            if (!string.IsNullOrEmpty(txt))
            {
                // The tooltip text is wrapped at 100 characters; with empty text the previous
                // tooltip stays in place.
                txt = StringUtils.WordWrapString(txt, 100);
                toolTip.SetToolTip(this, txt);
            }
        }

        void DaltedorComboBox_UpdateDataSource(object sender, EventArgs e)
        {
            DaltedorComboBox comboBox = (DaltedorComboBox)sender;

            // Only a single binding is handled; with none or several the bound object is not
            // updated.
            if (comboBox != null && comboBox.DataBindings != null
                && comboBox.DataBindings.Count == 1)
            {
                object value = null;
                System.Windows.Forms.Binding binding = comboBox.DataBindings[0];
                System.Windows.Forms.BindingSource bs = (System.Windows.Forms.BindingSource)binding.DataSource;

                if (bs != null && bs.Current != null)
                {
                    // The bound field must be a public property of the current item, since its
                    // type drives the conversion and the value is written back through reflection.
                    PropertyInfo pi = bs.Current.GetType().GetProperty(binding.BindingMemberInfo.BindingField);
                    value = DataConverter.ConvertValueToPropertyType(pi.PropertyType,
                        comboBox.SelectedValue,
                        pi.GetValue(bs.Current, null));

                    // The configured default entry is stored as null, the same as no value.
                    if (value == null || (value.ToString().Equals(Com.MelsaTo.FrameworkCommon.Constants.ApplicationConstants.m_ComboBoxDefaultValue)))
                    {
                        value = null;
                    }

                    pi.SetValue(bs.Current, value, null);

                }

            }


        }

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;
                // WS_HSCROLL is added to the window style so that the extent set by
                // CB_SETHORIZONTALEXTENT can show a horizontal scroll bar.
                createParams.Style = createParams.Style | WS_HSCROLL;
                return createParams;
            }
        }

        public void SetHorizontalExtent()
        {
            int maxWidth = 0;

            foreach (var item in this.Items)
            {
                Size size = System.Windows.Forms.TextRenderer.MeasureText(item.ToString(), this.Font);

                if (size.Width > maxWidth)
                    maxWidth = size.Width;
            }
            SetHorizontalExtent(maxWidth);
        }

        public void SetHorizontalExtent(int width)
        {
            // Reading Handle creates the window handle if it does not exist yet.
            SendMessage(this.Handle, CB_SETHORIZONTALEXTENT, new IntPtr(width), IntPtr.Zero);
        }
    }
}
