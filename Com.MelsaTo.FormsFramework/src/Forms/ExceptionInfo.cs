using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

namespace Com.MelsaTo.FormsFramework.Forms
{
    using System.Reflection;
    using System.Text;

    using Com.MelsaTo.FormsFramework.Base;
    using Com.MelsaTo.FormsFramework.Base.Plugin;
    using Com.MelsaTo.FormsFramework.Constants;
    using static Com.MelsaTo.FormsFramework.Constants.Enumerations;
    using Com.MelsaTo.FormsFramework.Controls;
    using Com.MelsaTo.FormsFramework.Exceptions;
    using Com.MelsaTo.FormsFramework.Factory;
    using Com.MelsaTo.FormsFramework.WebService.Manager;
    using Com.MelsaTo.FrameworkCommon.Utility;
    using Com.MelsaTo.WebService;

    using MultiLang;

    /// <summary>
    /// Form for showing exceptions
    /// </summary>
    public partial class ExceptionInfo : Form
    {
        /// <summary>
        /// Exception, containing information for this form
        /// </summary>
        private Exception m_Exception;

        /// <summary>
        /// Should spter in application be cleaned, 'Cancel' or 'OK'
        /// </summary>
        private bool m_next;

        /// <summary>
        /// Should the error be saved to the server
        /// </summary>
        private bool m_saveError = true;

        /// <summary>
        /// Simple info, without lists
        /// </summary>
        private bool m_simpleInfo;

        /// <summary>
        /// Email-Settings
        /// </summary>
        private Utility.EmailSettingItem m_settingItem = Utility.EmailUtil.ReadSavedSettings();

        /// <summary>
        /// Text of detail showing button
        /// </summary>
        private string detailsButtonText = "";

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="exception">Exception</param>
        public ExceptionInfo(Exception exception)
        {
            this.InitializeComponent();
            this.labelStatus.Text = string.Empty;
            this.Init(exception);
        }

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="exception">Exception</param>
        /// <param name="simpleInfo">Simple info, without lists</param>
        public ExceptionInfo(Exception exception, bool simpleInfo)
        {
            this.InitializeComponent();

            // The flags are set before Init because Init reads them.
            this.m_simpleInfo = simpleInfo;
            this.Init(exception);
        }

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="exception">Exception</param>
        /// <param name="simpleInfo">Simple info, without lists</param>
        /// <param name="saveError">Should this exception be saved to server</param>
        public ExceptionInfo(Exception exception, bool simpleInfo, bool saveError)
        {
            this.InitializeComponent();

            // The flags are set before Init, because TrySave checks m_saveError inside Init.
            this.m_saveError = saveError;
            this.m_simpleInfo = simpleInfo;
            this.Init(exception);
        }

        #region Method: Init

        /// <summary>
        /// Init the form
        /// </summary>
        /// <param name="exception">Exception</param>
        private void Init(Exception exception)
        {
            this.m_Exception = exception;

            this.ReadTraceFiles();
            this.SetEmailSettings();
            this.SetException();
            this.SetVersions();

            // A plugin without a name is shown the same way as no active plugin.
            var plugin = PluginLoader.ActivePlugin;
            if (plugin != null && plugin.PluginName != null)
            {
                this.labelActivePlugin.Text = plugin.PluginName;
            }
            else
            {
                this.labelActivePlugin.Text = ml.ml_string(118, "Kein aktives Plugin");
            }

            if (this.m_simpleInfo)
            {
                this.buttonRestart.Visible = false;
                this.buttonClose.Visible = false;
                this.textBoxErrorMessage.Visible = true;
                // The plain caption is stored before SwitchButtonDetailText appends a marker. Each
                // switch rebuilds from this copy, so markers never pile up.
                this.detailsButtonText = this.buttonDetail.Text;
                this.buttonDetail.Visible = true;
                // Removing a page keeps the field, so buttonDetail_Click can add it back later.
                // Re-added pages go to the end of the tab list.
                this.tabSimpleError.TabPages.Remove(this.tabPageTracing);
                this.tabSimpleError.TabPages.Remove(this.tabPageSupport);
                this.label3.Text = ml.ml_string(119, "Fehlerdetails");
                this.SwitchButtonDetailText();
            }

            // This must stay last in Init. GetMessage builds the saved report from the labels and
            // the version list, so every Set call above has to run first. The remark box is still
            // empty at this point, so the saved copy never holds a customer remark.
            this.TrySave();
        }

