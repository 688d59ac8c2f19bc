/*
 * Resets the recorded versions of the running program and of the ApplicationManager executable,
 * and deletes the downloaded help files. Every error is swallowed, so Repair reports no failure to
 * its caller.
 */
using System.IO;
using Assembly = System.Reflection.Assembly;
using Win = System.Windows.Forms;
using Properties = Com.MelsaTo.UpdateManager.Properties;
using FwUtil = Com.MelsaTo.FrameworkCommon.Utility.AssemblyUtil;
using FwConstants = Com.MelsaTo.FrameworkCommon.Constants.ApplicationConstants;

namespace Com.MelsaTo.UpdateManager.Utility
{
    /// <summary>
    /// The repair class for update stuff.
    /// </summary>
    public class RepairApplication
    {
        /// <summary>
        /// Repair the applications.
        /// </summary>
        public static void Repair()
        {

            try
            {
                // Uses the entry assembly's location. A failure here does not stop the remaining
                // steps.
                FwUtil.ResetVersionInAppConfig(Assembly.GetEntryAssembly().Location);
            }
            catch { }

            try
            {
                // ApplicationManager is found under the startup folder, in the directory and file
                // named in the settings.
                string applicationManagerExeFile = Path.Combine(Win.Application.StartupPath, Properties.Settings.Default.ApplicationManagerDir);
                applicationManagerExeFile = Path.Combine(applicationManagerExeFile, Properties.Settings.Default.ApplicationManagerExe);
                // Deletes from the help folder under the application path, not from a folder set
                // through ClientHelpUtil.HelpPath. Subfolders are left alone, and any file that
                // cannot be deleted is skipped.
                DirectoryInfo dirInfo = new DirectoryInfo(Path.Combine(FwConstants.m_ApplicationPath, "help"));
                if (dirInfo.Exists)
                {
                    if (dirInfo.GetFiles().Length > 0)
                    {
                        foreach (FileInfo fi in dirInfo.GetFiles())
                        {
                            try
                            {
                                fi.Delete();
                            }
                            catch { }
                        }
                    }
                }
                // Shares the try with the help cleanup, so an error while listing that folder
                // skips this reset.
                FwUtil.ResetVersionInAppConfig(applicationManagerExeFile);
            }
            catch { }
        }
    }
}
