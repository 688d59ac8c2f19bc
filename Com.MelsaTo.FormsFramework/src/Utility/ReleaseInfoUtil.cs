using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using Com.MelsaTo.FormsFramework.Base;
using Com.MelsaTo.FormsFramework.Base.Plugin;
using Com.MelsaTo.FormsFramework.Forms;
using Com.MelsaTo.FormsFramework.Utility;
using Com.MelsaTo.FormsFramework.GuiConfig;
using Com.MelsaTo.FrameworkCommon.Constants;
using Com.MelsaTo.FrameworkCommon.Utility;
using System.Windows.Forms;
using System.IO;
using System.Reflection;

namespace Com.MelsaTo.FormsFramework.Utility
{
    /// <summary>
    /// Hilfsklasse um die aktuellen Release Informationen zu verwalten.
    /// </summary>
    internal class ReleaseInfoUtil
    {
        /// <summary>
        /// Hilfsobjekt um die Informationen bez. der ReleaseInfos zu halten.
        /// </summary>
        private class ShowObj
        {
            /// <summary>
            /// Enthält die Dateien, die anzuzeigen sind.
            /// </summary>
            private List<FileInfo> _fileToShowList;
            public List<FileInfo> FileToShowList
            {
                get { return _fileToShowList; }
                set { _fileToShowList = value; }
            }


            /// <summary>
            /// Enthält die Plugins dessen ReleaseInfo anzuzeigen sind.
            /// </summary>
            private List<IPlugin> _pluginToShowList;
            public List<IPlugin> PluginToShowList
            {
                get { return _pluginToShowList; }
                set { _pluginToShowList = value; }
            }

            /// <summary>
            /// Enthält die gespeicherten ReleaseInfo-Konfigurationen.
            /// </summary>
            private List<ReleaseInfoConfig> _releaseInfoList;
            public List<ReleaseInfoConfig> ReleaseInfoList
            {
                get { return _releaseInfoList; }
                set { _releaseInfoList = value; }
            }

            /// <summary>
            /// Enthält die aktuellen berechneten HashCodes.
            /// </summary>
            /// <remarks>Da die Berechnung der Hashes zeitintensiv ist, wird dies im GetFilesToShow einmal gemacht.
            /// Diese stehen dann auch im ShowReleaseInfoIfNecessary anschließen zur verfügung.</remarks>
            private Hashtable _hashValueHt = new Hashtable();
            public Hashtable HashValueHt
            {
                get { return _hashValueHt; }
                set { _hashValueHt = value; }
            }


            /// <summary>
            /// Enthält die Info, ob die ReleaseInfo der Anwendung anzeigen muss.
            /// </summary>
            private bool _showAppReleaseInfo;
            public bool ShowAppReleaseInfo
            {
                get { return _showAppReleaseInfo; }
                set { _showAppReleaseInfo = value; }
            }

            /// <summary>
            /// Konstruktor
            /// </summary>
            public ShowObj()
            {
                _fileToShowList = new List<FileInfo>();
                _pluginToShowList = new List<IPlugin>();
                _releaseInfoList = new List<ReleaseInfoConfig>();
                _showAppReleaseInfo = false;
            }
        }

        /// <summary>
        /// Zeigt die ReleaseInfo an wenn notwendig. 
        /// </summary>
        public static void ShowReleaseInfoIfNecessary()
        {
            // Startup path: the version and hash checks apply, so only new or changed release
            // notes are queued.
            ShowObj showObj = GetFilesToShow(true);
            if (showObj != null && showObj.FileToShowList.Count > 0)
            {
                // The dialog is modal. The saved list is updated only after it closes, because the
                // suppress choice is read from the closed dialog.
                ReleaseInfo releaseInfo = ShowReleaseInfo(true, showObj.FileToShowList);
                if (releaseInfo != null)
                {
                    // One choice covers every entry shown in this run: each plugin and, if queued,
                    // the application itself.
                    bool suppress = releaseInfo.SuppressOnNextStart;
                    releaseInfo.Dispose();

                    foreach (IPlugin plugin in showObj.PluginToShowList)
                    {
                        UpdateReleaseInfoList(showObj, suppress, plugin.PluginId, plugin.PluginVersion);
                    }

                    if (showObj.ShowAppReleaseInfo)
                    {
                        // The application is stored under the entry assembly's simple name, in the
                        // same list and key space as the plugin ids.
                        UpdateReleaseInfoList(showObj, suppress, Assembly.GetEntryAssembly().GetName().Name, AssemblyUtil.GetVersionFromAppConfig(Assembly.GetEntryAssembly()));
                    }
                    
                    // The whole loaded list is written back. Entries not shown in this run keep
                    // their saved values.
                    XMLUtil.SerializeToXmlFile(ApplicationConstants.m_ReleaseInfoOptions, showObj.ReleaseInfoList);
                }
            }
        }

