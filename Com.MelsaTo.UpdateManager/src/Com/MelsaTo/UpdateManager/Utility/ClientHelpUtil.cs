/*
 * Manages locally stored plugin help files. It builds their paths under a help folder and reads
 * the version recorded in a companion .version XML file. It asks the server through
 * ClientHelpManager whether something newer exists, prompts the user, and writes the downloaded
 * help and version files to disk. A caller asks HelpUpdateRequired first and calls GetClientHelp
 * when that returns true. Both resolve paths through GetHelpFile, so HelpPath must be set before
 * either if a location other than the application path is wanted. A local version of 0 means no
 * usable version file, which HelpUpdateRequired uses to tell a first download from an update.
 */
using System;
using System.IO;
using Com.MelsaTo.UpdateManager.WebService.Manager;
using Com.MelsaTo.FrameworkCommon.Constants;
using System.Windows.Forms;
using System.Xml;
using MultiLang;

namespace Com.MelsaTo.UpdateManager.Utility
{
    /// <summary>
    /// Provides methods for client help.
    /// </summary>
    public class ClientHelpUtil
    {
        /// <summary>
        /// Defaults to the application path. Being static, it is one setting for every plugin, so
        /// changing HelpPath moves all help locations at once.
        /// </summary>
        private static string _helpPath = ApplicationConstants.m_ApplicationPath;

        /// <summary>
        /// Set the help location for plugins.
        /// </summary>
        public static string HelpPath
        {
            // Write-only and unchecked. A null value makes the later Path.Combine calls throw
            // ArgumentNullException.
            set
            {
                _helpPath = value;
            }
        }

