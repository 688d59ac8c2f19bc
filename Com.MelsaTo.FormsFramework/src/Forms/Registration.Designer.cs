using System;
using System.Windows.Forms;
using Com.MelsaTo.FormsFramework.Base;
using Com.MelsaTo.FormsFramework.Constants;
using Com.MelsaTo.FormsFramework.Utility;
using Com.MelsaTo.BasisAdministration.WebService.Manager;
using Com.MelsaTo.FormsFramework.Controls;
using Com.MelsaTo.WebService.OdmService;
namespace Com.MelsaTo.FormsFramework.Forms
{
    public partial class Registration
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so this stays null here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Registration));
			this.btnRegister = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.backgroundWorkerRegister = new System.ComponentModel.BackgroundWorker();
			this.groupBoxProduktpaket = new DaltedorCollapsibleGroupBox();
			this.daltedorComboBoxPlugin = new DaltedorComboBox();
			this.labelPlugin = new System.Windows.Forms.Label();
			this.labelMandant = new System.Windows.Forms.Label();
			this.labelKundennummer = new System.Windows.Forms.Label();
			this.daltedorCollapsibleGroupBox1 = new DaltedorCollapsibleGroupBox();
			this.labelAktivieren = new System.Windows.Forms.Label();
			this.daltedorTextBoxActivationCode = new DaltedorTextBox();
			this.btnActivate = new System.Windows.Forms.Button();
			this.daltedorCollapsibleGroupBoxStatus = new DaltedorCollapsibleGroupBox();
			this.labelInfo = new System.Windows.Forms.Label();
			this.daltedorCollapsibleGroupBoxKontaktperson = new DaltedorCollapsibleGroupBox();
			this.labelLoginPasswort2 = new System.Windows.Forms.Label();
			this.labelLoginPasswort1 = new System.Windows.Forms.Label();
			this.labelLoginName = new System.Windows.Forms.Label();
			this.labelContactTelefon = new System.Windows.Forms.Label();
			this.daltedorTextBoxContactPersonNachname = new DaltedorTextBox();
			this.daltedorTextBoxContactPassword2 = new DaltedorTextBox();
			this.daltedorTextBoxContactPassword1 = new DaltedorTextBox();
			this.daltedorTextBoxContactUser = new DaltedorTextBox();
			this.daltedorTextBoxContactPhone = new DaltedorTextBox();
			this.daltedorComboBoxAnrede = new DaltedorComboBox();
			this.daltedorTextBoxContactEmail = new DaltedorTextBox();
			this.daltedorTextBoxContactPersonVorname = new DaltedorTextBox();
			this.labelAnrede = new System.Windows.Forms.Label();
			this.labelContactPerson = new System.Windows.Forms.Label();
			this.labelContactEmail = new System.Windows.Forms.Label();
			this.daltedorCollapsibleGroupBoxKundendaten = new DaltedorCollapsibleGroupBox();
			this.daltedorComboBoxLand = new DaltedorComboBox();
			this.daltedorTextBoxOrt = new DaltedorTextBox();
			this.daltedorTextBoxPlz = new DaltedorTextBox();
			this.daltedorTextBoxStrasse = new DaltedorTextBox();
			this.daltedorTextBoxKunde = new DaltedorTextBox();
			this.labelKunde = new System.Windows.Forms.Label();
			this.labelStrasse = new System.Windows.Forms.Label();
			this.labelPlzOrt = new System.Windows.Forms.Label();
			this.labelLand = new System.Windows.Forms.Label();
			this.backgroundWorkerActivate = new System.ComponentModel.BackgroundWorker();
			this.groupBoxProduktpaket.SuspendLayout();
			this.daltedorCollapsibleGroupBox1.SuspendLayout();
			this.daltedorCollapsibleGroupBoxStatus.SuspendLayout();
			this.daltedorCollapsibleGroupBoxKontaktperson.SuspendLayout();
			this.daltedorCollapsibleGroupBoxKundendaten.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnRegister
			// 
			resources.ApplyResources(this.btnRegister, "btnRegister");
			this.btnRegister.Name = "btnRegister";
			this.btnRegister.UseVisualStyleBackColor = true;
			this.btnRegister.Click += new System.EventHandler(this.btnRegister_Click);
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// backgroundWorkerRegister
			// 
			this.backgroundWorkerRegister.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerRegister_DoWork);
			this.backgroundWorkerRegister.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerRegister_RunWorkerCompleted);
			// 
			// groupBoxProduktpaket
			// 
			this.groupBoxProduktpaket.Collapsible = false;
			this.groupBoxProduktpaket.ControlPadding = 2;
			this.groupBoxProduktpaket.Controls.Add(this.daltedorComboBoxPlugin);
			this.groupBoxProduktpaket.Controls.Add(this.labelPlugin);
			this.groupBoxProduktpaket.Controls.Add(this.labelMandant);
			this.groupBoxProduktpaket.Controls.Add(this.labelKundennummer);
			this.groupBoxProduktpaket.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
			this.groupBoxProduktpaket.LabelLeft = 10;
			this.groupBoxProduktpaket.LabelWidth = 150;
			resources.ApplyResources(this.groupBoxProduktpaket, "groupBoxProduktpaket");
			this.groupBoxProduktpaket.Name = "groupBoxProduktpaket";
			this.groupBoxProduktpaket.TabStop = false;
			// 
			// daltedorComboBoxPlugin
			// 
			this.daltedorComboBoxPlugin.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
			this.daltedorComboBoxPlugin.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.daltedorComboBoxPlugin.CodeListDataProvider = null;
			this.daltedorComboBoxPlugin.CodeListNumber = null;
			this.daltedorComboBoxPlugin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.daltedorComboBoxPlugin.Editable = true;
			this.daltedorComboBoxPlugin.FormattingEnabled = true;
			this.daltedorComboBoxPlugin.InitText = "";
			resources.ApplyResources(this.daltedorComboBoxPlugin, "daltedorComboBoxPlugin");
			this.daltedorComboBoxPlugin.Name = "daltedorComboBoxPlugin";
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
			// daltedorCollapsibleGroupBox1
			// 
			this.daltedorCollapsibleGroupBox1.Collapsible = false;
			this.daltedorCollapsibleGroupBox1.ControlPadding = 2;
			this.daltedorCollapsibleGroupBox1.Controls.Add(this.labelAktivieren);
			this.daltedorCollapsibleGroupBox1.Controls.Add(this.daltedorTextBoxActivationCode);
			this.daltedorCollapsibleGroupBox1.Controls.Add(this.btnActivate);
			this.daltedorCollapsibleGroupBox1.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
			this.daltedorCollapsibleGroupBox1.LabelLeft = 10;
			this.daltedorCollapsibleGroupBox1.LabelWidth = 150;
			resources.ApplyResources(this.daltedorCollapsibleGroupBox1, "daltedorCollapsibleGroupBox1");
			this.daltedorCollapsibleGroupBox1.Name = "daltedorCollapsibleGroupBox1";
			this.daltedorCollapsibleGroupBox1.TabStop = false;
			// 
			// labelAktivieren
			// 
			resources.ApplyResources(this.labelAktivieren, "labelAktivieren");
			this.labelAktivieren.Name = "labelAktivieren";
			// 
			// daltedorTextBoxActivationCode
			// 
			this.daltedorTextBoxActivationCode.Editable = true;
			this.daltedorTextBoxActivationCode.ErrorIcon = ((System.Drawing.Icon)(resources.GetObject("daltedorTextBoxActivationCode.ErrorIcon")));
			this.daltedorTextBoxActivationCode.Format = "an..255";
			this.daltedorTextBoxActivationCode.FormatErrorText = "Format stimmt nicht überein.";
			this.daltedorTextBoxActivationCode.InitText = "";
			resources.ApplyResources(this.daltedorTextBoxActivationCode, "daltedorTextBoxActivationCode");
			this.daltedorTextBoxActivationCode.MaxLines = -1;
			this.daltedorTextBoxActivationCode.Name = "daltedorTextBoxActivationCode";
			// 
			// btnActivate
			// 
			resources.ApplyResources(this.btnActivate, "btnActivate");
			this.btnActivate.Name = "btnActivate";
			this.btnActivate.UseVisualStyleBackColor = true;
			this.btnActivate.Click += new System.EventHandler(this.btnActivate_Click);
			// 
			// daltedorCollapsibleGroupBoxStatus
			// 
			this.daltedorCollapsibleGroupBoxStatus.Collapsible = false;
			this.daltedorCollapsibleGroupBoxStatus.ControlPadding = 2;
			this.daltedorCollapsibleGroupBoxStatus.Controls.Add(this.labelInfo);
			this.daltedorCollapsibleGroupBoxStatus.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
			this.daltedorCollapsibleGroupBoxStatus.LabelLeft = 10;
			this.daltedorCollapsibleGroupBoxStatus.LabelWidth = 150;
			resources.ApplyResources(this.daltedorCollapsibleGroupBoxStatus, "daltedorCollapsibleGroupBoxStatus");
			this.daltedorCollapsibleGroupBoxStatus.Name = "daltedorCollapsibleGroupBoxStatus";
			this.daltedorCollapsibleGroupBoxStatus.TabStop = false;
			// 
			// labelInfo
			// 
			resources.ApplyResources(this.labelInfo, "labelInfo");
			this.labelInfo.ForeColor = System.Drawing.Color.Red;
			this.labelInfo.Name = "labelInfo";
			// 
			// daltedorCollapsibleGroupBoxKontaktperson
			// 
			this.daltedorCollapsibleGroupBoxKontaktperson.Collapsible = false;
			this.daltedorCollapsibleGroupBoxKontaktperson.ControlPadding = 2;
			this.daltedorCollapsibleGroupBoxKontaktperson.Controls.Add(this.labelLoginPasswort2);
			this.daltedorCollapsibleGroupBoxKontaktperson.Controls.Add(this.labelLoginPasswort1);
			this.daltedorCollapsibleGroupBoxKontaktperson.Controls.Add(this.labelLoginName);
			this.daltedorCollapsibleGroupBoxKontaktperson.Controls.Add(this.labelContactTelefon);
			this.daltedorCollapsibleGroupBoxKontaktperson.Controls.Add(this.daltedorTextBoxContactPersonNachname);
			this.daltedorCollapsibleGroupBoxKontaktperson.Controls.Add(this.daltedorTextBoxContactPassword2);
			this.daltedorCollapsibleGroupBoxKontaktperson.Controls.Add(this.daltedorTextBoxContactPassword1);
			this.daltedorCollapsibleGroupBoxKontaktperson.Controls.Add(this.daltedorTextBoxContactUser);
			this.daltedorCollapsibleGroupBoxKontaktperson.Controls.Add(this.daltedorTextBoxContactPhone);
			this.daltedorCollapsibleGroupBoxKontaktperson.Controls.Add(this.daltedorComboBoxAnrede);
			this.daltedorCollapsibleGroupBoxKontaktperson.Controls.Add(this.daltedorTextBoxContactEmail);
			this.daltedorCollapsibleGroupBoxKontaktperson.Controls.Add(this.daltedorTextBoxContactPersonVorname);
			this.daltedorCollapsibleGroupBoxKontaktperson.Controls.Add(this.labelAnrede);
			this.daltedorCollapsibleGroupBoxKontaktperson.Controls.Add(this.labelContactPerson);
			this.daltedorCollapsibleGroupBoxKontaktperson.Controls.Add(this.labelContactEmail);
			this.daltedorCollapsibleGroupBoxKontaktperson.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
			this.daltedorCollapsibleGroupBoxKontaktperson.LabelLeft = 10;
			this.daltedorCollapsibleGroupBoxKontaktperson.LabelWidth = 150;
			resources.ApplyResources(this.daltedorCollapsibleGroupBoxKontaktperson, "daltedorCollapsibleGroupBoxKontaktperson");
			this.daltedorCollapsibleGroupBoxKontaktperson.Name = "daltedorCollapsibleGroupBoxKontaktperson";
			this.daltedorCollapsibleGroupBoxKontaktperson.TabStop = false;
			// 
			// labelLoginPasswort2
			// 
			resources.ApplyResources(this.labelLoginPasswort2, "labelLoginPasswort2");
			this.labelLoginPasswort2.Name = "labelLoginPasswort2";
			// 
			// labelLoginPasswort1
			// 
			resources.ApplyResources(this.labelLoginPasswort1, "labelLoginPasswort1");
			this.labelLoginPasswort1.Name = "labelLoginPasswort1";
			// 
			// labelLoginName
			// 
			resources.ApplyResources(this.labelLoginName, "labelLoginName");
			this.labelLoginName.Name = "labelLoginName";
			// 
			// labelContactTelefon
			// 
			resources.ApplyResources(this.labelContactTelefon, "labelContactTelefon");
			this.labelContactTelefon.Name = "labelContactTelefon";
			// 
			// daltedorTextBoxContactPersonNachname
			// 
			this.daltedorTextBoxContactPersonNachname.Editable = true;
			this.daltedorTextBoxContactPersonNachname.ErrorIcon = ((System.Drawing.Icon)(resources.GetObject("daltedorTextBoxContactPersonNachname.ErrorIcon")));
			this.daltedorTextBoxContactPersonNachname.Format = "an..105";
			this.daltedorTextBoxContactPersonNachname.FormatErrorText = "Format stimmt nicht überein.";
			this.daltedorTextBoxContactPersonNachname.InitText = "";
			resources.ApplyResources(this.daltedorTextBoxContactPersonNachname, "daltedorTextBoxContactPersonNachname");
			this.daltedorTextBoxContactPersonNachname.MaxLines = -1;
			this.daltedorTextBoxContactPersonNachname.Name = "daltedorTextBoxContactPersonNachname";
			// 
			// daltedorTextBoxContactPassword2
			// 
			this.daltedorTextBoxContactPassword2.Editable = true;
			this.daltedorTextBoxContactPassword2.ErrorIcon = ((System.Drawing.Icon)(resources.GetObject("daltedorTextBoxContactPassword2.ErrorIcon")));
			this.daltedorTextBoxContactPassword2.Format = "an..255";
			this.daltedorTextBoxContactPassword2.FormatErrorText = "Format stimmt nicht überein.";
			this.daltedorTextBoxContactPassword2.InitText = "";
			resources.ApplyResources(this.daltedorTextBoxContactPassword2, "daltedorTextBoxContactPassword2");
			this.daltedorTextBoxContactPassword2.MaxLines = -1;
			this.daltedorTextBoxContactPassword2.Name = "daltedorTextBoxContactPassword2";
			this.daltedorTextBoxContactPassword2.UseSystemPasswordChar = true;
			// 
			// daltedorTextBoxContactPassword1
			// 
			this.daltedorTextBoxContactPassword1.Editable = true;
			this.daltedorTextBoxContactPassword1.ErrorIcon = ((System.Drawing.Icon)(resources.GetObject("daltedorTextBoxContactPassword1.ErrorIcon")));
			this.daltedorTextBoxContactPassword1.Format = "an..255";
			this.daltedorTextBoxContactPassword1.FormatErrorText = "Format stimmt nicht überein.";
			this.daltedorTextBoxContactPassword1.InitText = "";
			resources.ApplyResources(this.daltedorTextBoxContactPassword1, "daltedorTextBoxContactPassword1");
			this.daltedorTextBoxContactPassword1.MaxLines = -1;
			this.daltedorTextBoxContactPassword1.Name = "daltedorTextBoxContactPassword1";
			this.daltedorTextBoxContactPassword1.UseSystemPasswordChar = true;
			// 
			// daltedorTextBoxContactUser
			// 
			this.daltedorTextBoxContactUser.Editable = true;
			this.daltedorTextBoxContactUser.ErrorIcon = ((System.Drawing.Icon)(resources.GetObject("daltedorTextBoxContactUser.ErrorIcon")));
			this.daltedorTextBoxContactUser.Format = "an..255";
			this.daltedorTextBoxContactUser.FormatErrorText = "Format stimmt nicht überein.";
			this.daltedorTextBoxContactUser.InitText = "";
			resources.ApplyResources(this.daltedorTextBoxContactUser, "daltedorTextBoxContactUser");
			this.daltedorTextBoxContactUser.MaxLines = -1;
			this.daltedorTextBoxContactUser.Name = "daltedorTextBoxContactUser";
			// 
			// daltedorTextBoxContactPhone
			// 
			this.daltedorTextBoxContactPhone.Editable = true;
			this.daltedorTextBoxContactPhone.ErrorIcon = ((System.Drawing.Icon)(resources.GetObject("daltedorTextBoxContactPhone.ErrorIcon")));
			this.daltedorTextBoxContactPhone.Format = "an..255";
			this.daltedorTextBoxContactPhone.FormatErrorText = "Format stimmt nicht überein.";
			this.daltedorTextBoxContactPhone.InitText = "";
			resources.ApplyResources(this.daltedorTextBoxContactPhone, "daltedorTextBoxContactPhone");
			this.daltedorTextBoxContactPhone.MaxLines = -1;
			this.daltedorTextBoxContactPhone.Name = "daltedorTextBoxContactPhone";
			// 
			// daltedorComboBoxAnrede
			// 
			this.daltedorComboBoxAnrede.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
			this.daltedorComboBoxAnrede.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.daltedorComboBoxAnrede.CodeListDataProvider = null;
			this.daltedorComboBoxAnrede.CodeListNumber = null;
			this.daltedorComboBoxAnrede.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.daltedorComboBoxAnrede.Editable = true;
			this.daltedorComboBoxAnrede.FormattingEnabled = true;
			this.daltedorComboBoxAnrede.InitText = "";
			resources.ApplyResources(this.daltedorComboBoxAnrede, "daltedorComboBoxAnrede");
			this.daltedorComboBoxAnrede.Name = "daltedorComboBoxAnrede";
			// 
			// daltedorTextBoxContactEmail
			// 
			this.daltedorTextBoxContactEmail.Editable = true;
			this.daltedorTextBoxContactEmail.ErrorIcon = ((System.Drawing.Icon)(resources.GetObject("daltedorTextBoxContactEmail.ErrorIcon")));
			this.daltedorTextBoxContactEmail.Format = "an..255";
			this.daltedorTextBoxContactEmail.FormatErrorText = "Format stimmt nicht überein.";
			this.daltedorTextBoxContactEmail.InitText = "";
			resources.ApplyResources(this.daltedorTextBoxContactEmail, "daltedorTextBoxContactEmail");
			this.daltedorTextBoxContactEmail.MaxLines = -1;
			this.daltedorTextBoxContactEmail.Name = "daltedorTextBoxContactEmail";
			// 
			// daltedorTextBoxContactPersonVorname
			// 
			this.daltedorTextBoxContactPersonVorname.Editable = true;
			this.daltedorTextBoxContactPersonVorname.ErrorIcon = ((System.Drawing.Icon)(resources.GetObject("daltedorTextBoxContactPersonVorname.ErrorIcon")));
			this.daltedorTextBoxContactPersonVorname.Format = "an..105";
			this.daltedorTextBoxContactPersonVorname.FormatErrorText = "Format stimmt nicht überein.";
			this.daltedorTextBoxContactPersonVorname.InitText = "";
			resources.ApplyResources(this.daltedorTextBoxContactPersonVorname, "daltedorTextBoxContactPersonVorname");
			this.daltedorTextBoxContactPersonVorname.MaxLines = -1;
			this.daltedorTextBoxContactPersonVorname.Name = "daltedorTextBoxContactPersonVorname";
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
			this.daltedorCollapsibleGroupBoxKundendaten.Controls.Add(this.daltedorComboBoxLand);
			this.daltedorCollapsibleGroupBoxKundendaten.Controls.Add(this.daltedorTextBoxOrt);
			this.daltedorCollapsibleGroupBoxKundendaten.Controls.Add(this.daltedorTextBoxPlz);
			this.daltedorCollapsibleGroupBoxKundendaten.Controls.Add(this.daltedorTextBoxStrasse);
			this.daltedorCollapsibleGroupBoxKundendaten.Controls.Add(this.daltedorTextBoxKunde);
			this.daltedorCollapsibleGroupBoxKundendaten.Controls.Add(this.labelKunde);
			this.daltedorCollapsibleGroupBoxKundendaten.Controls.Add(this.labelStrasse);
			this.daltedorCollapsibleGroupBoxKundendaten.Controls.Add(this.labelPlzOrt);
			this.daltedorCollapsibleGroupBoxKundendaten.Controls.Add(this.labelLand);
			this.daltedorCollapsibleGroupBoxKundendaten.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
			this.daltedorCollapsibleGroupBoxKundendaten.LabelLeft = 10;
			this.daltedorCollapsibleGroupBoxKundendaten.LabelWidth = 150;
			resources.ApplyResources(this.daltedorCollapsibleGroupBoxKundendaten, "daltedorCollapsibleGroupBoxKundendaten");
			this.daltedorCollapsibleGroupBoxKundendaten.Name = "daltedorCollapsibleGroupBoxKundendaten";
			this.daltedorCollapsibleGroupBoxKundendaten.TabStop = false;
			// 
			// daltedorComboBoxLand
			// 
			this.daltedorComboBoxLand.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
			this.daltedorComboBoxLand.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.daltedorComboBoxLand.CodeListDataProvider = null;
			this.daltedorComboBoxLand.CodeListNumber = null;
			this.daltedorComboBoxLand.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.daltedorComboBoxLand.Editable = true;
			this.daltedorComboBoxLand.FormattingEnabled = true;
			this.daltedorComboBoxLand.InitText = "";
			resources.ApplyResources(this.daltedorComboBoxLand, "daltedorComboBoxLand");
			this.daltedorComboBoxLand.Name = "daltedorComboBoxLand";
			// 
			// daltedorTextBoxOrt
			// 
			this.daltedorTextBoxOrt.Editable = true;
			this.daltedorTextBoxOrt.ErrorIcon = ((System.Drawing.Icon)(resources.GetObject("daltedorTextBoxOrt.ErrorIcon")));
			this.daltedorTextBoxOrt.Format = "an..35";
			this.daltedorTextBoxOrt.FormatErrorText = "Format stimmt nicht überein.";
			this.daltedorTextBoxOrt.InitText = "";
			resources.ApplyResources(this.daltedorTextBoxOrt, "daltedorTextBoxOrt");
			this.daltedorTextBoxOrt.MaxLines = -1;
			this.daltedorTextBoxOrt.Name = "daltedorTextBoxOrt";
			// 
			// daltedorTextBoxPlz
			// 
			this.daltedorTextBoxPlz.Editable = true;
			this.daltedorTextBoxPlz.ErrorIcon = ((System.Drawing.Icon)(resources.GetObject("daltedorTextBoxPlz.ErrorIcon")));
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
			this.daltedorTextBoxStrasse.ErrorIcon = ((System.Drawing.Icon)(resources.GetObject("daltedorTextBoxStrasse.ErrorIcon")));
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
			this.daltedorTextBoxKunde.ErrorIcon = ((System.Drawing.Icon)(resources.GetObject("daltedorTextBoxKunde.ErrorIcon")));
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
			// backgroundWorkerActivate
			// 
			this.backgroundWorkerActivate.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerActivate_DoWork);
			this.backgroundWorkerActivate.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerActivate_RunWorkerCompleted);
			// 
			// Registration
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBoxProduktpaket);
			this.Controls.Add(this.daltedorCollapsibleGroupBox1);
			this.Controls.Add(this.daltedorCollapsibleGroupBoxStatus);
			this.Controls.Add(this.daltedorCollapsibleGroupBoxKontaktperson);
			this.Controls.Add(this.daltedorCollapsibleGroupBoxKundendaten);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnRegister);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "Registration";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Registration_FormClosed);
			this.groupBoxProduktpaket.ResumeLayout(false);
			this.groupBoxProduktpaket.PerformLayout();
			this.daltedorCollapsibleGroupBox1.ResumeLayout(false);
			this.daltedorCollapsibleGroupBox1.PerformLayout();
			this.daltedorCollapsibleGroupBoxStatus.ResumeLayout(false);
			this.daltedorCollapsibleGroupBoxStatus.PerformLayout();
			this.daltedorCollapsibleGroupBoxKontaktperson.ResumeLayout(false);
			this.daltedorCollapsibleGroupBoxKontaktperson.PerformLayout();
			this.daltedorCollapsibleGroupBoxKundendaten.ResumeLayout(false);
			this.daltedorCollapsibleGroupBoxKundendaten.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		private System.Windows.Forms.Button btnRegister;
		private System.Windows.Forms.Button btnCancel;
		private DaltedorCollapsibleGroupBox daltedorCollapsibleGroupBoxKundendaten;
		private System.Windows.Forms.Label labelKunde;
		private System.Windows.Forms.Label labelStrasse;
		private System.Windows.Forms.Label labelPlzOrt;
		private System.Windows.Forms.Label labelLand;
		private DaltedorCollapsibleGroupBox daltedorCollapsibleGroupBoxKontaktperson;
		private System.Windows.Forms.Label labelAnrede;
		private System.Windows.Forms.Label labelContactPerson;
		private System.Windows.Forms.Label labelContactEmail;
		/// <summary>
		/// Text boxes are found by exact runtime type DaltedorTextBox, so a subclass would get no Leave
		/// handler, highlighting or enabling.
		/// </summary>
		private DaltedorTextBox daltedorTextBoxOrt;
		private DaltedorTextBox daltedorTextBoxPlz;
		private DaltedorTextBox daltedorTextBoxStrasse;
		private DaltedorTextBox daltedorTextBoxKunde;
		private DaltedorTextBox daltedorTextBoxContactEmail;
		private DaltedorTextBox daltedorTextBoxContactPersonVorname;
		private DaltedorComboBox daltedorComboBoxAnrede;
		/// <summary>
		/// DoWork runs off the UI thread, so the mask data is copied into fields before
		/// RunWorkerAsync and IsBusy blocks a second start.
		/// </summary>
		private System.ComponentModel.BackgroundWorker backgroundWorkerRegister;
		private DaltedorCollapsibleGroupBox daltedorCollapsibleGroupBoxStatus;
		private System.Windows.Forms.Label labelInfo;
		private System.Windows.Forms.Label labelLoginPasswort2;
		private System.Windows.Forms.Label labelLoginPasswort1;
		private System.Windows.Forms.Label labelLoginName;
		private System.Windows.Forms.Label labelContactTelefon;
		private DaltedorTextBox daltedorTextBoxContactPersonNachname;
		private DaltedorTextBox daltedorTextBoxContactPassword2;
		private DaltedorTextBox daltedorTextBoxContactPassword1;
		private DaltedorTextBox daltedorTextBoxContactUser;
		/// <summary>
		/// The only optional text box: isMandatory exempts it from highlighting, and CheckData does
		/// not check it.
		/// </summary>
		private DaltedorTextBox daltedorTextBoxContactPhone;
		private DaltedorCollapsibleGroupBox daltedorCollapsibleGroupBox1;
		private System.Windows.Forms.Label labelAktivieren;
		/// <summary>
		/// Its name is in m_exclusionList, so enableRegistration never toggles it and leaving it
		/// does not recheck the register button; only enableActivation controls it.
		/// </summary>
		private DaltedorTextBox daltedorTextBoxActivationCode;
		private System.Windows.Forms.Button btnActivate;
		private DaltedorCollapsibleGroupBox groupBoxProduktpaket;
		/// <summary>
		/// Holds only the first plugin returned and stays disabled; FillRecordFromMaskData reads
		/// its SelectedValue.
		/// </summary>
		private DaltedorComboBox daltedorComboBoxPlugin;
		private System.Windows.Forms.Label labelPlugin;
		private System.Windows.Forms.Label labelMandant;
		private System.Windows.Forms.Label labelKundennummer;
		private DaltedorComboBox daltedorComboBoxLand;
		private System.ComponentModel.BackgroundWorker backgroundWorkerActivate;

	}
}
