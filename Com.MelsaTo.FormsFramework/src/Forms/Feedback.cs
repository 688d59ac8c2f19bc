/*
 * The constructor takes the recipient from LogonManager, builds the subject from the product name
 * and takes the sender from the user profile. On Send the handler checks for a message and builds
 * the recipient and copy lists. It then reads the saved mail settings to choose SMTP or MAPI, and
 * has GetMessage build the body in the form that transport needs. Success and failure are both
 * shown in labelStatus. Only a successful send disables the Send button.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Com.MelsaTo.FormsFramework.AppContext;
using Com.MelsaTo.FormsFramework.Base;
using Com.MelsaTo.FormsFramework.Constants;
using Com.MelsaTo.FormsFramework.GuiConfig;
using Com.MelsaTo.FormsFramework.Utility;
using Com.MelsaTo.FormsFramework.WebService.Manager;
using Com.MelsaTo.WebService;

namespace Com.MelsaTo.FormsFramework.Forms
{
    /// <summary>
    /// Tools > Suggestions/Feedback: a mail to the feedback address of the partner (or of the
    /// vendor, with the vendor in copy), sent by SMTP or MAPI as the user's mail settings say,
    /// from the user's address (as the profile has it, or typed), with customer, mandant, user, active plugin and versions.
    /// </summary>
    public class Feedback : Form
    {
        private Label labelTo;
        private Label labelToValue;
        private Label labelFrom;
        private TextBox textBoxFrom;
        private Label labelSubject;
        private TextBox textBoxSubject;
        private TextBox textBoxMessage;
        private Label labelStatus;
        private Button buttonSettings;
        private Button buttonSend;
        private Button buttonClose;

        public Feedback()
        {
            InitializeComponent();

            this.Icon = ResourceManager.ApplicationIcon;
            this.labelToValue.Text = LogonManager.GetFeedbackEMail();
            this.textBoxSubject.Text = "Anregungen/Feedback zu " + FrameworkApplicationContext.ProductName;
            SetUserEmail();
        }

        /// <summary>
        /// Any failure reading the profile leaves the sender empty, for the user to type in.
        /// </summary>
        private void SetUserEmail()
        {
            try
            {
                this.textBoxFrom.Text = UserCacheManager.GetUserProfile().email;
            }
            catch (Exception)
            {
                this.textBoxFrom.Text = string.Empty;
            }
        }

        /// <summary>
        /// The body is the user's text, a blank line, then the sign-in data, the sender, the active
        /// plugin and one indented line per registered plugin. For HTML the text is encoded first
        /// and the line breaks are replaced after. "a&lt;b\r\nc" becomes "a&amp;lt;b&lt;br/&gt;c".
        /// In the reverse order the inserted "&lt;br/&gt;" would itself be encoded and shown as
        /// text.
        /// </summary>
        private string GetMessage(bool html)
        {
            StringBuilder msg = new StringBuilder();
            IPlugin plugin = PluginLoader.ActivePlugin;

            msg.AppendLine(this.textBoxMessage.Text);
            msg.AppendLine();
            msg.AppendLine("Kunde: " + LogonCredentials.WSLogonCustomer);
            msg.AppendLine("Mandant: " + LogonCredentials.WSLogonMandant);
            msg.AppendLine("Benutzername: " + LogonCredentials.WSLogonUserName);
            msg.AppendLine("Useremailadresse: " + this.textBoxFrom.Text);
            // ActivePlugin is null when no plugin document is active; the line then ends empty.
            msg.AppendLine("Aktives Plugin: " + (plugin == null ? string.Empty : plugin.PluginName));
            msg.AppendLine("Versionen:");
            foreach (IPlugin registered in PluginLoader.RegisteredPlugins())
            {
                msg.AppendLine("       " + registered.PluginName + ": " + registered.PluginVersion);
            }

            // SMTP sends the body as HTML.
            return html ? WebUtility.HtmlEncode(msg.ToString()).Replace("\r\n", "\n").Replace("\n", "<br/>") : msg.ToString();
        }

        private void buttonSend_Click(object sender, EventArgs e)
        {
            // A message of spaces only counts as empty, and nothing is sent.
            if (this.textBoxMessage.Text.Trim().Length == 0)
            {
                ControlUtil.ShowErrorMessage(this.labelStatus, "Bitte geben Sie eine Nachricht ein.", Enumerations.ErrorLevel.Error);
                return;
            }

            List<string> to = new List<string>();
            List<string> cc = new List<string>();
            to.Add(this.labelToValue.Text);
            string ccAddress = LogonManager.GetCCFeedbackEMail();
            // The copy address is added only when it is set and differs from the recipient,
            // ignoring case, so the same mailbox never gets the mail twice.
            if (!String.IsNullOrEmpty(ccAddress) && !ccAddress.Equals(this.labelToValue.Text, StringComparison.OrdinalIgnoreCase))
            {
                cc.Add(ccAddress);
            }

            try
            {
                // The settings are read anew at each send, so a change made through the settings
                // button counts for the next send.
                if (EmailUtil.ReadSavedSettings().SMTPMail)
                {
                    // Only SMTP takes the typed sender; the MAPI call below has no sender
                    // argument.
                    EmailUtil.sendSMTPMail(this.textBoxFrom.Text, to, cc, this.textBoxSubject.Text, GetMessage(true), null);
                }
                else
                {
                    EmailUtil.sendMapiMail(to, cc, this.textBoxSubject.Text, GetMessage(false), null);
                }
                ControlUtil.ShowErrorMessage(this.labelStatus, MessageConstantsAbstract<MessageConstants>.GetMessage(MessageConstants.EmailMessage.Mail_OK), Enumerations.ErrorLevel.OK);
                // Disabled after success, so the same feedback cannot be sent twice from this
                // dialog. After a failure the button stays enabled for another try.
                this.buttonSend.Enabled = false;
            }
            catch (Exception ex)
            {
                // Besides a failed send, an invalid sender or server name ends here.
                ControlUtil.ShowErrorMessage(this.labelStatus, "Die E-Mail konnte nicht versendet werden. Fehler: " + ex.Message, Enumerations.ErrorLevel.Error);
            }
        }

        /// <summary>
        /// Modal and owned by this form, so the feedback stays blocked until the settings are
        /// closed.
        /// </summary>
        private void buttonSettings_Click(object sender, EventArgs e)
        {
            new EmailSettings().ShowDialog(this);
        }

        /// <summary>
        /// The message box is anchored on all sides and grows with the form, down to the minimum
        /// size. buttonClose is the cancel button, so Escape closes the dialog too.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelTo = new Label();
            this.labelToValue = new Label();
            this.labelFrom = new Label();
            this.textBoxFrom = new TextBox();
            this.labelSubject = new Label();
            this.textBoxSubject = new TextBox();
            this.textBoxMessage = new TextBox();
            this.labelStatus = new Label();
            this.buttonSettings = new Button();
            this.buttonSend = new Button();
            this.buttonClose = new Button();
            this.SuspendLayout();
            // 
            // labelTo, labelFrom, labelSubject
            // 
            this.labelTo.Location = new Point(12, 15);
            this.labelTo.Size = new Size(70, 20);
            this.labelTo.Text = "An:";
            this.labelToValue.Location = new Point(88, 15);
            this.labelToValue.Size = new Size(380, 20);
            this.labelFrom.Location = new Point(12, 40);
            this.labelFrom.Size = new Size(70, 20);
            this.labelFrom.Text = "Von:";
            this.textBoxFrom.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxFrom.Location = new Point(88, 37);
            this.textBoxFrom.Size = new Size(380, 20);
            this.labelSubject.Location = new Point(12, 66);
            this.labelSubject.Size = new Size(70, 20);
            this.labelSubject.Text = "Betreff:";
            // 
            // textBoxSubject
            // 
            this.textBoxSubject.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxSubject.Location = new Point(88, 63);
            this.textBoxSubject.Size = new Size(380, 20);
            // 
            // textBoxMessage
            // 
            this.textBoxMessage.AcceptsReturn = true;
            this.textBoxMessage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxMessage.Location = new Point(12, 92);
            this.textBoxMessage.Multiline = true;
            this.textBoxMessage.ScrollBars = ScrollBars.Vertical;
            this.textBoxMessage.Size = new Size(456, 200);
            // 
            // labelStatus
            // 
            this.labelStatus.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.labelStatus.Location = new Point(12, 298);
            this.labelStatus.Size = new Size(456, 32);
            // 
            // buttonSettings
            // 
            this.buttonSettings.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonSettings.Location = new Point(12, 335);
            this.buttonSettings.Size = new Size(130, 23);
            this.buttonSettings.Text = "E-Mail-Einstellungen";
            this.buttonSettings.Click += new EventHandler(this.buttonSettings_Click);
            // 
            // buttonSend
            // 
            this.buttonSend.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonSend.Location = new Point(312, 335);
            this.buttonSend.Size = new Size(75, 23);
            this.buttonSend.Text = "Senden";
            this.buttonSend.Click += new EventHandler(this.buttonSend_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonClose.DialogResult = DialogResult.Cancel;
            this.buttonClose.Location = new Point(393, 335);
            this.buttonClose.Size = new Size(75, 23);
            this.buttonClose.Text = "Schließen";
            // 
            // Feedback
            // 
            this.CancelButton = this.buttonClose;
            this.ClientSize = new Size(480, 370);
            this.Controls.AddRange(new Control[] { this.labelTo, this.labelToValue, this.labelFrom, this.textBoxFrom, this.labelSubject,
                this.textBoxSubject, this.textBoxMessage, this.labelStatus, this.buttonSettings, this.buttonSend, this.buttonClose });
            this.MinimizeBox = false;
            this.MinimumSize = new Size(400, 300);
            this.Name = "Feedback";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Anregungen/Feedback";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
