/*
 * Shows a modal error dialog after an import fails. Each constructor stores its flags and the
 * plugin id, then Init fills the labels, the error box and the version list from logon, user-cache
 * and plugin-loader state, and finally posts a report to the server. GetMessage builds that report
 * from the current control texts, so the server record and the support e-mail are assembled the
 * same way. GetExceptionMessages and GetTrace walk the inner-exception chain recursively and drop
 * repeated lines. The Next button sets a flag that the FormClosed handler reads to choose the
 * dialog result, while the other buttons open mail settings, send the report by SMTP or MAPI, or
 * open the plugin's import folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Net.Mail;
using System.Reflection;
using System.Security.Policy;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using System.Windows.Forms;
using Com.MelsaTo.FormsFramework.AppContext;
using Com.MelsaTo.FormsFramework.Base;
using Com.MelsaTo.FormsFramework.Base.Plugin;
using Com.MelsaTo.FormsFramework.Constants;
using Com.MelsaTo.FormsFramework.Exceptions;
using Com.MelsaTo.FormsFramework.Utility;
using Com.MelsaTo.FormsFramework.WebService.Manager;
using Com.MelsaTo.FrameworkCommon.Constants;
using Com.MelsaTo.FrameworkCommon.Utility;
using Com.MelsaTo.WebService;
using Com.MelsaTo.WebService.AdminService;
using Com.MelsaTo.WebService.ConnectionVerifyService;
using MultiLang;
using Exception = System.Exception;

namespace Com.MelsaTo.FormsFramework.Forms
{
    /// <summary>
    /// Dialog shown after a failed import. It shows the error, user and version details, stores the
    /// report on the server and can e-mail it to support.
    /// </summary>
    public class ImportExceptionInfo : Form
    {
        /// <summary>
        /// Assigned once in Init. SetException checks it for null, but TrySave and GetMessage pass
        /// it straight to GetExceptionMessages and GetTrace.
        /// </summary>
        private Exception m_Exception;
        /// <summary>
        /// Read once when the object is created and refreshed only after the settings dialog
        /// closes.
        /// </summary>
        private EmailSettingItem m_settingItem = EmailUtil.ReadSavedSettings();
        /// <summary>
        /// Only buttonNext_Click sets this, and it does so just before closing. When FormClosed
        /// sees false, the dialog result becomes Abort.
        /// </summary>
        private bool m_next = false;
        /// <summary>
        /// Defaults to true. Only the four-argument constructor can switch it off, which skips the
        /// server call in TrySave.
        /// </summary>
        private bool m_saveError = true;
        /// <summary>
        /// Defaults to false and is set by two of the constructors. When true, Init hides the
        /// import-folder button and relabels the details box.
        /// </summary>
        private bool m_simpleInfo = false;
        /// <summary>
        /// Read only by GetClientImportDir to build the import folder path.
        /// </summary>
        private string m_pluginId;


        /// <summary>
        /// The full variant, with the simple layout off and server saving on.
        /// </summary>
        public ImportExceptionInfo(Exception exception, string pluginId)
        {
            InitializeComponent();
            this.m_pluginId = pluginId;
            Init(exception);

        }

        /// <summary>
        /// Lets the caller choose the simple layout; server saving stays on.
        /// </summary>
        public ImportExceptionInfo(Exception exception, bool simpleInfo, string pluginId)
        {
            this.InitializeComponent();
            this.m_pluginId = pluginId;
            this.m_simpleInfo = simpleInfo;
            this.Init(exception);
        }

        /// <summary>
        /// Here m_pluginId is set before InitializeComponent, unlike the other constructors. The
        /// order is harmless because InitializeComponent does not read it.
        /// </summary>
        public ImportExceptionInfo(Exception exception, bool simpleInfo, bool saveError, string pluginId)
        {
            this.m_pluginId = pluginId;
            this.InitializeComponent();
            this.m_saveError = saveError;
            this.m_simpleInfo = simpleInfo;
            this.Init(exception);
        }


        /// <summary>
        /// Order matters: the labels and version list are filled before TrySave, because GetMessage
        /// builds the stored report from their texts. Init must run after InitializeComponent,
        /// since it writes into the controls.
        /// </summary>
        private void Init(Exception exception)
        {
            // Stored first, because SetException, TrySave and GetMessage all read the field
            // instead of the parameter.
            this.m_Exception = exception;
            this.SetEmailSettings();
            this.SetException();
            this.SetVersions();
            // The active plugin is read once here. GetMessage later reports this label text, not
            // the live plugin.
            IPlugin plugin = PluginLoader.ActivePlugin;
            if (plugin!=null && plugin.PluginName!=null)
            {
                this.labelActivePlugin.Text = plugin.PluginName;
            }
            else
            {
                this.labelActivePlugin.Text = ml.ml_string(118, "Kein aktives Plugin");
            }


            // The simple variant hides the import folder button and relabels the details box.
            if (this.m_simpleInfo)
            {
                this.buttonOpenImportDir.Visible = false;
                // In the simple variant the error box is made visible explicitly; in the full
                // variant its visibility comes from the form resources.
                this.textBoxErrorMessage.Visible = true;
                this.label3.Text = ml.ml_string(119, "Fehlerdetails");
            }
            this.TrySave();
        }

        /// <summary>
        /// Stores the report on the server only when m_saveError is true. Any failure here is
        /// swallowed, so the dialog still opens when the server cannot be reached.
        /// </summary>
        private void TrySave()
        {
            #region Speicherung
            if (m_saveError)
            {
                try
                {

                    // At this point the user has typed nothing yet, so the stored report always
                    // has an empty customer note.
                    ErrorDto error = new ErrorDto();
                    error.text = GetExceptionMessages(this.m_Exception);
                    // The stacktrace field receives the whole GetMessage report: customer data,
                    // versions, messages and trace, not only the trace.
                    error.stacktrace = this.GetMessage();
                    ErrorManager.createClientError(error);
                    throw (new Exception());
                }
                catch (Exception)
                {

                }
            }
            #endregion
        }

        private void SetEmailSettings()
        {
            #region E-Mail Einstellungn
            // If the profile lookup fails, a localized placeholder is shown instead of an address.
            try
            {
                // A null profile causes a NullReferenceException here, which is caught like any
                // other failure and leads to the placeholder.
                this.labelUserEmail.Text = UserCacheManager.GetUserProfile().email;
            }
            catch (Exception)
            {
                this.labelUserEmail.Text = ml.ml_string(120, "Keine Email-Adresse vorhanden");
            }

            // Cleared before the lookup, so a repeated call from the settings button never keeps
            // an address from an earlier call.
            this.labelSupportEMail.Text = String.Empty;
            String sEmail = String.Empty;

            try
            {
                // Any exception from the lookup is turned into an empty string, which then clears
                // the label.
                sEmail = LogonManager.GetSupportEMail();
            }
            catch (Exception)
            {
                sEmail = String.Empty;
            }

            // A null support address leaves the label empty and does not overwrite it.
            if (sEmail != null)
            {

                this.labelSupportEMail.Text = sEmail;
            }

            #endregion
        }

        private void SetException()
        {
            #region Exception Info

            // Copied from the static logon state. GetMessage reads these values back from the
            // labels, not from LogonCredentials.
            this.labelKundennummer.Text = LogonCredentials.WSLogonCustomer;
            this.labelMandant.Text = LogonCredentials.WSLogonMandant;
            this.labelBenutzername.Text = LogonCredentials.WSLogonUserName;

            if (this.m_Exception != null)
            {
                this.textBoxErrorMessage.Text = GetExceptionMessages(this.m_Exception);
            }

            #endregion
        }

        /// <summary>
        /// The framework version is the first entry and is selected. The registered plugins follow
        /// in the order the loader returns them. GetMessage lists every entry in this order.
        /// </summary>
        private void SetVersions()
        {
            // Builds a "Name: version" line from the product name and the version read for the
            // entry assembly.
            string frameworkVersion = FrameworkApplicationContext.ProductName + ": " + AssemblyUtil.GetVersionFromAppConfig(Assembly.GetEntryAssembly());

            this.domainUpDown1.Items.Add(frameworkVersion);
            // The same string is selected so that the spinner shows the framework line and not an
            // empty box.
            this.domainUpDown1.SelectedItem = frameworkVersion;

            // A null list is tolerated and leaves only the framework entry. Plugin entries are
            // added but never selected.
            List<IPlugin> plugins = PluginLoader.RegisteredPlugins();
            if (plugins != null)
            {
                foreach (var plugin in plugins)
                {
                    this.domainUpDown1.Items.Add(plugin.PluginName + ": " + plugin.PluginVersion);
                }
            }
            
        }

        /// <summary>
        /// Joins the message of the exception and of every inner exception, one per line. The type
        /// is added only when an inner exception exists, and it is the outer one's type. ex must
        /// not be null.
        /// </summary>
        public static string GetExceptionMessages(Exception ex)
        {
            // Example: an outer "Import failed" wrapping an inner "File locked" gives "Import
            // failed", then "ExceptionType: " with the outer type, then "File locked", each on its
            // own line.
            string messges = ex.Message;
            if (ex.InnerException != null)
            {
                messges += System.Environment.NewLine + "ExceptionType: " + ex.GetType();
            }
            if (ex.InnerException != null)
            {
                // The recursion goes as deep as the exception chain. The inner part is
                // deduplicated on its own first, and then again as part of the whole text.
                messges += System.Environment.NewLine + GetExceptionMessages(ex.InnerException);
            }

            // Splits on the full Environment.NewLine, so a message broken only by "\n" stays one
            // paragraph.
            String[] paragraphs = Regex.Split(messges, System.Environment.NewLine);
            //remove duplicates
            for (int i = 0; i < paragraphs.Length; i++)
            {
                // Only later copies are set to null, so each line keeps its first position.
                // Example: lines A, B, A become A, B.
                for (int j = i + 1; j < paragraphs.Length; j++)
                {
                    if (paragraphs[j] == paragraphs[i])
                    {
                        paragraphs[j] = null;
                    }

                }
            }
            // The first paragraph is never nulled, so the result is never null, though it can be
            // empty.
            messges = null;
            // null serves as the "nothing appended yet" marker, so no separator goes before the
            // first kept line.
            for (int i = 0; i < paragraphs.Length; i++)
            {
                if (paragraphs[i] != null)
                {
                    if (messges != null)
                    {
                        messges += System.Environment.NewLine;
                    }
                    messges += paragraphs[i];
                }

            }
            return messges;
        }

        /// <summary>
        /// Same dedup as GetExceptionMessages, but over Source and StackTrace lines. When Source is
        /// null the text starts with a line break, so the first paragraph is an empty line.
        /// </summary>
        private static string GetTrace(Exception ex)
        {
            string trace = "";
            if (ex.Source != null)
            {
                // Without a Source the text stays "", and the trace line that follows then begins
                // with a line break.
                trace = "Source: " + ex.Source;
            }
            if (ex.StackTrace != null)
            {
                // A stack trace spans several lines, so the split and dedup below work per line. A
                // line that appears in both an outer and an inner trace is kept once.
                trace += System.Environment.NewLine + "Trace: " + ex.StackTrace;
            }
            if (ex.InnerException != null)
            {
                trace += System.Environment.NewLine + GetTrace(ex.InnerException);  
            }

            // Environment.NewLine has no regex metacharacters, so Regex.Split works here as a
            // plain literal split.
            String[] paragraphs = Regex.Split(trace, System.Environment.NewLine);
          //remove dublicates
            for (int i = 0; i < paragraphs.Length; i++)
            {
                for (int j = i + 1; j < paragraphs.Length; j++)
                {
                    if (paragraphs[j] == paragraphs[i])
                    {
                        paragraphs[j] = null;
                    }

                }

            }
            trace = null;
            for (int i = 0; i < paragraphs.Length; i++)
            {
                if (paragraphs[i] != null)
                {
                    if (trace != null)
                    {
                        trace += System.Environment.NewLine;
                    }
                    trace += paragraphs[i];
                }

            }
            // With no Source, no StackTrace and no inner exception, the input is "" and the result
            // is "", not null.
            return trace;
        }

        /// <summary>
        /// Settings are read again after the dialog closes, so the next send uses the newly chosen
        /// SMTP or MAPI path and the labels show the new addresses.
        /// </summary>
        private void buttonSMTPEinstellungen_Click(object sender, EventArgs e)
        {
            // The settings dialog is made TopMost so it opens above this form, which is TopMost as
            // well.
            EmailSettings f = new EmailSettings();
            f.TopMost = true;
            f.ShowDialog();
            this.m_settingItem = EmailUtil.ReadSavedSettings();
            this.SetEmailSettings();
        }

        /// <summary>
        /// The body is built at send time, so it includes whatever note the user has typed by then.
        /// Only DaltedorMailSendException is caught here.
        /// </summary>
        private void buttonSendEmail_Click(object sender, EventArgs e)
        {
            // Clears the previous send result before a new attempt.
            this.labelStatus.Text = "";
            List<string> emailTo = new List<string>();
            List<string> emailCC = new List<string>();
            
            // The support addresses are fetched again here instead of taken from
            // labelSupportEMail. Exceptions from these calls are raised outside the try block.
            emailTo.Add(LogonManager.GetSupportEMail());
            emailCC.Add(LogonManager.GetCCSupportEMail());
            


            try
            {
                // SMTP sends from the address shown in labelUserEmail. That can be the fallback
                // text when no profile e-mail was found.
                if (this.m_settingItem.SMTPMail)
                {
                    // The application log file name is passed as the last argument, in the same
                    // way as on the MAPI path.
                    EmailUtil.sendSMTPMail(this.labelUserEmail.Text, emailTo, emailCC, ml.ml_string(121,"Fehlermeldung von ATLAS (SMTP)"), this.GetMessage(),DaltedorTrace.m_ApplicationLogFileName);
                }
                else
                {
                    EmailUtil.sendMapiMail(emailTo, emailCC, ml.ml_string(122,"Fehlermeldung von ATLAS (MAPI)"), this.GetMessage(),DaltedorTrace.m_ApplicationLogFileName);
                }
                // This success message appears only when the send call returned without throwing.
                ControlUtil.ShowErrorMessage(labelStatus, MessageConstantsAbstract<MessageConstants>.GetMessage(MessageConstants.EmailMessage.Mail_OK), Constants.Enumerations.ErrorLevel.OK);
            }
            catch (DaltedorMailSendException exc)
            {
                ControlUtil.ShowErrorMessage(labelStatus, ml.ml_string(117, @"Email an Support konnte nicht versendet werden! Fehler: ") + exc.Message, Constants.Enumerations.ErrorLevel.Error);
                
            }
        }

        /// <summary>
        /// Each "{0} {1}" format puts a space before the line break. The trace block follows the
        /// message block, each followed by a blank line.
        /// </summary>
        private string GetMessage()
        {
            StringBuilder sb = new StringBuilder();

            sb.Remove(0, sb.Length);
            // Example: customer number 4711 gives "Kunde: 4711 " followed by a line break.
            sb.AppendFormat(ml.ml_string(124, "Kunde: {0} {1}"), this.labelKundennummer.Text, System.Environment.NewLine);
            sb.AppendFormat(ml.ml_string(125, "Mandant: {0} {1}"), this.labelMandant.Text, System.Environment.NewLine);
            sb.AppendFormat(ml.ml_string(126, "Benutzername: {0} {1}"), this.labelBenutzername.Text, System.Environment.NewLine);
            sb.AppendFormat(ml.ml_string(127,"Useremailadresse: {0} {1}"), this.labelUserEmail.Text, System.Environment.NewLine);
            sb.AppendFormat(ml.ml_string(128, "Aktives Plugin: {0} {1}"), this.labelActivePlugin.Text, Environment.NewLine);
            sb.AppendLine();
            sb.AppendLine(ml.ml_string(129,"Versionen:"));
            // One indented line per entry, in the order SetVersions added them: framework first,
            // then plugins.
            foreach (object version in this.domainUpDown1.Items)
            {
                sb.AppendLine("       " + version.ToString());
            }
            sb.AppendLine();
            // The note is read from the text box at call time, so it is empty when TrySave runs
            // during Init.
            sb.AppendFormat(ml.ml_string(130, "Kundenanmerkung: {0} {1}"), this.textBoxBemerkungen.Text, System.Environment.NewLine);
            sb.AppendLine();
            // {1} is used twice, so the message block ends with a blank line.
            sb.AppendFormat(ml.ml_string(131, "Fehlerbeschreibung: {0} {1}{1}"), GetExceptionMessages(this.m_Exception), System.Environment.NewLine);
            // The trace uses a literal format, not a localized one, and is also followed by a
            // blank line.
            sb.AppendFormat("{0} {1}{1}", GetTrace(this.m_Exception), System.Environment.NewLine);

            return sb.ToString();
        }




        /// <summary>
        /// Any close other than the Next button reports Abort, which lets the caller tell
        /// "continue" from "cancel".
        /// </summary>
        private void ImportExceptionInfo_FormClosed(object sender, FormClosedEventArgs e)
        {
          if (!this.m_next)
          {
              // Setting DialogResult in FormClosed overrides any result the form had; closing with
              // Next keeps the existing result.
              this.DialogResult = DialogResult.Abort;
          }
            
        }

        private void buttonNext_Click(object sender, EventArgs e)
        {
            // The flag must be set before Close, because Close raises FormClosed, which reads it.
            this.m_next = true;
            this.Close();

        }



        private void buttonOpenImportDir_Click(object sender, EventArgs e)
        {
            this.openFolder(this.GetClientImportDir());
        }

        /// <summary>
        /// Gives resources/&lt;pluginId&gt;/&lt;import dir&gt;. Path.Combine throws on a null
        /// m_pluginId.
        /// </summary>
        private string GetClientImportDir()
        {
            // Example: resources "res", plugin "p1" and import dir "import" give "res\p1\import"
            // on Windows.
            return System.IO.Path.Combine(System.IO.Path.Combine(ApplicationConstants.m_ApplicationResources, m_pluginId), ApplicationConstants.m_ApplicationImportDir);
        }

        /// <summary>
        /// The folder is passed both as explorer's argument and as its working directory.
        /// </summary>
        private void openFolder(string path)
        {
            Process proc = new Process();
            ProcessStartInfo procStartInfo = new ProcessStartInfo();
            procStartInfo.FileName = "explorer.exe";
            procStartInfo.WorkingDirectory = path;
            // Shell execution is used to start explorer with the folder as both its argument and
            // its working directory.
            procStartInfo.UseShellExecute = true;
            procStartInfo.Arguments = path;
            proc.StartInfo = procStartInfo;
            proc.Start();        
            // Disposing releases only this Process object; the started explorer window keeps
            // running.
            proc.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this class, so it stays null and only base.Dispose
            // does any work.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Text, position and size come from the resource file through ApplyResources. The
        /// behaviour is wired only by the Click handlers for Next, open folder, mail settings and
        /// send, plus the FormClosed handler.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportExceptionInfo));
            this.tabSimpleError = new System.Windows.Forms.TabControl();
            this.tabPageFehler = new System.Windows.Forms.TabPage();
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonOpenImportDir = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxErrorMessage = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tabPageSupport = new System.Windows.Forms.TabPage();
            this.labelSupportEMail = new System.Windows.Forms.Label();
            this.labelStatus = new System.Windows.Forms.Label();
            this.buttonMailSettings = new System.Windows.Forms.Button();
            this.buttonSendEmail = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox1 = new Com.MelsaTo.FormsFramework.Controls.DaltedorCollapsibleGroupBox();
            this.labelActivePlugin = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.domainUpDown1 = new System.Windows.Forms.DomainUpDown();
            this.labelUserEmail = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.textBoxBemerkungen = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.labelBenutzername = new System.Windows.Forms.Label();
            this.labelMandant = new System.Windows.Forms.Label();
            this.labelKundennummer = new System.Windows.Forms.Label();
            this.tabSimpleError.SuspendLayout();
            this.tabPageFehler.SuspendLayout();
            this.tabPageSupport.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabSimpleError
            // 
            this.tabSimpleError.Controls.Add(this.tabPageFehler);
            this.tabSimpleError.Controls.Add(this.tabPageSupport);
            resources.ApplyResources(this.tabSimpleError, "tabSimpleError");
            this.tabSimpleError.Name = "tabSimpleError";
            this.tabSimpleError.SelectedIndex = 0;
            // 
            // tabPageFehler
            // 
            this.tabPageFehler.Controls.Add(this.buttonNext);
            this.tabPageFehler.Controls.Add(this.buttonOpenImportDir);
            this.tabPageFehler.Controls.Add(this.label3);
            this.tabPageFehler.Controls.Add(this.textBoxErrorMessage);
            this.tabPageFehler.Controls.Add(this.label1);
            resources.ApplyResources(this.tabPageFehler, "tabPageFehler");
            this.tabPageFehler.Name = "tabPageFehler";
            this.tabPageFehler.UseVisualStyleBackColor = true;
            // 
            // buttonNext
            // 
            resources.ApplyResources(this.buttonNext, "buttonNext");
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonOpenImportDir
            // 
            resources.ApplyResources(this.buttonOpenImportDir, "buttonOpenImportDir");
            this.buttonOpenImportDir.Name = "buttonOpenImportDir";
            this.buttonOpenImportDir.UseVisualStyleBackColor = true;
            this.buttonOpenImportDir.Click += new System.EventHandler(this.buttonOpenImportDir_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // textBoxErrorMessage
            // 
            this.textBoxErrorMessage.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.textBoxErrorMessage, "textBoxErrorMessage");
            this.textBoxErrorMessage.Name = "textBoxErrorMessage";
            this.textBoxErrorMessage.ReadOnly = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tabPageSupport
            // 
            this.tabPageSupport.Controls.Add(this.labelSupportEMail);
            this.tabPageSupport.Controls.Add(this.labelStatus);
            this.tabPageSupport.Controls.Add(this.buttonMailSettings);
            this.tabPageSupport.Controls.Add(this.buttonSendEmail);
            this.tabPageSupport.Controls.Add(this.label6);
            this.tabPageSupport.Controls.Add(this.label5);
            this.tabPageSupport.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.tabPageSupport, "tabPageSupport");
            this.tabPageSupport.Name = "tabPageSupport";
            this.tabPageSupport.UseVisualStyleBackColor = true;
            // 
            // labelSupportEMail
            // 
            resources.ApplyResources(this.labelSupportEMail, "labelSupportEMail");
            this.labelSupportEMail.Name = "labelSupportEMail";
            // 
            // labelStatus
            // 
            resources.ApplyResources(this.labelStatus, "labelStatus");
            this.labelStatus.ForeColor = System.Drawing.Color.Red;
            this.labelStatus.Name = "labelStatus";
            // 
            // buttonMailSettings
            // 
            resources.ApplyResources(this.buttonMailSettings, "buttonMailSettings");
            this.buttonMailSettings.Name = "buttonMailSettings";
            this.buttonMailSettings.UseVisualStyleBackColor = true;
            this.buttonMailSettings.Click += new System.EventHandler(this.buttonSMTPEinstellungen_Click);
            // 
            // buttonSendEmail
            // 
            resources.ApplyResources(this.buttonSendEmail, "buttonSendEmail");
            this.buttonSendEmail.Name = "buttonSendEmail";
            this.buttonSendEmail.UseVisualStyleBackColor = true;
            this.buttonSendEmail.Click += new System.EventHandler(this.buttonSendEmail_Click);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // groupBox1
            // 
            this.groupBox1.Collapsible = false;
            this.groupBox1.ControlPadding = 2;
            this.groupBox1.Controls.Add(this.labelActivePlugin);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.domainUpDown1);
            this.groupBox1.Controls.Add(this.labelUserEmail);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.label15);
            this.groupBox1.Controls.Add(this.textBoxBemerkungen);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.labelBenutzername);
            this.groupBox1.Controls.Add(this.labelMandant);
            this.groupBox1.Controls.Add(this.labelKundennummer);
            this.groupBox1.HeaderColor = System.Drawing.Color.FromArgb(0, 70, 213);
            this.groupBox1.LabelLeft = 10;
            this.groupBox1.LabelWidth = 150;
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // labelActivePlugin
            // 
            resources.ApplyResources(this.labelActivePlugin, "labelActivePlugin");
            this.labelActivePlugin.Name = "labelActivePlugin";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // domainUpDown1
            // 
            resources.ApplyResources(this.domainUpDown1, "domainUpDown1");
            this.domainUpDown1.BackColor = System.Drawing.SystemColors.Window;
            this.domainUpDown1.Name = "domainUpDown1";
            this.domainUpDown1.ReadOnly = true;
            // 
            // labelUserEmail
            // 
            resources.ApplyResources(this.labelUserEmail, "labelUserEmail");
            this.labelUserEmail.Name = "labelUserEmail";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // textBoxBemerkungen
            // 
            resources.ApplyResources(this.textBoxBemerkungen, "textBoxBemerkungen");
            this.textBoxBemerkungen.Name = "textBoxBemerkungen";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // labelBenutzername
            // 
            resources.ApplyResources(this.labelBenutzername, "labelBenutzername");
            this.labelBenutzername.Name = "labelBenutzername";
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
            // ImportExceptionInfo
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabSimpleError);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportExceptionInfo";
            this.TopMost = true;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ImportExceptionInfo_FormClosed);
            this.tabSimpleError.ResumeLayout(false);
            this.tabPageFehler.ResumeLayout(false);
            this.tabPageFehler.PerformLayout();
            this.tabPageSupport.ResumeLayout(false);
            this.tabPageSupport.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl tabSimpleError;
        private System.Windows.Forms.TabPage tabPageFehler;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxErrorMessage;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabPage tabPageSupport;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label labelKundennummer;
        private System.Windows.Forms.Label labelMandant;
        private System.Windows.Forms.Label labelBenutzername;
        private System.Windows.Forms.Button buttonOpenImportDir;
        /// <summary>
        /// Set as not collapsible. It holds the user, customer, plugin, version and note fields
        /// that GetMessage reads.
        /// </summary>
        private Com.MelsaTo.FormsFramework.Controls.DaltedorCollapsibleGroupBox groupBox1;
        private System.Windows.Forms.Button buttonSendEmail;
        private System.Windows.Forms.Button buttonMailSettings;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox textBoxBemerkungen;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.Button buttonNext;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label labelSupportEMail;
        private System.Windows.Forms.Label labelUserEmail;
        /// <summary>
        /// Read-only. It holds the version strings built in SetVersions, which GetMessage lists in
        /// order.
        /// </summary>
        private System.Windows.Forms.DomainUpDown domainUpDown1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelActivePlugin;
    }
}
