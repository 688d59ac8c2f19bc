/*
 * Main application window: a docking panel hosts plugin documents, navigation, info, assistant and
 * toolbox panes, and each IFormContainer method maps one of those roles to a fixed DockState. The
 * constructor hands this form's controls to global managers (top menu, status strip, main menu,
 * info center). FormContainer_Shown then docks the menu and info container, registers plugins,
 * closes the splash and maximizes the window. Most menu handlers ask for confirmation, write a
 * user setting and restart the application. Three BackgroundWorkers load help files, run a repair
 * and fetch the transaction counter off the UI thread, each passing its results back as a list
 * that the matching completed handler unpacks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Com.MelsaTo.FormsFramework.AppContext;
using Com.MelsaTo.FormsFramework.Base;
using Com.MelsaTo.FormsFramework.Base.TopMenu;
using Com.MelsaTo.FormsFramework.Configuration;
using Com.MelsaTo.FormsFramework.Constants;
using Com.MelsaTo.FormsFramework.Controls;
using Com.MelsaTo.FormsFramework.Factory;
using Com.MelsaTo.FormsFramework.GuiConfig;
using Com.MelsaTo.FormsFramework.src.Forms.About;
using Com.MelsaTo.FormsFramework.Utility;
using Com.MelsaTo.FormsFramework.WebService.Manager;
using Com.MelsaTo.FrameworkCommon.Constants;
using Com.MelsaTo.FrameworkCommon.Exceptions;
using Com.MelsaTo.FrameworkCommon.Utility;
using Com.MelsaTo.UpdateManager.Utility;
using Com.MelsaTo.WebService;
using Com.MelsaTo.WebService.AdminService;
using WeifenLuo.WinFormsUI.Docking;
using Com.MelsaTo.Configuration;
using Com.MelsaTo.FormsFramework.Forms;

namespace Com.MelsaTo.FormsFramework.Forms
{
    internal partial class FormContainer : Form, IFormContainer
    {
        /// <summary>
        /// Name given to whichever tool strip SetToolStrip installs, so
        /// UpdateToolStripTransactionCounter() can find it again by key in Panel1's Controls.
        /// </summary>
        private static readonly string _MENU_TOOLSTRIP = "menuToolStrip";

        /// <summary>
        /// Item key of the counter host; SetToolStrip removes any item with this key, and the
        /// completed handler looks it up to reuse an existing counter.
        /// </summary>
        private static readonly string _MENU_TOOLSTRIP_COUNTER = "menuToolStripCounter";

        /// <summary>
        /// Created in InitForm, docked in FormContainer_Shown, closed before each restart, and
        /// re-enabled by ContainerResumeLayout(Boolean).
        /// </summary>
        private IMainMenu m_Menu;

        /// <summary>
        /// Docked in FormContainer_Shown, which also opens its first tab page.
        /// </summary>
        private IInfoContainer m_InfoContainer;

        private ToolStrip m_FrameworkToolStrip;

        /// <summary>
        /// Last strip installed by SetToolStrip or found by UpdateToolStripTransactionCounter();
        /// the lookup can leave this null when no control carries the _MENU_TOOLSTRIP name.
        /// </summary>
        private ToolStrip m_CurrentToolStrip;

        public FormContainer()
        {
            // Must run before InitForm, which reads and rewires the designer-created controls.
            InitializeComponent();

            InitForm();
        }

        /// <summary>
        /// Everything here runs before the window is visible; the global managers receive their
        /// references now, but no plugin content is docked until FormContainer_Shown.
        /// </summary>
        private void InitForm()
        {
            // Clears any designer image so that only the logo set by LoadLogo is shown.
            pictureBox1.Image = null;
            pictureBox1.ImageLocation = null;
            pictureBox1.InitialImage = null;

            Text = FrameworkApplicationContext.ProductName;

            // Starts minimized so the window stays out of view while the splash is up. FormContainer_Shown
            // maximizes it after the plugins have been registered.
            WindowState = FormWindowState.Minimized;

            // LoadLogo sizes the splitter from splitContainerMenu's current size, which the
            // designer resources set earlier in InitializeComponent.
            LoadLogo();

            // Icon
            Icon = ResourceManager.ApplicationIcon;

            ConfigureGui();

            //если есть пользовательские логины AD
            if (UserCacheManager.GetUserProfile().ldapAuth != null)
            {//тогда показать кнопку пользователи AD
                // Only the value 1 makes the switch-user item visible; null or any other value
                // leaves its visibility as the designer resources set it.
                if (UserCacheManager.GetUserProfile().ldapAuth == 1)
                    benutzerWechselnToolStripMenuItem.Visible = true;
            }

            //заполняем языковые кнопки
            FillLanguageItems();

            // TopMenu Manager initialization
            TopMenuManager.TopMenuStrip = menuStrip1;

            // FormFactory initialization
            FormFactory.Instance().SetStatusStrip(statusStripBottom1);

            // Framework Toolstrip
            m_FrameworkToolStrip = toolStrip1;

            // Menu
            m_Menu = new MainMenuOutlookStyle();

            // MainMenuManager
            MainMenuManager.Menu = m_Menu;

            // InfoCenter
            m_InfoContainer = new InfoContainer();
            // InfoContainer Manager
            InfoCenterManager.InfoContainer = m_InfoContainer;

            // Registered after m_Menu and the managers exist, so activation can rely on them.
            dockPanel1.ActiveDocumentChanged += new EventHandler(this.dockPanel1_ActiveDocumentChanged);

            // KeyPreview is set to true in the designer, so this shared handler receives key
            // presses before the focused child control does.
            this.KeyDown += new KeyEventHandler(KeyPressHandler.KeyDown);

            try
            {//проверяем права записи в папку Client3.0
                // The outcome is stored in the repair item's Tag, which
                // reparierenToolStripMenuItem1_Click reads: 1 allows the repair, 0 shows a message
                // instead.
                FileSystemUtil.CheckWritePermission(null, Application.StartupPath);
                reparierenToolStripMenuItem1.Visible = true;
                reparierenToolStripMenuItem1.Tag = 1;
            }

            catch (DaltedorWritePermissionDeniedException writePermissionDeniedException)
            {//прав записи нет
                // Permission denied: the item stays visible, but clicking it only reports the
                // missing write rights.
                reparierenToolStripMenuItem1.Visible = true;
                reparierenToolStripMenuItem1.Tag = 0;
            }
            catch (Exception exception)
            {
                // Any other exception is treated like a passed check, so the repair stays
                // available.
                reparierenToolStripMenuItem1.Visible = true;
                reparierenToolStripMenuItem1.Tag = 1;
            }

            // Builds one status line from translated labels with the customer, mandant and user
            // name of the current logon between them.
            this.statusStripBottom1.ShowInformation(
                    MultiLang.ml.ml_string(139, "Kunde: ") +
                    LogonCredentials.WSLogonCustomer +
                    MultiLang.ml.ml_string(140, ", Mandant: ") +
                    LogonCredentials.WSLogonMandant +
                    MultiLang.ml.ml_string(141, ", User: ") +
                    LogonCredentials.WSLogonUserName);

            // GUI Confiduration
            this.toolStripMenuItemLayout.Visible = GuiConfigHelper.IsProfessionalLicence();
            // The Checked states mirror the current layout; changeLayoutOptions ignores clicks on
            // the already-checked item.
            this.toolStripMenuItemProfessional.Checked = GuiConfigHelper.IsProfessionalLayout();
            this.toolStripMenuItemCompact.Checked = GuiConfigHelper.IsCompactLayout();

            // Setup clienthelpmanager path
            ClientHelpUtil.HelpPath = ApplicationConstants.m_ApplicationPath;

            // Both sides are lowercased, so "True" and "true" both check the item; any other
            // stored value leaves it unchecked.
            if (Config.GetConfiguration(ApplicationConstants.m_UserConfigFileName).GetSettingValueOrDefault(ClientHelpEnumerations.Sections.ClientHelp.ToString(), ClientHelpEnumerations.Settings.SaveHelpInProgramPath.ToString()).ToLower().Equals(Boolean.TrueString.ToLower()))
            {
                this.hilfeImProgrammVerzeichnisSpeichernToolStripMenuItem.Checked = true;
            }
            else
            {
                this.hilfeImProgrammVerzeichnisSpeichernToolStripMenuItem.Checked = false;
            }

            // The dock portions are recomputed on every repaint, so they follow changes in window
            // width.
            this.Paint += new PaintEventHandler(this.FormContainer_Paint);

            // The handler is called once directly with a temporary Graphics so the portions exist
            // before the first real paint; it reads only this.Width, and the Graphics is disposed
            // right after.
            Graphics g = this.CreateGraphics();

            this.FormContainer_Paint(this, new PaintEventArgs(g, new Rectangle()));
            g.Dispose();
        }

        /// <summary>
        /// Выполняется для расчёта ширины левого и правого окна
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormContainer_Paint(object sender, PaintEventArgs e)
        {
            // Keeps the left dock about 300 px wide as a fraction of the window, e.g. width 1500
            // gives 0.2; at 300 px or less (such as while minimized) the primary screen width is
            // used instead, e.g. 1920 gives 0.15625.
            if (this.Width > 300)
                this.dockPanel1.DockLeftPortion = (300d / this.Width);
            else
                this.dockPanel1.DockLeftPortion = (300d / Screen.PrimaryScreen.Bounds.Width);

            // The same rule for a right dock of about 200 px: a width of 1000 gives 0.2.
            if (this.Width > 200)
                this.dockPanel1.DockRightPortion = (200d / this.Width);
            else
                this.dockPanel1.DockRightPortion = (200d / Screen.PrimaryScreen.Bounds.Width);
        }

        private void ConfigureGui()
        {
            // Without GUI config the menu strip keeps its designer colour.
            if (GuiConfigHelper.UseGuiConfig)
            {
                // Change Windows Menu Color
                menuStrip1.BackColor = GuiConfigHelper.GetColor(GuiConfigHelper.Colors.menustrip);
            }
        }

        /// <summary>
        /// Makes the plugin that owns the active document's assembly the active plugin; the help
        /// and counter workers read PluginLoader.ActivePlugin afterwards.
        /// </summary>
        private void dockPanel1_ActiveDocumentChanged(object sender, EventArgs e)
        {
            // A null document (for example, after every document is closed) changes nothing, so
            // the previously active plugin is kept.
            if (dockPanel1.ActiveDocument != null)
            {
                // Reset StatusStrip ProgressBar
                FormFactory.Instance().GetStatusStrip().ClearProgress();

                // The lookup goes by the assembly of the document's runtime type, so every
                // document from one plugin assembly selects the same plugin.
                PluginLoader.ActivePlugin = PluginLoader.GetRegisteredPlugin(dockPanel1.ActiveDocument.GetType().Assembly);

                // Activation is skipped while contents are still initializing, and for documents
                // that are not IDaltedorDockContent.
                if (dockPanel1.ActiveDocument is IDaltedorDockContent && !MainMenuEventHandlerAbstract.ContentsInitializing)
                    ((IDaltedorDockContent)dockPanel1.ActiveDocument).ActivateDocument();
            }
        }

        /// <summary>
        /// The order matters: menu and info panes are docked, plugins registered, the menu
        /// activated, and only then is the splash closed and the window maximized.
        /// </summary>
        private void FormContainer_Shown(object sender, EventArgs e)
        {
            // The designer sets DockingSdi. The tabbed document style is switched on only once the
            // form is shown (DockingWindow: Mono leaves MDI child documents unpainted).
            dockPanel1.DocumentStyle = DocumentStyle.DockingWindow;

            // Menu and info container are docked before plugin registration, so plugins can show
            // their content next to them.
            m_Menu.DockHandler.Show(dockPanel1);
            m_InfoContainer.DockHandler.Show(dockPanel1);

            PluginLoader.RegisterPlugins();

            m_InfoContainer.ShowFirstTabPage();

            ((IDaltedorDockContent)m_Menu).ActivateDocument();

            // The splash stays up until all plugins are registered.
            FormFactory.Instance().GetSplashForm().Close();

            // Reverses the minimized start set in InitForm.
            WindowState = FormWindowState.Maximized;

            // Processes pending paint and layout messages so the maximized window is drawn before
            // the release info appears.
            Application.DoEvents();

            ReleaseInfoUtil.ShowReleaseInfoIfNecessary();
        }

        /// <summary>
        /// Scales the logo to the split container's height and moves the splitter so that the right
        /// panel is as wide as the scaled logo. Example: a 400×100 logo in a 1000×50 container
        /// gives scaling 2, a scaled width of 200 and SplitterDistance 800.
        /// </summary>
        private void LoadLogo()
        {
            pictureBox1.Image = ResourceManager.Logo;

            Int32 imageWidth = pictureBox1.Image.Width;
            Int32 imageHeight = pictureBox1.Image.Height;

            Decimal scaling = (decimal)imageHeight / (decimal)splitContainerMenu.Size.Height;

            // Convert.ToInt16 rounds the decimal quotient to the nearest whole number, with ties
            // going to the even value.
            this.splitContainerMenu.SplitterDistance = this.splitContainerMenu.Size.Width - Convert.ToInt16(imageWidth / scaling);
        }

        #region IFormContainer Members

        /// <summary>
        /// The role methods below differ only in DockState: content uses Document, navigation
        /// DockLeft, info DockBottom, assistant DockRightAutoHide and toolbox DockLeftAutoHide.
        /// </summary>
        public IDaltedorDockContent GetContent(Type type)
        {
            return FormsUtil.GetForm(dockPanel1, type, DockState.Document);
        }

        public void ShowContent(IDaltedorDockContent content)
        {
            FormsUtil.ShowForm(dockPanel1, content, DockState.Document);
        }

        public void HideContent(IDaltedorDockContent content)
        {
            // Every single-item Hide method passes the content straight to FormsUtil.HideForm,
            // whatever its role.
            FormsUtil.HideForm(dockPanel1, content);
        }

        public IDaltedorDockContent GetForm(Type type)
        {
            // Passes DockState.Unknown where the role-specific getters pass their own dock state.
            return FormsUtil.GetForm(dockPanel1, type, DockState.Unknown);
        }

        /// <summary>
        /// Unlike the other members, this one does not pass dockPanel1.
        /// </summary>
        public void AddForm(IDaltedorDockContent content)
        {
            FormsUtil.AddForm(content);
        }

        public void CloseContent(IDaltedorDockContent content)
        {
            FormsUtil.CloseForm(dockPanel1, content);
        }

        public void HideContents()
        {
            // Hides every form docked as a document; the other panes stay.
            FormsUtil.HideForms(dockPanel1, DockState.Document);
        }

        public void ShowNavigation(IDaltedorDockContent content)
        {
            FormsUtil.ShowForm(dockPanel1, content, DockState.DockLeft);
        }

        public IDaltedorDockContent GetNavigation(Type type)
        {
            return FormsUtil.GetForm(dockPanel1, type, DockState.DockLeft);
        }

        public void HideNavigation(IDaltedorDockContent content)
        {
            FormsUtil.HideForm(dockPanel1, content);
        }

        public void HideNavigations()
        {
            FormsUtil.HideForms(dockPanel1, DockState.DockLeft);
        }

        public void ShowInfo(IDaltedorDockContent content)
        {
            FormsUtil.ShowForm(dockPanel1, content, DockState.DockBottom);
        }

        public IDaltedorDockContent GetInfo(Type type)
        {
            return FormsUtil.GetForm(dockPanel1, type, DockState.DockBottom);
        }

        public void HideInfo(IDaltedorDockContent content)
        {
            FormsUtil.HideForm(dockPanel1, content);
        }

        public void HideInfos()
        {
            FormsUtil.HideForms(dockPanel1, DockState.DockBottom);
        }

        public void ShowAssistant(IDaltedorDockContent content, Boolean isInitializing)
        {
            // isInitializing is handed on unchanged to FormsUtil.ShowForm.
            FormsUtil.ShowForm(dockPanel1, content, DockState.DockRightAutoHide, isInitializing);
            // NOTE: ActivateAutoHideContent will set focus on content,
            //       make sure to call before activating another dock
            content.DockHandler.DockPanel.ActiveAutoHideContent = null;
        }

        public IDaltedorDockContent GetAssistant(Type type)
        {
            return FormsUtil.GetForm(dockPanel1, type, DockState.DockRightAutoHide);
        }

        public void HideAssistant(IDaltedorDockContent content)
        {
            FormsUtil.HideForm(dockPanel1, content);
        }

        public void HideAssistants()
        {
            FormsUtil.HideForms(dockPanel1, DockState.DockRightAutoHide);
        }

        public void ShowToolBox(IDaltedorDockContent content, Boolean isInitializing)
        {
            // Toolbox counterpart of ShowAssistant, docked to the left auto-hide strip.
            FormsUtil.ShowForm(dockPanel1, content, DockState.DockLeftAutoHide, isInitializing);
            // NOTE: ActivateAutoHideContent will set focus on content,
            //       make sure to call before activating another dock
            content.DockHandler.DockPanel.ActiveAutoHideContent = null;
        }

        public IDaltedorDockContent GetToolBox(Type type)
        {
            return FormsUtil.GetForm(dockPanel1, type, DockState.DockLeftAutoHide);
        }

        public void HideToolBox(IDaltedorDockContent content)
        {
            FormsUtil.HideForm(dockPanel1, content);
        }

        public void HideToolBoxes()
        {
            FormsUtil.HideForms(dockPanel1, DockState.DockLeftAutoHide);
        }

        public IDaltedorDockContent ActiveContent
        {
            // A null document passes through. Any active document that does not implement
            // IDaltedorDockContent makes this cast throw.
            get { return (IDaltedorDockContent)dockPanel1.ActiveDocument; }
        }

        /// <summary>
        /// A null argument changes nothing but still suspends and resumes the layout. Any old
        /// counter is removed before a new count is requested, so the completed handler builds a
        /// new host instead of reusing one.
        /// </summary>
        public void SetToolStrip(ToolStrip toolStrip)
        {
            splitContainerMenu.SuspendLayout();

            if (toolStrip != null)
            {
                toolStrip.Items.RemoveByKey(_MENU_TOOLSTRIP_COUNTER);

                // The worker receives this strip object itself, so the count lands on it even if
                // the strip is renamed or replaced meanwhile.
                UpdateToolStripTransactionCounter(toolStrip);

                toolStrip.Name = _MENU_TOOLSTRIP;
                m_CurrentToolStrip = toolStrip;

                // Clear removes the previous strip and the menu strip without disposing them, so
                // toolStrip1 can be installed again later by SetDefaultToolStrip.
                splitContainerMenu.Panel1.Controls.Clear();
                splitContainerMenu.Panel1.Controls.Add(m_CurrentToolStrip);
                // The top menu strip is added back after the new tool strip on every call.
                splitContainerMenu.Panel1.Controls.Add(TopMenuManager.TopMenuStrip);
            }

            splitContainerMenu.ResumeLayout();
        }

        #endregion

        /// <summary>
        /// Hides Form.Validate() and forwards to ContainerControl.Validate(Boolean) with true.
        /// </summary>
        public new Boolean Validate()
        {
            return this.Validate(true);
        }

        /// <summary>
        /// Updating the total number of free transactions 
        /// </summary>
        public void UpdateToolStripTransactionCounter()
        {
            // The indexer returns null when no control has the _MENU_TOOLSTRIP name; the private
            // overload then does nothing and m_CurrentToolStrip becomes null.
            ToolStrip toolStrip = splitContainerMenu.Panel1.Controls[_MENU_TOOLSTRIP] as ToolStrip;

            UpdateToolStripTransactionCounter(toolStrip);

            m_CurrentToolStrip = toolStrip;

        }

        /// <summary>
        /// Asks for a count only when a plugin is active, a strip is given and InvoiceType is 1 or
        /// 2; while the worker is busy the request is dropped, not queued.
        /// </summary>
        private void UpdateToolStripTransactionCounter(ToolStrip toolStrip)
        {
            if ((PluginLoader.ActivePlugin != null) && (toolStrip != null))
            {
                // This is not a tool form
                if ((PluginLoader.ActivePlugin.InvoiceType == 1) || (PluginLoader.ActivePlugin.InvoiceType == 2))
                {
                    // Update Counter
                    if (!backgroundWorkerTransactionCounter.IsBusy)
                    {
                        backgroundWorkerTransactionCounter.RunWorkerAsync(toolStrip);
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread and reads ActivePlugin when it starts, which can differ from
        /// the plugin active at request time. The result list holds the target strip first and the
        /// transaction data second.
        /// </summary>
        private void backgroundWorkerTransactionCounter_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            List<Object> result = new List<Object>();

            result.Add(e.Argument);
            result.Add(PluginManager.GetPluginTransaction(PluginLoader.ActivePlugin.PluginId));

            e.Result = result;
        }

        private void backgroundWorkerTransactionCounter_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // On error the strip is left as it was and nothing is reported.
            if (e.Error == null)
            {
                // Suspends toolStrip1 even when the target strip is another one; the matching
                // ResumeLayout is at the end of this block.
                this.toolStrip1.SuspendLayout();

                List<Object> result = e.Result as List<Object>;

                if (result.Count == 2)
                {
                    ToolStrip toolStrip = result[0] as ToolStrip;
                    PluginTransactionDto pluginTransaction = result[1] as PluginTransactionDto;

                    if (pluginTransaction != null)
                    {
                        // Nothing is drawn unless both totals are present.
                        if (pluginTransaction.totalTransactions.HasValue)
                        {
                            if (pluginTransaction.usedTransactions.HasValue)
                            {
                                ToolStripControlHost host = null;
                                CounterLib.Counter counter = null;

                                // Reuses the counter of an existing host; a new counter is built
                                // only when the strip holds none.
                                host = toolStrip.Items[_MENU_TOOLSTRIP_COUNTER] as ToolStripControlHost;

                                if (host != null)
                                {
                                    counter = host.Control as CounterLib.Counter;
                                }

                                if (counter == null)
                                {
                                    counter = new CounterLib.Counter();
                                    counter.NumbersTheme = CounterLib.CounterNumbersTheme.ThemeBlackLight;
                                    counter.DigitCount = 5;
                                    counter.AnimationSpeed = CounterLib.CounterAnimationSpeed.Smooth;
                                }

                                // Example: 100 total and 130 used gives -30, which is clamped to 0
                                // below.
                                Int32 transactAvailable = (Int32)(pluginTransaction.totalTransactions - pluginTransaction.usedTransactions);

                                if (transactAvailable < 0)
                                {
                                    transactAvailable = 0;
                                }

                                // Recomputed on every update, so the digit count grows and shrinks
                                // with the value; 5 is the minimum.
                                counter.DigitCount = GetCounterDigitCount(transactAvailable);

                                counter.Value = transactAvailable;

                                if (host == null)
                                {
                                    // Built only the first time for a given strip; later updates
                                    // only change the counter's value.
                                    host = new ToolStripControlHost(counter);

                                    host.Alignment = ToolStripItemAlignment.Right;
                                    Padding padding = host.Padding;
                                    // Example: a host 60 px wide with 5 digits gets a right
                                    // padding of 75.
                                    padding.Right = host.Width + 10 + counter.DigitCount;
                                    host.Padding = padding;
                                    host.Name = _MENU_TOOLSTRIP_COUNTER;
                                    // Attached to the counter itself: Mono's host passes no
                                    // click or mouse event of its control on.
                                    counter.Click += new EventHandler(host_Click);
                                    counter.MouseEnter += new EventHandler(host_MouseEnter);
                                    counter.MouseLeave += new EventHandler(host_MouseLeave);
                                    host.ToolTipText = MultiLang.ml.ml_string(204, "Verfügbare Transaktionen.");

                                    toolStrip.Items.Add(host);
                                }
                            }
                        }
                    }
                }

                this.toolStrip1.ResumeLayout();
            }
        }

        /// <summary>
        /// Returns the digits needed to show the value, never fewer than 5: 99999 gives 5, 100000
        /// gives 6, 1000000000 gives 10. Ten digits cover Int32.MaxValue (2147483647).
        /// </summary>
        private Int32 GetCounterDigitCount(Int32 transactAvailable)
        {
            Int32 result = 5;

            if (transactAvailable > 999999999)
            {
                result = 10;
            }
            else if (transactAvailable > 99999999)
            {
                result = 9;
            }
            else if (transactAvailable > 9999999)
            {
                result = 8;
            }
            else if (transactAvailable > 999999)
            {
                result = 7;
            }
            else if (transactAvailable > 99999)
            {
                result = 6;
            }

            return result;
        }

        private void host_Click(object sender, EventArgs e)
        {
            // Opens a fixed web address through the shell's default handler.
            System.Diagnostics.Process.Start("http://www.product-site.example");
        }

        private void host_MouseLeave(object sender, EventArgs e)
        {
            // The cursor is set on the whole form, not on the counter, and restored here when the
            // pointer leaves the counter.
            this.Cursor = Cursors.Default;
        }

        private void host_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        public void SetDefaultToolStrip()
        {
            // Puts the designer strip back; it can carry a counter too, because SetToolStrip
            // requests one for it.
            SetToolStrip(toolStrip1);
        }

        public void HideAll()
        {
            HideAll(false);
        }

        /// <summary>
        /// Hides documents, left navigation and both auto-hide docks, but leaves DockBottom info
        /// panes open. It then suspends the document panes, so a later ContainerResumeLayout call
        /// is needed to restore layout and re-enable the menu.
        /// </summary>
        public void HideAll(Boolean doEvents)
        {
            List<DockState> dockStates = new List<DockState>();

            dockStates.Add(DockState.Document);
            dockStates.Add(DockState.DockLeft);
            dockStates.Add(DockState.DockLeftAutoHide);
            dockStates.Add(DockState.DockRightAutoHide);

            FormsUtil.HideForms(dockPanel1, dockStates);

            if (doEvents)
            {
                Application.DoEvents();
            }

            ContainerSuspendLayout();
        }

        private void beendenToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Closing the window logs off in FormContainer_FormClosed, which then exits; Mono's
            // Application.Exit closes forms without raising FormClosed.
            Close();
        }

        private void FormContainer_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // Logoff errors are swallowed so Application.Exit always runs.
                LogonManager.LogOff();
            }
            catch
            {
                // Simply ignore any error from logoff
            }

            Application.Exit();
        }

        /* Support mail */
        private void toolStripButtonSupportMail_Click(object sender, EventArgs e)
        {
            // Modal; the window is blocked until the feedback dialog closes.
            Feedback f = new Feedback();
            f.ShowDialog();
        }

        /* About dialog */
        private void überToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutDialog aboutDialog = new AboutDialog();
            aboutDialog.ShowDialog();
        }

        private void neuAnmeldenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(MultiLang.ml.ml_string(104, "Wollen Sie sich neu anmelden?"), MultiLang.ml.ml_string(106, "Hinweis"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question).Equals(DialogResult.Yes))
            {
                // The menu is closed before the restart.
                m_Menu.DockHandler.Close();
                FrameworkApplicationContext.Restart();
            }
        }

        /// <summary>
        /// Same as the re-logon item, but first stores ForceManualLogin in the logon options so
        /// that the next start asks for manual entry.
        /// </summary>
        private void benutzerWechselnToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(MultiLang.ml.ml_string(104, "Wollen Sie sich neu anmelden?"), MultiLang.ml.ml_string(106, "Hinweis"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question).Equals(DialogResult.Yes))
            {
                m_Menu.DockHandler.Close();
                LogonOptions logonOptions = UserLogonDataHelper.ReadLogonOptions();
                logonOptions.ForceManualLogin = true; //форсим ручной вход
                UserLogonDataHelper.WriteLogonOptions(logonOptions);

                FrameworkApplicationContext.Restart();
            }
        }

        private void inhaltToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Clicks are ignored while a help load is running, which keeps each SuspendLayout
            // paired with the ResumeLayout in the completed handler.
            if (!backgroundWorkerHelp.IsBusy)
            {
                this.SuspendLayout();
                FormFactory.Instance().GetStatusStrip().ShowProgress(MultiLang.ml.ml_string(142, "Hilfe wird geladen"));
                // The action enum travels as the argument; DoWork turns it into a string for the
                // completed handler to compare.
                backgroundWorkerHelp.RunWorkerAsync(Constants.Enumerations.Help_Action.help);
            }
        }

        private void indexToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!backgroundWorkerHelp.IsBusy)
            {
                this.SuspendLayout();
                FormFactory.Instance().GetStatusStrip().ShowProgress(MultiLang.ml.ml_string(142, "Hilfe wird geladen"));
                backgroundWorkerHelp.RunWorkerAsync(Constants.Enumerations.Help_Action.index);
            }
        }

        /// <summary>
        /// Runs on the worker thread. The help file is chosen by active plugin, UI language and
        /// layout, and downloaded again when an update is required. If no plugin is active, reading
        /// PluginId throws and the completed handler shows the error.
        /// </summary>
        private void backgroundWorkerHelp_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            String hPluginId = PluginLoader.ActivePlugin.PluginId;

            Config configuration = Config.GetConfiguration(ApplicationConstants.m_UserConfigFileName);

            // Setup clienthelpmanager path
            ClientHelpUtil.HelpPath = ApplicationConstants.m_ApplicationPath;

            if (Config.GetConfiguration(ApplicationConstants.m_UserConfigFileName).GetSettingValueOrDefault(ClientHelpEnumerations.Sections.ClientHelp.ToString(),
                                                                                                            ClientHelpEnumerations.Settings.SaveHelpInProgramPath.ToString()).ToLower().Equals(Boolean.TrueString.ToLower()))
            {
                // When the setting is true, the help files live in the startup folder instead of
                // the application path.
                ClientHelpUtil.HelpPath = Application.StartupPath;
            }

            String hHelpFile = ClientHelpUtil.GetHelpFile(hPluginId, GuiConfigHelper.CultureInfo.TwoLetterISOLanguageName, GuiConfigHelper.IsCompactLayout());

            if (ClientHelpUtil.HelpUpdateRequired(hPluginId, GuiConfigHelper.CultureInfo.TwoLetterISOLanguageName, GuiConfigHelper.IsCompactLayout()))
            {
                hHelpFile = ClientHelpUtil.GetClientHelp(hPluginId, GuiConfigHelper.CultureInfo.TwoLetterISOLanguageName, GuiConfigHelper.IsCompactLayout());
            }

            // Send file to completed function
            List<string> result = new List<string>();

            result.Add(hHelpFile);
            result.Add(e.Argument.ToString());

            e.Result = result;
        }

        private void backgroundWorkerHelp_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                FormFactory.Instance().GetStatusStrip().ShowError(MultiLang.ml.ml_string(143, "Ein Fehler ist aufgetreten"), e.Error);
            }
            else
            {
                if (e.Result != null)
                {
                    // Get The help instance string from backgroundworker
                    List<string> result = e.Result as List<string>;
                    // Index 0 is the file path and index 1 the action name, in the order DoWork
                    // added them.
                    string hlpFile = result[0];
                    string helpAction = result[1];

                    // Test if Help File exists
                    if (System.IO.File.Exists(hlpFile))
                    {
                        // Call help
                        if (helpAction.Equals(Constants.Enumerations.Help_Action.index.ToString()))
                        {
                            // The index action opens the help index; every other action opens the
                            // main help.
                            Help.ShowHelpIndex(this, hlpFile);
                        }
                        else
                        {
                            Help.ShowHelp(this, hlpFile);
                        }
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(MultiLang.ml.ml_string(144, "Die Hilfe-Datei kann nicht gefunden werden."), MultiLang.ml.ml_string(106, "Hinweis"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    }
                }

                FormFactory.Instance().GetStatusStrip().ClearProgress();
            }

            // Runs on both the error and success paths, closing the suspend from the click
            // handler.
            this.ResumeLayout();
        }

        /// <summary>
        /// CheckOnClick has already flipped Checked, so it holds the new state. Turning the option
        /// on asks first, and declining reverts the check and saves nothing; turning it off saves
        /// at once. The value is saved as "True" or "False", which InitForm and the help worker
        /// read case-insensitively.
        /// </summary>
        private void hilfeImProgrammVerzeichnisSpeichernToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;

            if (item != null)
            {
                if (item.Checked)
                {
                    String message = MultiLang.ml.ml_string(243, "Die Hilfe-Dateien sollen im Installations-Verzeichnis der Anwendung gespeichert werden.") + Environment.NewLine;
                    message += MultiLang.ml.ml_string(244, "Sie müssen hierfür Schreibzugriff auf das Verzeichnis <") + Application.StartupPath + MultiLang.ml.ml_string(245, "> besitzen.") + Environment.NewLine + Environment.NewLine;
                    message += MultiLang.ml.ml_string(246, "Wollen sie die Änderungen übernehmen?");

                    if (MessageBox.Show(message, MultiLang.ml.ml_string(247, "Speicherort ändern"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    {
                        item.Checked = false;
                        return;
                    }
                }

                Config configuration = Config.GetConfiguration(ApplicationConstants.m_UserConfigFileName);

                configuration.SetSettingValue(ClientHelpEnumerations.Sections.ClientHelp.ToString(), ClientHelpEnumerations.Settings.SaveHelpInProgramPath.ToString(), item.Checked.ToString());

                configuration.Save();
            }
        }

        private void reparierenToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // The Tag holds a boxed int from InitForm; Equals(0) matches only the
            // permission-denied case.
            if (!reparierenToolStripMenuItem1.Tag.Equals(0))
            {
                if (MessageBox.Show(MultiLang.ml.ml_string(145, "Sie sollten die Anwendung nur reparieren, wenn Probleme aufgetreten sind.") + Environment.NewLine +
                                    MultiLang.ml.ml_string(146, "Um die Reparatur durchzuführen muss die Anwendung neu gestartet werden.") + Environment.NewLine + Environment.NewLine +
                                    MultiLang.ml.ml_string(147, "Wollen Sie die Anwendung wirklich reparieren?"),
                                    MultiLang.ml.ml_string(106, "Hinweis"),
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    // A repair that is already running is not started a second time.
                    if (!this.backgroundWorkerRepair.IsBusy)
                    {
                        FormFactory.Instance().GetStatusStrip().ShowProgress(MultiLang.ml.ml_string(148, "Reparatur läuft."));
                        this.backgroundWorkerRepair.RunWorkerAsync();
                    }
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Der derzeit angemeldete Windows-Benutzer verfügt nicht über die erforderlichen Schreibrechte, um den Client zu reparieren.\nBitte wenden Sie sich an Ihren Systemadministrator.", MultiLang.ml.ml_string(106, "Hinweis"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Adds one item per available culture, with the CultureInfo in its Tag. Any item whose
        /// two-letter language matches the selected culture is checked, so two cultures of the same
        /// language would both be checked.
        /// </summary>
        private void FillLanguageItems()
        {
            foreach (System.Globalization.CultureInfo cultureInfo in CultureManager.GetCultureList())
            {
                ToolStripMenuItem item = new ToolStripMenuItem();
                item.Text = cultureInfo.NativeName;
                item.Tag = cultureInfo;
                item.Click += new EventHandler(this.menuLanguageItem_Click);

                if (cultureInfo.TwoLetterISOLanguageName.Equals(CultureManager.SelectedCulture.TwoLetterISOLanguageName))
                {
                    item.Checked = true;
                }

                languageToolStripMenuItem.DropDownItems.Add(item);
            }
        }

        private void menuLanguageItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;

            if (menuItem != null)
            {
                if ((menuItem.Tag != null) && (menuItem.Tag is System.Globalization.CultureInfo))
                {
                    // Clicking the checked language does nothing; otherwise the item's check mark
                    // is left as it is, because the application restarts after confirmation.
                    if (!menuItem.Checked)
                    {

                        if (MessageBox.Show(MultiLang.ml.ml_string(213, "Die Sprache wurde geändert. Damit die Änderungen wirksam werden muss die Anwendung neu gestartet werden.") + Environment.NewLine + Environment.NewLine +
                                            MultiLang.ml.ml_string(214, "Anwendung neu starten?"),
                                            MultiLang.ml.ml_string(215, "Neustart erforderlich"),
                                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // The culture is saved before the restart, so the new process starts
                            // with it.
                            CultureManager.SelectedCulture = menuItem.Tag as System.Globalization.CultureInfo;
                            CultureManager.SaveCultureSettings();
                            FrameworkApplicationContext.Restart();
                        }
                    }
                }
            }
        }

        private void backgroundWorkerRepair_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Repair this application
            UpdateManager.Utility.RepairApplication.Repair();

            // Repair startup plugins
            PluginLoader.RepairPlugins();

            // Waits two more seconds on the worker thread before the completed handler runs.
            System.Threading.Thread.Sleep(2000);
        }

        private void backgroundWorkerRepair_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Clears the progress and restarts in every outcome; e.Error is not read.
            FormFactory.Instance().GetStatusStrip().ClearProgress();

            FrameworkApplicationContext.Restart();
        }

        public void ContainerSuspendLayout()
        {
            ContainerSuspendLayout(false);
        }

        /// <summary>
        /// Only panes in the Document state are suspended; docked and auto-hide panes keep laying
        /// out.
        /// </summary>
        public void ContainerSuspendLayout(Boolean doEvents)
        {
            foreach (DockPane pane in dockPanel1.Panes)
            {
                if (pane.DockState.Equals(DockState.Document))
                {
                    pane.SuspendLayout();
                }
            }

            if (doEvents)
            {
                Application.DoEvents();
            }
        }

        public void ContainerResumeLayout()
        {
            ContainerResumeLayout(false);
        }

        /// <summary>
        /// Counterpart of ContainerSuspendLayout(Boolean), which HideAll calls; it also re-enables
        /// the main menu once it exists.
        /// </summary>
        public void ContainerResumeLayout(Boolean doEvents)
        {
            foreach (DockPane pane in dockPanel1.Panes)
            {
                if (pane.DockState.Equals(DockState.Document))
                {
                    pane.ResumeLayout();
                }
            }

            if (doEvents)
            {
                Application.DoEvents();
            }

            if (m_Menu != null)
            {
                m_Menu.EnableMenu();
            }
        }

        /// <summary>
        /// Shared by both layout items: the Tag "true" (compact) or "false" (professional) is
        /// stored as ForceCompact. Example: clicking Compact while Professional is checked and
        /// confirming unchecks both, checks Compact, saves "true" and restarts. Clicking the
        /// checked item or declining changes nothing.
        /// </summary>
        private void changeLayoutOptions(object sender, EventArgs e)
        {
            ToolStripMenuItem senderItem = sender as ToolStripMenuItem;

            if (senderItem != null)
            {
                if (!senderItem.Checked)
                {
                    if (MessageBox.Show(MultiLang.ml.ml_string(216, "Die Einstellungen für das Layout wurden geändert. Damit die Änderungen wirksam werden muss die Anwendung neu gestartet werden.") + Environment.NewLine + Environment.NewLine +
                                            MultiLang.ml.ml_string(214, "Anwendung neu starten?"),
                                            MultiLang.ml.ml_string(215, "Neustart erforderlich"),
                                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        this.toolStripMenuItemCompact.Checked = false;
                        this.toolStripMenuItemProfessional.Checked = false;

                        senderItem.Checked = true;

                        Config configuration = Config.GetConfiguration(ApplicationConstants.m_UserConfigFileName);

                        configuration.SetSettingValue(ClientLayoutEnumerations.Sections.ClientLayout.ToString(), ClientLayoutEnumerations.Settings.ForceCompact.ToString(), senderItem.Tag.ToString());

                        configuration.Save();

                        FrameworkApplicationContext.Restart();
                    }
                }
            }
        }

        private void releaseInformationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Returns the shown dialog or null; a returned dialog is disposed here.
            ReleaseInfo releaseInfo = ReleaseInfoUtil.ShowReleaseInfo();
            if (releaseInfo != null)
                releaseInfo.Dispose();
        }

        private void orderTransactionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the order dialog modally.
            TransactionOrder transactionOrder = new TransactionOrder();
            transactionOrder.ShowDialog();
        }
    }
}
