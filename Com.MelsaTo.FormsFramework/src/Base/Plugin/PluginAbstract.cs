/*
 * Generic base for plugins. Each closed type PluginAbstract<T> holds one lazily created singleton,
 * built by reflection from a constructor of T, and keeps the metadata and configuration objects
 * used by the loader and the host form. The loader fills name, id, version, licence values and
 * paths after Instance() returns. Register stores the form container and builds menu entries and
 * info center pages from whichever config objects were set through the protected properties; null
 * ones are skipped. CreateToolStrip, CreateTopMenuEntries, ShowDefaultInfoCenterTab and
 * StartNewsTicker run when the plugin becomes the active one.
 */
using System.Reflection;
using System;

namespace Com.MelsaTo.FormsFramework.Base.Plugin
{
    public abstract class PluginAbstract<T> : IPlugin
    {
        #region Klassenvariablen
        /// <summary>
        /// A static field in a generic class exists once per T, so every plugin class gets its own
        /// singleton. It is volatile so that the unlocked first check in Instance reads a fully
        /// published reference.
        /// </summary>
        private static volatile PluginAbstract<T> pluginInstance;
        /// <summary>
        /// Lock object for the double-checked creation; like the instance, there is one per closed
        /// type.
        /// </summary>
        private static object m_root = new object();
        private string m_PluginName = null;
        private string m_PluginId;
        private string m_PluginVersion;
        /// <summary>
        /// Stays 0 unless the loader finds an invoice type in the licence.
        /// </summary>
        private Int32 m_InvoiceType = 0;
        private string m_AssemblyFileName;
        private string m_AssemblyPath;
        private string _releaseInfoFile;
        /// <summary>
        /// Protected so a subclass can turn the info center off. PluginLoader shows or hides the
        /// info center from this value when the plugin becomes active.
        /// </summary>
        protected Boolean m_isInfoCenterVisible = true;
        private String[] _moduleList;
        private Boolean _demoMode;
        private Forms.IFormContainer m_formContainer;
        private IMainMenuConfig m_mainMenuEntryConfig;
        private TopMenu.ITopMenuConfig m_topMenuConfig;
        private IInfoCenterConfig m_infoCenterConfig;
        private Controls.IMenuToolStrip m_MenuToolStrip;
        private Type m_DefaultInfoCenterTabType;
        #endregion
        #region Construktoren
        protected PluginAbstract()
        {
        }
        #endregion
        #region Klassenvariablen
        //---------Singleton implementierung
        public static PluginAbstract<T> Instance()
        {
            // Double-checked locking: the outer test avoids taking the lock on every call, and the
            // inner test stops a second thread from creating another instance after it waited for
            // the lock.
            if (pluginInstance == null)
            {
                lock (m_root)
                {
                    if (pluginInstance == null)
                    {
                        // If CreateInstance returns null, the field stays null and the next call
                        // tries to create the instance again.
                        pluginInstance = CreateInstance();
                    }
                }
            }
            return pluginInstance;
        }
        #endregion

        #region Methoden
        //---------Hilfsmethode, Singleton zum erstellen der Instanz mittels Reflection
        private static PluginAbstract<T> CreateInstance()
        {
            // NonPublic is included so a protected or private constructor of T can be invoked,
            // which lets T keep its constructor hidden behind Instance().
            const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            // With null arguments the parameterless constructor is chosen. The cast uses as, so a
            // T that does not derive from PluginAbstract<T> yields null instead of throwing.
            return (typeof(T).InvokeMember(typeof(T).FullName, flags | BindingFlags.CreateInstance, null, null, null)) as PluginAbstract<T>;
        }
        #endregion

        #region Eigenschaten
        public bool IsInfoCenterVisible
        {
            get { return m_isInfoCenterVisible; }
        }

        protected IMainMenuConfig MainMenuEntryConfig
        {
            get { return m_mainMenuEntryConfig; }
            set { m_mainMenuEntryConfig = value; }
        }

        protected TopMenu.ITopMenuConfig TopMenuConfig
        {
            get { return m_topMenuConfig; }
            set { m_topMenuConfig = value; }
        }

        protected IInfoCenterConfig InfoCenterConfig
        {
            get { return m_infoCenterConfig; }
            set { m_infoCenterConfig = value; }
        }

        protected Type DefaultInfoCenterTabType
        {
            get
            {
                return m_DefaultInfoCenterTabType;
            }
            set
            {
                m_DefaultInfoCenterTabType = value;
            }
        }

        /// <summary>
        /// Das ToolStrip das Plugin
        /// </summary>
        public Controls.IMenuToolStrip MenuToolStrip
        {
            get
            {
                return m_MenuToolStrip;
            }
            set
            {
                m_MenuToolStrip = value;
            }
        }

        public String[] ModuleList
        {
            get { return _moduleList; }
            set { _moduleList = value; }
        }

        public Boolean DemoMode
        {
            get { return _demoMode; }
            set { _demoMode = value; }
        }

        public Int32 InvoiceType
        {
            get { return m_InvoiceType; }
            set { m_InvoiceType = value; }
        }

        /// <summary>
        /// Name des Plugins
        /// </summary>
        public string PluginName
        {
            get { return m_PluginName; }
            set { m_PluginName = value; }
        }

        public String PluginId
        {
            get { return m_PluginId; }
            set { m_PluginId = value; }
        }

        public String PluginVersion
        {
            get { return m_PluginVersion; }
            set { m_PluginVersion = value; }
        }

