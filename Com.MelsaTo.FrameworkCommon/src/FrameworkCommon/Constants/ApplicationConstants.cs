using System;
using System.IO;
using System.Windows.Forms;
using System.Reflection;

namespace Com.MelsaTo.FrameworkCommon.Constants
{
    /// <summary>
    /// Constants
    /// </summary>
    public struct ApplicationConstants
    {
        /// <summary>
        /// Computes a unique hash from Application.StartupPath and appends the hash to the config file name
        /// </summary>
        /// <returns>filename with hash</returns>
        private static string GetUserConfigFileName()
        {
            int directoryHash = Application.StartupPath.GetHashCode();
            string fileNameWithHash = "userconfig_" + directoryHash + ".xml";
            string fileName = "userconfig.xml";

            fileNameWithHash = Path.Combine(m_ApplicationPath, fileNameWithHash);
            fileName = Path.Combine(m_ApplicationPath, fileName);

            return GetFileNameOrCopyOldFile(fileNameWithHash, fileName);
        }

        /// <summary>
        ///  Computes a unique hash from Application.StartupPath and appends the hash to the data file name
        /// </summary>
        /// <returns>filename with hash</returns>
        private static string GetUserDataFileName()
        {
            int directoryHash = Application.StartupPath.GetHashCode(); 
            string fileNameWithHash = "userdata_" + directoryHash + ".bin";
            string fileName = "userdata.bin";


            fileNameWithHash = Path.Combine(m_ApplicationPath, fileNameWithHash);
            fileName = Path.Combine(m_ApplicationPath, fileName);

            return GetFileNameOrCopyOldFile(fileNameWithHash, fileName);
        }

        private static String GetLogonOptsFileName()
        {
            int directoryHash = Application.StartupPath.GetHashCode();
            String fileNameWithHash = "logonOpts_" + directoryHash + ".bin";
            String fileName = "logonOpts.bin";

            fileNameWithHash = Path.Combine(m_ApplicationPath, fileNameWithHash);
            fileName = Path.Combine(m_ApplicationPath, fileName);

            return GetFileNameOrCopyOldFile(fileNameWithHash, fileName);
        }

        /// <summary>
        /// Checks wether a file with a unique hash appended to the file name exists,
        /// if it doesn't and an old unchanged file exists it copies it; in either case it returns the name with hash
        /// </summary>
        /// <param name="fileNameWithHash"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private static String GetFileNameOrCopyOldFile(String fileNameWithHash, String fileName)
        {
            try
            {
                if (!File.Exists(fileNameWithHash) && File.Exists(fileName))
                {
                    File.Copy(fileName, fileNameWithHash);
                }
            }
            catch (Exception e)
            {
                DaltedorTrace.WriteLineWarning(typeof(ApplicationConstants), "Datei <"+fileName+"> kann nicht kopiert werden. Fehler:" + Environment.NewLine + e.Message);
                fileNameWithHash = fileName;
            }

            return fileNameWithHash;
        }

        /// <summary>
        /// Folder for the application's data files
        /// </summary>
        public readonly static string m_ApplicationPath = AppPaths.GetAppPath();

        /// <summary>
        /// Temporary files are saved in this directory
        /// </summary>
        public readonly static string m_ApplicationTemporaryFilePath = Path.Combine(m_ApplicationPath, "temporary files");

        /// <summary>
        /// During an software update all needed temporary files are saved in this directory
        /// before the main app is closed and the update is installed
        /// </summary>
        public readonly static String m_ApplicationTemporaryUpdatePath = Path.Combine(m_ApplicationTemporaryFilePath, "temporary update");

        /// <summary>
        /// Ressource files are saved in this directory
        /// </summary>
        public readonly static string m_ApplicationResources = Path.Combine(m_ApplicationPath, "resource");

        /// <summary>
        /// Zeichendateien für Import FM-Stammdaten werden von diesem Stammverzeichnis aufwärts verwaltet
        /// Hier wird erst einmal in diesem Stammverzeichnis nach Text überführungsdateien gesucht
        /// </summary>
        public readonly static string m_ApplicationImportDir = @"importDir";

        /// <summary>
        /// Archivverzeichnis für Fm- und Artikelstammdaten Import
        /// </summary>
        public readonly static string m_ApplicationImportArchivPath = @"archiv";

        /// <summary>
        /// Tage, in denen Files in FM-Stammdaten Import Archiv verweilen, bis aufgeräumt wird -> gelöscht
        /// </summary>
        public readonly static int m_ApplicationImportArchivDays = 5;

        /// <summary>
        /// Configfilename (GUI)
        /// </summary>
        public static readonly string m_UserConfigFileName = GetUserConfigFileName();

        /// <summary>
        /// Datafilename (Common)
        /// </summary>
        public static readonly string m_UserDataFileName = GetUserDataFileName();

        /// <summary>
        /// Name der logonOptions-Datei
        /// </summary>
        public static readonly string m_LogonOptsFileName = GetLogonOptsFileName();

        /// <summary>
        /// E-Mail settings file name
        /// </summary>
        public static readonly string m_EmailSettingsFile = Path.Combine(m_ApplicationPath, "emailsettings.dat");

        /// <summary>
        /// Add an empty list entry in ComboBoxList 
        /// </summary>
        public readonly static string m_ComboBoxDefaultWert = "";

        /// <summary>
        /// Add an empty list entry in ComboBoxList = -99
        /// </summary>
        public readonly static string m_ComboBoxDefaultValue = "-99";

        /// <summary>
        /// Name des releaseInfoOptions-File
        /// </summary>
        public readonly static string m_ReleaseInfoOptions = Path.Combine(m_ApplicationPath, "releaseInfoOpts.config");
    }

    /// <summary>
    /// Generates unique folder names for the running application
    /// </summary>
    static class AppPaths
    {
        /// <summary>
        /// Generates a unique folder path for an application in the user's "Application Data" folder
        /// If it fails it will return "AppDomain.CurrentDomain.SetupInformation.ApplicationBase" as usual
        /// </summary>
        public static String GetAppPath()
        {
            try
            {
                return Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), System.Reflection.Assembly.GetEntryAssembly().GetName().Name);
            }
            catch
            {
                return AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
            }
        }
    }

}
