using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Com.MelsaTo.Configuration;
using Com.MelsaTo.FormsFramework.Base;
using Com.MelsaTo.FormsFramework.Utility;
using Com.MelsaTo.FrameworkCommon.Constants;
using WeifenLuo.WinFormsUI.Docking;

namespace Com.MelsaTo.FormsFramework.Forms
{
    /// <summary>
    /// The info center at the bottom of the main window. Its tab pages are dock contents shown as
    /// documents of a dock panel of its own, one per type; a page the user closes is only hidden,
    /// and the info center hides itself when no page is left to show.
    /// </summary>
    internal class InfoContainer : DaltedorDockContent, IInfoContainer
    {
        private DockPanel dockPanelTabs;

        public InfoContainer()
        {
            InitializeComponent();
            ConfigureGui();
        }

        public void AddTabPage(IDaltedorDockContent tabPage)
        {
            RemoveTabPage(tabPage.GetType());
            tabPage.DockHandler.HideOnClose = true;
            tabPage.DockHandler.DockStateChanged += new EventHandler(this.TabPage_DockStateChanged);
            tabPage.DockHandler.Show(dockPanelTabs, DockState.Document);
            ShowInfoCenter();
        }

        public void RemoveTabPage(Type type)
        {
            IDaltedorDockContent tabPage = GetTabPage(type);
            if (tabPage != null)
            {
                tabPage.DockHandler.DockStateChanged -= new EventHandler(this.TabPage_DockStateChanged);
                tabPage.DockHandler.Close();
                HideInfosIfAllHidden();
            }
        }

        public IDaltedorDockContent GetTabPage(Type type)
        {
            foreach (IDaltedorDockContent tabPage in dockPanelTabs.Contents)
            {
                if (tabPage.GetType().Equals(type))
                {
                    return tabPage;
                }
            }
            return null;
        }

        public void HideInfosIfAllHidden()
        {
            if (FormsUtil.AllContentsHidden(dockPanelTabs, DockState.Unknown))
            {
                HideInfoCenter();
            }
        }

        public void HideInfoCenter()
        {
            if (DockHandler.DockPanel != null)
            {
                DockHandler.Hide();
            }
        }

        /// <summary>
        /// Shows the info center when it has a tab page to show; without focusing it.
        /// </summary>
        public void ShowInfoCenter()
        {
            if (DockHandler.DockPanel != null && !FormsUtil.AllContentsHidden(dockPanelTabs, DockState.Unknown))
            {
                DockHandler.IsHidden = false;
            }
        }

        /// <summary>
        /// The user config keeps ClientLayout/ShowInfoCenter&lt;plugin id&gt; for some plugins; a
        /// plugin without such a setting leaves the info center as it is.
        /// </summary>
        public void LoadSettings()
        {
            IPlugin plugin = PluginLoader.ActivePlugin;
            if (plugin == null)
            {
                return;
            }

            string show;
            try
            {
                show = Config.GetConfiguration(ApplicationConstants.m_UserConfigFileName).GetSettingValueOrDefault(ClientLayoutEnumerations.Sections.ClientLayout.ToString(), "ShowInfoCenter" + plugin.PluginId);
            }
            catch (KeyNotFoundException)
            {
                return;
            }

            if (Boolean.FalseString.Equals(show, StringComparison.OrdinalIgnoreCase))
            {
                HideInfoCenter();
            }
            else
            {
                ShowInfoCenter();
            }
        }

        /// <summary>
        /// Brings the first page that is not hidden to the front, or hides the info center when
        /// there is none.
        /// </summary>
        public void ShowFirstTabPage()
        {
            foreach (IDaltedorDockContent tabPage in dockPanelTabs.Contents)
            {
                if (!tabPage.DockHandler.IsHidden)
                {
                    tabPage.DockHandler.Pane.ActiveContent = tabPage;
                    return;
                }
            }
            HideInfoCenter();
        }

        private void TabPage_DockStateChanged(object sender, EventArgs e)
        {
            HideInfosIfAllHidden();
        }

        private void InitializeComponent()
        {
            this.dockPanelTabs = new DockPanel();
            this.SuspendLayout();
            // 
            // dockPanelTabs
            // 
            this.dockPanelTabs.Dock = DockStyle.Fill;
            this.dockPanelTabs.DocumentStyle = DocumentStyle.DockingWindow;
            this.dockPanelTabs.Name = "dockPanelTabs";
            this.dockPanelTabs.Theme = new PlainDockTheme.PlainTheme();
            // 
            // InfoContainer
            // 
            this.ClientSize = new System.Drawing.Size(800, 180);
            this.CloseButtonVisible = false;
            this.Controls.Add(this.dockPanelTabs);
            this.DockAreas = DockAreas.DockBottom;
            this.Name = "InfoContainer";
            this.ShowHint = DockState.DockBottom;
            this.TabText = "Info-Center";
            this.Text = "Info-Center";
            this.ResumeLayout(false);
        }
    }
}