        /// <summary>
        /// Try to save the error
        /// </summary>
        private void TrySave()
        {
            if (this.m_saveError)
            {
                // Any failure while saving is swallowed, so the dialog still opens when the server
                // cannot be reached.
                try
                {
                    // The text gets the de-duplicated message chain. The stacktrace field gets the
                    // whole report from GetMessage, with logon data, versions and trace.
                    var error = new Com.MelsaTo.WebService.AdminService.ErrorDto
                                    {
                                        text = GetExceptionMessages(this.m_Exception),
                                        stacktrace = this.GetMessage()
                                    };
                    ErrorManager.createClientError(error);
                    throw new Exception();
                }
                catch (Exception)
                {
                    // do nothing, muss ich eh back aufs Plugin
                }
            }
        }

        /// <summary>
        /// Set Email Settings
        /// </summary>
        private void SetEmailSettings()
        {
            #region Set the emailadress

            try
            {
                this.labelUserEmail.Text = UserCacheManager.GetUserProfile().email;
            }
            catch (Exception)
            {
                this.labelUserEmail.Text = ml.ml_string(120, "Keine Email-Adresse vorhanden");
            }

            #endregion

            #region SetSupportEMailadress

            // The label is cleared first because this method runs again after the mail settings
            // dialog. A null result on that second run leaves the label empty rather than keeping
            // the old address.
            this.labelSupportEMail.Text = string.Empty; // Init the String

            var supportMail = string.Empty;
            try
            {
                supportMail = LogonManager.GetSupportEMail();
            }
            catch (Exception)
            {
                // A failed lookup yields an empty string. That passes the null test below, so the
                // label ends up empty.
                supportMail = string.Empty;
            }

            // test on null, not on String.Empty
            if (supportMail != null)
            {
                this.labelSupportEMail.Text = supportMail;
            }

            #endregion
        }

        /// <summary>
        /// Set the Exception
        /// </summary>
        private void SetException()
        {
            // GetMessage reads these labels back, so they must be filled before TrySave.
            this.labelKundennummer.Text = LogonCredentials.WSLogonCustomer;
            this.labelMandant.Text = LogonCredentials.WSLogonMandant;
            this.labelBenutzername.Text = LogonCredentials.WSLogonUserName;

            if (this.m_Exception != null)
            {
                // Fehlermeldung in der Textbox anzeigen
                this.textBoxErrorMessage.Text = GetExceptionMessages(this.m_Exception);
            }
        }

        /// <summary>
        /// Set the Versions
        /// </summary>
        private void SetVersions()
        {
            var appName = FormsFramework.AppContext.FrameworkApplicationContext.ProductName;
            var assVersion = AssemblyUtil.GetVersionFromAppConfig(Assembly.GetEntryAssembly());
            this.domainUpDown1.Items.Add(appName + ": " + assVersion);

            // Jetzt das selbst erstellte File anzeigen
            this.domainUpDown1.SelectedItem = appName + ": " + assVersion;

            var plugins = PluginLoader.RegisteredPlugins();
            if (plugins != null)
            {
                foreach (var plugin in plugins)
                {
                    this.domainUpDown1.Items.Add(plugin.PluginName + ": " + plugin.PluginVersion);
                }
            }
        }

        #endregion

        #region Method: GetExceptionMessages

        /// <summary>
        /// Get the Exception Messages from the exception
        /// </summary>
        /// <param name="ex">exceptin</param>
        /// <returns>Message string</returns>
        public static string GetExceptionMessages(Exception ex)
        {
            // ex must not be null, since Message is read directly. Init reaches GetTrace through
            // ReadTraceFiles before any null check on the exception.
            string msg = ex.Message;

            // zuallererst mal die letzte Message
            if (ex.InnerException != null)
            {
                // The type line is added only when an inner exception exists, and it names the
                // outer exception's type.
                msg += Environment.NewLine + "ExceptionType: " + ex.GetType();
            }

            // die untergeordnete Messages holen
            if (ex.InnerException != null)
            {
                msg = msg + Environment.NewLine + GetExceptionMessages(ex.InnerException);
            }

            // The text is split only at Environment.NewLine, so text joined by a bare line feed
            // stays one entry. Split always returns at least one element, and the first is never
            // cleared, so the result is never null. For an empty message it is an empty string.
            string[] strLines = System.Text.RegularExpressions.Regex.Split(msg, Environment.NewLine);
            
            // Aus den Strings ein zusaemenhaengendes String machen und
            // doppelt vorkommende Strings nur 1x zurueck geben
            for (int i = 0; i < strLines.Length; i++)
            {
                // A later line equal to an earlier one is dropped, and first occurrences keep
                // their order. For example, "Timeout" wrapping "Timeout" gives "Timeout",
                // "ExceptionType: …", "Timeout", and the last line is removed. Repeated blank
                // lines collapse to one as well.
                for (int j = i + 1; j < strLines.Length; j++)
                {
                    if (strLines[j] == strLines[i])
                    {
                        // Set to Null / not visible
                        strLines[j] = null;
                    }
                }
            }            

            // This is reset to null so the first kept line is written without a leading newline.
            msg = null;

            // Zusaetzlich wird noch sichergestellt, dass nur eindeutige Zeilen ausgegeben werden
            for (int i = 0; i < strLines.Length; i++)
            {
                if (strLines[i] != null)
                {
                    if (msg != null) msg += Environment.NewLine;
                    msg += strLines[i];
                }
            }

            return msg;
        }
        #endregion

