using Microsoft.Win32;
using System.IO;
using Com.MelsaTo.FrameworkCommon.Utility;

namespace Com.MelsaTo.FormsFramework.Utility
{
	/// <summary>
	/// Hilfsklasse zur Verwaltung der Schriftarten des PCs
	/// Beispiel zur Verwendung:
	/// string sFontName = "Algerian";
	///		if (!FontUtil.IsFontInstalled(sFontName))
	///		{
	///			string sTmpPath = "sourcefonts\\" + sFontName + ".ttf";
	///			if (File.Exists(sTmpPath))
	///			{
	///				if (FontUtil.InstallFont(sTmpPath))
	///				{
	///					System.Windows.Forms.MessageBox.Show("font installed");
	///				}
	///				else
	///				{
	///					System.Windows.Forms.MessageBox.Show("Cannot install font " + FontUtil.GetFontsFolderPath());
	///				}
	///			}
	///		}
	/// </summary>
	public class FontUtil
	{
		/// <summary>
		/// Prüfung, ob eine Schriftart (Schriftschnitt) auf einem PC installiert ist
		/// </summary>
		/// <param name="fontName">z.B. "Algerian"</param>
		/// <returns></returns>
		public static bool IsFontInstalled(string fontName)
		{
			// The font counts as installed when a value with exactly this name exists under the
			// machine Fonts registry key. The name must match the registry value name exactly.
			bool blnReturn = false;
			// Any registry error returns true, so callers skip the install instead of attempting
			// one they cannot check.
			try
			{
				RegistryKey fontsKey = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows NT\\CurrentVersion\\Fonts");
				if (fontsKey != null)
				{
					if (fontsKey.GetValue(fontName) != null)
					{
						blnReturn = true;
					}
					fontsKey.Close();
				}
			}
			catch
			{
				//Abgesichert für den Fall das einem die Rechte im Registry fehlen sollten
				blnReturn = true;
			}
			return blnReturn;
		}

		/// <summary>
		/// Liefert das Verzeichnis, wo sich die Schriften im Windows-Verzeichnis (z.B. c:\WINNT\Fonts) befinden
		/// </summary>
		/// <returns></returns>
		public static string GetFontsFolderPath()
		{
			string sFontsFolder = null;
			try
			{
				// The folder path is read from the current user's shell folders. The result is
				// null if the key or value is missing or is not a string.
				RegistryKey fontsKey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders");
				if (fontsKey != null)
				{
					object regKeyObject = fontsKey.GetValue("Fonts");
					fontsKey.Close();
					if (regKeyObject is string)
					{
						sFontsFolder = regKeyObject as string;
					}
				}
			}
			catch
			{
				// no exception - folder should not be null
				// if it is the caller knows there is something wrong
				sFontsFolder = null;
			}
			return sFontsFolder;
		}

		/// <summary>
		/// Installiert eine Schriftart auf einem PC
		/// </summary>
		/// <param name="sourceFile">z.B. "c:\Temp\Algerian.ttf"</param>
		/// <returns>true: Schriftart wurde installiert</returns>
		public static bool InstallFont(string sourceFile)
		{
			bool fontInstalled = false;
			FileInfo fileInfo = new FileInfo(sourceFile);
			if (fileInfo.Exists)
			{
				string sFontsFolder = GetFontsFolderPath();
				// Directory.Exists returns false for null, so an unknown fonts folder makes the
				// method return false without copying.
				if (Directory.Exists(sFontsFolder))
				{
					string fontDes = Path.Combine(sFontsFolder, fileInfo.Name);
					// Installing here means copying the file into the fonts folder under its own
					// file name. This method writes nothing to the registry.
					fontInstalled = FileSystemUtil.CopyFileOrFolder(fileInfo.FullName, fontDes, true, false, false);
				}
			}
			return fontInstalled;
		}
	}
}
