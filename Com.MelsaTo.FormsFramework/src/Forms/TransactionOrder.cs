/*
 * Shows an order dialog for transaction packages of the active plug-in and sends the chosen order
 * to the web service. The constructor builds the controls and fills the plug-in and salutation
 * combos. It fills the package combo from the loaded price list, prefills the customer address and
 * sets the order button from CheckData. Every text box gets a Leave handler that recolours it and
 * runs CheckData again. An order click passes the container's Validate, rebuilds m_orderDto from
 * the controls and m_priceListDto, and checks again with messages. It then hands m_orderDto to a
 * BackgroundWorker whose completion handler reports the outcome in labelInfo.
 */
#region

using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Com.MelsaTo.BasisAdministration.WebService.Manager;
using Com.MelsaTo.FormsFramework.Base;
using Com.MelsaTo.FormsFramework.Constants;
using static Com.MelsaTo.FormsFramework.Constants.Enumerations;
using Com.MelsaTo.FormsFramework.Factory;
using Com.MelsaTo.FormsFramework.Utility;
using Com.MelsaTo.WebService.AdminService;

#endregion

namespace Com.MelsaTo.FormsFramework.Forms
{
    /// <summary>
    /// Order form for prepaid transaction packages of the active plug-in. Its constructor calls the
    /// web service synchronously, so opening the form waits for the price list.
    /// </summary>
    public class TransactionOrder : Form
    {
        #region private Fieleds

        /// <summary>
        /// Rebuilt on every order click and passed by reference to the order call on the worker
        /// thread.
        /// </summary>
        private OrderDto m_orderDto;
        /// <summary>
        /// Set once in FillComboBoxes and never null afterwards, because a missing price list is
        /// replaced there by one with an empty package array. FillRecordFromMaskData copies
        /// partner, type, product group and validity from it and looks up the chosen package in its
        /// priceDtoList.
        /// </summary>
        private TransactionPriceListDto m_priceListDto;

        #region Generic Link

        /// <summary>
        /// Placeholders, replaced by the links from the price list when the service supplies them.
        /// </summary>
        private string m_agbLink = "http://www.vendor.example/agb/";
        private string m_aspNutzungLink = "http://www.vendor.example/agb/";

        #endregion

        #endregion

        #region Controls

        private System.ComponentModel.IContainer components = null;
        private Button btnOrder;
        private Controls.DaltedorCollapsibleGroupBox groupBoxTransaktionspaket;
        private Label labelTransaktionspaket;
        private Label labelPlugin;
        private Label labelMandant;
        private Label labelKundennummer;
        private Button btnCancel;
        private Controls.DaltedorCollapsibleGroupBox daltedorCollapsibleGroupBoxKundendaten;
        private Label labelKunde;
        private Label labelStrasse;
        private Label labelPlzOrt;
        private Label labelLand;
        private Controls.DaltedorCollapsibleGroupBox daltedorCollapsibleGroupBoxKontaktperson;
        private Label labelAnrede;
        private Label labelContactPerson;
        private Label labelContactEmail;
        private Controls.DaltedorTextBox daltedorTextBoxOrt;
        private Controls.DaltedorTextBox daltedorTextBoxLand;
        private Controls.DaltedorTextBox daltedorTextBoxPlz;
        private Controls.DaltedorTextBox daltedorTextBoxStrasse;
        private Controls.DaltedorTextBox daltedorTextBoxKunde;
        private Controls.DaltedorTextBox daltedorTextBoxContactEmail;
        private Controls.DaltedorTextBox daltedorTextBoxContactPerson;
        private Controls.DaltedorComboBox daltedorComboBoxPlugin;
        private Controls.DaltedorComboBox daltedorComboBoxTransaktionspaket;
        private Controls.DaltedorComboBox daltedorComboBoxAnrede;
        /// <summary>
        /// Runs the order call off the UI thread. InitializeComponent wires its DoWork and
        /// RunWorkerCompleted handlers.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorkerOrderTransaction;
        private LinkLabel linkLabelAGB;
        private Controls.DaltedorCollapsibleGroupBox daltedorCollapsibleGroupBoxAGB;
        private Label labelAGB;
        private LinkLabel linkLabelASPNutzung;
        private Controls.DaltedorCollapsibleGroupBox daltedorCollapsibleGroupBoxCustRef;
        private Controls.DaltedorTextBox daltedorTextBoxCustRefNo;
        private Label labelCustRefNo;
        private Controls.DaltedorCollapsibleGroupBox daltedorCollapsibleGroupBoxStatus;
        /// <summary>
        /// Single status line for the service hint, order failures and the success text. Red comes
        /// from the designer, and the completed handler sets red or green before each message.
        /// </summary>
        private Label labelInfo;

        #endregion

        #region Constructor

        /// <summary>
        /// InitializeComponent has to run first because FillComboBoxes writes into the controls.
        /// Setting Text in code raises no Leave event, so the first colours come from CheckIfEmpty
        /// inside FillComboBoxes, not from the handlers attached last.
        /// </summary>
        public TransactionOrder()
        {
            InitializeComponent();
            FillComboBoxes();
            AddTextBoxLeaveHandler(this);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Walks the whole control tree depth-first, since the text boxes sit inside group boxes
        /// rather than directly on the form. Calling it a second time would attach every handler
        /// twice.
        /// </summary>
        private void AddTextBoxLeaveHandler(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                // Only the exact type matches. A subclass of DaltedorTextBox gets no Leave handler
                // and is searched for child controls instead.
                if(c.GetType() == typeof(Controls.DaltedorTextBox))
                {
                    c.Leave += textBox_Leave;
                }
                else
                {
                    AddTextBoxLeaveHandler(c);
                }
            }
        }

        /// <summary>
        /// Matched by control Name, so renaming the customer reference box makes it mandatory.
        /// Every other text box counts as mandatory.
        /// </summary>
        private bool isMandatory(string controlName)
        {
            bool isMandatory = true;

            if (controlName.Equals("daltedorTextBoxCustRefNo"))
                isMandatory = false;

            return isMandatory;
        }

