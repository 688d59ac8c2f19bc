using System;
using System.Reflection.Emit;
using System.Text;
using System.IO;
using Com.MelsaTo.FormsFramework.Constants;

namespace Com.MelsaTo.FormsFramework.Utility
{
    /// <summary>
    /// einfache Hilfsklasse die Streams erstellt/zurückgibt
    /// </summary>
    public class ConfigStreamUtil
    {
        /// <summary>
        /// Liefert den passenden Stream zurück
        /// </summary>
        /// <param name="fileName">Dateiname des Streams</param>
        /// <param name="folderName">Name des Ordners unter ApplicationData oder null für ApplicationData</param>
        /// <param name="applicationPath">der Applicationpfad, z.B. GuiConfigHelper.ApplicationPath</param>
        /// <param name="encoding">der Encoding der Daten beim Lesen/Schreiben</param>
        /// <returns></returns>
        public static StreamWriter GetWriterApplicationData(string fileName, string folderName, string applicationPath, Encoding encoding)
        {
            // With folderName null the file goes directly into applicationPath; otherwise the
            // subfolder is created first if needed, since FileStream does not create directories.
            string applicationFolderName = "";
            if (folderName != null)
            {
                folderName = Path.Combine(applicationPath, folderName);
                if (!Directory.Exists(folderName))
                {
                    Directory.CreateDirectory(folderName);
                }
                applicationFolderName = folderName;
            }
            else
            {
                applicationFolderName = applicationPath;
            }

            fileName = Path.Combine(applicationFolderName, fileName);
            // FileMode.Create overwrites an existing file, and FileShare.None locks it until the
            // writer is disposed, which is the caller's job.
            return new StreamWriter(new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None), encoding);
        }

        /// <summary>
        /// Liefert den passenden Stream zurück
        /// </summary>
        /// <param name="fileName">Dateiname des Streams</param>
        /// <param name="folderName">Name des Ordners unter ApplicationData im Document And Settings</param>
        /// <param name="encoding">der Encoding der Daten beim Lesen</param>
        /// <returns></returns>
        public static StreamReader GetReaderApplicationData(string fileName,
		                                                    string folderName,
                                                            string applicationPath,
		                                                    Encoding encoding,
		                                                    bool throwExcepFileExists)
        {
            // Unlike the writer, folderName must not be null here, because Path.Combine throws
            // ArgumentNullException for null.
            folderName = Path.Combine(applicationPath, folderName);
            fileName = Path.Combine(folderName, fileName);
            Stream fileStream = null;
        	
			//hier überlassen wir das werfen der Exception entweder gleich der .Net FileStream Klasse (Parameter)
			//oder wir testen ob die Datei existiert und geben entweder null zurück oder werfen die Exception.
			if(throwExcepFileExists)
			{		
				// With the flag set, a missing file raises FileNotFoundException from FileStream.
				// Without it, a missing file returns null, although File.Exists and the open can
				// still race.
				fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.None);
			}
			else
			{
				if (File.Exists(fileName))
				{
					fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.None);		
				}
			}

            if(fileStream != null)
            {
                return new StreamReader(fileStream, encoding);
            }            
           
            return null;
        }
    }
}
