/*
 * Runs a dialog that registers a customer online and then activates a test access with a code. The
 * constructor reads the partner number from the product config, then uses it to fetch plugins and
 * fill the combo boxes. Then it hooks a Leave handler onto every DaltedorTextBox, which rechecks
 * the input and enables or disables the register button. Registering copies the form fields into
 * m_company, m_person and m_registrationDetails on the UI thread, validates them, and sends them
 * through backgroundWorkerRegister. Activating sends m_activationCode through
 * backgroundWorkerActivate and on success fills the public url, userName and loginCustomerNo
 * properties; both paths report into labelInfo.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using Com.MelsaTo.FormsFramework.Base;
using Com.MelsaTo.FormsFramework.Constants;
using Com.MelsaTo.FormsFramework.Utility;
using Com.MelsaTo.BasisAdministration.WebService.Manager;
using System.Xml;
using Com.MelsaTo.FormsFramework.Controls;
using Com.MelsaTo.WebService.OdmService;
using Com.MelsaTo.FormsFramework.GuiConfig;

namespace Com.MelsaTo.FormsFramework.Forms
{
	public partial class Registration : Form
	{
		#region Private members
		/// <summary>
		/// Read by both DoWork handlers; stays null if the product config is missing or has no
		/// partner element with a number attribute.
		/// </summary>
		private string m_partnerNo = null;
		private string m_pluginName = null;
		private Company m_company = null;
		private Person m_person = null;
		/// <summary>
		/// Built fresh by FillRecordFromMaskData on each register click and handed by ref to
		/// RegistrationManager.Register, so the call may replace or change it.
		/// </summary>
		private RegistrationDetails m_registrationDetails = null;
		private string m_activationCode = null;
		private string m_url = null;
		private string m_loginCustomerNo = null;
		private string m_userName = null;
		private string m_password = null;
		/// <summary>
		/// Names of text boxes that EnableControls skips and whose Leave does not recheck the
		/// register button; it is created after FillComboBoxes, so an error path in FillComboBoxes
		/// runs EnableControls with a null list.
		/// </summary>
		private List<string> m_exclusionList = null;
		#endregion

		#region Ausfuehrportal
		/// <summary>
		/// The URL of the portal
		/// </summary>
		public string url
		{
			get { return m_url; }
			set { m_url = value; }
		}

		/// <summary>
		/// The customer login number
		/// </summary>
		public string loginCustomerNo
		{
			get { return m_loginCustomerNo; }
			set { m_loginCustomerNo = value; }
		}

		/// <summary>
		/// The user name
		/// </summary>
		public string userName
		{
			get { return m_userName; }
			set { m_userName = value; }
		}

		/// <summary>
		/// The password
		/// </summary>
		public string password
		{
			get { return m_password; }
			set { m_password = value; }
		}

		#endregion

		#region Constructor

        public Registration()
        {
			InitializeComponent();
			// Must run before FillComboBoxes, because GetPlugins takes m_partnerNo; exceptions
			// from reading the config leave the constructor.
			LoadPartnerNoFromConfig();
			FillComboBoxes();
			m_exclusionList = new List<string>();
			m_exclusionList.Add("daltedorTextBoxActivationCode");
			#region Add LEAVE-Handler
			// Runs after m_exclusionList exists, since textBox_Leave reads it.
			AddTextBoxLeaveHandler(this);
			#endregion
        }

		#endregion

		#region Form elements handling

		#region Text box controls

		/// <summary>
		/// Recurses into every child that is not exactly a DaltedorTextBox, so group boxes are
		/// searched but a text box's own children are not.
		/// </summary>
		private void AddTextBoxLeaveHandler(Control parent)
		{
			foreach (Control ctl in parent.Controls)
			{
				if (ctl.GetType() == typeof(DaltedorTextBox))
					ctl.Leave += new EventHandler(textBox_Leave);
				else
					AddTextBoxLeaveHandler(ctl);
			}
		}

		/// <summary>
		/// Only the phone box is optional; every other name, including ones of non-existent
		/// controls, counts as mandatory.
		/// </summary>
		private bool isMandatory(string controlName)
		{
			bool mandatory = true;

			if (controlName.Equals("daltedorTextBoxContactPhone"))
				mandatory = false;

			return mandatory;
		}

		/// <summary>
		/// Only sets the highlight colour on empty mandatory boxes and never resets it;
		/// changeBackColor on Leave switches back to Window once text is entered.
		/// </summary>
		private void CheckIfEmpty(Control parent)
		{
			foreach (Control ctl in parent.Controls)
			{
				if (ctl.GetType() == typeof(DaltedorTextBox))
				{
					if (isMandatory(ctl.Name) && string.IsNullOrEmpty(ctl.Text))
						ctl.BackColor = System.Drawing.SystemColors.Info;
				}
				else
					CheckIfEmpty(ctl);
			}
		}

		/// <summary>
		/// Aktiviert/Deaktiviert alle Controls, die vom Typ DaltedorTextBox sind. Es können Namen als Ausnahmen in eine Liste gepackt werden,
		/// die bei der Aktion ausgelassen werden (für das Aktivierungsfeld)
		/// </summary>
		private void EnableControls(Control parent, bool enable, List<string> exclusionlist)
		{
			foreach (Control ctl in parent.Controls)
			{
				if (ctl.GetType() == typeof(DaltedorTextBox))
				{
					// A null list excludes nothing, so every text box including the activation
					// code box is toggled.
					if (exclusionlist == null || !exclusionlist.Contains(ctl.Name))
						ctl.Enabled = enable;
				}
				else
					EnableControls(ctl, enable, exclusionlist);
			}
		}

		/// <summary>
		/// LEAVE-Handler der Textboxen
		/// </summary>
		private void textBox_Leave(object sender, EventArgs e)
		{
			changeBackColor(sender, e);
			TextBox tb = (TextBox)sender;
			// Leaving the activation code box updates its colour but does not touch the register
			// button.
			if (!m_exclusionList.Contains(tb.Name))
			{
				btnRegister.Enabled = CheckData(false);
			}
		}

		#endregion

		#region Combo box controls

		private void FillComboBoxes()
		{
			ComboBox cbo = null;
			//*************************************************************************
			// Plugin
			try
			{
				SortedList sl = new SortedList();
				// The plugin box holds at most one entry: plugins[0]. With plugins returned as {A,
				// B}, only A is offered.
				Plugin[] plugins = RegistrationManager.GetPlugins(m_partnerNo);
				string pluginname = "";
				if (plugins != null && plugins.Length > 0)
				{
					pluginname = plugins[0].name;
					sl.Add(pluginname, pluginname);
					cbo = daltedorComboBoxPlugin;
					ControlUtil.FillComboBox(ref cbo,
						ControlUtil.GetSortedListAsDataTable(sl, false), Enumerations.ComboBoxColumn.Bezeichnung.ToString(), Enumerations.ComboBoxColumn.Wert.ToString(), false, null);
				}
				else
					throw new Exception("Es konnte kein Plugin ermittelt werden - eine Online-Registrierung ist derzeit leider nicht möglich!");
				daltedorComboBoxPlugin.Enabled = false;

				//*************************************************************************
				// Kunden-Land
				SortedList slCountry = new SortedList();
				// SortedList orders by key, so CH is listed before DE regardless of insert order.
				slCountry.Add("CH", "CH");
				slCountry.Add("DE", "DE");

				cbo = daltedorComboBoxLand;
				ControlUtil.FillComboBox(ref cbo,
					ControlUtil.GetSortedListAsDataTable(slCountry, false), Enumerations.ComboBoxColumn.Bezeichnung.ToString(), Enumerations.ComboBoxColumn.Wert.ToString(), false, null);

				//*************************************************************************
				// Anrede
				SortedList slTitle = new SortedList();
				// Only Herr and Frau get an entry; any other ContactTitle value falls through the
				// switch and is not offered.
				foreach (ContactTitle title in Enum.GetValues(typeof(ContactTitle)))
				{
					switch (title)
					{
						case ContactTitle.Herr:
							slTitle.Add(ContactTitle.Herr, "Herr");
							break;
						case ContactTitle.Frau:
							slTitle.Add(ContactTitle.Frau, "Frau");
							break;
					}
				}

				cbo = daltedorComboBoxAnrede;
				ControlUtil.FillComboBox(ref cbo,
					ControlUtil.GetSortedListAsDataTable(slTitle, false), Enumerations.ComboBoxColumn.Bezeichnung.ToString(), Enumerations.ComboBoxColumn.Wert.ToString(), false, null);
				// Runs after the boxes are filled so the initial highlight and button state match
				// the empty form.
				CheckIfEmpty(this);
				btnRegister.Enabled = CheckData(false);
			}
			catch (Exception ex)
			{
				showError("Fehler beim Ermitteln der verfügbaren Plugins: " + ex.Message);
				enableRegistration(false);
				enableActivation(false);
			}
		}

		#endregion Combo box controls

		#region Dialog & Form controls

		void Registration_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Assigns Abort after every close, replacing any value set earlier, such as Cancel
			// from btnCancel; callers read the login data from the public properties instead.
			DialogResult = DialogResult.Abort;
		} 

		#endregion

		#endregion

		#region data-handling
		/// <summary>
		/// Runs on the UI thread before the worker starts, so DoWork reads only the copied fields
		/// and not the controls.
		/// </summary>
		private void FillRecordFromMaskData()
		{
			m_pluginName = daltedorComboBoxPlugin.SelectedValue.ToString();

			m_registrationDetails = new RegistrationDetails();
			string cur_culture = CultureManager.SelectedCulture.TwoLetterISOLanguageName;
			// Falls back to German only when the culture gives an empty two-letter code.
			if (string.IsNullOrEmpty(cur_culture)) cur_culture = "de";
			m_registrationDetails.locale = cur_culture;

			m_company = new Company();
			m_company.name = daltedorTextBoxKunde.Text;
			m_company.address = daltedorTextBoxStrasse.Text;
			m_company.zip = daltedorTextBoxPlz.Text;
			m_company.city = daltedorTextBoxOrt.Text;
			m_company.country = daltedorComboBoxLand.SelectedValue.ToString();

			m_person = new Person();
			m_person.name = daltedorTextBoxContactPersonNachname.Text;
			m_person.firstname = daltedorTextBoxContactPersonVorname.Text;
			// Enum.Parse throws if the selected value's text is not a ContactTitle name.
			m_person.title = (ContactTitle)Enum.Parse(typeof(ContactTitle), daltedorComboBoxAnrede.SelectedValue.ToString());
			m_person.email = daltedorTextBoxContactEmail.Text;
			// Phone is copied even when empty, since it is the optional field.
			m_person.phone = daltedorTextBoxContactPhone.Text;

			m_registrationDetails.company = m_company;
			m_registrationDetails.person = m_person;
			m_registrationDetails.loginName = daltedorTextBoxContactUser.Text;
			m_registrationDetails.password = daltedorTextBoxContactPassword1.Text;
		}

		/// <summary>
		/// Prüft die Eingaben auf Korrektheit.
		/// </summary>
		private bool CheckData(bool showMessage)
		{
			// All three checks always run, so with showMessage set several message boxes can
			// appear in turn. Example: empty PLZ plus passwords "abc" and "abd" gives the
			// empty-field box, then the mismatch box, and returns false.
			bool result = true;

			// Prüfung auf LEER-Felder
			string emptyFieldList = "";
			// Each empty field adds one line; with Kunde and PLZ empty the list reads "- Name der
			// Firma" and "- PLZ" on separate lines. The phone box is not listed.
			emptyFieldList += string.IsNullOrEmpty(daltedorComboBoxPlugin.Text) ? "- Produkt" + Environment.NewLine : "";
			emptyFieldList += string.IsNullOrEmpty(daltedorTextBoxKunde.Text) ? "- Name der Firma" + Environment.NewLine : "";
			emptyFieldList += string.IsNullOrEmpty(daltedorTextBoxStrasse.Text) ? "- Straße" + Environment.NewLine : "";
			emptyFieldList += string.IsNullOrEmpty(daltedorTextBoxPlz.Text) ? "- PLZ" + Environment.NewLine : "";
			emptyFieldList += string.IsNullOrEmpty(daltedorTextBoxOrt.Text) ? "- Ort" + Environment.NewLine : "";
			emptyFieldList += string.IsNullOrEmpty(daltedorComboBoxLand.Text) ? "- Land" + Environment.NewLine : "";
			emptyFieldList += string.IsNullOrEmpty(daltedorTextBoxContactPersonVorname.Text) ? "- Kontaktperson / Vorname" + Environment.NewLine : "";
			emptyFieldList += string.IsNullOrEmpty(daltedorTextBoxContactPersonNachname.Text) ? "- Kontaktperson / Nachname" + Environment.NewLine : "";
			emptyFieldList += string.IsNullOrEmpty(daltedorTextBoxContactEmail.Text) ? "- Email" + Environment.NewLine : "";
			emptyFieldList += string.IsNullOrEmpty(daltedorTextBoxContactUser.Text) ? "- Benutzer" + Environment.NewLine : "";
			emptyFieldList += string.IsNullOrEmpty(daltedorTextBoxContactPassword1.Text) ? "- Passwort" + Environment.NewLine : "";
			emptyFieldList += string.IsNullOrEmpty(daltedorTextBoxContactPassword2.Text) ? "- Passwortbestätigung" + Environment.NewLine : "";
			if (!string.IsNullOrEmpty(emptyFieldList))
			{
				result = false;
				if (showMessage)
				{
					MessageBox.Show(MessageConstants.GetMessage(MessageConstants.FehlerMessage.MussFeldLeerList) + emptyFieldList,
						MessageConstants.GetMessage(MessageConstants.FehlerMessage.Caption),
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}

			// Prüfung auf Passwort-Eingabe
			if (!string.IsNullOrEmpty(daltedorTextBoxContactPassword1.Text) && !string.IsNullOrEmpty(daltedorTextBoxContactPassword2.Text)
				&& !daltedorTextBoxContactPassword1.Text.Equals(daltedorTextBoxContactPassword2.Text))
			{
				result = false;
				if (showMessage)
				{
					MessageBox.Show("Passwörter stimmen nicht überein!", "Passwortprüfung", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					daltedorTextBoxContactPassword2.Focus();
				}
			}

			// Prüfung Email-Format
			if (!string.IsNullOrEmpty(daltedorTextBoxContactEmail.Text) && !FormatMatcher.IsValidEmailAddress(daltedorTextBoxContactEmail.Text))
			{
				result = false;
				if (showMessage)
				{
					MessageBox.Show("Bitte geben Sie eine gültige E-Mail-Adresse ein!", "E-Mail-Prüfung", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					daltedorTextBoxContactEmail.Focus();
				}
			}

			return result;
		}
		#endregion

		#region Registration
		private void backgroundWorkerRegister_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			// Exceptions thrown here reach RunWorkerCompleted as e.Error rather than crashing the
			// worker thread.
			RegistrationManager.Register(m_partnerNo, m_pluginName, ref m_registrationDetails);
		}

		private void backgroundWorkerRegister_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			string anzeigetext = "Bei der Registrierung ist ein Fehler aufgetreten: " + Environment.NewLine;
			if (e.Error != null)
			{
				showError(anzeigetext + e.Error.Message);
				// Only on failure are the fields and button re-enabled; after success they stay
				// disabled, while activation stays available because registration never disabled
				// it.
				enableRegistration(true);
			}
			else
			{
				showInfo("Ihre Daten sind bei uns eingegangen. Nach erfolgter Registrierung erhalten Sie eine" + Environment.NewLine
					+ "Bestätigung per E-Mail mit Aktivierungs-Code. Bitte geben Sie diesen in das dafür" + Environment.NewLine
					+ "vorgesehene Feld ein und aktivieren Sie Ihren Testzugang.");
			}
		} 
		#endregion

		#region Eventhandling

		/// <summary>
		/// Optional boxes keep whatever colour they have; mandatory ones switch between Info when
		/// empty and Window when filled.
		/// </summary>
		private void changeBackColor(object sender, EventArgs e)
		{
			TextBox tb = (TextBox)sender;
			if (isMandatory(tb.Name))
			{
				if (string.IsNullOrEmpty(tb.Text))
					tb.BackColor = System.Drawing.SystemColors.Info;
				else
					tb.BackColor = System.Drawing.SystemColors.Window;
			}
		}

		private void btnRegister_Click(object sender, EventArgs e)
		{
			FillRecordFromMaskData();
			// With showMessage true, failed checks show message boxes and may move focus to the
			// offending box.
			if (CheckData(true))
			{
				// IsBusy blocks a second start while a registration is still running; disabling
				// the form first stops edits and repeated clicks.
				if (!backgroundWorkerRegister.IsBusy)
				{
					enableRegistration(false);
					backgroundWorkerRegister.RunWorkerAsync();
				}
			}
		}

		private void btnActivate_Click(object sender, System.EventArgs e)
		{
			string emptyFieldList = "";
			// Only emptiness is checked here; the code's format is left to the box's "an..255"
			// setting and to the service.
			emptyFieldList += string.IsNullOrEmpty(daltedorTextBoxActivationCode.Text) ? "- Aktivierungs-Code" + Environment.NewLine : "";
			if (!string.IsNullOrEmpty(emptyFieldList))
			{
				MessageBox.Show(MessageConstants.GetMessage(MessageConstants.FehlerMessage.MussFeldLeerList) + emptyFieldList,
					MessageConstants.GetMessage(MessageConstants.FehlerMessage.Caption),
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return; // Wenn nicht alle notwendigen Felder ausgefüllt sind, kein weiterverarbeiten, bzw. auf Regristrieren gehen
			}

			m_activationCode = daltedorTextBoxActivationCode.Text;

			if (!backgroundWorkerActivate.IsBusy)
			{
				enableActivation(false);
				// Registration is disabled too and is not re-enabled by the activation result
				// handler, even on failure.
				enableRegistration(false);
				backgroundWorkerActivate.RunWorkerAsync();
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			Close();
		} 
		#endregion

		#region private-public functions
		private void LoadPartnerNoFromConfig()
		{
			XmlTextReader xtr = null;

			#region XmlTextReader aufmachen
			if (ResourceManager.ProductConfig.Exists)
			{
				try
				{
					xtr = new XmlTextReader(ResourceManager.ProductConfig.OpenRead());
				}
				catch (Exception ex)
				{
					throw new Exception("Fehler beim Öffnen der Product-Config-Datei: <" + ResourceManager.ProductConfig.FullName + ">: " + ex.Message);
				}
				// Null resolver keeps the reader from loading external resources referenced by the
				// config.
				xtr.XmlResolver = null;
				try
				{
					while (xtr.Read())
					{
						try
						{
							// Every matching element overwrites m_partnerNo, so the last partner
							// element in the file wins; GetAttribute yields null when number is
							// absent.
							if (xtr.Name.Equals("partner") && xtr.NodeType == XmlNodeType.Element)
								m_partnerNo = xtr.GetAttribute("number");
						}
						catch (Exception)
						{
						}
					}
				}
				catch (Exception ex)
				{
					// Closes the reader before wrapping the error, since the Close after the loop
					// is skipped on this path.
					xtr.Close();
					throw new Exception("Fehler beim Einlesen der Product-Config-Datei: <" + ResourceManager.ProductConfig.FullName + ">: " + ex.Message);
				}
				xtr.Close();
			}
			#endregion XmlTextReader aufmachen
		}

		private void backgroundWorkerActivate_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			// The returned login details travel to RunWorkerCompleted through e.Result.
			e.Result = RegistrationManager.Activate(m_partnerNo, m_activationCode);
		}

		private void backgroundWorkerActivate_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			string anzeigetext = "Bei der Aktivierung ist ein Fehler aufgetreten: " + Environment.NewLine;
			if (e.Error != null)
			{
				showError(anzeigetext + e.Error.Message);
				enableActivation(true);
			}
			else
			{
				// A null result is treated like a failure and re-enables activation for another
				// try.
				if (e.Result == null)
				{
					showError(anzeigetext + "Ergebnis der Aktivierung ist null - darf so nicht vorkommen");
					enableActivation(true);
				}
				else
				{
					if ((LoginDetails)e.Result != null)
					{
						LoginDetails loginCont = (LoginDetails)e.Result;
						url = loginCont.url;
						userName = loginCont.username;
						loginCustomerNo = loginCont.customerLoginNumber;
						showInfo("Ihr Testzugang ist nun aktiviert. Bitte schließen Sie das Fenster und melden Sie sich" + Environment.NewLine + "am AUSFUHRPORTAL an.");
						// On success activation stays disabled, and the cancel button, which only
						// closes the form, is relabelled.
						btnCancel.Text = "Fertig";
					}
				}
			}
		}

		#endregion

		#region Message handling
		private void showError(string text)
		{
			labelInfo.ForeColor = System.Drawing.Color.Red;
			// Every error gets the same trailing hint after a blank line; showInfo adds no suffix.
			text += Environment.NewLine + Environment.NewLine + "Bitte wenden Sie sich an Ihren Softwareanbieter.";
			labelInfo.Text = text;
		}

		private void showInfo(string text)
		{
			labelInfo.ForeColor = System.Drawing.Color.Green;
			labelInfo.Text = text;
		}

		private void enableRegistration(bool enabled)
		{
			btnRegister.Enabled = enabled;
			// Toggles every text box outside m_exclusionList, so the activation code box keeps its
			// state.
			EnableControls(this, enabled, m_exclusionList);
		}

		private void enableActivation(bool enabled)
		{
			// Touches only the activation button and code box, leaving registration controls as
			// they are.
			btnActivate.Enabled = enabled;
			daltedorTextBoxActivationCode.Enabled = enabled;
		}
		#endregion
	}
}
