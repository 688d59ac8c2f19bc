/*
 * Static registry that turns the product's plugin XML into loaded plugin singletons. LoadPlugins
 * reads assembly and plugin elements into the available list and keeps those that have a server
 * licence and no server-side exception. When auto update is on, it lets the update dialog narrow
 * that list, then loads each assembly and records its plugin instance. RegisterPlugins afterwards
 * hooks every recorded plugin into the main form. Setting ActivePlugin switches the tool strip,
 * top menu, default info center tab, news ticker and info center visibility to the new plugin.
 * Lookups scan the lists in order and return the first match.
 */
using System;
using System.Windows;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using Com.MelsaTo.FormsFramework.Base.Plugin;
using Com.MelsaTo.WebService.LogonService;
using System.Reflection;
using Com.MelsaTo.FormsFramework.Forms;
using Com.MelsaTo.FrameworkCommon.Utility;
using Com.MelsaTo.UpdateManager.Base.Update;
using Com.MelsaTo.FormsFramework.Factory;
using Com.MelsaTo.FormsFramework.AppContext;
using Com.MelsaTo.FormsFramework.WebService.Manager;
using Com.MelsaTo.FrameworkCommon.Exceptions;
using Com.MelsaTo.FormsFramework.GuiConfig;
using MultiLang;

namespace Com.MelsaTo.FormsFramework.Base
{
    public static class PluginLoader
    {
        #region Klassenvariablen

        /// <summary>
        /// Referenz auf das zur Zeit in Bearbeitung befindliche Plugin
        /// </summary>
        private static IPlugin m_ActivePlugin = null;
        /// <summary>
        /// Liste der registrierten Plugins
        /// </summary>
        private static List<IPlugin> m_RegisteredPluginList = new List<IPlugin>();
        /// <summary>
        /// Liste der zur Verfügung stehenden Plugins
        /// </summary>
        private static List<PluginInfo> m_AvailablePluginList = new List<PluginInfo>();

        #endregion

        #region Unterklassen

        /// <summary>
        /// One plugin's XML and licence data. The class name, id and release info file come from
        /// the plugin element, and the licence is attached by GetLicencedPlugins; path, file name
        /// and display name are set through the inherited AssemblyInfo members.
        /// </summary>
        internal class PluginInfo : AssemblyInfo
        {

            #region Felder
            private string plugin = null;
            private string pluginId = null;
            private string releaseInfoFile = null;
            private LicencePluginDto _pluginLicence = null;
            #endregion

            #region Eigenschaften

            public LicencePluginDto PluginLicence
            {
                get { return _pluginLicence; }
                set { _pluginLicence = value; }
            }

            public string ReleaseInfoFile
            {
                get { return releaseInfoFile; }
                set { releaseInfoFile = value; }
            }

            public string PluginId
            {
                get { return pluginId; }
                set { pluginId = value; }
            }

            public string Plugin
            {
                get { return plugin; }
                set { plugin = value; }
            }
            #endregion
        }

        #endregion

        #region private Methoden