        /// <summary>
        /// FormContainer in dem sich das Plugin befindet
        /// </summary>
        public Forms.IFormContainer FormContainer
        {
            get { return m_formContainer; }
        }

        public string AssemblyFileName
        {
            get { return m_AssemblyFileName; }
            set { m_AssemblyFileName = value; }
        }

        public string AssemblyPath
        {
            get { return m_AssemblyPath; }
            set { m_AssemblyPath = value; }
        }

        public string ReleaseInfoFile
        {
            get { return _releaseInfoFile; }
            set { _releaseInfoFile = value; }
        }
        #endregion
        #region öffentliche Methoden

        /// <summary>
        /// Registrierung des Plugins beim Hauptform, es werden die Menüeinträge und die InfoCenter-Seiten erstellt
        /// </summary>
        /// <param name="container">das aktuelle (singleton) HauptForm</param>
        public virtual void Register(Forms.IFormContainer container)
        {
            // Wenn das Plugin registriert wird, Ordner Initialisieren
            System.IO.Directory.CreateDirectory(System.IO.Path.Combine(FrameworkCommon.Constants.ApplicationConstants.m_ApplicationResources, PluginId));

            // The container is only stored here, and CreateToolStrip uses this stored value, so
            // Register must run before the plugin is activated.
            m_formContainer = container;
            // Wenn Menüeinträge vorhanden sind
            if (m_mainMenuEntryConfig != null)
            {
                m_mainMenuEntryConfig.CreateMenuEntries(container);
            }
            if (m_infoCenterConfig != null)
            {
                m_infoCenterConfig.CreateInfoCenterPages();
                // This runs only when the plugin has an info center config, right after its pages
                // are created.
                Base.InfoCenterManager.HideInfoCenterIfNoTab();
            }
        }
        /// <summary>
        /// Das Plugin vom Hauptform abmelden, die Menueinträge entfernen
        /// </summary>
        public virtual void Unregister()
        {
            // Only main menu entries are removed here. Info center pages, the tool strip and top
            // menu items are left as they are.
            if (m_mainMenuEntryConfig != null)
            {
                m_mainMenuEntryConfig.RemoveMenuEntries();
            }

        }

        /// <summary>
        /// The container parameter is not used; the container stored by Register is, so calling
        /// this before Register throws a NullReferenceException.
        /// </summary>
        public virtual void CreateToolStrip(Forms.IFormContainer container)
        {
            if (m_MenuToolStrip != null && m_MenuToolStrip.ToolStrip != null)
            {
                m_MenuToolStrip.ConfigureGui();
                // ConfigureGui runs first, and then every item is disabled, so any state
                // ConfigureGui set on Enabled is overridden before the strip is handed to the
                // container.
                foreach (System.Windows.Forms.ToolStripItem item in m_MenuToolStrip.ToolStrip.Items)
                {
                    item.Enabled = false;
                }
                m_formContainer.SetToolStrip(m_MenuToolStrip.ToolStrip);
            }
            else
            {
                // Taken when the plugin has no MenuToolStrip or that object has no ToolStrip.
                m_formContainer.SetDefaultToolStrip();
            }
        }

        public virtual void CreateTopMenuEntries()
        {
            // Clearing runs even when there is no top menu config, so items tagged with another
            // plugin's id disappear on every switch of the active plugin.
            Base.TopMenu.TopMenuManager.ClearPluginMenuItems();
            if (m_topMenuConfig != null)
            {
                m_topMenuConfig.CreateMenuEntries();
            }
        }

        /// <summary>
        /// Zeigt den Info Center Tab an, der nach dem Setzen des aktiven Plugins angezeigt werden soll
        /// </summary>
        public virtual void ShowDefaultInfoCenterTab()
        {
            if (m_DefaultInfoCenterTabType != null)
            {
                // If InfoCenterManager has no page of this type, nothing is shown.
                Forms.IDaltedorDockContent dockContent = InfoCenterManager.GetTabPage(m_DefaultInfoCenterTabType);
                if (dockContent != null)
                {
                    dockContent.DockHandler.Show();
                }
            }
        }

        /// <summary>
        /// startet den newsTicker
        /// </summary>
        public virtual void StartNewsTicker()
        {
            // Keyed by PluginId, which the loader sets from the XML id.
            GuiConfig.NewsTickerManager.Instance().ActivateNewsTicker(PluginId);
        }

        /// <summary>
        /// prüft, ob ein angebenes Modul definiert ist
        /// </summary>
        /// <param name="moduleName">Der Name des angebenen Moduls</param>
        public bool InModuleList(String moduleName)
        {
            Boolean retVal = false;
            // A null module list means no module is licensed, so the result is false.
            if (_moduleList != null)
            {
                // EUR1_CH_CN is looked up as EUR1_CH. Example: with the list {"EUR1_CH"}, a query
                // for "EUR1_CH_CN" returns true, but with the list {"EUR1_CH_CN"} the same query
                // returns false. A null moduleName throws here once a list exists.
                if (moduleName.Equals("EUR1_CH_CN"))
                {
                    moduleName = "EUR1_CH";
                }
                foreach (String module in _moduleList)
                {
                    // The comparison is ordinal and case-sensitive.
                    if (module.Equals(moduleName))
                    {
                        retVal = true;
                        break;
                    }
                }
            }
            return retVal;
        }
        #endregion
    }
}
