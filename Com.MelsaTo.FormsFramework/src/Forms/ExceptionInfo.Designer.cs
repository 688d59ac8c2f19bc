namespace Com.MelsaTo.FormsFramework.Forms
{
    partial class ExceptionInfo
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TabControl tabSimpleError;
        private System.Windows.Forms.TabPage tabPageFehler;
        private System.Windows.Forms.TabPage tabPageTracing;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxErrorMessage;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabPage tabPageSupport;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBoxTraceMeldungen;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label labelKundennummer;
        private System.Windows.Forms.Label labelMandant;
        private System.Windows.Forms.Label labelBenutzername;
        private System.Windows.Forms.Button buttonClose;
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
        private System.Windows.Forms.Button buttonDetail;
        private System.Windows.Forms.Button buttonRestart;
        private System.Windows.Forms.DomainUpDown domainUpDown1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelActivePlugin;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExceptionInfo));
            this.tabSimpleError = new System.Windows.Forms.TabControl();
            this.tabPageFehler = new System.Windows.Forms.TabPage();
            this.buttonRestart = new System.Windows.Forms.Button();
            this.buttonDetail = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxErrorMessage = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tabPageTracing = new System.Windows.Forms.TabPage();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxTraceMeldungen = new System.Windows.Forms.TextBox();
            this.tabPageSupport = new System.Windows.Forms.TabPage();
            this.labelSupportEMail = new System.Windows.Forms.Label();
            this.buttonMailSettings = new System.Windows.Forms.Button();
            this.buttonSendEmail = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox1 = new Com.MelsaTo.FormsFramework.Controls.DaltedorCollapsibleGroupBox();
            this.labelActivePlugin = new System.Windows.Forms.Label();
            this.labelStatus = new System.Windows.Forms.Label();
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
            this.tabPageTracing.SuspendLayout();
            this.tabPageSupport.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabSimpleError
            // 
            this.tabSimpleError.Controls.Add(this.tabPageFehler);
            this.tabSimpleError.Controls.Add(this.tabPageTracing);
            this.tabSimpleError.Controls.Add(this.tabPageSupport);
            resources.ApplyResources(this.tabSimpleError, "tabSimpleError");
            this.tabSimpleError.Name = "tabSimpleError";
            this.tabSimpleError.SelectedIndex = 0;
            // 
            // tabPageFehler
            // 
            this.tabPageFehler.Controls.Add(this.buttonRestart);
            this.tabPageFehler.Controls.Add(this.buttonDetail);
            this.tabPageFehler.Controls.Add(this.buttonNext);
            this.tabPageFehler.Controls.Add(this.buttonClose);
            this.tabPageFehler.Controls.Add(this.label3);
            this.tabPageFehler.Controls.Add(this.textBoxErrorMessage);
            this.tabPageFehler.Controls.Add(this.label1);
            resources.ApplyResources(this.tabPageFehler, "tabPageFehler");
            this.tabPageFehler.Name = "tabPageFehler";
            this.tabPageFehler.UseVisualStyleBackColor = true;
            // 
            // buttonRestart
            // 
            resources.ApplyResources(this.buttonRestart, "buttonRestart");
            this.buttonRestart.Name = "buttonRestart";
            this.buttonRestart.UseVisualStyleBackColor = true;
            this.buttonRestart.Click += new System.EventHandler(this.buttonRestart_Click);
            // 
            // buttonDetail
            // 
            resources.ApplyResources(this.buttonDetail, "buttonDetail");
            this.buttonDetail.Name = "buttonDetail";
            this.buttonDetail.UseVisualStyleBackColor = true;
            this.buttonDetail.Click += new System.EventHandler(this.buttonDetail_Click);
            // 
            // buttonNext
            // 
            resources.ApplyResources(this.buttonNext, "buttonNext");
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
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
            // tabPageTracing
            // 
            this.tabPageTracing.Controls.Add(this.label4);
            this.tabPageTracing.Controls.Add(this.textBoxTraceMeldungen);
            resources.ApplyResources(this.tabPageTracing, "tabPageTracing");
            this.tabPageTracing.Name = "tabPageTracing";
            this.tabPageTracing.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // textBoxTraceMeldungen
            // 
            this.textBoxTraceMeldungen.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.textBoxTraceMeldungen, "textBoxTraceMeldungen");
            this.textBoxTraceMeldungen.Name = "textBoxTraceMeldungen";
            this.textBoxTraceMeldungen.ReadOnly = true;
            // 
            // tabPageSupport
            // 
            this.tabPageSupport.Controls.Add(this.labelSupportEMail);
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
            this.groupBox1.Controls.Add(this.labelStatus);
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
            // labelStatus
            // 
            resources.ApplyResources(this.labelStatus, "labelStatus");
            this.labelStatus.ForeColor = System.Drawing.Color.Red;
            this.labelStatus.Name = "labelStatus";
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
            // ExceptionInfo
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabSimpleError);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExceptionInfo";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ExceptionInfo_FormClosed);
            this.tabSimpleError.ResumeLayout(false);
            this.tabPageFehler.ResumeLayout(false);
            this.tabPageFehler.PerformLayout();
            this.tabPageTracing.ResumeLayout(false);
            this.tabPageTracing.PerformLayout();
            this.tabPageSupport.ResumeLayout(false);
            this.tabPageSupport.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