        /// <summary>
        /// Only marks empty mandatory boxes. Nothing here resets a filled box to the normal colour;
        /// changeBackColor does that on Leave.
        /// </summary>
        private void CheckIfEmpty(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                if (c.GetType() == typeof (Controls.DaltedorTextBox))
                {
                    // isMandatory skips the customer reference box here, so it is never coloured,
                    // even when empty.
                    if (isMandatory(c.Name) && string.IsNullOrEmpty(c.Text))
                        c.BackColor = SystemColors.Info;
                }
                else
                {
                    CheckIfEmpty(c);
                }
            }
        }

        private void textBox_Leave(object sender, EventArgs e)
        {
            // Colour and button state both use the text as it stands when focus leaves the box.
            // Typing alone changes neither.
            changeBackColor(sender, e);

            // Re-evaluated on every Leave, so the order button follows the missing-field check
            // after each edit.
            btnOrder.Enabled = CheckData(false);
        }

        /// <summary>
        /// Runs once from the constructor. Besides filling the three combos it stores the price
        /// list, prefills the address and links, and colours empty boxes. It also sets the first
        /// state of the order button, and a service hint overrides that state.
        /// </summary>
        private void FillComboBoxes()
        {
            SortedList sortedList = new SortedList();
            // Holds the active plug-in as its only entry. Its PluginId becomes the combo value
            // that FillRecordFromMaskData sends as the plug-in.
            sortedList.Add(PluginLoader.ActivePlugin.PluginId, PluginLoader.ActivePlugin.PluginName);

            // A ref argument must have exactly the parameter's type, so the DaltedorComboBox field
            // goes through a ComboBox local. If FillComboBox assigned a new combo to it, the field
            // would still hold the designer's control.
            ComboBox comboBox = daltedorComboBoxPlugin;
            ControlUtil.FillComboBox(ref comboBox,
                                     ControlUtil.GetSortedListAsDataTable(sortedList, false),
                                     ComboBoxColumn.Bezeichnung.ToString(),
                                     ComboBoxColumn.Wert.ToString(), false, null);

            // A fresh list per combo keeps the plug-in entry out of the salutation list.
            sortedList = new SortedList();
            // SortedList orders by key, so Frau is listed before Herr.
            sortedList.Add("Frau", "Frau");
            sortedList.Add("Herr", "Herr");
            comboBox = daltedorComboBoxAnrede;
            ControlUtil.FillComboBox(ref comboBox,
                                     ControlUtil.GetSortedListAsDataTable(sortedList, false),
                                     ComboBoxColumn.Bezeichnung.ToString(),
                                     ComboBoxColumn.Wert.ToString(), false, null);

            // This list only reaches the package combo when the price list has entries.
            sortedList = new SortedList();

            //get price list from web service; without one the form opens with no packages
            TransactionPriceListDto priceListDto =
                TransactionOrderManager.GetPriceList(PluginLoader.ActivePlugin.PluginId) ?? new TransactionPriceListDto { priceDtoList = new TransactionPriceDto[0] };

            m_priceListDto = priceListDto;

            // With no packages the combo stays unfilled and its SelectedValue is null. CheckData
            // then reports the missing package, so the order button stays disabled.
            if (priceListDto != null && priceListDto.priceDtoList.Length > 0)
            {
                var ci = new System.Globalization.CultureInfo("de-DE"); // damit auch bei fremd-Rechnern immer mit komma getrennt wird

                // Example
                // 10.000 für 270 Aktionen zum Preis von 1.080,00 € netto
                foreach (TransactionPriceDto priceDto in priceListDto.priceDtoList)
                {
                    // Keyed by amount, so packages are listed in ascending amount order. Two
                    // entries with the same amount make Add throw ArgumentException. With a
                    // netPrice of 1080 the text ends in "zum Preis von 1.080,00 € netto".
                    sortedList.Add(priceDto.amount,
                                   priceDto.name + " zum Preis von " +
                                   string.Format(ci, "{0:C2}", priceDto.netPrice) +
                                   " netto");
                }

                // The amount key becomes the combo value. FillRecordFromMaskData turns that value
                // back into an int to find the package.
                comboBox = daltedorComboBoxTransaktionspaket;
                ControlUtil.FillComboBox(ref comboBox,
                                         ControlUtil.GetSortedListAsDataTable(sortedList, false),
                                         ComboBoxColumn.Bezeichnung.ToString(),
                                         ComboBoxColumn.Wert.ToString(), false, null);
            }

            // custPlzOrt goes into the PLZ box and custOrt into the Ort box.
            // FillRecordFromMaskData writes the boxes back into the same two fields.
            daltedorTextBoxKunde.Text = priceListDto.custName;
            daltedorTextBoxStrasse.Text = priceListDto.custStrasseHausNr;
            daltedorTextBoxPlz.Text = priceListDto.custPlzOrt;
            daltedorTextBoxOrt.Text = priceListDto.custOrt;
            daltedorTextBoxLand.Text = priceListDto.custLand;

            // Only a null link keeps the placeholder; an empty string from the service replaces
            // it.
            if (priceListDto.agbLink != null)
                m_agbLink = priceListDto.agbLink;
            if (priceListDto.aspNutzungLink != null)
                m_aspNutzungLink = priceListDto.aspNutzungLink;

            // Without a partner name both link labels keep the texts applied from the form's
            // resources.
            if (priceListDto.partnerName != null)
            {
                linkLabelAGB.Text = "Es gelten die Allgemeinen Geschäftsbedingungen der " +
                    priceListDto.partnerName;
                linkLabelASPNutzung.Text = "Es gelten die Vertragsbedingungen für die Internet-Bereitstellung von IT-Verfahren (ASP – Application" +
                   Environment.NewLine + "Service Providing) der " + priceListDto.partnerName;
            }
            
            // Runs after the address fields are filled, so values from the service are not flagged
            // as empty.
            CheckIfEmpty(this);
            btnOrder.Enabled = CheckData(false);

           
            // Must come after the CheckData call above. Otherwise a valid form would re-enable
            // ordering despite the service's hint.
            if (priceListDto.errorHintText != null)
            {
                // The hint appears in the designer's red, since nothing has changed labelInfo's
                // colour yet.
                labelInfo.Text = priceListDto.errorHintText;
                btnOrder.Enabled = false;
            }
           
            
        }