        /// <summary>
        /// Creates or overwrites the saved entry for one id. Ids that were never saved before had
        /// no hash computed, so their HashValue is stored as null.
        /// </summary>
        private static void UpdateReleaseInfoList(ShowObj showObj, bool suppress, string pluginId, string version)
        {
            ReleaseInfoConfig releaseInfoConfig = null;
            foreach (ReleaseInfoConfig releaseInfo in showObj.ReleaseInfoList)
            {
                if (releaseInfo.PluginId.Equals(pluginId))
                {  
                    releaseInfoConfig = releaseInfo;
                    break;
                }
            }

            string hashCode = showObj.HashValueHt[pluginId] as string;

            if (releaseInfoConfig == null)
            {
                releaseInfoConfig = new ReleaseInfoConfig();
                releaseInfoConfig.PluginId = pluginId;
                releaseInfoConfig.Version =  version;
                releaseInfoConfig.SuppressOnNextStartup = suppress;
                releaseInfoConfig.HashValue = hashCode; 
                showObj.ReleaseInfoList.Add(releaseInfoConfig);
            }
            else
            {
                releaseInfoConfig.Version = version;
                releaseInfoConfig.HashValue = hashCode;
                releaseInfoConfig.SuppressOnNextStartup = suppress;
            }
        }

        /// <summary>
        /// Ermittelt die Liste der ReleaseInfos die notwendig sind anzuzeigen.
        /// </summary>
        /// <returns>ReleaseInfoList in welche die ReleaseInfos stehen die anzuzeigen sind.</returns>
        /// <remarks>Für jedes in der ReleaseOptions.xml enthaltenes Plugin, wenn es das Plugin bei der Anwendung gibt und es eine ReleaseInfo gibt,
        /// wird geprüft ob die aktuelle Version gleich der gespeicherten ist. Ist dies der Fall wird abgeprüft ob die Anzeige der ReleaseInfo unterbunden wurde.
        /// Wenn nicht dann wird diese angezeigt, wenn doch wird ein Hashwert des zu anzeigenden Dokuments errechnet und mit dem gespeicherten verglichen.
        /// Nur wenn sich der Hashwert unterscheidet erfolgt die Anzeige der ReleaseInfo.
        /// Die Versionsprüfung kann nur für die ReleaseInfoListe der Anwendung entfallen, die Prüfung kann nur bei der Suche nach den anzuzeigenden Dateien,
        /// also in GetFilesToShow erfolgen. Dies wird mit dem parameter checkVersion gesteuert. Im Normalfall ist dieser auf true.
        /// Für den Menumaßigen Aufruf ist er auf false. D.h. es wird die Anzeige erzwungen.
        /// </remarks>
        private static ShowObj GetFilesToShow(bool checkVersion)
        {
            // Saved entries keyed by PluginId, for lookup in CheckShowFile.
            Hashtable ht = new Hashtable();
            ShowObj showObj = new ShowObj();
            List<IPlugin> pluginList = PluginLoader.RegisteredPlugins();

            // A missing, empty or unreadable options file yields null here. It is then treated as
            // an empty list, so every existing release file is queued.
            showObj.ReleaseInfoList = XMLUtil.DeserializeFromXmlFile(ApplicationConstants.m_ReleaseInfoOptions, typeof(List<ReleaseInfoConfig>)) as List<ReleaseInfoConfig>;
            if (showObj.ReleaseInfoList == null)
            {
                showObj.ReleaseInfoList = new List<ReleaseInfoConfig>();
            }


            foreach (ReleaseInfoConfig releaseInfo in showObj.ReleaseInfoList)
            {
                ht.Add(releaseInfo.PluginId, releaseInfo);
            }

            // The application's own notes are expected in releaseInfo.chm next to the entry
            // assembly.
            string fileName = Path.Combine(AssemblyUtil.GetAssemblyPath(Assembly.GetEntryAssembly().GetName()), "releaseInfo.chm");
            // A null plugin argument marks the application entry.
            CheckShowFile(checkVersion, ht, showObj, fileName, Assembly.GetEntryAssembly().GetName().Name, AssemblyUtil.GetVersionFromAppConfig(Assembly.GetEntryAssembly()), null);
            foreach (IPlugin plugin in pluginList)
            {
                CheckShowFile(checkVersion, ht, showObj, plugin.ReleaseInfoFile, plugin.PluginId, plugin.PluginVersion, plugin);
            }

            return showObj;
        }

