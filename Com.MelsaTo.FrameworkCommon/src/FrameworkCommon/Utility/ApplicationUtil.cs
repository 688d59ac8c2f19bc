/*
 * Opens a file through the Windows shell, so the program registered for its type handles it,
 * optionally maximized.
 */
using System.Diagnostics;

namespace Com.MelsaTo.FrameworkCommon.Utility
{
	/// <summary>
	/// Opens files with the application associated to them.
	/// </summary>
	public class ApplicationUtil
	{
		public static void OpenFileWithAssociatedApp(string fileName, bool maximized) 
		{
			ProcessStartInfo sInfo = new ProcessStartInfo(fileName);
			
			if (maximized) 
			{
				sInfo.WindowStyle = ProcessWindowStyle.Maximized;
			}

			sInfo.UseShellExecute=true;
			
			Process.Start(sInfo);
		}
	}
}
