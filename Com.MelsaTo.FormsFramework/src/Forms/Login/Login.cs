/*
 * Runs the sign-in dialog: it restores saved credentials, logon options and connection settings,
 * lets the user test and store server and proxy settings, and sends the logon through a
 * BackgroundWorker while the fields are disabled. The worker's completion handler picks the next
 * step from the returned logon data. It opens a licence-key tab after a missing-licence error, an
 * evaluation tab for test customers, or a mandant list when several mandants exist. Otherwise it
 * chooses the mandant at once, storing it in the static LogonCredentials and closing the form. The
 * tab set is rebuilt at run time, so handlers remove and add pages before selecting one, and
 * closing without success ends the application. Saving a new language rebuilds every control by
 * running InitializeComponent and the load sequence again.
 */
using Com.MelsaTo.Configuration;
using Com.MelsaTo.FormsFramework.AppContext;
using Com.MelsaTo.FormsFramework.Base;
using Com.MelsaTo.FormsFramework.Configuration;
using Com.MelsaTo.FormsFramework.Constants;
using Com.MelsaTo.FormsFramework.Exceptions;
using Com.MelsaTo.FormsFramework.GuiConfig;
using Com.MelsaTo.FormsFramework.Utility;
using Com.MelsaTo.FormsFramework.WebService.Manager;
using Com.MelsaTo.FrameworkCommon.Base.Security;
using Com.MelsaTo.FrameworkCommon.Constants;
using Com.MelsaTo.FrameworkCommon.Utility;
using Com.MelsaTo.WebService;
using Com.MelsaTo.WebService.ConnectionVerifyService;
using Com.MelsaTo.WebService.LogonService;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using ErrorLevel = Com.MelsaTo.FormsFramework.Constants.Enumerations.ErrorLevel;

namespace Com.MelsaTo.FormsFramework.Forms.Login
{
    /// <summary>
    /// The login flow ends when the form closes. Any path that leaves while m_loginSuccessful is
    /// still false ends the whole application, either through Login_FormClosed or directly through
    /// the cancel handlers.
    /// </summary>
    internal class Login : Form
    {
        /// <summary>
        /// Static, so the retry count is shared by all instances and lives across connection tests
        /// until reset.
        /// </summary>
        private static int m_errorCounter = 0;
        /// <summary>
        /// Upper bound for m_errorCounter in verifyConnectService. The comparison there is
        /// inclusive, so the value 5 still allows a retry.
        /// </summary>
        private static readonly int m_MaxRetry = 5;

        //Konstanten
        private static readonly int STANDARD_CUSTOMER = 0;
        /// <summary>
        /// Compared with LogonDto.customerType.
        /// </summary>
        private static readonly int TEST_CUSTOMER = 1;
        private static readonly int PRODUKTIV_MODUS = 0;
        private static readonly int DEMO_MODUS = 1;
        /// <summary>
        /// Compared with the modusType of each licence plugin.
        /// </summary>
        private static readonly int TEST_MODUS = 2;

        //Konstanten
        private static readonly string EDEC_EVV_ADMIN = "EDEC_EVV_ADMIN";

        /// <summary>
        /// Read by the caller after the dialog closes to decide whether to continue.
        /// </summary>
        public bool LoginSucessful
        {
            get { return m_loginSuccessful; }
            set { m_loginSuccessful = value; }
        }

        /// <summary>
        /// Set to true only in SetSelectedMandantAndRedirectToMainForm. Login_FormClosed reads it
        /// to choose between ending the application and saving the culture settings.
        /// </summary>
        private bool m_loginSuccessful;

        /// <summary>
        /// Assigned in LoadConnectionSettings. SaveConnectData uses it without a null check, so
        /// LoadConnectionSettings must have run first; Login_Load makes sure of that before any
        /// connection test can be clicked.
        /// </summary>
        private Config m_userConfig;
        /// <summary>
        /// The default instance is replaced by the constructor argument. Later code reads Host,
        /// Mandant and AutoLogin from it without null checks, so the argument must not be null.
        /// </summary>
        private ApplicationArguments m_argObj = new ApplicationArguments();
        /// <summary>
        /// Result of the last successful logon. hasTestPlugins, ShowEvaluationTabPage and
        /// btnOrder_Click read its licence plugin list, so they only work after
        /// backgroundWorkerLogon_RunWorkerCompleted has stored it.
        /// </summary>
        private LogonDto m_logonDto;
        /// <summary>
        /// Mandant list taken from the logon result. It is bound to lstMandanten, searched by
        /// GetMandantInList and indexed directly when exactly one mandant exists.
        /// </summary>
        private MandantDto[] m_Mandanten;

        /// <summary>
        /// Read in GetUserDataFromSavedFile. It is written back through
        /// UserLogonDataHelper.WriteLogonOptions whenever UseLdapAuthentification or
        /// ForceManualLogin changes.
        /// </summary>
        private LogonOptions _logonOptions;

        /// <summary>
        /// Filled from the number attribute of a partner element in the product config.
        /// </summary>
        private string m_partnerNo = null;
        /// <summary>
        /// Starts false. LoadRegistrationInfo can turn it on, and LoadConnectionSettings turns it
        /// off again as soon as a stored or command-line host is found.
        /// </summary>
        private bool m_allowRegistration = false;

        /// <summary>
        /// Culture settings are loaded before InitializeComponent, whose ApplyResources calls read
        /// the localized resources.
        /// </summary>
        public Login(ApplicationArguments argObj)
        {
            CultureManager.LoadCultureSettings();
            InitializeComponent();
            this.Icon = ResourceManager.ApplicationIcon;
            splitContainer1.Panel1.BackgroundImage = ResourceManager.LoginImage;

            // The language tab is shown only when at least one language directory exists.
            if (CultureManager.GetLanguageDirList().Count == 0)
            {
                tabLoginControl.TabPages.Remove(tabLanguage);
            }

            // Stored before Load fires, so Login_Load and LoadConnectionSettings see the
            // command-line host, mandant and auto-login flag.
            m_argObj = argObj;
            // Registration may be enabled here, but LoadConnectionSettings hides the button again
            // once a host is known.
            LoadRegistrationInfo();
            // Can only be hidden later. LoadConnectionSettings sets Visible to false when a host
            // exists, and nothing here sets it back to true.
            this.btnRegister.Visible = m_allowRegistration;
        }

