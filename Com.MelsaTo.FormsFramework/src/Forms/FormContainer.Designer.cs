namespace Com.MelsaTo.FormsFramework.Forms
{
    partial class FormContainer
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormContainer));
            WeifenLuo.WinFormsUI.Docking.DockPanelSkin dockPanelSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPanelSkin();
            WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin autoHideStripSkin1 = new WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient1 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin dockPaneStripSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient dockPaneStripGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient2 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient3 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient4 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient5 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient3 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient6 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient7 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            this.splitContainerMenu = new System.Windows.Forms.SplitContainer();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.dateiToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.neuAnmeldenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.benutzerWechselnToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.beendenToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.languageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemLayout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemProfessional = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCompact = new System.Windows.Forms.ToolStripMenuItem();
            this.hilfeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.inhaltToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.indexToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemFirstStep = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.überToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.releaseInformationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.einstellungenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hilfeImProgrammVerzeichnisSpeichernToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reparierenToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.anregungenIdeenFeedbackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.shopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.orderTransactionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.dateiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.beendenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.backgroundWorkerHelp = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerRepair = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerTransactionCounter = new System.ComponentModel.BackgroundWorker();
            this.dockPanel1 = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.statusStripBottom1 = new Com.MelsaTo.FormsFramework.Controls.StatusStripBottom();
            this.splitContainerMenu.Panel1.SuspendLayout();
            this.splitContainerMenu.Panel2.SuspendLayout();
            this.splitContainerMenu.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerMenu
            // 
            resources.ApplyResources(this.splitContainerMenu, "splitContainerMenu");
            this.splitContainerMenu.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainerMenu.Name = "splitContainerMenu";
            // 
            // splitContainerMenu.Panel1
            // 
            this.splitContainerMenu.Panel1.Controls.Add(this.toolStrip1);
            this.splitContainerMenu.Panel1.Controls.Add(this.menuStrip1);
            // 
            // splitContainerMenu.Panel2
            // 
            this.splitContainerMenu.Panel2.Controls.Add(this.pictureBox1);
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // menuStrip1
            // 
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dateiToolStripMenuItem1,
            this.viewToolStripMenuItem,
            this.hilfeToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.shopToolStripMenuItem});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            // 
            // dateiToolStripMenuItem1
            // 
            this.dateiToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.neuAnmeldenToolStripMenuItem,
            this.beendenToolStripMenuItem1});
            this.dateiToolStripMenuItem1.Name = "dateiToolStripMenuItem1";
            resources.ApplyResources(this.dateiToolStripMenuItem1, "dateiToolStripMenuItem1");
            this.dateiToolStripMenuItem1.Tag = "";
            // 
            // neuAnmeldenToolStripMenuItem
            // 
            this.neuAnmeldenToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.benutzerWechselnToolStripMenuItem});
            this.neuAnmeldenToolStripMenuItem.Name = "neuAnmeldenToolStripMenuItem";
            resources.ApplyResources(this.neuAnmeldenToolStripMenuItem, "neuAnmeldenToolStripMenuItem");
            this.neuAnmeldenToolStripMenuItem.Click += new System.EventHandler(this.neuAnmeldenToolStripMenuItem_Click);
            // 
            // benutzerWechselnToolStripMenuItem
            // 
            this.benutzerWechselnToolStripMenuItem.Name = "benutzerWechselnToolStripMenuItem";
            resources.ApplyResources(this.benutzerWechselnToolStripMenuItem, "benutzerWechselnToolStripMenuItem");
            this.benutzerWechselnToolStripMenuItem.Click += new System.EventHandler(this.benutzerWechselnToolStripMenuItem_Click);
            // 
            // beendenToolStripMenuItem1
            // 
            this.beendenToolStripMenuItem1.Name = "beendenToolStripMenuItem1";
            resources.ApplyResources(this.beendenToolStripMenuItem1, "beendenToolStripMenuItem1");
            this.beendenToolStripMenuItem1.Click += new System.EventHandler(this.beendenToolStripMenuItem1_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.languageToolStripMenuItem,
            this.toolStripMenuItemLayout});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            resources.ApplyResources(this.viewToolStripMenuItem, "viewToolStripMenuItem");
            // 
            // languageToolStripMenuItem
            // 
            this.languageToolStripMenuItem.Name = "languageToolStripMenuItem";
            resources.ApplyResources(this.languageToolStripMenuItem, "languageToolStripMenuItem");
            // 
            // toolStripMenuItemLayout
            // 
            this.toolStripMenuItemLayout.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemProfessional,
            this.toolStripMenuItemCompact});
            this.toolStripMenuItemLayout.Name = "toolStripMenuItemLayout";
            resources.ApplyResources(this.toolStripMenuItemLayout, "toolStripMenuItemLayout");
            // 
            // toolStripMenuItemProfessional
            // 
            this.toolStripMenuItemProfessional.Name = "toolStripMenuItemProfessional";
            resources.ApplyResources(this.toolStripMenuItemProfessional, "toolStripMenuItemProfessional");
            this.toolStripMenuItemProfessional.Tag = "false";
            this.toolStripMenuItemProfessional.Click += new System.EventHandler(this.changeLayoutOptions);
            // 
            // toolStripMenuItemCompact
            // 
            this.toolStripMenuItemCompact.Name = "toolStripMenuItemCompact";
            resources.ApplyResources(this.toolStripMenuItemCompact, "toolStripMenuItemCompact");
            this.toolStripMenuItemCompact.Tag = "true";
            this.toolStripMenuItemCompact.Click += new System.EventHandler(this.changeLayoutOptions);
            // 
            // hilfeToolStripMenuItem
            // 
            this.hilfeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.inhaltToolStripMenuItem,
            this.indexToolStripMenuItem,
            this.toolStripMenuItemFirstStep,
            this.toolStripSeparator1,
            this.überToolStripMenuItem,
            this.releaseInformationToolStripMenuItem,
            this.toolStripSeparator2,
            this.einstellungenToolStripMenuItem});
            this.hilfeToolStripMenuItem.Name = "hilfeToolStripMenuItem";
            resources.ApplyResources(this.hilfeToolStripMenuItem, "hilfeToolStripMenuItem");
            this.hilfeToolStripMenuItem.Tag = "";
            // 
            // inhaltToolStripMenuItem
            // 
            this.inhaltToolStripMenuItem.Name = "inhaltToolStripMenuItem";
            resources.ApplyResources(this.inhaltToolStripMenuItem, "inhaltToolStripMenuItem");
            this.inhaltToolStripMenuItem.Click += new System.EventHandler(this.inhaltToolStripMenuItem_Click);
            // 
            // indexToolStripMenuItem
            // 
            this.indexToolStripMenuItem.Name = "indexToolStripMenuItem";
            resources.ApplyResources(this.indexToolStripMenuItem, "indexToolStripMenuItem");
            this.indexToolStripMenuItem.Click += new System.EventHandler(this.indexToolStripMenuItem_Click);
            // 
            // toolStripMenuItemFirstStep
            // 
            this.toolStripMenuItemFirstStep.Image = global::Com.MelsaTo.FormsFramework.Properties.Resources.media;
            this.toolStripMenuItemFirstStep.Name = "toolStripMenuItemFirstStep";
            resources.ApplyResources(this.toolStripMenuItemFirstStep, "toolStripMenuItemFirstStep");
            this.toolStripMenuItemFirstStep.Tag = "firstSteps";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // überToolStripMenuItem
            // 
            this.überToolStripMenuItem.Name = "überToolStripMenuItem";
            resources.ApplyResources(this.überToolStripMenuItem, "überToolStripMenuItem");
            this.überToolStripMenuItem.Click += new System.EventHandler(this.überToolStripMenuItem_Click);
            // 
            // releaseInformationToolStripMenuItem
            // 
            this.releaseInformationToolStripMenuItem.Name = "releaseInformationToolStripMenuItem";
            resources.ApplyResources(this.releaseInformationToolStripMenuItem, "releaseInformationToolStripMenuItem");
            this.releaseInformationToolStripMenuItem.Click += new System.EventHandler(this.releaseInformationToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // einstellungenToolStripMenuItem
            // 
            this.einstellungenToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.hilfeImProgrammVerzeichnisSpeichernToolStripMenuItem});
            this.einstellungenToolStripMenuItem.Name = "einstellungenToolStripMenuItem";
            resources.ApplyResources(this.einstellungenToolStripMenuItem, "einstellungenToolStripMenuItem");
            // 
            // hilfeImProgrammVerzeichnisSpeichernToolStripMenuItem
            // 
            this.hilfeImProgrammVerzeichnisSpeichernToolStripMenuItem.CheckOnClick = true;
            this.hilfeImProgrammVerzeichnisSpeichernToolStripMenuItem.Name = "hilfeImProgrammVerzeichnisSpeichernToolStripMenuItem";
            resources.ApplyResources(this.hilfeImProgrammVerzeichnisSpeichernToolStripMenuItem, "hilfeImProgrammVerzeichnisSpeichernToolStripMenuItem");
            this.hilfeImProgrammVerzeichnisSpeichernToolStripMenuItem.Click += new System.EventHandler(this.hilfeImProgrammVerzeichnisSpeichernToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.reparierenToolStripMenuItem1,
            this.anregungenIdeenFeedbackToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            resources.ApplyResources(this.toolsToolStripMenuItem, "toolsToolStripMenuItem");
            // 
            // reparierenToolStripMenuItem1
            // 
            this.reparierenToolStripMenuItem1.Name = "reparierenToolStripMenuItem1";
            resources.ApplyResources(this.reparierenToolStripMenuItem1, "reparierenToolStripMenuItem1");
            this.reparierenToolStripMenuItem1.Click += new System.EventHandler(this.reparierenToolStripMenuItem1_Click);
            // 
            // anregungenIdeenFeedbackToolStripMenuItem
            // 
            this.anregungenIdeenFeedbackToolStripMenuItem.Image = global::Com.MelsaTo.FormsFramework.Properties.Resources.Support;
            this.anregungenIdeenFeedbackToolStripMenuItem.Name = "anregungenIdeenFeedbackToolStripMenuItem";
            resources.ApplyResources(this.anregungenIdeenFeedbackToolStripMenuItem, "anregungenIdeenFeedbackToolStripMenuItem");
            this.anregungenIdeenFeedbackToolStripMenuItem.Click += new System.EventHandler(this.toolStripButtonSupportMail_Click);
            // 
            // shopToolStripMenuItem
            // 
            this.shopToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.orderTransactionsToolStripMenuItem});
            this.shopToolStripMenuItem.Name = "shopToolStripMenuItem";
            resources.ApplyResources(this.shopToolStripMenuItem, "shopToolStripMenuItem");
            // 
            // orderTransactionsToolStripMenuItem
            // 
            this.orderTransactionsToolStripMenuItem.Name = "orderTransactionsToolStripMenuItem";
            resources.ApplyResources(this.orderTransactionsToolStripMenuItem, "orderTransactionsToolStripMenuItem");
            this.orderTransactionsToolStripMenuItem.Click += new System.EventHandler(this.orderTransactionsToolStripMenuItem_Click);
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // dateiToolStripMenuItem
            // 
            this.dateiToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.beendenToolStripMenuItem});
            this.dateiToolStripMenuItem.Name = "dateiToolStripMenuItem";
            resources.ApplyResources(this.dateiToolStripMenuItem, "dateiToolStripMenuItem");
            // 
            // beendenToolStripMenuItem
            // 
            this.beendenToolStripMenuItem.Name = "beendenToolStripMenuItem";
            resources.ApplyResources(this.beendenToolStripMenuItem, "beendenToolStripMenuItem");
            // 
            // backgroundWorkerHelp
            // 
            this.backgroundWorkerHelp.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerHelp_DoWork);
            this.backgroundWorkerHelp.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerHelp_RunWorkerCompleted);
            // 
            // backgroundWorkerRepair
            // 
            this.backgroundWorkerRepair.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerRepair_DoWork);
            this.backgroundWorkerRepair.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerRepair_RunWorkerCompleted);
            // 
            // backgroundWorkerTransactionCounter
            // 
            this.backgroundWorkerTransactionCounter.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerTransactionCounter_DoWork);
            this.backgroundWorkerTransactionCounter.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerTransactionCounter_RunWorkerCompleted);
            // 
            // dockPanel1
            // 
            this.dockPanel1.ActiveAutoHideContent = null;
            this.dockPanel1.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.dockPanel1, "dockPanel1");
            this.dockPanel1.DockBackColor = System.Drawing.SystemColors.Control;
            this.dockPanel1.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingSdi;
            this.dockPanel1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dockPanel1.Name = "dockPanel1";
            dockPanelGradient1.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient1.StartColor = System.Drawing.SystemColors.ControlLight;
            autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
            tabGradient1.EndColor = System.Drawing.SystemColors.Control;
            tabGradient1.StartColor = System.Drawing.SystemColors.Control;
            tabGradient1.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            autoHideStripSkin1.TabGradient = tabGradient1;
            dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
            tabGradient2.EndColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.StartColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
            dockPanelGradient2.EndColor = System.Drawing.SystemColors.Control;
            dockPanelGradient2.StartColor = System.Drawing.SystemColors.Control;
            dockPaneStripGradient1.DockStripGradient = dockPanelGradient2;
            tabGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.InactiveTabGradient = tabGradient3;
            dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
            tabGradient4.EndColor = System.Drawing.SystemColors.ActiveCaption;
            tabGradient4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient4.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
            tabGradient4.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
            dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient4;
            tabGradient5.EndColor = System.Drawing.SystemColors.Control;
            tabGradient5.StartColor = System.Drawing.SystemColors.Control;
            tabGradient5.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient5;
            dockPanelGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient3;
            tabGradient6.EndColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient6.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
            tabGradient7.EndColor = System.Drawing.Color.Transparent;
            tabGradient7.StartColor = System.Drawing.Color.Transparent;
            tabGradient7.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
            dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
            dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
            this.dockPanel1.Theme = new PlainDockTheme.PlainTheme();
            // 
            // statusStripBottom1
            // 
            this.statusStripBottom1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.statusStripBottom1, "statusStripBottom1");
            this.statusStripBottom1.Name = "statusStripBottom1";
            // 
            // FormContainer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dockPanel1);
            this.Controls.Add(this.statusStripBottom1);
            this.Controls.Add(this.splitContainerMenu);
            this.IsMdiContainer = false;
            this.KeyPreview = true;
            this.Name = "FormContainer";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormContainer_FormClosed);
            this.Shown += new System.EventHandler(this.FormContainer_Shown);
            this.splitContainerMenu.Panel1.ResumeLayout(false);
            this.splitContainerMenu.Panel1.PerformLayout();
            this.splitContainerMenu.Panel2.ResumeLayout(false);
            this.splitContainerMenu.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainerMenu;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem dateiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem beendenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dateiToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem beendenToolStripMenuItem1;
        private Com.MelsaTo.FormsFramework.Controls.StatusStripBottom statusStripBottom1;
        private System.Windows.Forms.ToolStripMenuItem hilfeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem überToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem neuAnmeldenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem inhaltToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem indexToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.ComponentModel.BackgroundWorker backgroundWorkerHelp;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemFirstStep;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reparierenToolStripMenuItem1;
        private System.ComponentModel.BackgroundWorker backgroundWorkerRepair;
        private System.Windows.Forms.ToolStripMenuItem benutzerWechselnToolStripMenuItem;
        private System.ComponentModel.BackgroundWorker backgroundWorkerTransactionCounter;
        private System.Windows.Forms.ToolStripMenuItem anregungenIdeenFeedbackToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem languageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemLayout;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemProfessional;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCompact;
        private System.Windows.Forms.ToolStripMenuItem releaseInformationToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem einstellungenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hilfeImProgrammVerzeichnisSpeichernToolStripMenuItem;
        public WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel1;
        private System.Windows.Forms.ToolStripMenuItem shopToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem orderTransactionsToolStripMenuItem;
    }
}