        #endregion

        #region Event Handler

        private void TransactionOrder_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs on every close and overwrites the Cancel result that btnCancel assigns.
            DialogResult = DialogResult.Abort;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Builds the order from the form and the loaded price list. It runs before
        /// CheckData(true), but the record is only sent when that check passes.
        /// </summary>
        private void FillRecordFromMaskData()
        {
            // A new object on every attempt, so fields left unset by a failed package lookup
            // cannot keep values from an earlier order.
            m_orderDto = new OrderDto();

            m_orderDto.partner = m_priceListDto.partner;
            // The plug-in combo's only entry is the active plug-in, so this is its PluginId.
            m_orderDto.plugin = daltedorComboBoxPlugin.SelectedValue.ToString();
            m_orderDto.type = m_priceListDto.type;
            m_orderDto.productGroup = m_priceListDto.productGroup;

            // Validity comes from the price list; the form has no input for it.
            m_orderDto.validFrom = m_priceListDto.validFrom;
            m_orderDto.validTo = m_priceListDto.validTo;

            // Joins partner, plug-in id and type with " | ". For example, "P", "7" and "T" give "P
            // | 7 | T".
            m_orderDto.pricelist = m_orderDto.partner + " | " +
                                   m_orderDto.plugin + " | " +
                                   m_orderDto.type;

            // A null SelectedValue here, or on the plug-in combo, throws on ToString; an empty
            // package combo gives the amount 0.
            m_orderDto.anrede = daltedorComboBoxAnrede.SelectedValue.ToString();
            // Texts are copied as typed, without trimming.
            m_orderDto.contactPerson = daltedorTextBoxContactPerson.Text;
            m_orderDto.contactEmail = daltedorTextBoxContactEmail.Text;

            m_orderDto.custName = daltedorTextBoxKunde.Text;
            m_orderDto.custStrasseHausNr = daltedorTextBoxStrasse.Text;
            m_orderDto.custPlzOrt = daltedorTextBoxPlz.Text;
            m_orderDto.custOrt = daltedorTextBoxOrt.Text;
            m_orderDto.custLand = daltedorTextBoxLand.Text;
            m_orderDto.custRefNo = daltedorTextBoxCustRefNo.Text;

            // Only a price entry whose amount equals this int gets its name, price and item number
            // copied. If none matches, those order fields keep their defaults.
            int orderAmount = Convert.ToInt32(daltedorComboBoxTransaktionspaket.SelectedValue);
            // At most one entry can match, because FillComboBoxes would already have thrown on a
            // duplicate amount. The break just ends the search early.
            foreach (TransactionPriceDto priceDto in m_priceListDto.priceDtoList)
            {
                if (priceDto.amount.Equals(orderAmount))
                {
                    m_orderDto.productName = priceDto.name;
                    m_orderDto.productValue = orderAmount;
                    m_orderDto.netPrice = priceDto.netPrice;
                    m_orderDto.articleNo = priceDto.itemNo;
                    break;
                }
            }
        }