        /// <summary>
        /// Queues a release file only if it exists. With checkVersion false it is always queued.
        /// Otherwise it is queued when no entry is saved for the id. It is also queued when the
        /// version differs or suppression is off and the file's hash does not match the saved one.
        /// The same version with suppression on is never queued.
        /// </summary>
        private static void CheckShowFile(bool checkVersion, Hashtable ht, ShowObj showObj, string releaseInfoFile, string id, string version, IPlugin plugin)
        {
            if (releaseInfoFile != null)
            {
                FileInfo fileInfo = new FileInfo(releaseInfoFile);
                if (fileInfo.Exists)
                {
                    bool enqueueFile = false;
                    if (!checkVersion)
                    {
                        enqueueFile = true;
                    }
                    else
                    {
                        // Existiert die ReleaseInfo für das Plugin schon?
                        ReleaseInfoConfig releaseInfoConfig = ht[id] as ReleaseInfoConfig;
                        if (releaseInfoConfig == null)
                        {
                            //Release Info des Plugins noch nicht vorhanden
                            enqueueFile = true;
                        }
                        else
                        {
                            //ReleaseInfo für das Plugin ist vorhanden

                            //Prüfen ob es bessere Version der ReleaseInfo. Wenn nicht, ist die Info schon angezeigt worden.
                            if (!releaseInfoConfig.Version.Equals(version) || !releaseInfoConfig.SuppressOnNextStartup)
                            {
                                //Prüfsumme der aktuellen Datei ermitteln und mit der gespeicherten vergleichen.
                                string hashCode = GetHashValueOfFile(fileInfo);
                                // Hashwert in HashTabelle merken, damit sie dann, falls die ReleaseInfo angezeigt wird, in der ReleaseInfoList hinterlegt werden kann.
                                showObj.HashValueHt.Add(id, hashCode);

                                // Equal hashes skip display even when the version changed.
                                // Example: a saved version differs from the current one, but the
                                // file is unchanged, so nothing is shown. An empty hash on either
                                // side forces display.
                                if (!String.IsNullOrEmpty(hashCode) &&
                                        !String.IsNullOrEmpty(releaseInfoConfig.HashValue) &&
                                        hashCode.Equals(releaseInfoConfig.HashValue))
                                {
                                    // Hashwerte sind gleich, d.h. die Dateien sind gleich, es muss deshalb kein Anzeigen erfolgen.
                                    enqueueFile = false;
                                }
                                else
                                {
                                    enqueueFile = true;
                                }
                            }
                            else
                            {
                                enqueueFile = false;
                            }
                        }
                    }
                    if (enqueueFile)
                    {
                        showObj.FileToShowList.Add(fileInfo);
                        // Only plugins go into PluginToShowList. The application is flagged
                        // separately so UpdateReleaseInfoList can store it under the assembly
                        // name.
                        if (plugin != null)
                        {
                            showObj.PluginToShowList.Add(plugin);
                        }
                        else
                        {
                            showObj.ShowAppReleaseInfo = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the SHA-1 of the file as dash-separated hex pairs: 20 bytes give 59 characters,
        /// such as "0A-1B-…". Any read error is logged and gives null, which makes the caller show
        /// the file.
        /// </summary>
        private static string GetHashValueOfFile(FileInfo fileInfo)
        {
            string hashCode = null;
            try
            {
                using (HashAlgorithm hashAlgorithm = new SHA1Managed())
                {
                    using (Stream stream = new FileStream(fileInfo.FullName, FileMode.Open, FileAccess.Read))
                    {
                        hashCode = BitConverter.ToString(hashAlgorithm.ComputeHash(stream));
                        stream.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                DaltedorTrace.WriteLineWarning(typeof(ReleaseInfoUtil), "Hashwert für die Datei <" + fileInfo.FullName + "> konnte nicht ermittelt werden. Fehler:" + Environment.NewLine + ex.Message);
            }
            return hashCode;
        }

        /// <summary>
        /// Zeigt die ReleaseInfoListe an. Hierbei wird die Versionsprüfung unterdrückt, d.h. die vorhandenen ReleaseInfoListen 
        /// werden auf jedenfall angezeigt (z.B. bei aufruf über Menü).
        /// </summary>
        /// <returns>ReleaseInfo, oder null wenn keine ReleaseInfo anzuzeigen ist.</returns>
        public static ReleaseInfo ShowReleaseInfo()
        {
            ReleaseInfo releaseInfo = null;
            // Menu path: checkVersion false queues every existing release file, and nothing is
            // saved afterwards.
            ShowObj showObj = GetFilesToShow(false);
            if (showObj != null && showObj.FileToShowList.Count > 0)
            {
                // The menu strip in the dialog is turned off for this call.
                releaseInfo = ShowReleaseInfo(false, showObj.FileToShowList);
            }

            return releaseInfo;
        }

        /// <summary>
        /// Zeigt die ReleaseInfo an.
        /// </summary>
        /// <param name="showToolStrip">Funktion für die Menüleiste ReleaseInfo anzeigen (ja/nein).</param>
        private static ReleaseInfo ShowReleaseInfo(bool showToolStrip, List<FileInfo> fileInfoList)
        {
            // Returns the form after ShowDialog has closed, so the caller can still read its
            // properties.
            ReleaseInfo releaseInfo = new ReleaseInfo(fileInfoList, showToolStrip);
            releaseInfo.ShowDialog();
            return releaseInfo;
        }
    }
}