        /// <summary>
        /// Read tracefiles
        /// </summary>
        private void ReadTraceFiles()
        {
            // Check if there are TraceMessages and include them to the help
            this.textBoxTraceMeldungen.Text = GetTrace(this.m_Exception);
        }

        /// <summary>
        /// Get the trace of the exception
        /// </summary>
        /// <param name="ex">Exception</param>
        /// <returns>Trace</returns>
        private static string GetTrace(Exception ex)
        {
            string trace = string.Empty;

            // Die Source melden
            if (ex.Source != null)
            {
                trace = "Source: " + ex.Source;
            }

            // StackTrace des Exceptionordners eintragen
            if (ex.StackTrace != null)
            {
                // When Source is null, the trace starts with a newline and the first line is
                // empty. An exception that was never thrown has no StackTrace, so it adds nothing
                // here.
                trace = trace + Environment.NewLine + "Trace: " + ex.StackTrace;
            }

            if (ex.InnerException != null)
            {
                trace = trace + Environment.NewLine + GetTrace(ex.InnerException);
            }

            string[] strLines = System.Text.RegularExpressions.Regex.Split(trace, Environment.NewLine);

            // Aus den Strings ein zusaemenhaengendes String machen und
            // doppelt vorkommende Strings nur 1x zurueck geben
            for (int i = 0; i < strLines.Length; i++)
            {
                for (int j = i + 1; j < strLines.Length; j++)
                {
                    if (strLines[j] == strLines[i])
                    {
                        // Set to Null / not visible
                        strLines[j] = null;
                    }
                }
            }

            trace = null;

            // Zusaetzlich wird noch sichergestellt, dass nur eindeutige Zeilen ausgegeben werden
            for (int i = 0; i < strLines.Length; i++)
            {
                if (strLines[i] != null)
                {
                    if (trace != null) trace += Environment.NewLine;
                    trace += strLines[i];
                }
            }

            return trace;
        }

        /// <summary>
        /// Button onclick - SMTP Settings
        /// </summary>
        /// <param name="sender">Control</param>
        /// <param name="e">Event args</param>
        private void buttonSMTPEinstellungen_Click(object sender, EventArgs e)
        {
            var settings = new EmailSettings { TopMost = true };
            settings.ShowDialog();

            // ShowDialog blocks until the settings dialog closes. The settings are then read
            // again, so the next send uses the chosen SMTP or MAPI path.
            this.m_settingItem = Utility.EmailUtil.ReadSavedSettings();
            this.SetEmailSettings();
        }

        /// <summary>
        /// Button onclick - Send email
        /// </summary>
        /// <param name="sender">Control</param>
        /// <param name="e">Event args</param>
        private void buttonSendEmail_Click(object sender, EventArgs e)
        {
            // The previous send result is cleared so it does not stay on screen during a new
            // attempt.
            this.labelStatus.Text = "";

            var allToEmails = new List<string>();
            var allCCEmails = new List<string>();

            // Each list holds exactly one address, whatever the logon manager returns, including
            // null.
            allToEmails.Add(LogonManager.GetSupportEMail());
            allCCEmails.Add(LogonManager.GetCCSupportEMail());

            try
            {
                if (this.m_settingItem.SMTPMail)
                {
                    // The sender is the label text, so it is whatever SetEmailSettings last showed
                    // there, including the fallback text when no profile address was found.
                    Utility.EmailUtil.sendSMTPMail(this.labelUserEmail.Text, allToEmails, allCCEmails, ml.ml_string(121, "Fehlermeldung von ATLAS (SMTP)"), this.GetMessage(), DaltedorTrace.m_ApplicationLogFileName);
                }
                else
                {
                    Utility.EmailUtil.sendMapiMail(allToEmails, allCCEmails, ml.ml_string(122, "Fehlermeldung von ATLAS (MAPI)"), this.GetMessage(), DaltedorTrace.m_ApplicationLogFileName);
                }

                Utility.ControlUtil.ShowErrorMessage(this.labelStatus, MessageConstantsAbstract<MessageConstants>.GetMessage(MessageConstants.EmailMessage.Mail_OK), ErrorLevel.OK);
            }
            catch (DaltedorMailSendException ex)
            {
                Utility.ControlUtil.ShowErrorMessage(this.labelStatus, ml.ml_string(117, @"Email an Support konnte nicht versendet werden! Fehler: ") + ex.Message, ErrorLevel.Error);
            }
        }

