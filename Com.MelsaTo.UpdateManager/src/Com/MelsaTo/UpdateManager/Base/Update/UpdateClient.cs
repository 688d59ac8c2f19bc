/*
 * Checks a server for a newer client version, stages the downloaded zip in an install subfolder,
 * and later swaps it in by backing up the assembly folder, emptying it and unzipping.
 * ApplicationUpdate uses CheckServerVersion, shows UpdateDialog, then hands off to an external
 * manager executable and stops the current process. InstallAvailableUpdate runs
 * IsUpdateInstallAvailable, Backup and UpdateInstall in that order, and RestoreBackup moves a
 * backup back. Folder names come from Settings.Default, and LockedDirectory keeps those folders
 * out of every backup, delete and restore pass.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;

using MultiLang;

using Com.MelsaTo.FrameworkCommon.Utility;
using Com.MelsaTo.FrameworkCommon.Exceptions;
using Com.MelsaTo.UpdateManager.Properties;
using Com.MelsaTo.UpdateManager.WebService.Manager;
using Com.MelsaTo.UpdateManager.Base;
using Com.MelsaTo.WebService.UpdateService;
using Com.MelsaTo;
namespace Com.MelsaTo.UpdateManager.Base.Update
{
    public static class UpdateClient
    {

        #region updateAvailable

        /// <summary>
        /// Compares only the directory's last name segment, case-sensitively, against five
        /// configured folder names. With the default settings "backup" matches but "Backup" or
        /// "x\backup\y" as a full path does not. Any single match makes the result true.
        /// </summary>
        private static bool LockedDirectory (DirectoryInfo info)
            {
            bool result = false;
            if (info.Name.Equals(Settings.Default.UpdateInstallDir))
                result = true;
            if (info.Name.Equals(Settings.Default.BackupDir))
                result = true;
            if (info.Name.Equals(Settings.Default.PluginDir))
                result = true;
            if (info.Name.Equals(Settings.Default.ApplicationManagerDir))
                result = true;
            if (info.Name.Equals(Settings.Default.HelpDir))
                result = true;
            return result;
            }
        /// <summary>
        /// A leading backslash is stripped because Path.Combine treats "\bin" as rooted and would
        /// drop startupPath. For example, "\bin" with startup "C:\P" becomes "C:\P\bin".
        /// </summary>
        public static bool CheckFileInUse (String assemblyPath, String assemblyName, String startupPath)
            {
            if (assemblyPath.StartsWith("\\"))
                assemblyPath = assemblyPath.Substring(1);
            return FileSystemUtil.IsFileInUse (Path.Combine (Path.Combine (startupPath, assemblyPath), assemblyName));
            }
        /// <summary>
        /// Tries assemblyPath as given (relative paths resolve against the current directory) plus
        /// the optional subfolder. If that directory does not exist, it rebuilds the path under
        /// startupPath and returns it without checking existence. Example: "\app", "backup", "C:\P"
        /// gives "C:\P\app\backup". An already absolute assemblyPath such as "C:\P\app" stays
        /// unchanged, because Path.Combine keeps a rooted second part.
        /// </summary>
        private static String GetPath (String assemblyPath, String relativDirectoryPath, String startupPath)
            {
            string test = assemblyPath;
            if (!String.IsNullOrEmpty(relativDirectoryPath))
                test = Path.Combine(assemblyPath, relativDirectoryPath);
            if (!Directory.Exists(test))
                {
                test = null;
                String localPath = startupPath;
                if (assemblyPath.StartsWith("\\"))
                    assemblyPath = assemblyPath.Substring(1);
                assemblyPath = Path.Combine(localPath, assemblyPath);
                test = assemblyPath;
                if (!String.IsNullOrEmpty(relativDirectoryPath))
                    test = Path.Combine(assemblyPath, relativDirectoryPath);
                }
            return test;
            }

        public static void ApplicationUpdate (String relativPathApplication, String assemblyNameApplication, Icon icon)
            {

            UpdateInfo updateInfoApplication = CheckServerVersion (relativPathApplication, assemblyNameApplication, Application.StartupPath);
            // A null result or a false clientUpdate leaves the method without any dialog or
            // exception.
            if ((updateInfoApplication != null) && (updateInfoApplication.clientUpdate == true))
                {
                // The dialog gets two entries: the manager executable as a single file, then the
                // application as a whole folder.
                List<AssemblyInfo> assemblyInfoList = new List<AssemblyInfo>();
                AssemblyInfo info = new AssemblyInfo();
                info.AssemblyPath = Settings.Default.ApplicationManagerDir;
                info.AssemblyFileName = Settings.Default.ApplicationManagerExe;
                info.AssemblyUpdateType = AssemblyUpdateType.File;
                info.AssemblyName = "Update Manager";
                assemblyInfoList.Add (info);

                info = new AssemblyInfo();
                info.AssemblyPath = relativPathApplication;
                info.AssemblyFileName = assemblyNameApplication;
                info.AssemblyName = "Ausfuhr Portal";
                info.AssemblyUpdateType = AssemblyUpdateType.Folder;
                assemblyInfoList.Add(info);

                UpdateDialog dlg = new UpdateDialog (assemblyInfoList, Application.StartupPath, icon);
                dlg.ShowDialog();

                // The dialog returns the entries it kept. Later steps use this list, not the one
                // built above.
                assemblyInfoList = dlg.AssemblyToLoadList;
                // When the dialog reports an error but allows continuing, the method returns
                // normally and the application keeps running.
                if (dlg.ErrorUpdateButContinue == false) 
                    {
                    // The manager is launched only when both entries survived the dialog.
                    if (assemblyInfoList.Count == 2)
                        {
                        // execute process
                        DaltedorTrace.WriteLineVerbose(typeof (UpdateClient), "Aktuelle Version der Anwendung wird installiert.");
                        ProcessStartInfo processStartInfo = new ProcessStartInfo();
                        processStartInfo.FileName = Path.Combine(Path.Combine(Application.StartupPath, Settings.Default.ApplicationManagerDir), Settings.Default.ApplicationManagerExe);
                        processStartInfo.WorkingDirectory = Application.StartupPath;
                        processStartInfo.UseShellExecute = true;
                        // Both arguments are quoted so paths or names with spaces reach the
                        // manager as two arguments.
                        processStartInfo.Arguments = "\"" + Application.StartupPath + "\" \"" + assemblyNameApplication + "\"";
                        Process.Start(processStartInfo);
                        }
                    // Thrown whether or not a process was started, so the caller must catch it to
                    // end the running application.
                    throw new DaltedorStopProcessingException();
                    }
                }
            }
        public static UpdateInfo CheckServerVersion (String relativPath, String assemblyName, String basePath)
            {
            // This instance is what the catch below marks as "no update" when the server call
            // throws before reassigning uinfo.
            UpdateInfo uinfo = new UpdateInfo ();

            // get local version
            String localVersion = "0";

            // Check version via config file
            try
                {
                // An unreadable or missing config falls back to the version "0".
                localVersion = AssemblyUtil.GetVersionFromAppConfig (relativPath, assemblyName, basePath);
                }
            catch (Exception)
                {
                localVersion = "0";
                }

            // Check if new version available on server
            try
                {
                // The server is queried with the config file name, e.g. "Portal.exe.config". A
                // null return is passed on, and ApplicationUpdate checks for it.
                uinfo = UpdateClientManager.CheckForClientUpdate(assemblyName + ".config", localVersion);          
                }
            catch (Exception)
                {
                uinfo.clientUpdate = false;
                }
            return uinfo;
            }

        public static void DownloadServerVersion (String relativPath, String assemblyName, String startupPath)
            {
            String assemblyFileName = assemblyName;
            // Derives the server archive name, e.g. "Portal.exe" becomes "Portal.zip".
            assemblyFileName = assemblyFileName.Replace (".exe", ".zip");
            assemblyFileName = assemblyFileName.Replace (".dll", ".zip");
            byte[] file = UpdateClientManager.GetClientUpdate (assemblyFileName);
            // A null or empty payload writes nothing and leaves any earlier install folder as it
            // was.
            if ((file != null) && (file.Length > 0))
                {
                if (relativPath.StartsWith("\\"))
                    relativPath = relativPath.Substring(1);
                String localPath = Path.Combine (startupPath, relativPath);
                String updatePath = Path.Combine (localPath, Settings.Default.UpdateInstallDir);
                if (!Directory.Exists (localPath))
                    Directory.CreateDirectory (localPath);

                // The install folder is recreated empty, so the new zip is the only archive
                // IsUpdateInstallAvailable and UpdateInstall will see.
                if (Directory.Exists (updatePath))
                    Directory.Delete (updatePath, true);

                Directory.CreateDirectory (updatePath);

                using (FileStream fs = new FileStream (Path.Combine (updatePath, assemblyFileName), FileMode.Create, FileAccess.ReadWrite, FileShare.Read))
                    fs.Write (file, 0, file.Length);
                }
            }
        public static void InstallAvailableUpdate (string assemblyPath, String assemblyName, String startupPath)
            {
            // Resolved once here. Later GetPath calls then combine an absolute path, so they do
            // not re-resolve it.
            assemblyPath = GetPath(assemblyPath, null, startupPath);
            if (IsUpdateInstallAvailable(assemblyPath, startupPath))
                {
                String backupPath = GetPath(assemblyPath, Settings.Default.BackupDir, startupPath);
                String updatePath = GetPath(assemblyPath, Settings.Default.UpdateInstallDir, startupPath);

                // Backup empties the assembly folder except the locked folders, so the staged zip
                // in the install folder survives until the unzip. If Backup or UpdateInstall
                // throws, the cleanup below is skipped and the backup stays for RestoreBackup.
                Backup(assemblyPath, backupPath);
                UpdateInstall(assemblyPath, updatePath);

                // Delete temporary folders
                try
                    {
                    // Failures while deleting are ignored; the update is already in place.
                    Directory.Delete(updatePath, true);
                    Directory.Delete(backupPath, true);
                    }
                catch
                    {
                    // do nothing
                    }

                }
            // Delete temporary backup folders
            try
                {
                // Runs even when no update was staged, so a leftover backup from an earlier run is
                // removed too.
                Directory.Delete(GetPath(assemblyPath, Settings.Default.BackupDir, startupPath), true);
                }
            catch (Exception)
                {
                // do nothing
                }
            }
        private static bool IsUpdateInstallAvailable(String assemblyPath, String startupPath)
            {
            bool result = false;
            String updatePath = GetPath(assemblyPath, Settings.Default.UpdateInstallDir, startupPath);
            // One or more zip files make an install pending; other file types are ignored.
            if (Directory.Exists(updatePath) && Directory.GetFiles(updatePath, "*.zip").Length >= 1)
                result = true;
            return result;
            }
        /// <summary>
        /// Moves rather than copies, so the backup folder is emptied of restored items but not
        /// deleted. File.Move throws when the target file exists, and that failure surfaces as
        /// DaltedorBackupException like any other error here.
        /// </summary>
        public static void RestoreBackup(string assemblyPath, String startupPath)
        {
            try
            {
                String backupPath = GetPath(assemblyPath, Settings.Default.BackupDir, startupPath);
                // Files go back where InstallAvailableUpdate took them from: the path resolved against the startup path.
                assemblyPath = GetPath(assemblyPath, null, startupPath);
                // move all files
                foreach (String elem in Directory.GetFiles(backupPath))
                {
                    FileInfo info = new FileInfo(elem);
                    File.Move(elem, Path.Combine(assemblyPath, info.Name));
                }
                // move all directories
                foreach (String elem in Directory.GetDirectories(backupPath))
                {
                    DirectoryInfo info = new DirectoryInfo(elem);
                    // Locked folders were never backed up, and the backup folder itself must not
                    // be moved into the assembly folder.
                    if (!LockedDirectory (info))
                        {
                        Directory.Move(elem, Path.Combine(assemblyPath, info.Name));
                        }
                }
               
            }
            catch (Exception ex)
            {
// Error restore Backup:
                throw new DaltedorBackupException(LocalizedText.ml_string (7, "Fehler bei der Backup Wiederherstellung: ") + ex.Message);
            }
        }

        /// <summary>
        /// Every zip in the install folder is extracted into assemblyPath in the order
        /// Directory.GetFiles returns them. The first failure stops the loop and is rethrown with a
        /// localized message.
        /// </summary>
        private static void UpdateInstall(string assemblyPath, string updatePath)
        {
            try
            {
                // unzip all files in Update-Folder to assemblypath
                foreach (String zip in Directory.GetFiles(updatePath, "*.zip"))
                {
                    ZipUtil.unzipFiles(zip, assemblyPath);
                }
            }
            catch (Exception ex)
            {
// Update Installation:
                throw new DaltedorUpdateInstallException(LocalizedText.ml_string (8, "Fehler bei der Installation: ") + ex.Message);
            }
        }
        /// <summary>
        /// Copy and delete are separate phases with distinct exceptions. A copy failure exits
        /// before anything is deleted, so the original files stay in place.
        /// </summary>
        private static void Backup(string assemblyPath, string backupPath)
        {
            // delete old backup folder if exist
            if (Directory.Exists(backupPath))
                Directory.Delete(backupPath, true);

            // create new backup folder
            Directory.CreateDirectory(backupPath);

            // copy all files
            try
            {
                foreach (String elem in Directory.GetFiles(assemblyPath))
                {
                    FileSystemUtil.CopyFileOrFolder(elem, backupPath, false);
                }

                // copy all folders
                foreach (String elem in Directory.GetDirectories(assemblyPath))
                {
                    // Skipping locked folders keeps the backup folder from being copied into
                    // itself and leaves the staged install folder out of the backup.
                    if (!LockedDirectory (new DirectoryInfo (elem)))
                        {
                        FileSystemUtil.CopyFileOrFolder(elem, backupPath, false);
                        }
                }
            }
            catch (Exception ex)
            {
// Backup-Erstellung:
                throw new DaltedorBackupException(LocalizedText.ml_string (9, "Fehler bei der Backup-Erstellung: ") + ex.Message);
            }
            
            // Reached only after every copy succeeded. It removes the current files so the unzip
            // starts from an emptied folder.
            try
            {
                // delete all files in folder
                foreach (String elem in Directory.GetFiles(assemblyPath))
                {
                    File.Delete(elem);
                }
                // delete all folders in folder
                foreach (String elem in Directory.GetDirectories(assemblyPath))
                {
                    // Locked folders, including backup and install, are kept. UpdateInstall and
                    // the later restore depend on them.
                    if (!LockedDirectory (new DirectoryInfo (elem)))
                        {
                        Directory.Delete(elem, true);
                        }
                }

            }
            catch (Exception ex)
            {
// Löschen von Datei oder Ordner:
                throw new DaltedorDeleteFileOrFolderException(LocalizedText.ml_string (10, "Fehler beim Löschen von Datei oder Ordner: ") + ex.Message);
            }
        }
        #endregion


    }
}