        /// <summary>
        /// Returns false if any mandatory field is empty or the email fails FormatMatcher. With
        /// showMessage false it only computes the result, as at startup and on Leave. With true, as
        /// on an order click, it can show up to two warnings. For example, an empty Kunde box and
        /// the email "abc" give the missing-field list "- Kunde", then the email warning, and the
        /// result false.
        /// </summary>
        private bool CheckData(bool showMessage)
        {
            bool check = true;
            string errorMessage = "";

            // IsNullOrEmpty treats a box holding only spaces as filled. The customer reference is
            // never checked, which matches isMandatory.
            if (String.IsNullOrEmpty(daltedorTextBoxKunde.Text))
                errorMessage += "- Kunde" + Environment.NewLine;
            if (String.IsNullOrEmpty(daltedorTextBoxStrasse.Text))
                errorMessage += "- Straße" + Environment.NewLine;
            if (String.IsNullOrEmpty(daltedorTextBoxPlz.Text))
                errorMessage += "- PLZ" + Environment.NewLine;
            if (String.IsNullOrEmpty(daltedorTextBoxOrt.Text))
                errorMessage += "- Ort" + Environment.NewLine;
            if (String.IsNullOrEmpty(daltedorTextBoxLand.Text))
                errorMessage += "- Land" + Environment.NewLine;
            if (String.IsNullOrEmpty(daltedorTextBoxContactPerson.Text))
                errorMessage += "- Kontaktperson" + Environment.NewLine;
            if (String.IsNullOrEmpty(daltedorTextBoxContactEmail.Text))
                errorMessage += "- Email" + Environment.NewLine;
            if (daltedorComboBoxTransaktionspaket.SelectedValue == null)
                errorMessage += "- Transaktionspaket" + Environment.NewLine;

            // One line per missing field, in the order tested above, appended to the generic
            // mandatory-field text from MessageConstants.
            if (!string.IsNullOrEmpty(errorMessage))
            {
                check = false;
                if(showMessage)
                    MessageBox.Show(
                         MessageConstants.GetMessage(MessageConstants.FehlerMessage.MussFeldLeerList) + errorMessage,
                         MessageConstants.GetMessage(MessageConstants.FehlerMessage.Caption),
                         MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // An invalid address fails the check; only with showMessage it warns and moves focus.
            if (!string.IsNullOrEmpty(daltedorTextBoxContactEmail.Text) && !FormatMatcher.IsValidEmailAddress(daltedorTextBoxContactEmail.Text))
            {
                check = false;
                if (showMessage)
                {
                    MessageBox.Show("Bitte geben Sie eine gültige E-Mail-Adresse ein!", "E-Mail-Prüfung",
                                        MessageBoxButtons.OK, 
                                        MessageBoxIcon.Warning);
                    daltedorTextBoxContactEmail.Focus();
                }
            }


            return check;
        }

        /// <summary>
        /// Three gates in order: the container's Validate, CheckData with messages, and a worker
        /// that is not busy. If Validate fails, the click does nothing further here.
        /// </summary>
        private void btnOrder_Click(object sender, EventArgs e)
        {
            // Die Methode Validate() findet sich im FormContainer.
            if(FormFactory.Instance().GetFormContainer().Validate())
            {


            FillRecordFromMaskData();

            if (CheckData(true))
            {
                // RunWorkerAsync throws InvalidOperationException while the worker is busy.
                // Disabling the button also stops a second click from ordering twice.
                if (!backgroundWorkerOrderTransaction.IsBusy)
                {
                    btnOrder.Enabled = false;
                    backgroundWorkerOrderTransaction.RunWorkerAsync();
                }
            }
        }
        }

        #endregion

        #region Web Async Methods
        private void backgroundWorkerOrderTransaction_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Runs on a worker thread, so it must not touch controls. m_orderDto is passed by ref,
            // so the manager may replace it.
            e.Result = TransactionOrderManager.OrderTransactions(ref m_orderDto);
        }

        /// <summary>
        /// The BackgroundWorker raises this on the synchronization context of the thread that
        /// started it. Here that is the UI thread, so labels and buttons can be changed directly.
        /// </summary>
        private void backgroundWorkerOrderTransaction_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {

            // Error has to be checked before Result. Reading Result after DoWork threw would
            // rethrow the exception.
            if(e.Error != null)
            {
                labelInfo.ForeColor = System.Drawing.Color.Red;
                // Exception.ToString includes the type, message and stack trace, so the whole text
                // lands in the label. The order button stays disabled on this path.
                labelInfo.Text = e.Error.ToString();
                
                return;
            }
            if(e.Result == null)
            {
                labelInfo.ForeColor = System.Drawing.Color.Red;
                labelInfo.Text = "Ergebnis der Transaktionsbestellung ist null - darf so nicht vorkommen";
                return;
            }
            if(e.Result != null)
            {
                OrderResultDto result = (OrderResultDto)e.Result;
                // A result of 1 means success. The order button is hidden so the same form cannot
                // order again, and the main window's transaction counter is refreshed.
                if (result.result == 1)
                {
                    labelInfo.ForeColor = System.Drawing.Color.Green;
                    labelInfo.Text = result.errorHintText;
                    // Hiding the button rather than disabling it keeps textBox_Leave, which only
                    // sets Enabled, from bringing it back.
                    btnOrder.Visible = false;
                    // The cancel button now just closes the finished dialog; FormClosed still sets
                    // the result to Abort.
                    btnCancel.Text = "Fertig";
                    FormFactory.Instance().GetFormContainer().UpdateToolStripTransactionCounter();

                   

                }
                else
                {
                    // The order button was disabled when the order started. It stays disabled
                    // until leaving a text box runs CheckData again.
                    labelInfo.ForeColor = System.Drawing.Color.Red;
                    labelInfo.Text = result.errorHintText;
                }
            }

        }
        #endregion

        private void changeBackColor(object sender, EventArgs e)
        {
            // Only textBox_Leave calls this, and that handler is attached only to DaltedorTextBox
            // controls, so the sender is one of those.
            var textBox = (TextBox) sender;

            // Optional boxes keep their colour whatever their content.
            if (isMandatory(textBox.Name))
            {
                if (string.IsNullOrEmpty(textBox.Text))
                {
                    textBox.BackColor = SystemColors.Info;
                }
                else
                {
                    textBox.BackColor = SystemColors.Window;
                }
            }
        }

        #region Generic Link Handling
        /// <summary>
        /// m_agbLink is the placeholder unless FillComboBoxes replaced it with the service's link.
        /// </summary>
        private void linkLabelAGB_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Process.Start opens the address with the system's default handler for it.
            System.Diagnostics.Process.Start(m_agbLink);
        }

