/*
 * Shows a fixed dialog that lists the plugin ids the licence holds in test mode, checks the
 * selected one with ProductOrderManager, and places the order. The constructor fills the combo
 * box, and selecting index 0 there runs comboBoxProdukt_SelectedIndexChanged, which enables the
 * order button only when both the packages and the customer data are found. btnOrder_Click sends
 * the order for the partner number read from the product config and sets registrationSuccessful
 * when the call returns without an exception.
 */
#region

using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Com.MelsaTo.BasisAdministration.WebService.Manager;
using Com.MelsaTo.FormsFramework.GuiConfig;
using Com.MelsaTo.WebService;
using Com.MelsaTo.WebService.LogonService;
using ProductOrderDto = Com.MelsaTo.WebService.OdmService.ProductOrder;

#endregion

namespace Com.MelsaTo.FormsFramework.Forms
{
    /// <summary>
    /// Order of the full version from the login dialog's evaluation tab: the products are the
    /// plugins that the licence holds in test mode; the order goes through ProductOrderManager to
    /// the partner named in the product config. registrationSuccessful tells the login dialog
    /// whether the order was accepted.
    /// </summary>
    public class ProductOrder : Form
    {
        /// <summary>
        /// modusType of a licence plugin in test mode.
        /// </summary>
        private const int TEST_MODUS = 2;

        /// <summary>
        /// True once the server accepted the order.
        /// </summary>
        public bool registrationSuccessful = false;

        /// <summary>
        /// Read once in the constructor; null when the product config is missing or has no partner
        /// element, and passed on to ProductOrderManager as it is.
        /// </summary>
        private string m_partnerNo;

        #region Controls

        private Label labelIntro;
        private Label labelProdukt;
        private ComboBox comboBoxProdukt;
        private Label labelKunde;
        private Label labelKundennummer;
        private Label labelInfo;
        private Button btnOrder;
        private Button btnCancel;

        #endregion

        #region Constructor