        //---------Lädt das Assembly aus einem vorgegebenen Pfad
        private static Assembly LoadAssembly(string assemblyPath, string assemblyName)
        {
            // Path.Combine returns the second part unchanged when it is rooted, so a name starting
            // with a backslash overrides assemblyPath.
            string path = Path.Combine(assemblyPath, assemblyName);
            // Fallback for relative paths: when the file is not found as given, the path is
            // resolved against the entry assembly's directory.
            if (!File.Exists(path))
            {
                string entryPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                if (path.StartsWith(@"\"))
                {
                    // The leading backslash is stripped because "\plugins\a.dll" counts as rooted
                    // and would otherwise make the Combine below return it unchanged. Example:
                    // path "\plugins", name "a.dll" gives "\plugins\a.dll"; if that file is
                    // missing, the result is "<exe dir>\plugins\a.dll".
                    path = path.Substring(1);
                }
                path = Path.Combine(entryPath, path);
            }
            // LoadFrom throws if the file still does not exist. LoadPlugin does not catch that
            // exception, so the per-plugin catch in LoadPlugins reports it.
            return Assembly.LoadFrom(path);
        }


        /// <summary>
        /// Returns the first available entry with this id, or null.
        /// </summary>
        private static PluginInfo GetPluginInfoById(String pluginId)
        {
            PluginInfo info = null;
            foreach (PluginInfo pI in m_AvailablePluginList)
            {
                if (pI.PluginId.Equals(pluginId))
                {
                    info = pI;
                    break;
                }
            }
            return info;
        }


        /// <summary>
        /// liest alle verfügbaren Plugins aus den Lizenzinformationen in eine PluginInfo-Liste und zurückgibt,
        /// für welche eine Serverseitige Lizenz vorliegt
        /// </summary>
        /// <returns>PluginInfo-Liste mit akrtuell verfübaren Plugins</returns>
        private static List<AssemblyInfo> GetLicencedPlugins(LicenceDto licenceDto)
        {
            // The result keeps the order of the available list. A plugin with no licence entry is
            // dropped without a message. Example: available A, B, C, licences for A and C, and an
            // exception for C, leaves only A.
            List<AssemblyInfo> licencedPluginList = new List<AssemblyInfo>();
            foreach (PluginInfo pI in m_AvailablePluginList)
            {
                bool deactivated = false;

                /*Prüfung, ob für diesen Plugin eine Serverseitige Exception vorliegt
                 der Fehler wird in Form einer Messagebox ausgegeben*/
                foreach (PluginExceptionDto licenceException in licenceDto.pluginExceptionDtoList)
                {
                    // PluginId is never null here, because LoadPlugins only adds entries with a
                    // non-empty id.
                    if (pI.PluginId.Equals(licenceException.pluginId))
                    {
                        deactivated = true;
                        MessageBox.Show(ml.ml_string(168, "Das Plugin <") + pI.AssemblyName + ml.ml_string(169, "> konnte nicht geladen werden.") + Environment.NewLine +
                            ml.ml_string(170, "Das Plugin wird deaktiviert. Bitte wenden Sie sich an Ihren Administrator.") +
                            Environment.NewLine + Environment.NewLine
                            + ml.ml_string(171, "Fehler: ") + licenceException.message, ml.ml_string(172, "Warnung"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        break;
                    }
                }
                foreach (LicencePluginDto plugin in licenceDto.pluginDtoList)
                {
                    // Only the first matching licence is attached, so duplicate ids in the licence
                    // list are ignored; a plugin with a server-side exception stays deactivated.
                    if (!deactivated && pI.PluginId.Equals(plugin.pluginId))
                    {
                        pI.PluginLicence = plugin;
                        licencedPluginList.Add(pI);
                        break;
                    }
                }
            }
            return licencedPluginList;
        }

        //---------Fügt das Plugin in die Liste der registrierten Plugins ein
        private static void AddRegisteredPlugin(IPlugin plugin)
        {
            if (m_RegisteredPluginList == null)
            {
                m_RegisteredPluginList = new List<IPlugin>();
            }
            // There is no duplicate check here; LoadPlugin calls IsPluginRegistered before adding.
            m_RegisteredPluginList.Add(plugin);
        }

        //---------Fügt das Plugin in die Liste der verfügbaren Plugins ein
        private static void AddAvailablePlugin(PluginInfo plugin)
        {
            if (m_AvailablePluginList == null)
            {
                m_AvailablePluginList = new List<PluginInfo>();
            }
            m_AvailablePluginList.Add(plugin);
        }


        #endregion

        #region internal Methoden
        //---------Setzt das Aktive Plugin aus
        internal static IPlugin ActivePlugin
        {
            get { return m_ActivePlugin; }
            set
            {
                // Null and the already active plugin are ignored, so re-selecting a plugin does
                // not rebuild the GUI and the active plugin can never be cleared.
                if (value != null && value != m_ActivePlugin)
                {
                    // The field is assigned before the calls below because ClearPluginMenuItems,
                    // reached through CreateTopMenuEntries, compares menu tags with
                    // PluginLoader.ActivePlugin.PluginId.
                    m_ActivePlugin = value;
                    m_ActivePlugin.CreateToolStrip(FormFactory.Instance().GetFormContainer());
                    m_ActivePlugin.CreateTopMenuEntries();
                    m_ActivePlugin.ShowDefaultInfoCenterTab();
                    m_ActivePlugin.StartNewsTicker();

                    if (m_ActivePlugin.IsInfoCenterVisible)
                    {
                        InfoCenterManager.ShowInfoCenter();
                    }
                    else
                    {
                        InfoCenterManager.HideInfoCenter();
                    }
                }
            }
        }

        //---------Repariert die Konfigurationsdatei der Plugins.
        internal static void RepairPlugins()
        {
            // Resolves each assembly in the same way as LoadAssembly, but first tries
            // AssemblyFileName on its own, then combined with AssemblyPath, and then against the
            // entry assembly's directory.
            foreach (PluginInfo pI in m_AvailablePluginList)
            {
                string path = pI.AssemblyFileName;
                if(!File.Exists(path)) {
                    path = Path.Combine(pI.AssemblyPath, pI.AssemblyFileName);
                }
                if (!File.Exists(path))
                {
                    string entryPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                    if (path.StartsWith(@"\"))
                    {
                        path = path.Substring(1);
                    }
                    path = Path.Combine(entryPath, path);
                }

                AssemblyUtil.ResetVersionInAppConfig(path);

            }
        }

        #endregion

        #region Öffentliche Methoden

        /// <summary>
        /// Public read-only view of the active plugin; switching is only possible through the
        /// internal setter.
        /// </summary>
        public static IPlugin GetActivePlugin
        {
            get
            {
                return m_ActivePlugin;
            }
        }

        //---------Lädt alle Plugins aus der Plugins.xml und der Lizenz
        internal static void LoadPlugins()
        {
            XmlTextReader reader = null;
            // If the product config is missing, nothing is added to the available list, but
            // licensing and loading still run for any entries it already holds.
            if (ResourceManager.ProductConfig.Exists)
            {
                try
                {
                    reader = new XmlTextReader(ResourceManager.ProductConfig.OpenRead());
                }
                catch (Exception ex1)
                {
                    // The rethrown message includes the file's full path and the original message.
                    throw new Exception("Fehler beim Öffnen der Plugin-Datei: <" + ResourceManager.ProductConfig.FullName + ">: " + ex1.Message);
                }

                string assemblyPath = null;
                string assemblyFileName = null;
                try
                {
                    // Read visits every node, end elements included. At </assembly>, GetAttribute
                    // returns null, so assemblyPath is reset and plugin elements after that end
                    // tag are skipped until the next <assembly>. A </plugin> end node matches the
                    // name but has no attributes, so the filter below adds nothing for it.
                    while (reader.Read())
                    {
                        // Errors on a single node are swallowed so that one bad element does not
                        // stop parsing. Errors from Read itself, such as malformed XML, reach the
                        // outer catch.
                        try
                        {
                            string name = reader.Name;
                            if (name.Equals("assembly"))
                            {
                                // Both values are reset first so that a missing attribute does not
                                // inherit the previous assembly's value.
                                assemblyPath = null;
                                assemblyFileName = null;
                                assemblyPath = reader.GetAttribute("path");
                                assemblyFileName = reader.GetAttribute("name");
                            }
                            if (name.Equals("plugin") && assemblyPath != null)
                            {
                                string pluginClassName = null;
                                string pluginInfoName = null;
                                string pluginId = null;
                                string releaseInfoFile = null;
                                pluginClassName = reader.GetAttribute("fullclassname");
                                // Under a compact licence the compactname attribute is preferred,
                                // and name is used when it is missing or empty.
                                if (GuiConfigHelper.IsCompactLicence())
                                {
                                    pluginInfoName = reader.GetAttribute("compactname");
                                }
                                if (string.IsNullOrEmpty(pluginInfoName))
                                {
                                    pluginInfoName = reader.GetAttribute("name");
                                }
                                pluginId = reader.GetAttribute("id");
                                releaseInfoFile = reader.GetAttribute("releaseInfoFile");
                                // Path, class name and id are required. The assembly file name and
                                // display name may be null.
                                if (!String.IsNullOrEmpty(assemblyPath) && !String.IsNullOrEmpty(pluginClassName) && !String.IsNullOrEmpty(pluginId))
                                {
                                    PluginInfo info = new PluginInfo();
                                    info.AssemblyPath = assemblyPath;
                                    info.AssemblyFileName = assemblyFileName;
                                    info.Plugin = pluginClassName;
                                    info.PluginId = pluginId;
                                    info.AssemblyName = pluginInfoName;
                                    info.ReleaseInfoFile = releaseInfoFile;
                                    info.AssemblyUpdateType = AssemblyUpdateType.Client;
                                    m_AvailablePluginList.Add(info);
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                catch (Exception ex2)
                {
                    reader.Close();
                    throw new Exception("Fehler beim Einlesen der Plugin-Datei: <" + ResourceManager.ProductConfig.FullName + ">: " + ex2.Message);
                }
                reader.Close();
            }

            // Requires a completed logon, because the licence comes from LogonManager.LogonDto.
            List<AssemblyInfo> licencedPluginList = GetLicencedPlugins(LogonManager.LogonDto.licenceDto);
            // Prüfung ob Update der Plugins nötig ist
            if (FrameworkApplicationContext.AutoUpdate)
            {
                UpdateDialog activationResult = new UpdateDialog(licencedPluginList, Application.StartupPath, ResourceManager.ApplicationIcon);
                activationResult.ShowDialog();
                //  Rückgabewert nur verfügbare und lizensierte Plugins           
                licencedPluginList = activationResult.AssemblyToLoadList;
            }
            foreach (PluginInfo pI in licencedPluginList)
            {
                try
                {
                    LoadPlugin(pI);
                }
                catch (Exception exc)
                {
                    // A failing plugin is reported and skipped, and the remaining plugins still
                    // load.
                    MessageBox.Show(ml.ml_string(168, "Das Plugin <") + pI.AssemblyName + ml.ml_string(169, "> konnte nicht geladen werden.") + Environment.NewLine +
                        ml.ml_string(170, "Das Plugin wird deaktiviert. Bitte wenden Sie sich an Ihren Administrator.") +
                        Environment.NewLine + Environment.NewLine
                        + ml.ml_string(171, "Fehler: ") + exc.Message, ml.ml_string(172, "Warnung"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        //---------Lädt ein Plugin 
        internal static IPlugin LoadPlugin(PluginInfo info)
        {
            IPlugin pPlugin = null;
            try
            {
                Assembly pAssembly = LoadAssembly(info.AssemblyPath, info.AssemblyFileName);
                // throwOnError is true, so a wrong class name raises an exception that LoadPlugins
                // reports.
                Type pluginType = pAssembly.GetType(info.Plugin, true);

                // An already registered plugin is returned as it is, without metadata from this
                // entry being applied again.
                if (IsPluginRegistered(pluginType))
                {
                    pPlugin = GetRegisteredPlugin(pluginType);
                }
                else
                {
                    // FlattenHierarchy is needed because Instance is a static method declared on
                    // the base class PluginAbstract<T>, not on the plugin class itself.
                    pPlugin = pluginType.GetMethod("Instance", BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy).Invoke(null, null) as IPlugin;
                    // Values from the XML only overwrite the instance's own values when they are
                    // non-empty.
                    if (!string.IsNullOrEmpty(info.AssemblyName))
                    {
                        pPlugin.PluginName = info.AssemblyName;
                    }

                    if (!string.IsNullOrEmpty(info.PluginId))
                    {
                        pPlugin.PluginId = info.PluginId;
                    }
                    string version = AssemblyUtil.GetVersionFromAppConfig(pAssembly);
                    if (!string.IsNullOrEmpty(version))
                    {
                        pPlugin.PluginVersion = version;
                    }
                    if (info.PluginLicence != null)
                    {
                        // A missing invoice type in the licence becomes 0.
                        if (info.PluginLicence.invoiceType != null)
                        {
                            pPlugin.InvoiceType = info.PluginLicence.invoiceType.Value;
                        }
                        else
                        {
                            pPlugin.InvoiceType = 0;
                        }
                        pPlugin.DemoMode = info.PluginLicence.demoMode;
                        pPlugin.ModuleList = info.PluginLicence.moduleList;
                    }
                    pPlugin.AssemblyFileName = AssemblyUtil.GetAssemblyFileName(pAssembly);
                    pPlugin.AssemblyPath = info.AssemblyPath;
                    if (info.ReleaseInfoFile != null && pPlugin.AssemblyPath != null)
                    {
                        // The file is resolved against the loaded assembly's directory;
                        // AssemblyPath only has to be non-null for this to run.
                        pPlugin.ReleaseInfoFile = Path.Combine(AssemblyUtil.GetAssemblyPath(pAssembly.GetName()), info.ReleaseInfoFile);
                    }
                    AddRegisteredPlugin(pPlugin);
                }
            }
            catch (DaltedorStopProcessingException)
            {
                // Only this exception type gives a null result; any other exception propagates to
                // the caller.
                pPlugin = null;
            }
            return pPlugin;
        }

        //---------Registriert alle gefundenen Plugins
        public static void RegisterPlugins()
        {
            // Every plugin registers in load order, and each gets the same container from
            // FormFactory.
            foreach (IPlugin plugin in m_RegisteredPluginList)
            {
                plugin.Register(FormFactory.Instance().GetFormContainer());
            }
        }

        //---------Das Plugin vom HauptForm abmelden
        public static void UnregisterPlugin(Type pluginType)
        {
            // Matches are collected first because removing from m_RegisteredPluginList while
            // enumerating it would throw.
            List<IPlugin> unregisterList = new List<IPlugin>();
            foreach (IPlugin pPlugin in m_RegisteredPluginList)
            {
                // Wenn das Interface bzw. der CONTROL gleich ist, dann wird das plugin zum abmelden markiert
                if (pPlugin.GetType().GetInterface(pluginType.FullName) != null || pPlugin.GetType().Equals(pluginType))
                {
                    unregisterList.Add(pPlugin);
                }
            }
            foreach (IPlugin unregisterPlugin in unregisterList)
            {
                m_RegisteredPluginList.Remove(unregisterPlugin);
                // Unregister is called after the plugin has left the list.
                unregisterPlugin.Unregister();
            }
        }

        public static bool IsPluginRegistered(Type pluginType)
        {
            bool retVal = false;
            foreach (IPlugin pPlugin in m_RegisteredPluginList)
            {
                // A plugin matches when its class implements an interface with that full name or
                // is exactly that type. A subclass of a class type does not match.
                if (pPlugin.GetType().GetInterface(pluginType.FullName) != null || pPlugin.GetType().Equals(pluginType))
                {
                    retVal = true;
                    break;
                }
            }
            return retVal;

        }

        public static IPlugin GetRegisteredPlugin(Type pluginType)
        {
            IPlugin retVal = null;
            foreach (IPlugin pPlugin in m_RegisteredPluginList)
            {
                if (pPlugin.GetType().GetInterface(pluginType.FullName) != null || pPlugin.GetType().Equals(pluginType))
                {
                    retVal = pPlugin;
                    break;
                }
            }
            return retVal;
        }

        public static IPlugin GetRegisteredPlugin(Assembly assembly)
        {
            IPlugin retVal = null;
            foreach (IPlugin plugin in m_RegisteredPluginList)
            {
                // Matches by assembly full name and returns the first plugin loaded from that
                // assembly.
                if (plugin.GetType().Assembly.FullName.Equals(assembly.FullName))
                {
                    retVal = plugin;
                    break;
                }
            }
            return retVal;
        }

        public static List<IPlugin> RegisteredPlugins()
        {
            // Returns a copy, so changes to the returned list do not affect the registry.
            List<IPlugin> registeredPlugins = new List<IPlugin>();
            foreach (IPlugin plugin in m_RegisteredPluginList)
            {
                registeredPlugins.Add(plugin);
            }
            return registeredPlugins;
        }

        //---------Liefert den PluginName über die ID des Plugins
        public static string GetPluginNameById(string pluginId)
        {
            string pluginName = null;
            foreach (PluginInfo pI in m_AvailablePluginList)
            {
                // Returns the display name that LoadPlugins took from the name or compactname
                // attribute, or null for an unknown id. Unlicensed plugins are found too.
                if (pI.PluginId.Equals(pluginId))
                {
                    pluginName = pI.AssemblyName;
                    break;
                }
            }
            return pluginName;
        }

        //---------Liefert true falls das angegebene Plugin vorhanden ist
        public static bool IsPluginAvailable(string pluginId)
        {
            bool retVal = false;
            foreach (PluginInfo pI in m_AvailablePluginList)
            {
                // True for any plugin listed in the XML, whether or not it is licensed or loaded.
                if (pI.PluginId.Equals(pluginId))
                {
                    retVal = true;
                    break;
                }
            }
            return retVal;
        }
        #endregion

    }
}