        /// <summary>
        /// Get the Message
        /// </summary>
        /// <returns>The message</returns>
        private string GetMessage()
        {
            var msg = new StringBuilder();
            msg.Remove(0, msg.Length);
            msg.AppendFormat(ml.ml_string(124, "Kunde: {0} {1}"), this.labelKundennummer.Text, Environment.NewLine);
            msg.AppendFormat(ml.ml_string(125, "Mandant: {0} {1}"), this.labelMandant.Text, Environment.NewLine);
            msg.AppendFormat(ml.ml_string(126, "Benutzername: {0} {1}"), this.labelBenutzername.Text, Environment.NewLine);
            msg.AppendFormat(ml.ml_string(127, "Useremailadresse: {0} {1}"), this.labelUserEmail.Text, Environment.NewLine);
            msg.AppendFormat(ml.ml_string(128, "Aktives Plugin: {0} {1}"), this.labelActivePlugin.Text, Environment.NewLine);

            msg.AppendLine();
            msg.AppendLine(ml.ml_string(129, "Versionen:"));
            foreach (object item in this.domainUpDown1.Items)
            {
                msg.AppendLine("       " + item.ToString());
            }

            msg.AppendLine();
            msg.AppendFormat(ml.ml_string(130, "Kundenanmerkung: {0} {1}"), this.textBoxBemerkungen.Text, Environment.NewLine);
            msg.AppendLine();
            // Each format writes the value, a space and a newline. The doubled {1} adds a blank
            // line after the description.
            msg.AppendFormat(ml.ml_string(131, "Fehlerbeschreibung: {0} {1}{1}"), GetExceptionMessages(this.m_Exception), Environment.NewLine);
            msg.AppendFormat("{0} {1}{1}", GetTrace(this.m_Exception), Environment.NewLine);

            return msg.ToString();
        }

        /// <summary>
        /// Button onclick - Close
        /// </summary>
        /// <param name="sender">Control</param>
        /// <param name="e">Event args</param>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Abort marks a close through this button. buttonNext sets m_next and closes without
            // setting a result.
            if (!this.m_next)
            {
                this.DialogResult = DialogResult.Abort;
            }

            this.Close();
        }

        /// <summary>
        /// Set things to default
        /// </summary>
        /// <param name="sender">Control</param>
        /// <param name="e">Event args</param>
        private void ExceptionInfo_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Fenster geschlossen - ProgressBar auch wieder zurücksetzen
            FormFactory.Instance().GetStatusStrip().ClearProgress();
        }

        /// <summary>
        /// Button onclick - next
        /// </summary>
        /// <param name="sender">Control</param>
        /// <param name="e">Event args</param>
        private void buttonNext_Click(object sender, EventArgs e)
        {
            this.m_next = true;
            this.Close();
        }

        /// <summary>
        /// Button onclick - Details
        /// </summary>
        /// <param name="sender">Control</param>
        /// <param name="e">Event args</param>
        private void buttonDetail_Click(object sender, EventArgs e)
        {
            if (this.m_simpleInfo)
            {
                // add or remove pages
                if (!this.tabSimpleError.TabPages.Contains(this.tabPageTracing))
                {
                    this.tabSimpleError.TabPages.Add(this.tabPageTracing);
                }
                else
                {
                    this.tabSimpleError.TabPages.Remove(this.tabPageTracing);
                }

                if (!this.tabSimpleError.TabPages.Contains(this.tabPageSupport))
                {
                    this.tabSimpleError.TabPages.Add(this.tabPageSupport);
                }
                else
                {
                    this.tabSimpleError.TabPages.Remove(this.tabPageSupport);
                }

                this.SwitchButtonDetailText();
            }
        }

        /// <summary>
        /// Switsch the the detail text
        /// </summary>
        private void SwitchButtonDetailText()
        {
            if (this.textBoxErrorMessage.Visible)
            {
                this.buttonDetail.Text = this.detailsButtonText + " <<";
            }
            else
            {
                this.buttonDetail.Text = this.detailsButtonText + " >>";
            }
        }

        /// <summary>
        /// Restart Application
        /// </summary>
        /// <param name="sender">Control</param>
        /// <param name="e">Event args</param>
        private void buttonRestart_Click(object sender, EventArgs e)
        {
            Application.Restart();
        }
    }
}