        /// <summary>
        /// Check if a update required
        /// </summary>
        ///<param name="pluginId">Plugin id</param>
        ///<param name="twoLetterISOLanguageName">Two letter ios language name (c.E. "de")</param>
        ///<param name="isCompact">Compact mode</param>
        /// <returns>True if update available</returns>
        public static bool HelpUpdateRequired(string pluginId, string twoLetterISOLanguageName, bool isCompact)
        {
            long clientHelpVersion = 0;
            bool helpUpdateNeeded = false;

            // The local version is 0 when the .version file is missing or holds no readable
            // number.
            clientHelpVersion = GetClientHelpVersion(pluginId, twoLetterISOLanguageName, isCompact);

            // Server errors are not caught here. They reach the caller after ClientHelpManager has
            // used up its retries.
            if (ClientHelpManager.IsNewClientHelpAvailable(pluginId, clientHelpVersion, twoLetterISOLanguageName, isCompact))
            {
                helpUpdateNeeded = true;
                // A positive local version means help is already installed, so the update prompt
                // is shown. A version of 0 shows the first-download prompt instead. In both
                // branches, answering No turns the result back to false, so true needs both a
                // newer server version and the user's consent.
                if (clientHelpVersion > 0)
                {
                    DialogResult res = MessageBox.Show(LocalizedText.ml_string(2, "Auf dem Server steht eine neue Version der Hilfe zur Verfügung.") + Environment.NewLine + Environment.NewLine + LocalizedText.ml_string(3, "Wollen Sie diese herunterladen?"), LocalizedText.ml_string(4, "Hinweis"), MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                    if (res.Equals(DialogResult.Yes))
                    {
                        helpUpdateNeeded = true;
                    }
                    else
                    {
                        helpUpdateNeeded = false;
                    }
                }
                else
                {
                    DialogResult res = MessageBox.Show(LocalizedText.ml_string(5, "Um die Hilfe erstmalig zu verwenden, muss diese vom Server heruntergeladen werden.") + Environment.NewLine + Environment.NewLine + LocalizedText.ml_string(6, "Wollen Sie die Hilfe jetzt herunterladen?"), LocalizedText.ml_string(4, "Hinweis"), MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                    if (res.Equals(DialogResult.Yes))
                    {
                        helpUpdateNeeded = true;
                    }
                    else
                    {
                        helpUpdateNeeded = false;
                    }
                }
            }

            return helpUpdateNeeded;
        }

        /// <summary>
        /// Get the help from the server
        /// </summary>
        ///<param name="pluginId">Plugin id</param>
        ///<param name="twoLetterISOLanguageName">Two letter ios language name (c.E. "de")</param>
        ///<param name="isCompact">Compact mode</param>
        /// <returns>File name of downloaded help</returns>
        public static string GetClientHelp(string pluginId, string twoLetterISOLanguageName, bool isCompact)
        {
            // Exceptions from the download are not caught and reach the caller.
            Com.MelsaTo.WebService.UpdateService.ClientHelpPluginDto clientHelp = ClientHelpManager.GetClientHelp(pluginId, twoLetterISOLanguageName, isCompact);
            // When the server sends no help data, nothing is written, and the method still returns
            // the path, which may then not exist.
            if (clientHelp != null && clientHelp.clientHelpFile != null)
            {
                // FileMode.Create replaces an existing help file. FileShare.Read lets other
                // readers open the file while it is being written.
                using (FileStream fs = new FileStream(GetHelpFile(pluginId, twoLetterISOLanguageName, isCompact), FileMode.Create, FileAccess.ReadWrite, FileShare.Read))
                    fs.Write(clientHelp.clientHelpFile, 0, clientHelp.clientHelpFile.Length);
                
                // The version file takes the help file's full name plus .version, which is the
                // name the private GetClientHelpVersion overload reads.
                using (FileStream fsV = new FileStream(GetHelpFile(pluginId, twoLetterISOLanguageName, isCompact) + ".version", FileMode.Create, FileAccess.ReadWrite, FileShare.Read))
                    fsV.Write(clientHelp.clientHelpVersionFile, 0, clientHelp.clientHelpVersionFile.Length);
            }

            return GetHelpFile(pluginId, twoLetterISOLanguageName, isCompact);
        }

        /// <summary>
        /// Get the help file name for a plugin.
        /// </summary>
        ///<param name="pluginId">Plugin id</param>
        ///<param name="twoLetterISOLanguageName">Two letter ios language name (c.E. "de")</param>
        ///<param name="isCompact">Compact mode</param>
        /// <returns>Name of the help file.</returns>
        public static string GetHelpFile(string pluginId, string twoLetterISOLanguageName, bool isCompact)
        {
            // Creating the help folder here means every path lookup, version checks included, also
            // makes sure the folder exists.
            string helpFileName = _helpPath;
            helpFileName = Path.Combine(helpFileName, "help");
            if (!Directory.Exists(helpFileName))
            {
                Directory.CreateDirectory(helpFileName);
            }

            // With pluginId abc, language de and compact true, the result is
            // <HelpPath>\help\abc_compact_de.chm. With compact false it is abc_de.chm.
            string fileName = pluginId;
            if (isCompact)
            {
                fileName += "_compact";
            }
            fileName += "_" + twoLetterISOLanguageName + ".chm";
            helpFileName = Path.Combine(helpFileName, fileName);

            return helpFileName;
        }

        /// <summary>
        /// Get client help version for plugin. 
        /// </summary>
        ///<param name="helpFileVersionName">File name of version file</param>
        /// <returns>Version of the help. 0 if no version found.</returns>
        public static long GetClientHelpVersion(string helpFileVersionName)
        {
            // Stays 0 when the file is absent or no matching entry yields a number.
            long version = 0;

            if (File.Exists(helpFileVersionName))
            {
                XmlTextReader reader = null;

                FileInfo file = new FileInfo(helpFileVersionName);
                if (file.Exists)
                {
                    try
                    {
                        reader = new XmlTextReader(file.OpenRead());
                        // With no resolver, the reader does not load external DTDs or entities
                        // named in the file.
                        reader.XmlResolver = null;
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Fehler beim Öffnen der Hilfe-Versions-Datei: <" + helpFileVersionName + ">: " + ex.Message);
                    }

                    try
                    {
                        bool result = true;
                        // A failed Read is tried once more in the catch. If that also throws, the
                        // outer catch closes the reader and wraps the error.
                        try { result = reader.Read(); }
                        catch { result = reader.Read(); }
                        
                        // Each pass reads first and then tests the node it landed on. Once Read
                        // returns false the reader is at the end and Name is empty, so nothing
                        // more matches.
                        while (result)
                        {
                            try
                            {
                                result = reader.Read();
                            }
                            catch
                            {
                                result = reader.Read();
                            }

                            try
                            {
                                // Matches any element named entry whose key attribute is exactly
                                // Version, so <entry key="Version">12</entry> yields 12. Later
                                // matches overwrite earlier ones. Other entries and end tags are
                                // skipped; text that Convert.ToInt64 rejects sets the version back
                                // to 0.
                                if (reader.Name.Equals("entry") && "Version".Equals(reader.GetAttribute("key")))
                                {
                                    // ReadInnerXml leaves the reader beyond the element's end tag,
                                    // so the loop carries on after it.
                                    string versionEntry = reader.ReadInnerXml();
                                    if (!String.IsNullOrEmpty(versionEntry))
                                    {
                                        version = Convert.ToInt64(versionEntry);
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                version = 0;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        reader.Close();
                        throw new Exception("Fehler beim Einlesen der Hilfe-Versions-Datei: <" + helpFileVersionName + ">: " + ex.Message);
                    }

                    // Closing the XmlTextReader also closes the FileStream from OpenRead, which
                    // releases the file.
                    reader.Close();
                }
            }

            return version;
        }

        /// <summary>
        /// Get client help version for plugin.
        /// </summary>
        ///<param name="pluginId">Plugin id</param>
        ///<param name="twoLetterISOLanguageName">Two letter ios language name (c.E. "de")</param>
        ///<param name="isCompact">Compact mode</param>
        /// <returns>Version of the help. 0 if no version found.</returns>
        private static long GetClientHelpVersion(string pluginId, string twoLetterISOLanguageName, bool isCompact)
        {
            // The version file lies beside the help file, so this lookup also creates the help
            // folder if it is missing.
            return GetClientHelpVersion(GetHelpFile(pluginId, twoLetterISOLanguageName, isCompact) + ".version");
        }
    }
}
