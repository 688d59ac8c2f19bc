/*
 * Edits the mail-sending settings. On construction the form loads the saved EmailSettingItem
 * through EmailUtil, sets the radio buttons and SMTP boxes from it, and fills the address box from
 * the cached user profile. Save copies the radio choice and the SMTP boxes back into the same
 * item, hands it to EmailUtil for storing, and closes with DialogResult.OK. Close ends with
 * DialogResult.Abort. The SMTP group box is enabled only while the SMTP radio button is checked.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Com.MelsaTo.FormsFramework.WebService.Manager;
using Com.MelsaTo.FormsFramework.Utility;

namespace Com.MelsaTo.FormsFramework.Forms
{
	/// <summary>
	/// Summary description for EmailSettings.
	/// </summary>
	public class EmailSettings : System.Windows.Forms.Form
	{
        private System.Diagnostics.TraceSwitch m_ts;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button buttonClose;
		private Controls.DaltedorCollapsibleGroupBox groupBoxMail;
		private System.Windows.Forms.RadioButton radioButtonMAPI;
		private Controls.DaltedorCollapsibleGroupBox groupBoxSMTP;
		private System.Windows.Forms.TextBox textBoxSMTPServer;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.TextBox textBoxSMTPUser;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.TextBox textBoxSMTPPassword;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.RadioButton radioButtonSMTP;
		private System.Windows.Forms.Button buttonSave;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox textBoxEmailadresse;

        /// <summary>
        /// ReadSavedSettings replaces this object during construction, so the instance created here
        /// lasts only until then; Save writes into whichever item this field holds at that point.
        /// </summary>
        private EmailSettingItem m_settingsItem = new EmailSettingItem();

		public EmailSettings()
		{
			InitializeComponent();

			Init(true);		
		}

        public EmailSettings( bool showButtons )
        {
            InitializeComponent();

            Init( showButtons );
        }

	    /// <summary>
	    /// Both constructors call this after InitializeComponent, so every control it fills already
	    /// exists. The buttons are only ever made visible here; with showButtons false they keep
	    /// the visibility that InitializeComponent gave them.
	    /// </summary>
	    private void Init( bool showButtons )
	    {
            this.ReadSavedSettings();

            if (showButtons)
            {
                this.buttonClose.Visible = true;
                this.buttonSave.Visible = true;
            }
	    }

		private void ReadSavedSettings()
		{
            this.m_settingsItem = EmailUtil.ReadSavedSettings();

			// With no saved item the controls keep their designer state: MAPI checked, the text
			// boxes empty and the address box unfilled.
			if( this.m_settingsItem != null )
			{
				if(this.m_settingsItem.SMTPMail)
				{
					this.radioButtonSMTP.Checked = true;
					this.radioButtonMAPI.Checked = false;
					this.groupBoxSMTP.Enabled = true;
				}
				else
				{
					this.radioButtonSMTP.Checked = false;
					this.radioButtonMAPI.Checked = true;
					this.groupBoxSMTP.Enabled = false;
				}


                this.textBoxEmailadresse.Text = UserCacheManager.GetUserProfile().email;

                if (string.IsNullOrEmpty(this.textBoxEmailadresse.Text))
                {
                    this.textBoxEmailadresse.Text = UserCacheManager.GetUserProfile().email;
                }


				this.textBoxSMTPServer.Text = this.m_settingsItem.SMTPServer;
				
				// User and password are copied only when non-empty, so an empty saved value leaves
				// the box as it was; the server is copied even when it is empty.
				if( this.m_settingsItem.SMTPUser != null && this.m_settingsItem.SMTPUser != string.Empty)
				{
					this.textBoxSMTPUser.Text = this.m_settingsItem.SMTPUser;
				}
				if ( this.m_settingsItem.SMTPPassword != null && this.m_settingsItem.SMTPPassword != string.Empty )
				{
					this.textBoxSMTPPassword.Text = this.m_settingsItem.SMTPPassword;
				}
			}

		}

		private void GetCurrentMailSettings()
		{
			// The address box is not read here, so it is never part of the saved item.
			if(this.radioButtonSMTP.Checked)
				this.m_settingsItem.SMTPMail = true;
			else
				this.m_settingsItem.SMTPMail = false;

			this.m_settingsItem.SMTPServer   = this.textBoxSMTPServer.Text;
			this.m_settingsItem.SMTPUser     = this.textBoxSMTPUser.Text;
			this.m_settingsItem.SMTPPassword = this.textBoxSMTPPassword.Text;
		}

        private void saveMailSettings()
        {
            this.GetCurrentMailSettings();

            EmailUtil.saveMailSettings(this.m_settingsItem);


            // On a modal form, setting DialogResult already ends ShowDialog; the caller tells Save
            // (OK) from Close (Abort) by this value.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }


	    private void buttonClose_Click( object sender, EventArgs e )
	    {
	        this.DialogResult = DialogResult.Abort;
	        this.Close();
	    }

        private void buttonSave_Click( object sender, EventArgs e )
	    {
            this.saveMailSettings();
	    }

        /// <summary>
        /// This also fires when SMTP loses its check because MAPI was picked, since both buttons
        /// sit in groupBoxMail. That lets this single handler keep the SMTP group box in step with
        /// either choice.
        /// </summary>
        private void radioButtonSMTP_CheckedChanged( object sender, EventArgs e )
		{
			if( this.radioButtonSMTP.Checked == true )
			{
				this.groupBoxSMTP.Enabled = true;
			}
			else
			{
				this.groupBoxSMTP.Enabled = false;
			}
		}
		


		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		/// <summary>
		/// This method is required for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmailSettings));
            this.buttonClose = new System.Windows.Forms.Button();
            this.groupBoxMail = new Com.MelsaTo.FormsFramework.Controls.DaltedorCollapsibleGroupBox();
            this.radioButtonMAPI = new System.Windows.Forms.RadioButton();
            this.groupBoxSMTP = new Com.MelsaTo.FormsFramework.Controls.DaltedorCollapsibleGroupBox();
            this.label10 = new System.Windows.Forms.Label();
            this.textBoxEmailadresse = new System.Windows.Forms.TextBox();
            this.textBoxSMTPServer = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.textBoxSMTPUser = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.textBoxSMTPPassword = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.radioButtonSMTP = new System.Windows.Forms.RadioButton();
            this.buttonSave = new System.Windows.Forms.Button();
            this.groupBoxMail.SuspendLayout();
            this.groupBoxSMTP.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // groupBoxMail
            // 
            this.groupBoxMail.Collapsible = false;
            this.groupBoxMail.ControlPadding = 2;
            this.groupBoxMail.Controls.Add(this.radioButtonMAPI);
            this.groupBoxMail.Controls.Add(this.groupBoxSMTP);
            this.groupBoxMail.Controls.Add(this.radioButtonSMTP);
            this.groupBoxMail.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
            this.groupBoxMail.LabelLeft = 10;
            this.groupBoxMail.LabelWidth = 150;
            resources.ApplyResources(this.groupBoxMail, "groupBoxMail");
            this.groupBoxMail.Name = "groupBoxMail";
            this.groupBoxMail.TabStop = false;
            // 
            // radioButtonMAPI
            // 
            resources.ApplyResources(this.radioButtonMAPI, "radioButtonMAPI");
            this.radioButtonMAPI.Checked = true;
            this.radioButtonMAPI.Name = "radioButtonMAPI";
            this.radioButtonMAPI.TabStop = true;
            this.radioButtonMAPI.UseVisualStyleBackColor = true;
            // 
            // groupBoxSMTP
            // 
            this.groupBoxSMTP.Collapsible = false;
            this.groupBoxSMTP.ControlPadding = 2;
            this.groupBoxSMTP.Controls.Add(this.label10);
            this.groupBoxSMTP.Controls.Add(this.textBoxEmailadresse);
            this.groupBoxSMTP.Controls.Add(this.textBoxSMTPServer);
            this.groupBoxSMTP.Controls.Add(this.label11);
            this.groupBoxSMTP.Controls.Add(this.textBoxSMTPUser);
            this.groupBoxSMTP.Controls.Add(this.label13);
            this.groupBoxSMTP.Controls.Add(this.textBoxSMTPPassword);
            this.groupBoxSMTP.Controls.Add(this.label14);
            resources.ApplyResources(this.groupBoxSMTP, "groupBoxSMTP");
            this.groupBoxSMTP.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(70)))), ((int)(((byte)(213)))));
            this.groupBoxSMTP.LabelLeft = 10;
            this.groupBoxSMTP.LabelWidth = 150;
            this.groupBoxSMTP.Name = "groupBoxSMTP";
            this.groupBoxSMTP.TabStop = false;
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // textBoxEmailadresse
            // 
            resources.ApplyResources(this.textBoxEmailadresse, "textBoxEmailadresse");
            this.textBoxEmailadresse.Name = "textBoxEmailadresse";
            // 
            // textBoxSMTPServer
            // 
            resources.ApplyResources(this.textBoxSMTPServer, "textBoxSMTPServer");
            this.textBoxSMTPServer.Name = "textBoxSMTPServer";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // textBoxSMTPUser
            // 
            resources.ApplyResources(this.textBoxSMTPUser, "textBoxSMTPUser");
            this.textBoxSMTPUser.Name = "textBoxSMTPUser";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // textBoxSMTPPassword
            // 
            resources.ApplyResources(this.textBoxSMTPPassword, "textBoxSMTPPassword");
            this.textBoxSMTPPassword.Name = "textBoxSMTPPassword";
            this.textBoxSMTPPassword.UseSystemPasswordChar = true;
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // radioButtonSMTP
            // 
            resources.ApplyResources(this.radioButtonSMTP, "radioButtonSMTP");
            this.radioButtonSMTP.Name = "radioButtonSMTP";
            this.radioButtonSMTP.UseVisualStyleBackColor = true;
            this.radioButtonSMTP.CheckedChanged += new System.EventHandler(this.radioButtonSMTP_CheckedChanged);
            // 
            // buttonSave
            // 
            resources.ApplyResources(this.buttonSave, "buttonSave");
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // EmailSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.groupBoxMail);
            this.Controls.Add(this.buttonSave);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "EmailSettings";
            this.groupBoxMail.ResumeLayout(false);
            this.groupBoxMail.PerformLayout();
            this.groupBoxSMTP.ResumeLayout(false);
            this.groupBoxSMTP.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