        private void linkLabelASPNutzung_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Works like the AGB link, using m_aspNutzungLink.
            System.Diagnostics.Process.Start(m_aspNutzungLink);
        }
        #endregion

        #region Designer

        /// <summary>
        /// Disposes the designer container when called from Dispose(), then lets Form release the
        /// child controls and the window handle.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every control and applies positions, sizes and texts from the form's resources.
        /// It nests the fields in their group boxes and wires the event handlers, with layout
        /// suspended until all of this is set. isMandatory compares against the Name values
        /// assigned here. btnCancel gets DialogResult.Cancel, which the FormClosed handler later
        /// replaces.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransactionOrder));
            this.btnOrder = new Button();
            this.btnCancel = new Button();
            this.backgroundWorkerOrderTransaction = new System.ComponentModel.BackgroundWorker();
            this.daltedorCollapsibleGroupBoxStatus = new Controls.DaltedorCollapsibleGroupBox();
            this.labelInfo = new Label();
            this.daltedorCollapsibleGroupBoxCustRef = new Controls.DaltedorCollapsibleGroupBox();
            this.daltedorTextBoxCustRefNo = new Controls.DaltedorTextBox();
            this.labelCustRefNo = new Label();
            this.daltedorCollapsibleGroupBoxAGB = new Controls.DaltedorCollapsibleGroupBox();
            this.linkLabelASPNutzung = new LinkLabel();
            this.labelAGB = new Label();
            this.linkLabelAGB = new LinkLabel();
            this.daltedorCollapsibleGroupBoxKontaktperson = new Controls.DaltedorCollapsibleGroupBox();
            this.daltedorComboBoxAnrede = new Controls.DaltedorComboBox();
            this.daltedorTextBoxContactEmail = new Controls.DaltedorTextBox();
            this.daltedorTextBoxContactPerson = new Controls.DaltedorTextBox();
            this.labelAnrede = new Label();
            this.labelContactPerson = new Label();
            this.labelContactEmail = new Label();
            this.daltedorCollapsibleGroupBoxKundendaten = new Controls.DaltedorCollapsibleGroupBox();
            this.daltedorTextBoxOrt = new Controls.DaltedorTextBox();
            this.daltedorTextBoxLand = new Controls.DaltedorTextBox();
            this.daltedorTextBoxPlz = new Controls.DaltedorTextBox();
            this.daltedorTextBoxStrasse = new Controls.DaltedorTextBox();
            this.daltedorTextBoxKunde = new Controls.DaltedorTextBox();
            this.labelKunde = new Label();
            this.labelStrasse = new Label();
            this.labelPlzOrt = new Label();
            this.labelLand = new Label();
            this.groupBoxTransaktionspaket = new Controls.DaltedorCollapsibleGroupBox();
            this.daltedorComboBoxPlugin = new Controls.DaltedorComboBox();
            this.daltedorComboBoxTransaktionspaket = new Controls.DaltedorComboBox();
            this.labelTransaktionspaket = new Label();
            this.labelPlugin = new Label();
            this.labelMandant = new Label();
            this.labelKundennummer = new Label();
            this.daltedorCollapsibleGroupBoxStatus.SuspendLayout();
            this.daltedorCollapsibleGroupBoxCustRef.SuspendLayout();
            this.daltedorCollapsibleGroupBoxAGB.SuspendLayout();
            this.daltedorCollapsibleGroupBoxKontaktperson.SuspendLayout();
            this.daltedorCollapsibleGroupBoxKundendaten.SuspendLayout();
            this.groupBoxTransaktionspaket.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOrder
            // 
            resources.ApplyResources(this.btnOrder, "btnOrder");
            this.btnOrder.Name = "btnOrder";
            this.btnOrder.UseVisualStyleBackColor = true;
            this.btnOrder.Click += new EventHandler(this.btnOrder_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // backgroundWorkerOrderTransaction
            // 
            this.backgroundWorkerOrderTransaction.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerOrderTransaction_DoWork);
            this.backgroundWorkerOrderTransaction.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerOrderTransaction_RunWorkerCompleted);
            // 
            // daltedorCollapsibleGroupBoxStatus
            // 
            this.daltedorCollapsibleGroupBoxStatus.Collapsible = false;
            this.daltedorCollapsibleGroupBoxStatus.ControlPadding = 2;
            this.daltedorCollapsibleGroupBoxStatus.Controls.Add(this.labelInfo);
            this.daltedorCollapsibleGroupBoxStatus.HeaderColor = Color.FromArgb(0, 70, 213);
            this.daltedorCollapsibleGroupBoxStatus.LabelLeft = 10;
            this.daltedorCollapsibleGroupBoxStatus.LabelWidth = 150;
            resources.ApplyResources(this.daltedorCollapsibleGroupBoxStatus, "daltedorCollapsibleGroupBoxStatus");
            this.daltedorCollapsibleGroupBoxStatus.Name = "daltedorCollapsibleGroupBoxStatus";
            this.daltedorCollapsibleGroupBoxStatus.TabStop = false;
            // 
            // labelInfo
            // 
            resources.ApplyResources(this.labelInfo, "labelInfo");
            this.labelInfo.ForeColor = Color.Red;
            this.labelInfo.Name = "labelInfo";
            // 
            // daltedorCollapsibleGroupBoxCustRef
            // 
            this.daltedorCollapsibleGroupBoxCustRef.Collapsible = false;
            this.daltedorCollapsibleGroupBoxCustRef.ControlPadding = 2;
            this.daltedorCollapsibleGroupBoxCustRef.Controls.Add(this.daltedorTextBoxCustRefNo);
            this.daltedorCollapsibleGroupBoxCustRef.Controls.Add(this.labelCustRefNo);
            this.daltedorCollapsibleGroupBoxCustRef.HeaderColor = Color.FromArgb(0, 70, 213);
            this.daltedorCollapsibleGroupBoxCustRef.LabelLeft = 10;
            this.daltedorCollapsibleGroupBoxCustRef.LabelWidth = 150;
            resources.ApplyResources(this.daltedorCollapsibleGroupBoxCustRef, "daltedorCollapsibleGroupBoxCustRef");
            this.daltedorCollapsibleGroupBoxCustRef.Name = "daltedorCollapsibleGroupBoxCustRef";
            this.daltedorCollapsibleGroupBoxCustRef.TabStop = false;
            // 
            // daltedorTextBoxCustRefNo
            // 
            this.daltedorTextBoxCustRefNo.Editable = true;
            this.daltedorTextBoxCustRefNo.ErrorIcon = ((Icon)(resources.GetObject("daltedorTextBoxCustRefNo.ErrorIcon")));
            this.daltedorTextBoxCustRefNo.Format = "an..100";
            this.daltedorTextBoxCustRefNo.FormatErrorText = "Format stimmt nicht überein.";
            this.daltedorTextBoxCustRefNo.InitText = "";
            resources.ApplyResources(this.daltedorTextBoxCustRefNo, "daltedorTextBoxCustRefNo");
            this.daltedorTextBoxCustRefNo.MaxLines = -1;
            this.daltedorTextBoxCustRefNo.Name = "daltedorTextBoxCustRefNo";
            // 
            // labelCustRefNo
            // 
            resources.ApplyResources(this.labelCustRefNo, "labelCustRefNo");
            this.labelCustRefNo.Name = "labelCustRefNo";
            // 
            // daltedorCollapsibleGroupBoxAGB
            // 
            this.daltedorCollapsibleGroupBoxAGB.Collapsible = false;
            this.daltedorCollapsibleGroupBoxAGB.ControlPadding = 2;
            this.daltedorCollapsibleGroupBoxAGB.Controls.Add(this.linkLabelASPNutzung);
            this.daltedorCollapsibleGroupBoxAGB.Controls.Add(this.labelAGB);
            this.daltedorCollapsibleGroupBoxAGB.Controls.Add(this.linkLabelAGB);
            this.daltedorCollapsibleGroupBoxAGB.HeaderColor = Color.FromArgb(0, 70, 213);
            this.daltedorCollapsibleGroupBoxAGB.LabelLeft = 10;
            this.daltedorCollapsibleGroupBoxAGB.LabelWidth = 150;
            resources.ApplyResources(this.daltedorCollapsibleGroupBoxAGB, "daltedorCollapsibleGroupBoxAGB");
            this.daltedorCollapsibleGroupBoxAGB.Name = "daltedorCollapsibleGroupBoxAGB";
            this.daltedorCollapsibleGroupBoxAGB.TabStop = false;
            // 
            // linkLabelASPNutzung
            // 
            resources.ApplyResources(this.linkLabelASPNutzung, "linkLabelASPNutzung");
            this.linkLabelASPNutzung.Name = "linkLabelASPNutzung";
            this.linkLabelASPNutzung.TabStop = true;
            this.linkLabelASPNutzung.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabelASPNutzung_LinkClicked);
            // 
            // labelAGB
            // 
            resources.ApplyResources(this.labelAGB, "labelAGB");
            this.labelAGB.Name = "labelAGB";
            // 
            // linkLabelAGB
            // 
            resources.ApplyResources(this.linkLabelAGB, "linkLabelAGB");
            this.linkLabelAGB.Name = "linkLabelAGB";
            this.linkLabelAGB.TabStop = true;
            this.linkLabelAGB.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabelAGB_LinkClicked);
            // 
            // daltedorCollapsibleGroupBoxKontaktperson
            // 
            this.daltedorCollapsibleGroupBoxKontaktperson.Collapsible = false;
            this.daltedorCollapsibleGroupBoxKontaktperson.ControlPadding = 2;
            this.daltedorCollapsibleGroupBoxKontaktperson.Controls.Add(this.daltedorComboBoxAnrede);
            this.daltedorCollapsibleGroupBoxKontaktperson.Controls.Add(this.daltedorTextBoxContactEmail);
            this.daltedorCollapsibleGroupBoxKontaktperson.Controls.Add(this.daltedorTextBoxContactPerson);
            this.daltedorCollapsibleGroupBoxKontaktperson.Controls.Add(this.labelAnrede);
            this.daltedorCollapsibleGroupBoxKontaktperson.Controls.Add(this.labelContactPerson);
            this.daltedorCollapsibleGroupBoxKontaktperson.Controls.Add(this.labelContactEmail);
            this.daltedorCollapsibleGroupBoxKontaktperson.HeaderColor = Color.FromArgb(0, 70, 213);
            this.daltedorCollapsibleGroupBoxKontaktperson.LabelLeft = 10;
            this.daltedorCollapsibleGroupBoxKontaktperson.LabelWidth = 150;
            resources.ApplyResources(this.daltedorCollapsibleGroupBoxKontaktperson, "daltedorCollapsibleGroupBoxKontaktperson");
            this.daltedorCollapsibleGroupBoxKontaktperson.Name = "daltedorCollapsibleGroupBoxKontaktperson";
            this.daltedorCollapsibleGroupBoxKontaktperson.TabStop = false;
            // 
            // daltedorComboBoxAnrede
            // 
            this.daltedorComboBoxAnrede.AutoCompleteMode = AutoCompleteMode.Append;
            this.daltedorComboBoxAnrede.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.daltedorComboBoxAnrede.CodeListDataProvider = null;
            this.daltedorComboBoxAnrede.CodeListNumber = null;
            this.daltedorComboBoxAnrede.DropDownStyle = ComboBoxStyle.DropDownList;
            this.daltedorComboBoxAnrede.Editable = true;
            this.daltedorComboBoxAnrede.FormattingEnabled = true;
            this.daltedorComboBoxAnrede.InitText = "";
            resources.ApplyResources(this.daltedorComboBoxAnrede, "daltedorComboBoxAnrede");
            this.daltedorComboBoxAnrede.Name = "daltedorComboBoxAnrede";
            // 
            // daltedorTextBoxContactEmail
            // 
            this.daltedorTextBoxContactEmail.Editable = true;
            this.daltedorTextBoxContactEmail.ErrorIcon = ((Icon)(resources.GetObject("daltedorTextBoxContactEmail.ErrorIcon")));
            this.daltedorTextBoxContactEmail.Format = "an..255";
            this.daltedorTextBoxContactEmail.FormatErrorText = "Format stimmt nicht überein.";
            this.daltedorTextBoxContactEmail.InitText = "";
            resources.ApplyResources(this.daltedorTextBoxContactEmail, "daltedorTextBoxContactEmail");
            this.daltedorTextBoxContactEmail.MaxLines = -1;
            this.daltedorTextBoxContactEmail.Name = "daltedorTextBoxContactEmail";
            // 
            // daltedorTextBoxContactPerson
            // 
            this.daltedorTextBoxContactPerson.Editable = true;
            this.daltedorTextBoxContactPerson.ErrorIcon = ((Icon)(resources.GetObject("daltedorTextBoxContactPerson.ErrorIcon")));
            this.daltedorTextBoxContactPerson.Format = "an..105";
            this.daltedorTextBoxContactPerson.FormatErrorText = "Format stimmt nicht überein.";
            this.daltedorTextBoxContactPerson.InitText = "";
            resources.ApplyResources(this.daltedorTextBoxContactPerson, "daltedorTextBoxContactPerson");
            this.daltedorTextBoxContactPerson.MaxLines = -1;
            this.daltedorTextBoxContactPerson.Name = "daltedorTextBoxContactPerson";
            // 
            // labelAnrede
            // 
            resources.ApplyResources(this.labelAnrede, "labelAnrede");
            this.labelAnrede.Name = "labelAnrede";
            // 
            // labelContactPerson
            // 
            resources.ApplyResources(this.labelContactPerson, "labelContactPerson");
            this.labelContactPerson.Name = "labelContactPerson";
            // 
            // labelContactEmail
            // 
            resources.ApplyResources(this.labelContactEmail, "labelContactEmail");
            this.labelContactEmail.Name = "labelContactEmail";
            // 
            // daltedorCollapsibleGroupBoxKundendaten
            // 
            this.daltedorCollapsibleGroupBoxKundendaten.Collapsible = false;
            this.daltedorCollapsibleGroupBoxKundendaten.ControlPadding = 2;
            this.daltedorCollapsibleGroupBoxKundendaten.Controls.Add(this.daltedorTextBoxOrt);
            this.daltedorCollapsibleGroupBoxKundendaten.Controls.Add(this.daltedorTextBoxLand);
            this.daltedorCollapsibleGroupBoxKundendaten.Controls.Add(this.daltedorTextBoxPlz);
            this.daltedorCollapsibleGroupBoxKundendaten.Controls.Add(this.daltedorTextBoxStrasse);
            this.daltedorCollapsibleGroupBoxKundendaten.Controls.Add(this.daltedorTextBoxKunde);
            this.daltedorCollapsibleGroupBoxKundendaten.Controls.Add(this.labelKunde);
            this.daltedorCollapsibleGroupBoxKundendaten.Controls.Add(this.labelStrasse);
            this.daltedorCollapsibleGroupBoxKundendaten.Controls.Add(this.labelPlzOrt);
            this.daltedorCollapsibleGroupBoxKundendaten.Controls.Add(this.labelLand);
            this.daltedorCollapsibleGroupBoxKundendaten.HeaderColor = Color.FromArgb(0, 70, 213);
            this.daltedorCollapsibleGroupBoxKundendaten.LabelLeft = 10;
            this.daltedorCollapsibleGroupBoxKundendaten.LabelWidth = 150;
            resources.ApplyResources(this.daltedorCollapsibleGroupBoxKundendaten, "daltedorCollapsibleGroupBoxKundendaten");
            this.daltedorCollapsibleGroupBoxKundendaten.Name = "daltedorCollapsibleGroupBoxKundendaten";
            this.daltedorCollapsibleGroupBoxKundendaten.TabStop = false;
            // 
            // daltedorTextBoxOrt
            // 
            this.daltedorTextBoxOrt.Editable = true;
            this.daltedorTextBoxOrt.ErrorIcon = ((Icon)(resources.GetObject("daltedorTextBoxOrt.ErrorIcon")));
            this.daltedorTextBoxOrt.Format = "an..35";
            this.daltedorTextBoxOrt.FormatErrorText = "Format stimmt nicht überein.";
            this.daltedorTextBoxOrt.InitText = "";
            resources.ApplyResources(this.daltedorTextBoxOrt, "daltedorTextBoxOrt");
            this.daltedorTextBoxOrt.MaxLines = -1;
            this.daltedorTextBoxOrt.Name = "daltedorTextBoxOrt";
            // 
            // daltedorTextBoxLand
            // 
            this.daltedorTextBoxLand.Editable = true;
            this.daltedorTextBoxLand.ErrorIcon = ((Icon)(resources.GetObject("daltedorTextBoxLand.ErrorIcon")));
            this.daltedorTextBoxLand.Format = "an2";
            this.daltedorTextBoxLand.FormatErrorText = "Format stimmt nicht überein.";
            this.daltedorTextBoxLand.InitText = "";
            resources.ApplyResources(this.daltedorTextBoxLand, "daltedorTextBoxLand");
            this.daltedorTextBoxLand.MaxLines = -1;
            this.daltedorTextBoxLand.Name = "daltedorTextBoxLand";
            // 
            // daltedorTextBoxPlz
            // 
            this.daltedorTextBoxPlz.Editable = true;
            this.daltedorTextBoxPlz.ErrorIcon = ((Icon)(resources.GetObject("daltedorTextBoxPlz.ErrorIcon")));
            this.daltedorTextBoxPlz.Format = "an..9";
            this.daltedorTextBoxPlz.FormatErrorText = "Format stimmt nicht überein.";
            this.daltedorTextBoxPlz.InitText = "";
            resources.ApplyResources(this.daltedorTextBoxPlz, "daltedorTextBoxPlz");
            this.daltedorTextBoxPlz.MaxLines = -1;
            this.daltedorTextBoxPlz.Name = "daltedorTextBoxPlz";
            // 
            // daltedorTextBoxStrasse
            // 
            this.daltedorTextBoxStrasse.Editable = true;
            this.daltedorTextBoxStrasse.ErrorIcon = ((Icon)(resources.GetObject("daltedorTextBoxStrasse.ErrorIcon")));
            this.daltedorTextBoxStrasse.Format = "an..70";
            this.daltedorTextBoxStrasse.FormatErrorText = "Format stimmt nicht überein.";
            this.daltedorTextBoxStrasse.InitText = "";
            resources.ApplyResources(this.daltedorTextBoxStrasse, "daltedorTextBoxStrasse");
            this.daltedorTextBoxStrasse.MaxLines = -1;
            this.daltedorTextBoxStrasse.Name = "daltedorTextBoxStrasse";
            // 
            // daltedorTextBoxKunde
            // 
            this.daltedorTextBoxKunde.Editable = true;
            this.daltedorTextBoxKunde.ErrorIcon = ((Icon)(resources.GetObject("daltedorTextBoxKunde.ErrorIcon")));
            this.daltedorTextBoxKunde.Format = "an..120";
            this.daltedorTextBoxKunde.FormatErrorText = "Format stimmt nicht überein.";
            this.daltedorTextBoxKunde.InitText = "";
            resources.ApplyResources(this.daltedorTextBoxKunde, "daltedorTextBoxKunde");
            this.daltedorTextBoxKunde.MaxLines = -1;
            this.daltedorTextBoxKunde.Name = "daltedorTextBoxKunde";
            // 
            // labelKunde
            // 
            resources.ApplyResources(this.labelKunde, "labelKunde");
            this.labelKunde.Name = "labelKunde";
            // 
            // labelStrasse
            // 
            resources.ApplyResources(this.labelStrasse, "labelStrasse");
            this.labelStrasse.Name = "labelStrasse";
            // 
            // labelPlzOrt
            // 
            resources.ApplyResources(this.labelPlzOrt, "labelPlzOrt");
            this.labelPlzOrt.Name = "labelPlzOrt";
            // 
            // labelLand
            // 
            resources.ApplyResources(this.labelLand, "labelLand");
            this.labelLand.Name = "labelLand";
            // 
            // groupBoxTransaktionspaket
            // 
            this.groupBoxTransaktionspaket.Collapsible = false;
            this.groupBoxTransaktionspaket.ControlPadding = 2;
            this.groupBoxTransaktionspaket.Controls.Add(this.daltedorComboBoxPlugin);
            this.groupBoxTransaktionspaket.Controls.Add(this.daltedorComboBoxTransaktionspaket);
            this.groupBoxTransaktionspaket.Controls.Add(this.labelTransaktionspaket);
            this.groupBoxTransaktionspaket.Controls.Add(this.labelPlugin);
            this.groupBoxTransaktionspaket.Controls.Add(this.labelMandant);
            this.groupBoxTransaktionspaket.Controls.Add(this.labelKundennummer);
            this.groupBoxTransaktionspaket.HeaderColor = Color.FromArgb(0, 70, 213);
            this.groupBoxTransaktionspaket.LabelLeft = 10;
            this.groupBoxTransaktionspaket.LabelWidth = 150;
            resources.ApplyResources(this.groupBoxTransaktionspaket, "groupBoxTransaktionspaket");
            this.groupBoxTransaktionspaket.Name = "groupBoxTransaktionspaket";
            this.groupBoxTransaktionspaket.TabStop = false;
            // 
            // daltedorComboBoxPlugin
            // 
            this.daltedorComboBoxPlugin.AutoCompleteMode = AutoCompleteMode.Append;
            this.daltedorComboBoxPlugin.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.daltedorComboBoxPlugin.CodeListDataProvider = null;
            this.daltedorComboBoxPlugin.CodeListNumber = null;
            this.daltedorComboBoxPlugin.DropDownStyle = ComboBoxStyle.DropDownList;
            this.daltedorComboBoxPlugin.Editable = true;
            this.daltedorComboBoxPlugin.FormattingEnabled = true;
            this.daltedorComboBoxPlugin.InitText = "";
            resources.ApplyResources(this.daltedorComboBoxPlugin, "daltedorComboBoxPlugin");
            this.daltedorComboBoxPlugin.Name = "daltedorComboBoxPlugin";
            // 
            // daltedorComboBoxTransaktionspaket
            // 
            this.daltedorComboBoxTransaktionspaket.AutoCompleteMode = AutoCompleteMode.Append;
            this.daltedorComboBoxTransaktionspaket.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.daltedorComboBoxTransaktionspaket.CodeListDataProvider = null;
            this.daltedorComboBoxTransaktionspaket.CodeListNumber = null;
            this.daltedorComboBoxTransaktionspaket.DropDownStyle = ComboBoxStyle.DropDownList;
            this.daltedorComboBoxTransaktionspaket.Editable = true;
            this.daltedorComboBoxTransaktionspaket.FormattingEnabled = true;
            this.daltedorComboBoxTransaktionspaket.InitText = "";
            resources.ApplyResources(this.daltedorComboBoxTransaktionspaket, "daltedorComboBoxTransaktionspaket");
            this.daltedorComboBoxTransaktionspaket.Name = "daltedorComboBoxTransaktionspaket";
            // 
            // labelTransaktionspaket
            // 
            resources.ApplyResources(this.labelTransaktionspaket, "labelTransaktionspaket");
            this.labelTransaktionspaket.Name = "labelTransaktionspaket";
            // 
            // labelPlugin
            // 
            resources.ApplyResources(this.labelPlugin, "labelPlugin");
            this.labelPlugin.Name = "labelPlugin";
            // 
            // labelMandant
            // 
            resources.ApplyResources(this.labelMandant, "labelMandant");
            this.labelMandant.Name = "labelMandant";
            // 
            // labelKundennummer
            // 
            resources.ApplyResources(this.labelKundennummer, "labelKundennummer");
            this.labelKundennummer.Name = "labelKundennummer";
            // 
            // TransactionOrder
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.daltedorCollapsibleGroupBoxStatus);
            this.Controls.Add(this.daltedorCollapsibleGroupBoxCustRef);
            this.Controls.Add(this.daltedorCollapsibleGroupBoxAGB);
            this.Controls.Add(this.daltedorCollapsibleGroupBoxKontaktperson);
            this.Controls.Add(this.daltedorCollapsibleGroupBoxKundendaten);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOrder);
            this.Controls.Add(this.groupBoxTransaktionspaket);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "TransactionOrder";
            this.FormClosed += new FormClosedEventHandler(this.TransactionOrder_FormClosed);
            this.daltedorCollapsibleGroupBoxStatus.ResumeLayout(false);
            this.daltedorCollapsibleGroupBoxStatus.PerformLayout();
            this.daltedorCollapsibleGroupBoxCustRef.ResumeLayout(false);
            this.daltedorCollapsibleGroupBoxCustRef.PerformLayout();
            this.daltedorCollapsibleGroupBoxAGB.ResumeLayout(false);
            this.daltedorCollapsibleGroupBoxAGB.PerformLayout();
            this.daltedorCollapsibleGroupBoxKontaktperson.ResumeLayout(false);
            this.daltedorCollapsibleGroupBoxKontaktperson.PerformLayout();
            this.daltedorCollapsibleGroupBoxKundendaten.ResumeLayout(false);
            this.daltedorCollapsibleGroupBoxKundendaten.PerformLayout();
            this.groupBoxTransaktionspaket.ResumeLayout(false);
            this.groupBoxTransaktionspaket.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