        public ProductOrder(LogonDto logonDto)
        {
            InitializeComponent();
            // The same customer value is used later in GetCustomerData.
            labelKundennummer.Text = LogonCredentials.WSLogonCustomer;
            m_partnerNo = ReadPartnerNo();

            // A null logonDto, licenceDto or plugin list leaves the combo box empty and leads to
            // the red hint below.
            if (logonDto != null && logonDto.licenceDto != null && logonDto.licenceDto.pluginDtoList != null)
            {
                foreach (LicencePluginDto plugin in logonDto.licenceDto.pluginDtoList)
                {
                    if (plugin.modusType == TEST_MODUS)
                    {
                        // The plugin id itself is the combo item and is later passed to
                        // GetProductPackages as the product.
                        comboBoxProdukt.Items.Add(plugin.pluginId);
                    }
                }
            }
            if (comboBoxProdukt.Items.Count > 0)
            {
                // Selecting loads the product's packages and the customer data.
                comboBoxProdukt.SelectedIndex = 0;
            }
            else
            {
                // No selection takes place here, so no check runs and the order button keeps its
                // designer state, disabled.
                ShowHint("Ihre Lizenz enthält keine Testversion, die bestellt werden kann.", Color.Red);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The partner number of the product config (partner element, number attribute).
        /// </summary>
        private static string ReadPartnerNo()
        {
            if (ResourceManager.ProductConfig == null || !ResourceManager.ProductConfig.Exists)
            {
                return null;
            }
            XmlDocument config = new XmlDocument();
            // External resources the file may reference are not fetched while it loads.
            config.XmlResolver = null;
            config.Load(ResourceManager.ProductConfig.FullName);
            XmlElement partner = config.SelectSingleNode("//partner") as XmlElement;
            // Missing partner element gives null; a missing number attribute gives an empty
            // string.
            return partner != null ? partner.GetAttribute("number") : null;
        }

        private void ShowHint(string text, Color color)
        {
            labelInfo.ForeColor = color;
            labelInfo.Text = text;
        }

        /// <summary>
        /// Ordering is possible only when the partner offers the product and knows the customer.
        /// </summary>
        private void comboBoxProdukt_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Disabled first, so that a failed or negative check leaves it off.
            btnOrder.Enabled = false;
            Cursor = Cursors.WaitCursor;
            try
            {
                if (ProductOrderManager.GetProductPackages(m_partnerNo, (string)comboBoxProdukt.SelectedItem) == null)
                {
                    ShowHint("Für dieses Produkt werden keine Pakete angeboten.", Color.Red);
                }
                else if (ProductOrderManager.GetCustomerData(m_partnerNo, LogonCredentials.WSLogonCustomer) == null)
                {
                    // Customer data is asked for only after packages were found.
                    ShowHint("Ihre Kundendaten wurden nicht gefunden.", Color.Red);
                }
                else
                {
                    ShowHint("Mit „Bestellen“ bestellen Sie die Vollversion kostenpflichtig.", SystemColors.ControlText);
                    btnOrder.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                // Any exception of the checks is shown as its message; the order button stays
                // disabled.
                ShowHint(ex.Message, Color.Red);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// On success the order button goes and Cancel becomes "Fertig"; a refusal (for example
        /// an unconfirmed payment) is shown in red and the order can be repeated.
        /// </summary>
        private void btnOrder_Click(object sender, EventArgs e)
        {
            // Passed by ref, so Order can fill in or replace the object; it is not read afterwards
            // here.
            ProductOrderDto order = new ProductOrderDto();
            btnOrder.Enabled = false;
            Cursor = Cursors.WaitCursor;
            try
            {
                ProductOrderManager.Order(m_partnerNo, ref order);
                // Reached only when Order returns without an exception.
                registrationSuccessful = true;
                ShowHint("Ihre Bestellung wurde angenommen. Vielen Dank!", Color.Green);
                btnOrder.Visible = false;
                btnCancel.Text = "Fertig";
            }
            catch (Exception ex)
            {
                ShowHint(ex.Message, Color.Red);
                // Enabled again so that the order can be repeated after a refusal.
                btnOrder.Enabled = true;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Esc leads here too, since this button is the form's CancelButton.
            Close();
        }

        #endregion

        #region Designer

        /// <summary>
        /// AcceptButton is btnOrder, so Enter orders, but only once the check has enabled it.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelIntro = new Label();
            this.labelProdukt = new Label();
            this.comboBoxProdukt = new ComboBox();
            this.labelKunde = new Label();
            this.labelKundennummer = new Label();
            this.labelInfo = new Label();
            this.btnOrder = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // labelIntro
            // 
            this.labelIntro.Location = new Point(12, 12);
            this.labelIntro.Name = "labelIntro";
            this.labelIntro.Size = new Size(396, 32);
            this.labelIntro.Text = "Bestellen Sie hier die Vollversion Ihrer Testversion.";
            // 
            // labelProdukt
            // 
            this.labelProdukt.AutoSize = true;
            this.labelProdukt.Location = new Point(12, 55);
            this.labelProdukt.Name = "labelProdukt";
            this.labelProdukt.Text = "Produkt:";
            // 
            // comboBoxProdukt
            // 
            this.comboBoxProdukt.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxProdukt.Location = new Point(110, 52);
            this.comboBoxProdukt.Name = "comboBoxProdukt";
            this.comboBoxProdukt.Size = new Size(298, 21);
            this.comboBoxProdukt.SelectedIndexChanged += new EventHandler(this.comboBoxProdukt_SelectedIndexChanged);
            // 
            // labelKunde
            // 
            this.labelKunde.AutoSize = true;
            this.labelKunde.Location = new Point(12, 86);
            this.labelKunde.Name = "labelKunde";
            this.labelKunde.Text = "Kundennummer:";
            // 
            // labelKundennummer
            // 
            this.labelKundennummer.AutoSize = true;
            this.labelKundennummer.Location = new Point(110, 86);
            this.labelKundennummer.Name = "labelKundennummer";
            // 
            // labelInfo
            // 
            this.labelInfo.Location = new Point(12, 114);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new Size(396, 48);
            // 
            // btnOrder
            // 
            this.btnOrder.Enabled = false;
            this.btnOrder.Location = new Point(252, 170);
            this.btnOrder.Name = "btnOrder";
            this.btnOrder.Size = new Size(75, 23);
            this.btnOrder.Text = "Bestellen";
            this.btnOrder.UseVisualStyleBackColor = true;
            this.btnOrder.Click += new EventHandler(this.btnOrder_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(333, 170);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Abbrechen";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // ProductOrder
            // 
            this.AcceptButton = this.btnOrder;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(420, 205);
            this.Controls.Add(this.labelIntro);
            this.Controls.Add(this.labelProdukt);
            this.Controls.Add(this.comboBoxProdukt);
            this.Controls.Add(this.labelKunde);
            this.Controls.Add(this.labelKundennummer);
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.btnOrder);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProductOrder";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Vollversion bestellen";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