        /// <summary>
        /// Only this button path checks the host. The automatic paths in Login_Load and the licence
        /// completion handler call DoLogin directly.
        /// </summary>
        private void btnLogin_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.txtHost.Text))
            {
                ControlUtil.ShowErrorMessage(this.toolStripLabel, MessageConstantsAbstract<MessageConstants>.GetMessage(MessageConstants.LoginMessage.Host_Leer), ErrorLevel.Error);
                return;
            }

            DoLogin();
        }

        /// <summary>
        /// Checks the three credential fields, then disables them and starts backgroundWorkerLogon;
        /// the result arrives on the UI thread in backgroundWorkerLogon_RunWorkerCompleted. It is
        /// called from the login button, from Login_Load for automatic or domain sign-in, and again
        /// after a licence key has been saved.
        /// </summary>
        private void DoLogin()
        {
            bool fieldsMissing = false;

            // Removed first so a repeated attempt starts again from the base set of tabs.
            this.tabLoginControl.TabPages.Remove(this.tabMandant);
            this.tabLoginControl.TabPages.Remove(this.tabLizenz);
            this.tabLoginControl.TabPages.Remove(this.tabEvaluation);

            // Any empty field blocks the logon.
            if (this.txtCustomer.Text == string.Empty ||
                this.txtUser.Text == string.Empty ||
                this.txtPassword.Text == string.Empty)
            {
                fieldsMissing = true;
            }

            if (fieldsMissing)
            {
                ControlUtil.ShowErrorMessage(this.toolStripLabel, MessageConstantsAbstract<MessageConstants>.GetMessage(MessageConstants.LoginMessage.Alle_Felder_Fuellen), ErrorLevel.Error);
            }
            else
            {
                // A valid attempt clears any message left over from an earlier failure.
                ControlUtil.HideErrorMessage(this.toolStripLabel);
            }

            if (fieldsMissing == false)
            {
                // Set back to false at the end of backgroundWorkerLogon_RunWorkerCompleted, on its
                // success and error paths alike.
                this.UseWaitCursor = true;
                // The fields stay disabled while the worker runs; RunWorkerAsync throws
                // InvalidOperationException if the worker is already busy.
                TabLogin_SetFieldsVisibility(false);

                // Without a saved culture, German is set and persisted before the first logon.
                if (GuiConfigHelper.CultureInfo == null)
                {
                    CultureManager.SelectedCulture = new CultureInfo("de");
                    CultureManager.SaveCultureSettings();
                }

                // The result is handled in backgroundWorkerLogon_RunWorkerCompleted. The worker
                // gets the credentials as its argument and does not read the text boxes.
                this.backgroundWorkerLogon.RunWorkerAsync(new string[] { this.txtCustomer.Text, this.txtUser.Text, this.txtPassword.Text });
            }
        }

        /// <summary>
        /// Toggles Enabled on the credential boxes, the login button and the save checkbox. It is
        /// false while a logon runs and true again after a failure or when the mandant list is
        /// shown.
        /// </summary>
        private void TabLogin_SetFieldsVisibility(bool Visible)
        {
            this.txtCustomer.Enabled = Visible;
            this.txtUser.Enabled = Visible;
            this.txtPassword.Enabled = Visible;
            this.btnLogin.Enabled = Visible;
            this.chkSaveCredentials.Enabled = Visible;
        }

        /// <summary>
        /// Because the flag is cleared before Close, Login_FormClosed also calls Application.Exit
        /// on this path.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.m_loginSuccessful = false;
            Close();
            Application.Exit();
        }

        /// <summary>
        /// Runs in a fixed order. Saved user data and _logonOptions come first because the domain
        /// check below reads them, and the connection settings fill txtHost before any automatic
        /// logon starts. buttonSaveLanguage_Click also calls this directly, passing null as the
        /// EventArgs.
        /// </summary>
        private void Login_Load(object sender, EventArgs e)
        {
            GetUserDataFromSavedFile();

            // Same removal as in DoLogin, so a fresh form and a rebuilt one both start with the
            // base set of tabs.
            this.tabLoginControl.TabPages.Remove(this.tabMandant);
            this.tabLoginControl.TabPages.Remove(this.tabLizenz);
            this.tabLoginControl.TabPages.Remove(this.tabEvaluation);

            // Fills txtHost and the proxy fields, and may save the config at once when its stored
            // security marker is outdated.
            LoadConnectionSettings();

            // Select followed by DeselectAll puts the caret in the customer field without
            // highlighting text loaded from the saved file.
            this.txtCustomer.Select();
            this.ActiveControl = this.txtCustomer;
            this.txtCustomer.DeselectAll();

            // An auto-login from the arguments starts the worker before the domain branch below,
            // and that branch then skips its own DoLogin because the worker is busy.
            if (m_argObj.AutoLogin)
            {
                DoLogin();
            }

            // Domain sign-in starts on its own only while ForceManualLogin is false. On every
            // other path the flag is cleared and written back, so it suppresses domain sign-in for
            // one start at most.
            if (checkBoxLdapAuth.Checked && !_logonOptions.ForceManualLogin)
            {
                bool ok = false;
                try
                {
                    // Any exception from the directory lookup counts as a failed domain check.
                    ok = ActiveDirectory.UserExists(Environment.UserName);
                    DaltedorTrace.WriteLineVerbose(this, "Domain-User beim Auto-Login: " + Environment.UserName);
                }
                catch
                { ok = false; }

                if (!ok)
                {
                    ControlUtil.ShowErrorMessage(this.toolStripLabel, global::MultiLang.ml.ml_string(184, "Authentifizierung an Domäne fehlgeschlagen für") + " <" + this.txtUser.Text + ">", ErrorLevel.Error);
                    return;
                }
                // An auto-login above has already started the same logon.
                if (!this.backgroundWorkerLogon.IsBusy)
                    DoLogin();
            }
            else
            {
                _logonOptions.ForceManualLogin = false;
                UserLogonDataHelper.WriteLogonOptions(_logonOptions);
            }
        }

        private void LoadConnectionSettings()
        {
            DaltedorTrace.WriteLineVerbose(this, MessageConstantsAbstract<MessageConstants>.GetMessage(MessageConstants.LoginMessage.Verbingung_Lesen));

            // Runs before the config is opened, so a first start can pick up a copy from the
            // roaming application-data folder.
            CheckUserConfig();

            // Assigned on every call, so SaveConnectData works with the instance loaded most
            // recently.
            m_userConfig = Config.GetConfiguration(ApplicationConstants.m_UserConfigFileName);
            Sections sections = m_userConfig.Sections;
            
            // All three stay null until the loop meets their setting. passwordsalt stays null when
            // the file has no PasswordSalt entry at all.
            string passwordsalt = null;
            string passphrase = null;
            string saltvalue = null;

            // Passphrase and salt are picked up as the loop meets them, so the proxy password is
            // decrypted with the stored values only if PassPhrase and SaltValue come before
            // ProxyPassword in the enumeration; otherwise Crypt's old values are used.
            foreach (Setting setting in sections[ConnectionEnumerations.Sections.ConnectionSettings.ToString()].Settings.Values)
            {
                // A host from the command line takes the place of the stored host.
                if (!string.IsNullOrEmpty(m_argObj.Host) && setting.Name.Equals(ConnectionEnumerations.Settings.Host.ToString()))
                {
                    // The stored Host value is not copied in this branch, so txtHost keeps the
                    // command-line host and a later SaveConnectData writes that host.
                    this.txtHost.Text = m_argObj.Host;
                    this.btnRegister.Visible = false;
                    this.m_allowRegistration = false;
                }
                else if (setting.Name.Equals(ConnectionEnumerations.Settings.PasswordSalt.ToString()))
                {
                    // Holds the security marker that SaveConnectData writes. The ProxyPassword
                    // branch compares it with Crypt.securityVersion.
                    passwordsalt = setting.ValueOrDefault;
                }
                else if (setting.Name.Equals(ConnectionEnumerations.Settings.Host.ToString()))
                {
                    // An empty stored host leaves m_allowRegistration and the register button as
                    // the constructor set them.
                    string val = setting.ValueOrDefault;
                    this.txtHost.Text = val;

                    if (!string.IsNullOrEmpty(val))
                    {
                        this.btnRegister.Visible = false;
                        this.m_allowRegistration = false;
                    }
                }
                else if (setting.Name.Equals(ConnectionEnumerations.Settings.ProxyActivated.ToString()))
                {
                    // bool.Parse accepts only "True" or "False", ignoring case; any other stored
                    // value throws FormatException out of this method and out of Login_Load.
                    this.checkBoxProxy.Checked = bool.Parse(setting.ValueOrDefault);
                }
                else if (setting.Name.Equals(ConnectionEnumerations.Settings.Proxy.ToString()))
                {
                    this.textProxy.Text = setting.ValueOrDefault;
                }
                else if (setting.Name.Equals(ConnectionEnumerations.Settings.ProxyPort.ToString()))
                {
                    maskedTextPort.Text = setting.ValueOrDefault;
                }
                else if (setting.Name.Equals(ConnectionEnumerations.Settings.ProxyDomain.ToString()))
                {
                    textBoxDomain.Text = setting.ValueOrDefault;
                }
                else if (setting.Name.Equals(ConnectionEnumerations.Settings.ProxyUser.ToString()))
                {
                    textBoxProxyUser.Text = setting.ValueOrDefault;
                }
                else if (setting.Name.Equals(ConnectionEnumerations.Settings.PassPhrase.ToString()))
                {
                    passphrase = setting.Value;
                }
                else if (setting.Name.Equals(ConnectionEnumerations.Settings.SaltValue.ToString()))
                {
                    saltvalue = setting.Value;
                }
                else if (setting.Name.Equals(ConnectionEnumerations.Settings.ProxyPassword.ToString()))
                {
                    string proxypass = setting.ValueOrDefault;
                    // Stays empty when no proxy password is stored, so the password box is cleared
                    // instead of being filled by decryption.
                    string proxypassword = "";

                    if (proxypass != "")
                    {
                        // Falls back to Crypt's old passphrase and salt for entries written
                        // without their own.
                        if (string.IsNullOrEmpty(passphrase)) {
                            passphrase = Crypt.m_oldPassPhrase;
                        }

                        if (string.IsNullOrEmpty(saltvalue))
                        {
                            saltvalue = Crypt.m_oldSaltValue;
                        }


                        // The decrypted text goes straight into the password box. Any exception
                        // from the decryption is not caught here and leaves this method and
                        // Login_Load.
                        proxypassword = Crypt.DecryptStringWithRijndael(proxypass, passphrase ?? Crypt.m_oldPassPhrase, saltvalue ?? Crypt.m_oldSaltValue);
                    }
                    textBoxProxyPassword.Text = proxypassword;

                    // If the stored PasswordSalt marker is missing or differs from
                    // Crypt.securityVersion, the settings are saved at once (not while a host from
                    // the command line is shown). This writes the current marker and re-encrypts
                    // the proxy password with the stored passphrase and salt, or with new ones.
                    if (string.IsNullOrEmpty(m_argObj.Host) && (passwordsalt == null || !passwordsalt.Equals(Crypt.securityVersion)))
                    {
                        SaveConnectData();
                    }
                }
            }
            DaltedorTrace.WriteLineVerbose(this, "Ende Lese Verbindungseinstellungen aus der .config");
        }

        /// <summary>
        /// Copies the user config from the roaming application-data folder only when no local one
        /// exists; an existing file is never overwritten, and copy errors are ignored.
        /// </summary>
        private void CheckUserConfig()
        {
            string userConfigPath = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ATLAS_Ausfuhr"), "userconfig.xml");

            if ((!File.Exists(ApplicationConstants.m_UserConfigFileName)) && (File.Exists(userConfigPath)))
            {
                try
                {
                    File.Copy(userConfigPath, ApplicationConstants.m_UserConfigFileName);
                }
                catch { }

            }
        }

        /// <summary>
        /// Saves the fields, calls the verify service with retries and reports the outcome in the
        /// status label. With an empty host nothing is saved or tested, and only the cursor and
        /// TopMost change.
        /// </summary>
        private void btnTestConnection_Click(object sender, EventArgs e)
        {
            ControlUtil.HideErrorMessage(this.toolStripLabel);
            // Lets the hidden status message repaint before the blocking service call.
            Application.DoEvents();
            // Cursor.Current lasts only until the next message-loop pass. It is reset to Default
            // at the end on every path.
            Cursor.Current = Cursors.WaitCursor;

            if (this.txtHost.Text != string.Empty)
            {

                // Backs up the user config before saving, so a failed test can put the previous
                // settings back; a successful test keeps the new ones.
                File.Copy(ApplicationConstants.m_UserConfigFileName, ApplicationConstants.m_UserConfigFileName + "tmp", true);

                SaveConnectData();

                // Returns false both when the service answers false and when the retries run out.
                if (verifyConnectService())
                {
                    // ErrorLevel.OK shows the success through the same status label that is used
                    // for errors.
                    ControlUtil.ShowErrorMessage(this.toolStripLabel, MessageConstantsAbstract<MessageConstants>.GetMessage(MessageConstants.LoginMessage.WebService_Erreichbar), ErrorLevel.OK);
                }
				else
                {
                    // A recorded certificate error takes precedence over the generic message and
                    // is cleared after showing, so it is not reported twice.
                    if (ErrorMessageUtility.CertificatePolicyError != null && !ErrorMessageUtility.CertificatePolicyError.Equals(""))
                    {
                        ControlUtil.ShowErrorMessage(this.toolStripLabel, ErrorMessageUtility.CertificatePolicyError, ErrorLevel.Error);
                        ErrorMessageUtility.CertificatePolicyError = "";
                    }
                    else
                    {
                        ControlUtil.ShowErrorMessage(this.toolStripLabel, MessageConstantsAbstract<MessageConstants>.GetMessage(MessageConstants.LoginMessage.WebService_Nicht_Erreichbar), ErrorLevel.Error);
                    }
                    // The backup is restored only on failure and is deleted on both paths.
                    File.Copy(ApplicationConstants.m_UserConfigFileName + "tmp", ApplicationConstants.m_UserConfigFileName, true);
                }

                File.Delete(ApplicationConstants.m_UserConfigFileName + "tmp");
            }

            // Set on every click, including when the host is empty.
            this.TopMost = true;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Writes all connection fields from the controls to the ConnectionSettings section and
        /// saves the file. The proxy password is always stored encrypted, even when it is empty. It
        /// is called by the connection test and by LoadConnectionSettings when the stored marker is
        /// outdated.
        /// </summary>
        private void SaveConnectData()
        {
            // Reloads first so the file on disk, not earlier in-memory state, is the base for the
            // values written here.
            m_userConfig.Load();

            // LoadConnectionSettings compares this marker with Crypt.securityVersion to decide
            // whether to re-save.
            m_userConfig.SetSettingValue(ConnectionEnumerations.Sections.ConnectionSettings.ToString(), ConnectionEnumerations.Settings.PasswordSalt.ToString(), Crypt.securityVersion);
            m_userConfig.SetSettingValue(ConnectionEnumerations.Sections.ConnectionSettings.ToString(), ConnectionEnumerations.Settings.Host.ToString(), this.txtHost.Text);
            // bool.ToString writes True or False, which is the form bool.Parse reads back in
            // LoadConnectionSettings.
            m_userConfig.SetSettingValue(ConnectionEnumerations.Sections.ConnectionSettings.ToString(), ConnectionEnumerations.Settings.ProxyActivated.ToString(), this.checkBoxProxy.Checked.ToString());
            m_userConfig.SetSettingValue(ConnectionEnumerations.Sections.ConnectionSettings.ToString(), ConnectionEnumerations.Settings.Proxy.ToString(), this.textProxy.Text);

            int port = 0;

            try
            {
                // Non-numeric input is stored as 0: "8080" gives 8080, and an empty mask gives 0.
                port = int.Parse(this.maskedTextPort.Text);
            }
            catch (Exception)
            {
                port = 0;
            }

            m_userConfig.SetSettingValue(ConnectionEnumerations.Sections.ConnectionSettings.ToString(), ConnectionEnumerations.Settings.ProxyPort.ToString(), port.ToString());
            m_userConfig.SetSettingValue(ConnectionEnumerations.Sections.ConnectionSettings.ToString(), ConnectionEnumerations.Settings.ProxyDomain.ToString(), textBoxDomain.Text);
            m_userConfig.SetSettingValue(ConnectionEnumerations.Sections.ConnectionSettings.ToString(), ConnectionEnumerations.Settings.ProxyUser.ToString(), textBoxProxyUser.Text);


            string passphrase = m_userConfig.GetSettingValue(ConnectionEnumerations.Sections.ConnectionSettings.ToString(), ConnectionEnumerations.Settings.PassPhrase.ToString());
            string saltvalue = m_userConfig.GetSettingValue(ConnectionEnumerations.Sections.ConnectionSettings.ToString(), ConnectionEnumerations.Settings.SaltValue.ToString());

            // Passphrase and salt are generated only when none are stored, so once written they
            // are reused and older stored secrets stay decryptable.
            if (string.IsNullOrEmpty(passphrase))
            {
                passphrase = Crypt.GenerateRandomString();
            }

            if (string.IsNullOrEmpty(saltvalue))
            {
                saltvalue = Crypt.GenerateRandomString();
            }


            // Encrypted with the same pair that is written below, so LoadConnectionSettings can
            // decrypt it with the stored PassPhrase and SaltValue.
            string proxypassword = Crypt.EncryptStringWithRijndael(textBoxProxyPassword.Text, passphrase, saltvalue);

            m_userConfig.SetSettingValue(ConnectionEnumerations.Sections.ConnectionSettings.ToString(), ConnectionEnumerations.Settings.ProxyPassword.ToString(), proxypassword);
            m_userConfig.SetSettingValue(ConnectionEnumerations.Sections.ConnectionSettings.ToString(), ConnectionEnumerations.Settings.PassPhrase.ToString(), passphrase);
            m_userConfig.SetSettingValue(ConnectionEnumerations.Sections.ConnectionSettings.ToString(), ConnectionEnumerations.Settings.SaltValue.ToString(), saltvalue);

            // Reloaded after saving so m_userConfig matches the file.
            m_userConfig.Save();
            m_userConfig.Load();
        }

        /// <summary>
        /// Asks the connection verify web service once and returns its answer. On an exception it
        /// retries by calling itself, and the static m_errorCounter is shared across the recursion.
        /// </summary>
        private bool verifyConnectService()
        {
            bool verified = false;
            // The trace shows the counter plus one: 1 for the first call and 2 for the first
            // retry.
            DaltedorTrace.WriteLineVerbose(this, "Start verifyConnectService. Versuch <" + (m_errorCounter + 1).ToString() + "> ");

            try
            {
                IConnectionVerifyService serv = (IConnectionVerifyService)ServiceFactory.Instance().GetWebService(typeof(IConnectionVerifyService),true);
                verified = serv.verifyConnection();
            }
            catch (Exception ex)
            {
                //Exception wird nicht gleich weitergeworfen, um den Test in einer Schleife laufen zu lassen.
                DaltedorTrace.WriteLineError(this, "Verbindungsprüfung ist fehlgeschlagen. Grund:" + Environment.NewLine + ex.Message);

                // Retries only for exceptions ConnectionHelper.RetryException accepts, and the
                // counter is checked before it is raised, so up to seven calls run in all: counter
                // values 0 to 5 each allow one more retry, and the call made with the counter at 6
                // gives up.
                if (ConnectionHelper.RetryException(ex) && m_errorCounter <= m_MaxRetry)
                {
                    m_errorCounter++;
                    verified = verifyConnectService();
                }
                else
                {
                    // A non-retryable exception or a used-up counter ends the recursion with
                    // verified false. Each caller further up assigns that result and returns it
                    // too.
                    m_errorCounter = 0;
                }
            }

            // Runs as every nested call returns, so the static counter is back at 0 and the next
            // connection test starts again at attempt 1.
            m_errorCounter = 0;
            DaltedorTrace.WriteLineVerbose(this, "Ende verifyConnectService.");
            return verified;
        }

        /// <summary>
        /// Closing without a successful sign-in ends the application; a successful one persists the
        /// culture settings.
        /// </summary>
        private void Login_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (!m_loginSuccessful)
            {
                Application.Exit();
            }
            else
            {
                CultureManager.SaveCultureSettings();
            }
        }

        /// <summary>
        /// Every tab change clears the status message and points AcceptButton, the Enter key, at
        /// the tab's main button. It also runs when code sets SelectedTab, for example in
        /// ShowLicenceTabPage.
        /// </summary>
        private void tabLoginControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            ControlUtil.HideErrorMessage(this.toolStripLabel);

            // Null when the control has no pages or no selection; in that case AcceptButton is
            // left as it was.
            if (tabLoginControl.SelectedTab != null)
            {
                if (tabLoginControl.SelectedTab.Equals(this.tabLogin))
                {
                    this.AcceptButton = this.btnLogin;
                }
                else if (tabLoginControl.SelectedTab.Equals(tabMandant))
                {
                    this.AcceptButton = this.btnSetMandant;
                }
                else if (tabLoginControl.SelectedTab.Equals(tabConnection))
                {
                    this.AcceptButton = this.btnTestConnection;
                    // Selecting this tab reloads the stored values each time, replacing unsaved
                    // edits in its fields.
                    LoadConnectionSettings();
                }
                else if (tabLoginControl.SelectedTab.Equals(tabLizenz))
                {
                    this.AcceptButton = this.buttonSaveLicence;
                }
                else if (tabLoginControl.SelectedTab.Equals(tabLanguage))
                {
                    this.AcceptButton = this.buttonSaveLanguage;
                    // Refills the language list from CultureManager each time this tab is
                    // selected.
                    SelectLanguage_Load();
                }
                else
                {
                    // The options and evaluation tabs fall through to here.
                    this.AcceptButton = this.btnLogin;
                }
            }
        }

        /// <summary>
        /// Enables the proxy group exactly when the box is checked. It also runs when
        /// LoadConnectionSettings changes Checked from the stored value.
        /// </summary>
        private void checkBoxProxy_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxProxy.Checked)
                groupBoxProxy.Enabled = true;
            else
                groupBoxProxy.Enabled = false;
        }

        /// <summary>
        /// True as soon as one EDEC_EVV_ADMIN plugin is in test mode.
        /// </summary>
        private bool hasTestPlugins()
        {
            bool b = false;
            foreach (LicencePluginDto plugindto in m_logonDto.licenceDto.pluginDtoList)
            {
                // Writes the fields of each visited plugin to the console. The loop stops at the
                // first match, so plugins after it are not printed.
                System.Console.WriteLine(plugindto.pluginId + " | " + plugindto.modusType + " | " + plugindto.expirationDate + " | " + plugindto.transactionsRemaining + " | " + plugindto.daysRemaining);
                if (plugindto.pluginId.Equals(EDEC_EVV_ADMIN) && (plugindto.modusType == TEST_MODUS))
                {
                    b = true;
                    break;
                }
            }
            return b;
        }

        #region Hintergrundprozess

        /// <summary>
        /// Runs on the worker thread, not the UI thread, so it must not touch controls. Its return
        /// value becomes e.Result for the completion handler.
        /// </summary>
        private LogonDto DoLogonProcess(string Customer, string User, string Password)
        {
            // The credentials are placed in LogonCredentials before LogonManager.Logon is called.
            LogonCredentials.WSLogonCustomer = Customer;
            LogonCredentials.WSLogonUserName = User;
            LogonCredentials.WSLogonPassword = Password;

            // The application directory is created before the logon runs.
            if (!Directory.Exists(ApplicationConstants.m_ApplicationPath))
            {
                Directory.CreateDirectory(ApplicationConstants.m_ApplicationPath);
            }

            return LogonManager.Logon();
        }

        private void backgroundWorkerLogon_DoWork(object sender, DoWorkEventArgs e)
        {
            // The order customer, user, password is fixed by the array built in DoLogin.
            string[] credentials = (string[])e.Argument;
            e.Result = DoLogonProcess(credentials[0], credentials[1], credentials[2]);
        }

        /// <summary>
        /// Runs on the UI thread after the logon worker ends. A failure re-enables the fields and
        /// shows a message. Success stores the result and leads to the evaluation tab, the mandant
        /// list, or straight to closing the form. Exceptions on the success path are caught and
        /// reported as no mandants.
        /// </summary>
        private void backgroundWorkerLogon_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                DaltedorTrace.WriteLineError(this, "Beim Anmeldevorgang ist ein Fehler aufgetreten. Fehler: " + e.Error.Message);
                TabLogin_SetFieldsVisibility(true);

                // DaltedorServerLicenseMissingException is checked inside the DaltedorServerException
                // branch, so the licence tab opens and the server message is still shown.
                if (e.Error is DaltedorServerException)
                {
                    if (e.Error is DaltedorServerLicenseMissingException)
                    {
                        // Called before the message is shown, because selecting the tab raises
                        // SelectedIndexChanged, which hides the status message.
                        ShowLicenceTabPage();
                    }

                    DaltedorServerException serverEx = (DaltedorServerException)e.Error;
                    // Server exceptions carry their own text, which is shown as is; all other
                    // errors get the generic message.
                    ControlUtil.ShowErrorMessage(this.toolStripLabel, serverEx.Message, ErrorLevel.Error);
                }
                else
                {
                    ControlUtil.ShowErrorMessage(this.toolStripLabel, MessageConstantsAbstract<MessageConstants>.GetMessage(MessageConstants.LoginMessage.Allgemeiner_Fehler), ErrorLevel.Error);
                }
            }
            else
            {
                try
                {
                    // e.Result is read only when e.Error is null, because reading it after a
                    // worker error throws.
                    this.m_logonDto = ((LogonDto)e.Result);
                    // A null list makes the Length check below throw, and that exception lands in
                    // the catch block.
                    this.m_Mandanten = this.m_logonDto.mandantDtoList;

                    // The evaluation tab appears only for a test customer who also holds the
                    // EDEC_EVV_ADMIN plugin in test mode.
                    if ((this.m_logonDto.customerType == TEST_CUSTOMER) && hasTestPlugins())
                    {
                        // The evaluation tab takes over here. The mandant choice waits for
                        // btnContinue_Click or a successful order.
                        ShowEvaluationTabPage();
                    }
                    else
                    {
                        // Removes any mandant tab left over from an earlier attempt before
                        // choosing again.
                        tabLoginControl.TabPages.Remove(tabMandant);

                        // Example: with mandants A01 and B02 and the argument "b02", the index is
                        // 1 and B02 is taken without showing the list. With the argument "C03" the
                        // index is -1 and the list is shown.
                        int MandantIndex = GetMandantInList(this.m_argObj.Mandant);

                        // With more than one mandant, the one named on the command line is used
                        // when found; otherwise the user chooses. With exactly one, the argument
                        // is ignored and that one is taken.
                        if ((m_Mandanten.Length > 1) && (MandantIndex > -1))
                        {
                            SetSelectedMandantAndRedirectToMainForm(m_Mandanten[MandantIndex]);
                        }
                        else if (m_Mandanten.Length > 1)
                        {
                            ShowMandantenSelection();
                        }
                        else
                        {
                            // With exactly one mandant, that one is taken. An empty array makes
                            // this index throw, and the catch below reports that as no mandants.
                            SetSelectedMandantAndRedirectToMainForm(m_Mandanten[0]);
                        }
                    }
                }
                catch
                {
                    // The logon itself succeeded here, but the fields are re-enabled so another
                    // attempt can be started.
                    TabLogin_SetFieldsVisibility(true);
                    ControlUtil.ShowErrorMessage(this.toolStripLabel, MessageConstantsAbstract<MessageConstants>.GetMessage(MessageConstants.LoginMessage.Keine_Mandanten), ErrorLevel.OK);
                    DaltedorTrace.WriteLineError(this, MessageConstantsAbstract<MessageConstants>.GetMessage(MessageConstants.LoginMessage.Keine_Mandanten));
                }
            }

            // Reached on every path, so the wait cursor set in DoLogin is always cleared.
            this.UseWaitCursor = false;
        }

        /// <summary>
        /// Adds and selects the licence tab and enables its fields. The login fields have already
        /// been re-enabled by the caller.
        /// </summary>
        private void ShowLicenceTabPage()
        {
            // TabPages.Add appends the page after the tabs that remain.
            tabLoginControl.TabPages.Add(tabLizenz);
            tabLoginControl.SelectedTab = tabLizenz;
            TabLicence_SetFieldsVisibility(true);
        }

        /// <summary>
        /// Leaves only the evaluation tab, so the user can only order, continue or cancel.
        /// </summary>
        private void ShowEvaluationTabPage()
        {
            tabLoginControl.TabPages.Remove(tabLanguage);
            tabLoginControl.TabPages.Remove(tabLizenz);
            tabLoginControl.TabPages.Remove(tabLogin);
            tabLoginControl.TabPages.Remove(tabConnection);
            tabLoginControl.TabPages.Remove(tabPageOptions);
            tabLoginControl.TabPages.Add(tabEvaluation);
            tabLoginControl.SelectedTab = tabEvaluation;

            btnOrder.Enabled = true;
            btnEvaluationCancel.Enabled = true;
            lblOrderInfo.Visible = true;

            string msg = "";
            bool testDone = false;
            // When several EDEC_EVV_ADMIN test-mode entries exist, the message of the last one
            // wins, while testDone stays true once any of them is expired.
            foreach (LicencePluginDto plugindto in m_logonDto.licenceDto.pluginDtoList)
            {
                System.Console.WriteLine(plugindto.pluginId + " | " + plugindto.modusType + " | " + plugindto.expirationDate + " | " + plugindto.transactionsRemaining + " | " + plugindto.daysRemaining);
                if (plugindto.pluginId.Equals(EDEC_EVV_ADMIN))
                {
                    // Compares the same way as the == test in hasTestPlugins.
                    if (plugindto.modusType.Equals(TEST_MODUS))
                    {
                        // Expired as soon as either count runs out: 12 days with 0 transactions
                        // left is expired, as is 0 days with 40 transactions left.
                        if (plugindto.daysRemaining <= 0 || plugindto.transactionsRemaining <= 0)
                        {
                            testDone = true;
                            msg = "Ihre Test-Version ist abgelaufen!";
                        }
                        else
                        {
                            // Example: 12 days and 40 transactions left give "12 Tage / 40
                            // Transaktionen" in green.
                            msg = plugindto.daysRemaining + " Tage / " + plugindto.transactionsRemaining + " Transaktionen";
                        }
                    }
                }
            }
            if (!testDone)
            {
                // Not expired: continuing is allowed and the remaining counts are shown in green.
                btnContinue.Enabled = true;
                lblEvalText.Visible = true;
                lblEvalInfo.Visible = true;
                lblEvalInfo.ForeColor = Color.Green;
                lblEvalInfo.Text = msg;
            }
            else
            {
                // Expired: continuing stays disabled, so only ordering or cancelling remain.
                btnContinue.Enabled = false;
                lblEvalText.Visible = false;
                lblEvalInfo.Visible = true;
                lblEvalInfo.ForeColor = Color.Red;
                lblEvalInfo.Text = msg;
            }
        }


        #endregion

        #region Lizenzschluessel

        /// <summary>
        /// Works like TabLogin_SetFieldsVisibility for the licence tab. It is false while
        /// backgroundWorkerLicence runs.
        /// </summary>
        private void TabLicence_SetFieldsVisibility(bool Visible)
        {
            this.textBoxLizenz.Enabled = Visible;
            this.buttonSaveLicence.Enabled = Visible;
            this.buttonLicenceCancel.Enabled = Visible;
        }

        #endregion

        #region Mandant

        /// <summary>
        /// Reduces the dialog to the mandant list bound to m_Mandanten. The choice is confirmed
        /// with btnSetMandant or a double-click, and both call
        /// SetSelectedMandantAndRedirectToMainForm with null.
        /// </summary>
        private void ShowMandantenSelection()
        {
            tabLoginControl.TabPages.Add(this.tabMandant);
            tabLoginControl.SelectedTab = tabMandant;
            // The mandant tab is added and selected before the others are removed, so removing the
            // previously selected tab does not move the selection away.
            tabLoginControl.TabPages.Remove(tabLizenz);
            tabLoginControl.TabPages.Remove(tabLanguage);
            tabLoginControl.TabPages.Remove(tabConnection);
            tabLoginControl.TabPages.Remove(tabLogin);
            tabLoginControl.TabPages.Remove(tabPageOptions);
            tabLoginControl.TabPages.Remove(tabEvaluation);
            lstMandanten.DataSource = m_Mandanten;
            // These names are bound by reflection against MandantDto members, so they must match
            // its "name" and "number" members.
            lstMandanten.DisplayMember = "name";
            lstMandanten.ValueMember = "number";
            TabLogin_SetFieldsVisibility(true);
        }

        /// <summary>
        /// Marks the logon as successful, stores the mandant number in LogonCredentials and closes
        /// the form. With the save box checked it also writes the credentials and the mandant to
        /// the user logon file.
        /// </summary>
        private void SetSelectedMandantAndRedirectToMainForm(MandantDto objMandant)
        {
            // A null argument means "take the list's selection", used by the choose button and by
            // double-clicking the list.
            if (objMandant == null && lstMandanten.SelectedItem != null)
            {
                // SelectedValue is the number member, set as ValueMember in
                // ShowMandantenSelection.
                LogonCredentials.WSLogonMandant = lstMandanten.SelectedValue.ToString();
                LogonCredentials.Authenticated = true;
                this.m_loginSuccessful = true;
                // Close on the shown form raises FormClosed, and with m_loginSuccessful already
                // true the handler saves the culture settings.
                Close();
            }

            if (objMandant != null)
            {
                // Stores number, the same member the list path reads through ValueMember.
                LogonCredentials.WSLogonMandant = objMandant.number;
                LogonCredentials.Authenticated = true;
                this.m_loginSuccessful = true;
                ServiceFactory.Instance().DisposeServices();
                Close();
            }

            // Close() does not end this method, so the cache removal and the credential saving
            // below still run after the form has closed.
            UserCacheManager.RemoveUserFromServerCache();
            

            // This is the only place the form writes UserLogonData, so credentials are stored only
            // after a mandant has been chosen.
            if (chkSaveCredentials.Checked)
            {
                // Password is whatever was used for the logon; in domain mode that is the value
                // derived from the user name.
                var userLogonData = new UserLogonData
                {
                    Customer = LogonCredentials.WSLogonCustomer,
                    MandantNumber = LogonCredentials.WSLogonMandant,
                    UserName = LogonCredentials.WSLogonUserName,
                    Password = LogonCredentials.WSLogonPassword,
                    Datum = DateTime.Now
                };

                try
                {
                    UserLogonDataHelper.WriteUserLogonData(userLogonData);
                    // A write failure is only traced as a warning and is not shown in the status
                    // label.
                    this.m_loginSuccessful = true;
                }
                catch (Exception ex)
                {
                    DaltedorTrace.WriteLineWarning(this,
                        "Beim Schreiben der Benutzerdaten ist ein Fehler aufgetreten! Fehler: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Linear search over m_Mandanten that returns the index of the matching number, or -1.
        /// </summary>
        private int GetMandantInList(string mandant)
        {
            // A null or empty mandant argument always gives -1.
            if (mandant != null && mandant != "")
            {
                for (int I = 0; I < m_Mandanten.Length; I++)
                {
                    // Case-insensitive, so an argument "b02" matches a mandant number "B02"; the
                    // first match wins.
                    if (m_Mandanten[I].number.ToLower().CompareTo(mandant.ToLower()) == 0)
                        return I;
                }
            }

            return -1;
        }

        #endregion

        /// <summary>
        /// Liest die Benutzerdaten aus einer Datei auf dem Dateisystem.
        /// </summary>
        private void GetUserDataFromSavedFile()
        {
            UserLogonData userLogonData = null;

            userLogonData = UserLogonDataHelper.ReadUserLogonData();

            // A null result means there is no saved data, and the fields keep their current text.
            if (userLogonData != null)
            {
                this.txtCustomer.Text = userLogonData.Customer;
                this.txtUser.Text = userLogonData.UserName;
                this.txtPassword.Text = userLogonData.Password;
            }

            // Must be read before Login_Load uses _logonOptions. Setting Checked below raises
            // CheckedChanged when the value changes; in domain mode that overwrites the user and
            // password just loaded from the saved file.
            _logonOptions = UserLogonDataHelper.ReadLogonOptions();
            this.checkBoxLdapAuth.Checked = _logonOptions.UseLdapAuthentification;
        }

        /// <summary>
        /// Reads the optional product config with a forward-only XML reader. It takes a partner
        /// number, a registration switch and an on-demand service URL from it. A missing file
        /// changes nothing. Failures while opening or reading are rethrown as a plain Exception
        /// with the file name, and the constructor does not catch them.
        /// </summary>
        private void LoadRegistrationInfo()
        {
            XmlTextReader xmlTextReader = null;

            if (ResourceManager.ProductConfig.Exists)
            {
                try
                {
                    xmlTextReader = new System.Xml.XmlTextReader(ResourceManager.ProductConfig.OpenRead());
                }
                catch (System.Exception ex)
                {
                    // Only ex.Message is carried into the new exception, not the original
                    // exception object.
                    throw new System.Exception("Fehler beim Öffnen der Product-Config-Datei: <" + ResourceManager.ProductConfig.FullName + ">: " + ex.Message);
                }

                // With no resolver, DTDs and external entities named in the product config are not
                // fetched.
                xmlTextReader.XmlResolver = null;

                try
                {
                    while (xmlTextReader.Read())
                    {
                        // Errors on a single node are ignored so the rest of the file is still
                        // read.
                        try
                        {
                            // Name is the qualified node name, so prefixed elements do not match
                            // the plain names below.
                            string valueOfCurrentNode = xmlTextReader.Name;

                            // partner is limited to start elements because GetAttribute returns
                            // null on an end tag, which would overwrite the number just read.
                            if (valueOfCurrentNode.Equals("partner") && xmlTextReader.NodeType == XmlNodeType.Element)
                            {
                                this.m_partnerNo = xmlTextReader.GetAttribute("number");
                            }
                            else if (valueOfCurrentNode.Equals("registration"))
                            {
                                // On a registration end tag this returns null, and the check below
                                // skips it.
                                string registration = xmlTextReader.GetAttribute("value");
                                // Only the exact lowercase value "true" enables registration.
                                if (registration != null && registration.Equals("true"))
                                {
                                    // Once set to true, later registration nodes cannot turn it
                                    // off again.
                                    this.m_allowRegistration = true;
                                }
                            }
                            else if (valueOfCurrentNode.Equals("ondemand"))
                            {
                                string url = xmlTextReader.GetAttribute("url");

                                if (!string.IsNullOrEmpty(url))
                                {
                                    // Only a non-empty URL replaces the static value, so a blank
                                    // attribute keeps whatever was set before.
                                    OnDemandCredentials.WSOnDemandUrl = url;
                                }
                            }
                        }
                        catch (System.Exception)
                        {
                            //ignore
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // The reader is closed before the wrapped exception is thrown.
                    if (xmlTextReader != null) xmlTextReader.Close();

                    throw new System.Exception("Fehler beim Einlesen der Product-Config-Datei: <" + ResourceManager.ProductConfig.FullName + ">: " + ex.Message);
                }

                if (xmlTextReader != null) xmlTextReader.Close();
            }
        }

        #region zu Button Speichern Lizenzschluessel

        /// <summary>
        /// An empty key shows an error. Otherwise the key is sent on backgroundWorkerLicence, and
        /// that worker's completion handler repeats the logon.
        /// </summary>
        private void buttonSaveLicence_Click(object sender, EventArgs e)
        {
            bool FieldsOK = false;

            if (string.IsNullOrEmpty(this.textBoxLizenz.Text))
            {
                FieldsOK = true;
            }

            if (FieldsOK)
            {
                ControlUtil.ShowErrorMessage(this.toolStripLabel, MessageConstantsAbstract<MessageConstants>.GetMessage(MessageConstants.LoginMessage.Lizenz_Eingeben), ErrorLevel.Error);
            }
            else
            {
                ControlUtil.HideErrorMessage(this.toolStripLabel);
            }

            if (FieldsOK == false)
            {
                this.UseWaitCursor = true;
                TabLicence_SetFieldsVisibility(false);
                // The key is passed as the worker argument, and the worker reads it from there,
                // not from the textbox.
                this.backgroundWorkerLicence.RunWorkerAsync(this.textBoxLizenz.Text);
            }
        }

        private void backgroundWorkerLicence_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread, so any exception arrives as e.Error in the completion
            // handler. Convert.ToString turns a null argument into an empty string.
            LogonManager.SaveLicenceKey(System.Convert.ToString(e.Argument));
        }

        /// <summary>
        /// Cancellation closes the form, and an error re-enables the licence fields and shows a
        /// message. Success removes the licence tab and starts DoLogin again.
        /// </summary>
        private void backgroundWorkerLicence_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                DaltedorTrace.WriteLineInfo(this, "Speichern des Lizenzschluessels vom Benutzer abgebrochen.");
                TabLicence_SetFieldsVisibility(true);
                // Closing while m_loginSuccessful is false ends the application through
                // Login_FormClosed.
                Close();
            }
            else if (e.Error != null)
            {
                DaltedorTrace.WriteLineError(this, "Beim Speichern des Lizenzschluessels ist ein Fehler aufgetreten. Fehler: " + e.Error.Message);

                TabLicence_SetFieldsVisibility(true);

                if (e.Error is DaltedorServerException)
                {
                    DaltedorServerException serverEx = (DaltedorServerException)e.Error;
                    ControlUtil.ShowErrorMessage(this.toolStripLabel, serverEx.Message, ErrorLevel.Error);
                }
                else
                {
                    ControlUtil.ShowErrorMessage(this.toolStripLabel, MessageConstantsAbstract<MessageConstants>.GetMessage(MessageConstants.LoginMessage.Allgemeiner_Fehler), ErrorLevel.Error);
                }
            }
            else
            {
                // Removed before the new logon. A further licence error adds it again through
                // ShowLicenceTabPage.
                this.tabLoginControl.TabPages.Remove(this.tabLizenz);

                // After the key is saved, the whole logon is repeated with the credentials still
                // in the fields.
                DoLogin();
            }
            this.UseWaitCursor = false;
        }

        /// <summary>
        /// While the logon worker runs, this only requests cancellation; otherwise the application
        /// ends.
        /// </summary>
        private void buttonLicenceCancel_Click(object sender, EventArgs e)
        {
            if (this.backgroundWorkerLogon.IsBusy)
            {
                this.backgroundWorkerLogon.CancelAsync();
            }
            else
            {
                Application.Exit();
            }
        }

        #endregion

        /// <summary>
        /// Ends the application from the mandant tab while m_loginSuccessful is still false.
        /// </summary>
        private void btnCancel2_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void btnSetMandant_Click(object sender, EventArgs e)
        {
            SetSelectedMandantAndRedirectToMainForm(null);
        }

        /// <summary>
        /// Rebuilds lstCultures from CultureManager and selects the saved culture when there is
        /// one. Each item is a CultureInfo shown by its NativeName.
        /// </summary>
        private void SelectLanguage_Load()
        {
            List<CultureInfo> listCultureInfo = CultureManager.GetCultureList();
            // Cleared first so that selecting the tab again does not add the cultures twice.
            this.lstCultures.Items.Clear();
            foreach (CultureInfo cultureInfo in listCultureInfo)
            {
                this.lstCultures.Items.Add(cultureInfo);
            }

            CultureInfo selectedCulture = CultureManager.GetSelectedCultureInList();

            if (selectedCulture != null)
            {
                this.lstCultures.SelectedItem = selectedCulture;
            }
        }

        /// <summary>
        /// Saves the chosen culture and rebuilds the whole form in place, so its text comes from
        /// the new culture's resources.
        /// </summary>
        private void buttonSaveLanguage_Click(object sender, EventArgs e)
        {
            //Sprache ändert sich nur wenn Neustart in Login-Window!
            if (this.lstCultures.SelectedItem != null)
            {
                CultureManager.SelectedCulture = (CultureInfo)this.lstCultures.SelectedItem;
            }

            // Saved even without a selection, which writes back the culture that is already
            // current.
            CultureManager.SaveCultureSettings();
            // InitializeComponent creates every control anew under the newly saved culture, so all
            // field contents are replaced.
            this.Controls.Clear();
            InitializeComponent();
            // Runs the whole load sequence again on the rebuilt controls: saved credentials and
            // connection settings are re-read, the three extra tabs are removed again, and
            // automatic sign-in can start again.
            Login_Load(this, null);
            // Returns to the language tab, which Login_Load leaves in place. Selecting it raises
            // SelectedIndexChanged, which refills the list and sets AcceptButton.
            this.tabLoginControl.SelectedTab = this.tabLanguage;
            // The constructor sets this image, and InitializeComponent does not, so it must be set
            // again after the rebuild.
            this.splitContainer1.Panel1.BackgroundImage = ResourceManager.LoginImage;
            // Forces a repaint of the rebuilt form.
            this.Invalidate();
        }

        // LdapAuth ueber GroupPolicy Anmeldung
        private void checkBoxLdapAuth_CheckedChanged(object sender, EventArgs e)
        {
            // Written back on every toggle, including the one raised when Login_Load restores the
            // checkbox.
            _logonOptions.UseLdapAuthentification = checkBoxLdapAuth.Checked;
            UserLogonDataHelper.WriteLogonOptions(_logonOptions);
            
            // ForceManualLogin keeps the manual fields visible even while domain mode is on.
            if (_logonOptions.UseLdapAuthentification && !_logonOptions.ForceManualLogin)
            {
                // Anzeige wieder verbergen
                labelUser.Visible = false;
                labelPassword.Visible = false;

                // The environment user name stays in the field when the directory lookup below
                // finds nothing.
                this.txtUser.Text = Environment.UserName;

                if (ActiveDirectory.UserExists(Environment.UserName))
                {
                    // The directory's samAccountName replaces the environment user name when it is
                    // returned and not null.
                    Dictionary<string, object> properties = ActiveDirectory.GetUserProperties(Environment.UserName, new List<string>(new[]{"samAccountName"}));
                    if (properties.ContainsKey("samAccountName") && properties["samAccountName"] != null)
                        this.txtUser.Text = properties["samAccountName"].ToString();                    
                }

                DaltedorTrace.WriteLineVerbose(this, "Domain-User setzen: " + txtUser.Text);
                // A value derived from the user name fills the hidden password field, so the
                // non-empty check in DoLogin passes in domain mode.
                this.txtPassword.Text = Crypt.EncryptPassword(txtUser.Text);

                // The boxes are hidden, not disabled, so DoLogin still reads their values and
                // sends them.
                txtUser.Visible = false;
                txtPassword.Visible = false;
            }
            else
            {
                // Anzeige wieder einblenden
                labelUser.Visible = true;
                labelPassword.Visible = true;
                
                // Unchecking clears both fields, including credentials loaded from the saved file.
                this.txtUser.Text = string.Empty;
                this.txtPassword.Text = string.Empty;

                txtUser.Visible = true;
                txtPassword.Visible = true;

            }

        }

        /// <summary>
        /// Shows the registration dialog modally. When the dialog returns a URL, that URL becomes
        /// the host and customer and user are filled from the dialog.
        /// </summary>
        private void btnRegister_Click(object sender, EventArgs e)
        {
            Registration reg = new Registration();
            // ShowDialog blocks until the registration dialog closes, and its fields are read
            // afterwards.
            reg.ShowDialog(this);

            // An empty or null URL leaves the form unchanged.
            string url = reg.url;
            string username = reg.userName;
            string password = reg.password;
            string customer = reg.loginCustomerNo;

            if (!string.IsNullOrEmpty(url))
            {
                this.txtHost.Text = url;
                // The connection test runs before the customer and user fields are filled. It
                // saves the new host only if the server answers and restores the previous settings
                // otherwise.
                this.btnTestConnection_Click(null, null);
                // Customer and user are taken from the dialog whatever the outcome of the
                // connection test.
                this.txtCustomer.Text = customer;
                this.txtUser.Text = username;
                // The password is left empty and focused for the user to type.
                this.txtPassword.Text = string.Empty;
                this.txtPassword.Focus();
            }
        }

        private void btnEvaluationCancel_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void btnOrder_Click(object sender, EventArgs e)
        {
            // The order dialog receives the whole logon result, including its licence data.
            ProductOrder prodOrderForm = new ProductOrder(m_logonDto);
            prodOrderForm.ShowDialog(this);
            // Continues only when the order dialog reports a successful registration.
            if (prodOrderForm.registrationSuccessful)
            {
                // Passing nulls works because btnContinue_Click does not use its arguments.
                this.btnContinue_Click(null, null);
            }
        }

        /// <summary>
        /// Same mandant choice as after a normal logon, used once the evaluation tab is left.
        /// </summary>
        private void btnContinue_Click(object sender, EventArgs e)
        {
            tabLoginControl.TabPages.Remove(tabMandant);

            // The command-line mandant is matched case-insensitively, as on the normal logon path.
            int MandantIndex = GetMandantInList(this.m_argObj.Mandant);

            if ((m_Mandanten.Length > 1) && (MandantIndex > -1))
            {
                SetSelectedMandantAndRedirectToMainForm(m_Mandanten[MandantIndex]);
            }
            else if (m_Mandanten.Length > 1)
            {
                ShowMandantenSelection();
            }
            else
            {
                SetSelectedMandantAndRedirectToMainForm(m_Mandanten[0]);
            }
        }

        #region Designer

        /// <summary>
        /// InitializeComponent never assigns it, so Dispose skips it and only calls the base.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Also run again by buttonSaveLanguage_Click after Controls.Clear. Double-clicking
        /// lstMandanten acts like btnSetMandant, and double-clicking lstCultures saves the
        /// language.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Login));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tabLoginControl = new System.Windows.Forms.TabControl();
            this.tabLogin = new System.Windows.Forms.TabPage();
            this.btnRegister = new System.Windows.Forms.Button();
            this.txtCustomer = new System.Windows.Forms.TextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnLogin = new System.Windows.Forms.Button();
            this.chkSaveCredentials = new System.Windows.Forms.CheckBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.labelUser = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.txtUser = new System.Windows.Forms.TextBox();
            this.tabMandant = new System.Windows.Forms.TabPage();
            this.lstMandanten = new System.Windows.Forms.ListBox();
            this.btnCancel2 = new System.Windows.Forms.Button();
            this.btnSetMandant = new System.Windows.Forms.Button();
            this.tabConnection = new System.Windows.Forms.TabPage();
            this.txtHost = new System.Windows.Forms.TextBox();
            this.lblHost = new System.Windows.Forms.Label();
            this.groupBoxProxy = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxDomain = new System.Windows.Forms.TextBox();
            this.maskedTextPort = new System.Windows.Forms.MaskedTextBox();
            this.labelProxyPassword = new System.Windows.Forms.Label();
            this.textProxy = new System.Windows.Forms.TextBox();
            this.labelProxyUser = new System.Windows.Forms.Label();
            this.textBoxProxyPassword = new System.Windows.Forms.TextBox();
            this.textBoxProxyUser = new System.Windows.Forms.TextBox();
            this.lblPort = new System.Windows.Forms.Label();
            this.lblProxy = new System.Windows.Forms.Label();
            this.btnTestConnection = new System.Windows.Forms.Button();
            this.checkBoxProxy = new System.Windows.Forms.CheckBox();
            this.tabLizenz = new System.Windows.Forms.TabPage();
            this.label6 = new System.Windows.Forms.Label();
            this.buttonLicenceCancel = new System.Windows.Forms.Button();
            this.buttonSaveLicence = new System.Windows.Forms.Button();
            this.textBoxLizenz = new System.Windows.Forms.TextBox();
            this.tabLanguage = new System.Windows.Forms.TabPage();
            this.buttonSaveLanguage = new System.Windows.Forms.Button();
            this.lstCultures = new System.Windows.Forms.ListBox();
            this.tabPageOptions = new System.Windows.Forms.TabPage();
            this.checkBoxLdapAuth = new System.Windows.Forms.CheckBox();
            this.tabEvaluation = new System.Windows.Forms.TabPage();
            this.lblEvalInfo = new System.Windows.Forms.Label();
            this.lblEvalText = new System.Windows.Forms.Label();
            this.lblOrderInfo = new System.Windows.Forms.Label();
            this.btnOrder = new System.Windows.Forms.Button();
            this.btnEvaluationCancel = new System.Windows.Forms.Button();
            this.btnContinue = new System.Windows.Forms.Button();
            this.backgroundWorkerLogon = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerLicence = new System.ComponentModel.BackgroundWorker();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.tabLoginControl.SuspendLayout();
            this.tabLogin.SuspendLayout();
            this.tabMandant.SuspendLayout();
            this.tabConnection.SuspendLayout();
            this.groupBoxProxy.SuspendLayout();
            this.tabLizenz.SuspendLayout();
            this.tabLanguage.SuspendLayout();
            this.tabPageOptions.SuspendLayout();
            this.tabEvaluation.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.statusStrip1);
            this.splitContainer1.Panel2.Controls.Add(this.tabLoginControl);
            // 
            // statusStrip1
            // 
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel,
            this.toolStripStatusLabel1});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.SizingGrip = false;
            // 
            // toolStripLabel
            // 
            this.toolStripLabel.Name = "toolStripLabel";
            resources.ApplyResources(this.toolStripLabel, "toolStripLabel");
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
            // 
            // tabLoginControl
            // 
            this.tabLoginControl.Controls.Add(this.tabLogin);
            this.tabLoginControl.Controls.Add(this.tabMandant);
            this.tabLoginControl.Controls.Add(this.tabConnection);
            this.tabLoginControl.Controls.Add(this.tabLizenz);
            this.tabLoginControl.Controls.Add(this.tabLanguage);
            this.tabLoginControl.Controls.Add(this.tabPageOptions);
            this.tabLoginControl.Controls.Add(this.tabEvaluation);
            resources.ApplyResources(this.tabLoginControl, "tabLoginControl");
            this.tabLoginControl.Name = "tabLoginControl";
            this.tabLoginControl.SelectedIndex = 0;
            this.tabLoginControl.SelectedIndexChanged += new System.EventHandler(this.tabLoginControl_SelectedIndexChanged);
            // 
            // tabLogin
            // 
            this.tabLogin.Controls.Add(this.btnRegister);
            this.tabLogin.Controls.Add(this.txtCustomer);
            this.tabLogin.Controls.Add(this.btnCancel);
            this.tabLogin.Controls.Add(this.btnLogin);
            this.tabLogin.Controls.Add(this.chkSaveCredentials);
            this.tabLogin.Controls.Add(this.labelPassword);
            this.tabLogin.Controls.Add(this.labelUser);
            this.tabLogin.Controls.Add(this.label1);
            this.tabLogin.Controls.Add(this.txtPassword);
            this.tabLogin.Controls.Add(this.txtUser);
            resources.ApplyResources(this.tabLogin, "tabLogin");
            this.tabLogin.Name = "tabLogin";
            this.tabLogin.UseVisualStyleBackColor = true;
            // 
            // btnRegister
            // 
            resources.ApplyResources(this.btnRegister, "btnRegister");
            this.btnRegister.Name = "btnRegister";
            this.btnRegister.UseVisualStyleBackColor = true;
            this.btnRegister.Click += new System.EventHandler(this.btnRegister_Click);
            // 
            // txtCustomer
            // 
            resources.ApplyResources(this.txtCustomer, "txtCustomer");
            this.txtCustomer.Name = "txtCustomer";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnLogin
            // 
            resources.ApplyResources(this.btnLogin, "btnLogin");
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.UseVisualStyleBackColor = true;
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // chkSaveCredentials
            // 
            resources.ApplyResources(this.chkSaveCredentials, "chkSaveCredentials");
            this.chkSaveCredentials.Name = "chkSaveCredentials";
            this.chkSaveCredentials.Tag = "Anmeldedaten werde lokal verschlüsselt abgespeichert.";
            this.chkSaveCredentials.UseVisualStyleBackColor = true;
            // 
            // labelPassword
            // 
            resources.ApplyResources(this.labelPassword, "labelPassword");
            this.labelPassword.Name = "labelPassword";
            // 
            // labelUser
            // 
            resources.ApplyResources(this.labelUser, "labelUser");
            this.labelUser.Name = "labelUser";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // txtPassword
            // 
            resources.ApplyResources(this.txtPassword, "txtPassword");
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // txtUser
            // 
            resources.ApplyResources(this.txtUser, "txtUser");
            this.txtUser.Name = "txtUser";
            // 
            // tabMandant
            // 
            this.tabMandant.Controls.Add(this.lstMandanten);
            this.tabMandant.Controls.Add(this.btnCancel2);
            this.tabMandant.Controls.Add(this.btnSetMandant);
            resources.ApplyResources(this.tabMandant, "tabMandant");
            this.tabMandant.Name = "tabMandant";
            this.tabMandant.UseVisualStyleBackColor = true;
            // 
            // lstMandanten
            // 
            this.lstMandanten.FormattingEnabled = true;
            resources.ApplyResources(this.lstMandanten, "lstMandanten");
            this.lstMandanten.Name = "lstMandanten";
            this.lstMandanten.DoubleClick += new System.EventHandler(this.btnSetMandant_Click);
            // 
            // btnCancel2
            // 
            resources.ApplyResources(this.btnCancel2, "btnCancel2");
            this.btnCancel2.Name = "btnCancel2";
            this.btnCancel2.UseVisualStyleBackColor = true;
            this.btnCancel2.Click += new System.EventHandler(this.btnCancel2_Click);
            // 
            // btnSetMandant
            // 
            resources.ApplyResources(this.btnSetMandant, "btnSetMandant");
            this.btnSetMandant.Name = "btnSetMandant";
            this.btnSetMandant.UseVisualStyleBackColor = true;
            this.btnSetMandant.Click += new System.EventHandler(this.btnSetMandant_Click);
            // 
            // tabConnection
            // 
            this.tabConnection.Controls.Add(this.txtHost);
            this.tabConnection.Controls.Add(this.lblHost);
            this.tabConnection.Controls.Add(this.groupBoxProxy);
            this.tabConnection.Controls.Add(this.btnTestConnection);
            this.tabConnection.Controls.Add(this.checkBoxProxy);
            resources.ApplyResources(this.tabConnection, "tabConnection");
            this.tabConnection.Name = "tabConnection";
            this.tabConnection.UseVisualStyleBackColor = true;
            // 
            // txtHost
            // 
            resources.ApplyResources(this.txtHost, "txtHost");
            this.txtHost.Name = "txtHost";
            // 
            // lblHost
            // 
            resources.ApplyResources(this.lblHost, "lblHost");
            this.lblHost.Name = "lblHost";
            // 
            // groupBoxProxy
            // 
            this.groupBoxProxy.Controls.Add(this.label4);
            this.groupBoxProxy.Controls.Add(this.textBoxDomain);
            this.groupBoxProxy.Controls.Add(this.maskedTextPort);
            this.groupBoxProxy.Controls.Add(this.labelProxyPassword);
            this.groupBoxProxy.Controls.Add(this.textProxy);
            this.groupBoxProxy.Controls.Add(this.labelProxyUser);
            this.groupBoxProxy.Controls.Add(this.textBoxProxyPassword);
            this.groupBoxProxy.Controls.Add(this.textBoxProxyUser);
            this.groupBoxProxy.Controls.Add(this.lblPort);
            this.groupBoxProxy.Controls.Add(this.lblProxy);
            resources.ApplyResources(this.groupBoxProxy, "groupBoxProxy");
            this.groupBoxProxy.Name = "groupBoxProxy";
            this.groupBoxProxy.TabStop = false;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // textBoxDomain
            // 
            resources.ApplyResources(this.textBoxDomain, "textBoxDomain");
            this.textBoxDomain.Name = "textBoxDomain";
            // 
            // maskedTextPort
            // 
            resources.ApplyResources(this.maskedTextPort, "maskedTextPort");
            this.maskedTextPort.Name = "maskedTextPort";
            // 
            // labelProxyPassword
            // 
            resources.ApplyResources(this.labelProxyPassword, "labelProxyPassword");
            this.labelProxyPassword.Name = "labelProxyPassword";
            // 
            // textProxy
            // 
            resources.ApplyResources(this.textProxy, "textProxy");
            this.textProxy.Name = "textProxy";
            // 
            // labelProxyUser
            // 
            resources.ApplyResources(this.labelProxyUser, "labelProxyUser");
            this.labelProxyUser.Name = "labelProxyUser";
            // 
            // textBoxProxyPassword
            // 
            resources.ApplyResources(this.textBoxProxyPassword, "textBoxProxyPassword");
            this.textBoxProxyPassword.Name = "textBoxProxyPassword";
            this.textBoxProxyPassword.UseSystemPasswordChar = true;
            // 
            // textBoxProxyUser
            // 
            resources.ApplyResources(this.textBoxProxyUser, "textBoxProxyUser");
            this.textBoxProxyUser.Name = "textBoxProxyUser";
            // 
            // lblPort
            // 
            resources.ApplyResources(this.lblPort, "lblPort");
            this.lblPort.Name = "lblPort";
            // 
            // lblProxy
            // 
            resources.ApplyResources(this.lblProxy, "lblProxy");
            this.lblProxy.Name = "lblProxy";
            // 
            // btnTestConnection
            // 
            resources.ApplyResources(this.btnTestConnection, "btnTestConnection");
            this.btnTestConnection.Name = "btnTestConnection";
            this.btnTestConnection.UseVisualStyleBackColor = true;
            this.btnTestConnection.Click += new System.EventHandler(this.btnTestConnection_Click);
            // 
            // checkBoxProxy
            // 
            resources.ApplyResources(this.checkBoxProxy, "checkBoxProxy");
            this.checkBoxProxy.Name = "checkBoxProxy";
            this.checkBoxProxy.UseVisualStyleBackColor = true;
            this.checkBoxProxy.CheckedChanged += new System.EventHandler(this.checkBoxProxy_CheckedChanged);
            // 
            // tabLizenz
            // 
            this.tabLizenz.Controls.Add(this.label6);
            this.tabLizenz.Controls.Add(this.buttonLicenceCancel);
            this.tabLizenz.Controls.Add(this.buttonSaveLicence);
            this.tabLizenz.Controls.Add(this.textBoxLizenz);
            resources.ApplyResources(this.tabLizenz, "tabLizenz");
            this.tabLizenz.Name = "tabLizenz";
            this.tabLizenz.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // buttonLicenceCancel
            // 
            resources.ApplyResources(this.buttonLicenceCancel, "buttonLicenceCancel");
            this.buttonLicenceCancel.Name = "buttonLicenceCancel";
            this.buttonLicenceCancel.UseVisualStyleBackColor = true;
            this.buttonLicenceCancel.Click += new System.EventHandler(this.buttonLicenceCancel_Click);
            // 
            // buttonSaveLicence
            // 
            resources.ApplyResources(this.buttonSaveLicence, "buttonSaveLicence");
            this.buttonSaveLicence.Name = "buttonSaveLicence";
            this.buttonSaveLicence.UseVisualStyleBackColor = true;
            this.buttonSaveLicence.Click += new System.EventHandler(this.buttonSaveLicence_Click);
            // 
            // textBoxLizenz
            // 
            resources.ApplyResources(this.textBoxLizenz, "textBoxLizenz");
            this.textBoxLizenz.Name = "textBoxLizenz";
            // 
            // tabLanguage
            // 
            this.tabLanguage.Controls.Add(this.buttonSaveLanguage);
            this.tabLanguage.Controls.Add(this.lstCultures);
            resources.ApplyResources(this.tabLanguage, "tabLanguage");
            this.tabLanguage.Name = "tabLanguage";
            this.tabLanguage.UseVisualStyleBackColor = true;
            // 
            // buttonSaveLanguage
            // 
            resources.ApplyResources(this.buttonSaveLanguage, "buttonSaveLanguage");
            this.buttonSaveLanguage.Name = "buttonSaveLanguage";
            this.buttonSaveLanguage.UseVisualStyleBackColor = true;
            this.buttonSaveLanguage.Click += new System.EventHandler(this.buttonSaveLanguage_Click);
            // 
            // lstCultures
            // 
            resources.ApplyResources(this.lstCultures, "lstCultures");
            this.lstCultures.DisplayMember = "NativeName";
            this.lstCultures.Name = "lstCultures";
            this.lstCultures.DoubleClick += new System.EventHandler(this.buttonSaveLanguage_Click);
            // 
            // tabPageOptions
            // 
            this.tabPageOptions.Controls.Add(this.checkBoxLdapAuth);
            resources.ApplyResources(this.tabPageOptions, "tabPageOptions");
            this.tabPageOptions.Name = "tabPageOptions";
            this.tabPageOptions.UseVisualStyleBackColor = true;
            // 
            // checkBoxLdapAuth
            // 
            resources.ApplyResources(this.checkBoxLdapAuth, "checkBoxLdapAuth");
            this.checkBoxLdapAuth.Name = "checkBoxLdapAuth";
            this.checkBoxLdapAuth.Tag = "";
            this.checkBoxLdapAuth.UseVisualStyleBackColor = true;
            this.checkBoxLdapAuth.CheckedChanged += new System.EventHandler(this.checkBoxLdapAuth_CheckedChanged);
            // 
            // tabEvaluation
            // 
            this.tabEvaluation.Controls.Add(this.lblEvalInfo);
            this.tabEvaluation.Controls.Add(this.lblEvalText);
            this.tabEvaluation.Controls.Add(this.lblOrderInfo);
            this.tabEvaluation.Controls.Add(this.btnOrder);
            this.tabEvaluation.Controls.Add(this.btnEvaluationCancel);
            this.tabEvaluation.Controls.Add(this.btnContinue);
            resources.ApplyResources(this.tabEvaluation, "tabEvaluation");
            this.tabEvaluation.Name = "tabEvaluation";
            this.tabEvaluation.UseVisualStyleBackColor = true;
            // 
            // lblEvalInfo
            // 
            resources.ApplyResources(this.lblEvalInfo, "lblEvalInfo");
            this.lblEvalInfo.ForeColor = System.Drawing.Color.FromArgb(0, 192, 0);
            this.lblEvalInfo.Name = "lblEvalInfo";
            // 
            // lblEvalText
            // 
            resources.ApplyResources(this.lblEvalText, "lblEvalText");
            this.lblEvalText.Name = "lblEvalText";
            // 
            // lblOrderInfo
            // 
            resources.ApplyResources(this.lblOrderInfo, "lblOrderInfo");
            this.lblOrderInfo.Name = "lblOrderInfo";
            // 
            // btnOrder
            // 
            resources.ApplyResources(this.btnOrder, "btnOrder");
            this.btnOrder.Name = "btnOrder";
            this.btnOrder.UseVisualStyleBackColor = true;
            this.btnOrder.Click += new System.EventHandler(this.btnOrder_Click);
            // 
            // btnEvaluationCancel
            // 
            this.btnEvaluationCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnEvaluationCancel, "btnEvaluationCancel");
            this.btnEvaluationCancel.Name = "btnEvaluationCancel";
            this.btnEvaluationCancel.UseVisualStyleBackColor = true;
            this.btnEvaluationCancel.Click += new System.EventHandler(this.btnEvaluationCancel_Click);
            // 
            // btnContinue
            // 
            resources.ApplyResources(this.btnContinue, "btnContinue");
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.UseVisualStyleBackColor = true;
            this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
            // 
            // backgroundWorkerLogon
            // 
            this.backgroundWorkerLogon.WorkerReportsProgress = true;
            this.backgroundWorkerLogon.WorkerSupportsCancellation = true;
            this.backgroundWorkerLogon.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerLogon_DoWork);
            this.backgroundWorkerLogon.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerLogon_RunWorkerCompleted);
            // 
            // backgroundWorkerLicence
            // 
            this.backgroundWorkerLicence.WorkerSupportsCancellation = true;
            this.backgroundWorkerLicence.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerLicence_DoWork);
            this.backgroundWorkerLicence.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerLicence_RunWorkerCompleted);
            // 
            // Login
            // 
            this.AcceptButton = this.btnLogin;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Login";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Login_FormClosed);
            this.Load += new System.EventHandler(this.Login_Load);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.tabLoginControl.ResumeLayout(false);
            this.tabLogin.ResumeLayout(false);
            this.tabLogin.PerformLayout();
            this.tabMandant.ResumeLayout(false);
            this.tabConnection.ResumeLayout(false);
            this.tabConnection.PerformLayout();
            this.groupBoxProxy.ResumeLayout(false);
            this.groupBoxProxy.PerformLayout();
            this.tabLizenz.ResumeLayout(false);
            this.tabLizenz.PerformLayout();
            this.tabLanguage.ResumeLayout(false);
            this.tabPageOptions.ResumeLayout(false);
            this.tabPageOptions.PerformLayout();
            this.tabEvaluation.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.SplitContainer splitContainer1;
        /// <summary>
        /// The designer adds all seven pages. Login_Load and DoLogin remove the mandant, licence
        /// and evaluation pages, and later steps add them back one at a time.
        /// </summary>
        private System.Windows.Forms.TabControl tabLoginControl;
        private System.Windows.Forms.TabPage tabLogin;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnLogin;
        private System.Windows.Forms.CheckBox chkSaveCredentials;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.Label labelUser;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Masked with the system password character. In domain mode it holds the value from
        /// Crypt.EncryptPassword and is hidden.
        /// </summary>
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.TextBox txtUser;
        private System.Windows.Forms.TextBox txtCustomer;
        private System.Windows.Forms.TabPage tabMandant;
        private System.Windows.Forms.Button btnSetMandant;
        private System.Windows.Forms.Button btnCancel2;
        /// <summary>
        /// Double-clicking it has the same effect as btnSetMandant, so it confirms the current
        /// selection.
        /// </summary>
        private System.Windows.Forms.ListBox lstMandanten;
        /// <summary>
        /// Runs backgroundWorkerLogon_DoWork, and its completion handler drives the rest of the
        /// flow.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorkerLogon;
        private System.Windows.Forms.StatusStrip statusStrip1;
        /// <summary>
        /// The single status line for every message. ControlUtil shows and hides messages here with
        /// an ErrorLevel.
        /// </summary>
        private System.Windows.Forms.ToolStripStatusLabel toolStripLabel;
        private System.Windows.Forms.TabPage tabLizenz;
        private System.Windows.Forms.TextBox textBoxLizenz;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button buttonLicenceCancel;
        private System.Windows.Forms.Button buttonSaveLicence;
        /// <summary>
        /// Carries a licence key to the server, and its success path starts a new logon.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorkerLicence;
        private System.Windows.Forms.TabPage tabConnection;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.Label lblProxy;
        private System.Windows.Forms.TextBox textProxy;
        private System.Windows.Forms.Label lblHost;
        /// <summary>
        /// SaveConnectData writes it to the Host setting, and btnLogin_Click refuses to start while
        /// it is empty.
        /// </summary>
        private System.Windows.Forms.TextBox txtHost;
        private System.Windows.Forms.Button btnTestConnection;
        private System.Windows.Forms.GroupBox groupBoxProxy;
        private System.Windows.Forms.CheckBox checkBoxProxy;
        private System.Windows.Forms.Label labelProxyUser;
        /// <summary>
        /// Plain text in the control. It is stored encrypted with the config's PassPhrase and
        /// SaltValue.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxProxyPassword;
        private System.Windows.Forms.TextBox textBoxProxyUser;
        private System.Windows.Forms.Label labelProxyPassword;
        /// <summary>
        /// SaveConnectData stores 0 when its text does not parse as an integer.
        /// </summary>
        private System.Windows.Forms.MaskedTextBox maskedTextPort;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBoxDomain;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.TabPage tabLanguage;
        /// <summary>
        /// Declared internal, unlike the other controls. Its items are CultureInfo objects, and a
        /// double-click saves the language.
        /// </summary>
        internal System.Windows.Forms.ListBox lstCultures;
        private System.Windows.Forms.Button buttonSaveLanguage;
        private System.Windows.Forms.TabPage tabPageOptions;
        /// <summary>
        /// Its CheckedChanged handler switches between domain and manual credentials and saves the
        /// option each time.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxLdapAuth;
        private System.Windows.Forms.Button btnRegister;
        private System.Windows.Forms.TabPage tabEvaluation;
        private System.Windows.Forms.Button btnOrder;
        private System.Windows.Forms.Button btnEvaluationCancel;
        /// <summary>
        /// Enabled only while the test licence has days and transactions left.
        /// </summary>
        private System.Windows.Forms.Button btnContinue;
        private System.Windows.Forms.Label lblEvalText;
        private System.Windows.Forms.Label lblOrderInfo;
        /// <summary>
        /// The designer's colour is replaced by ShowEvaluationTabPage: green with the remaining
        /// counts, or red with the expiry message.
        /// </summary>
        private System.Windows.Forms.Label lblEvalInfo;

        #endregion
    }
}
