using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksum;

namespace Com.MelsaTo.FrameworkCommon.Utility
{
    /// <summary>
    /// Verzipt oder entzippt Dateien
    /// </summary>
	public class ZipUtil
    {
        #region zip
        /// <summary>
        /// ZIP-Folder in File
        /// <remarks>
        /// komprimiert ein Verzeichnis (Pfad) und schreibt es in eine Zipdatei
        /// </remarks>
        /// </summary>
        /// <param name="folderName">zu zippender Folder</param>
        /// <param name="zipFileName">Dateiname des ZIP's</param>
        /// <param name="blockSize">Blockgrösse der Komprimierung</param>
        /// <param name="zipLevel">Grad der Komprimierung</param>
        /// <param name="comment">Kommentar im Zipfile</param>
        public static void ZipFolder(string folderName, string zipFileName, int blockSize, int zipLevel, string comment)
        {            
            ZipOutputStream zipoutputstream = new ZipOutputStream(File.Open(zipFileName, FileMode.CreateNew));
            zipoutputstream.SetLevel(zipLevel);
            zipoutputstream.SetComment(comment);
            AddFilesFromFolder(folderName, folderName, zipoutputstream, blockSize);
            zipoutputstream.Finish();
            zipoutputstream.Close();
        }

        /// <summary>
        /// ZIP-Folder in memory
        /// </summary>
        /// <param name="folderName">zu zippender Folder</param>
        /// <param name="zipFileName">Dateiname des ZIP's</param>
        /// <param name="blockSize">Blockgrösse der Komprimierung</param>
        /// <param name="zipLevel">Grad der Komprimierung</param>
        /// <param name="comment">Kommentar im Zipfile</param>
        public static byte[] InMemoryZipFolder(string folderName, string zipFileName, int blockSize, int zipLevel, string comment)
        {
            MemoryStream ms = new MemoryStream();

            ZipOutputStream zipoutputstream = new ZipOutputStream(ms);
            zipoutputstream.SetLevel(zipLevel);
            zipoutputstream.SetComment(comment);
            AddFilesFromFolder(folderName, folderName, zipoutputstream, blockSize);
            zipoutputstream.Finish();
            zipoutputstream.Close();

            return ms.ToArray();
        }

        /// <summary>
        /// Fügt Files von einem Folder in den Zipstream
        /// </summary>
        /// <remarks>
        /// __Hinweis__ : rekursiver Aufruf
        /// </remarks>
        /// <param name="baseFolderName">Folderpfad</param>
        /// <param name="folderName">Folder</param>
        /// <param name="zipOutputStream">Zipstream</param>
        /// <param name="blockSize">Blockgrösse des ZipStreams</param>
        private static void AddFilesFromFolder(string baseFolderName, string folderName, ZipOutputStream zipOutputStream, int blockSize)
        {
            DirectoryInfo folder = new DirectoryInfo(folderName);
            
            // 1. Schreibe alle Files im aktuellen Folder in den Stream:
            FileInfo[] files = folder.GetFiles();
            for (int i = 0; i < files.Length; i++)
            {
                string realFolderName = folderName.Substring(baseFolderName.Length);
                if (realFolderName != null)
                {
                    if (realFolderName.StartsWith("\\"))
                        realFolderName = realFolderName.Remove(0, 1);

                    if (realFolderName.Length > 0 && !realFolderName.EndsWith("\\"))
                        realFolderName += "\\";
                }

                zipOutputStream.PutNextEntry(new ZipEntry(realFolderName + files[i].Name));
                FileStream fs = files[i].OpenRead();
                byte[] buffer = new byte[blockSize];

                int total = 0;
                do
                {
                    int bytesRead = fs.Read(buffer, 0, buffer.Length);
                    zipOutputStream.Write(buffer, 0, bytesRead);
                    total += bytesRead;
                } while (total < fs.Length);

                fs.Close();
            }

            // 2. .. and now the folders (rekursiv)
            DirectoryInfo[] folders = folder.GetDirectories();
            for (int i = 0; i < folders.Length; i++)
            {
                AddFilesFromFolder(baseFolderName, Path.Combine(folderName, folders[i].Name), zipOutputStream, blockSize);
            }
        }

        /// <summary>ZIP-File in file
        /// 
        /// </summary>
        /// <remarks>
        /// komprimiert ein File und schreibt es in eine Zipdatei
        /// </remarks>
        /// <param name="sourceFileNames">Array mit Pfade + Dateiname</param>
        /// <param name="zipFileName">Pfad + Dateiname der ZipDatei</param>
        /// <param name="blockSize">Blockgrösse der Komprimierung</param>
        /// <param name="zipLevel">Grad der Komprimierung</param>
        /// <param name="includePaths">Pfade ohne Dateinamen</param>
        /// <param name="comment">Kommentar im Zipfile</param>
        public static void zipFiles(string[] sourceFileNames, string zipFileName, int blockSize, int zipLevel, bool includePaths, string comment)
        {
            ZipOutputStream zipoutputstream = new ZipOutputStream(File.Open(zipFileName, FileMode.CreateNew));
            zipoutputstream.SetLevel(zipLevel);
            zipoutputstream.SetComment(comment);

            for (int i = 0; i < sourceFileNames.Length; i++)
            {
                string zipEntryName;
                FileInfo fileInfo = new FileInfo(sourceFileNames[i]);

                if (includePaths)
                {
                    int index = fileInfo.FullName.IndexOf('\\');
                    if (index > -1)
                        zipEntryName = fileInfo.FullName.Substring(index, fileInfo.FullName.Length - index);
                    else
                        zipEntryName = fileInfo.FullName;
                }
                else
                {
                    zipEntryName = fileInfo.Name;
                }

                ZipEntry entry = new ZipEntry(zipEntryName);
                zipoutputstream.PutNextEntry(entry);

                FileStream fs = new FileStream(sourceFileNames[i], FileMode.Open, FileAccess.Read);

                byte[] buffer = new byte[blockSize];

                int count = 0;
                while ((count = fs.Read(buffer, 0, buffer.Length)) > 0)
                {
                    zipoutputstream.Write(buffer, 0, count);
                }

                fs.Close();
            }

            zipoutputstream.Finish();
            zipoutputstream.Close();
        }

        /// <summary>ZIP-File in memory
        /// </summary>
        /// <param name="sourceFileNames">Array mit Pfade + Dateiname</param>
        public static byte[] InMemoryZipFiles(string[] sourceFileNames)
        {
            int blockSize = 1048576;
            // zipLevel = 9 is the highest and slowest level
            int zipLevel = 9;
            bool includePaths = false;
            
            MemoryStream ms = new MemoryStream();
            ZipOutputStream zipoutputstream = new ZipOutputStream(ms);
            zipoutputstream.SetLevel(zipLevel);

            for (int i = 0; i < sourceFileNames.Length; i++)
            {
                string zipEntryName;
                FileInfo fileInfo = new FileInfo(sourceFileNames[i]);

                if (includePaths)
                {
                    int index = fileInfo.FullName.IndexOf('\\');
                    if (index > -1)
                        zipEntryName = fileInfo.FullName.Substring(index, fileInfo.FullName.Length - index);
                    else
                        zipEntryName = fileInfo.FullName;
                }
                else
                {
                    zipEntryName = fileInfo.Name;
                }

                ZipEntry entry = new ZipEntry(zipEntryName);
                zipoutputstream.PutNextEntry(entry);

                FileStream fs = new FileStream(sourceFileNames[i], FileMode.Open, FileAccess.Read);

                byte[] buffer = new byte[blockSize];

                int count = 0;
                while ((count = fs.Read(buffer, 0, buffer.Length)) > 0)
                {
                    zipoutputstream.Write(buffer, 0, count);
                }

                fs.Close();
            }

            zipoutputstream.Finish();
            zipoutputstream.Close();

            byte[] ret = ms.ToArray();
            ms.Close();
            return ret;
        }
        #endregion

        #region unzip
        /// <summary>
        /// Unzip file in memory
        /// </summary>
        public static void unzipFiles(byte[] zippedData, string folderName)
        {
            MemoryStream ms = new MemoryStream(zippedData);
            unzipFiles(folderName, ms);
        }

        /// <summary>
        /// ZIP-File auspacken
        /// </summary>
        /// <remarks>
        /// unzipFiles hat die Eigenschaft Files, die neuer sind im Zipfile, zu inspektieren (Datum). 
        /// Folder werden angelegt wenn sie nicht existieren. Dabei können die CreationTime nicht gesetzt werden da sie 
        /// nicht im Zipheader hinterlegt sind.
        /// </remarks>
        /// <param name="fileName">Dateiname des Zip'ArchiveS</param>
        /// <param name="folderName">Folder/Path in den ausgepackt werden soll</param>
        public static void unzipFiles(string fileName, string folderName)
        {
            FileStream fs = new FileStream(fileName, FileMode.Open);
            unzipFiles(folderName, fs);
        }

        /// <summary>
        /// Unzips file from a memory stream to a specific directory
        /// </summary>
        private static void unzipFiles(string folderName, Stream inputStream)
        {
            ZipInputStream s = new ZipInputStream(inputStream);
            ZipEntry theEntry;
            string baseFolder = Path.GetFullPath(String.IsNullOrEmpty(folderName) ? "." : folderName);
            while ((theEntry = s.GetNextEntry()) != null)
            {
                string directoryName = Path.GetDirectoryName(theEntry.Name);
                string fileName = Path.GetFileName(theEntry.Name);

                if (directoryName.StartsWith("\\"))
                    directoryName = directoryName.Substring(1);

                // Create the new folder
                string myDirectory = Path.Combine(folderName, directoryName);
                // Complete filename
                string fullFileName = Path.Combine(myDirectory, fileName);
                // Entries must stay inside the target folder
                if (!IsInsideFolder(baseFolder, Path.GetFullPath(myDirectory)) || !IsInsideFolder(baseFolder, Path.GetFullPath(fullFileName)))
                    continue;
                // Check if we have to extract
                if (!File.Exists(fullFileName) || File.GetLastWriteTimeUtc(fullFileName) < theEntry.DateTime.ToUniversalTime())
                {
                    //Create directory
                    if (directoryName != null)
                    {
                        Directory.CreateDirectory(myDirectory);
                    }

                    if (!theEntry.IsDirectory)
                    {
                        if (fileName != null && fileName.Length > 0)
                        {
                            FileStream streamWriter = File.Create(fullFileName);
                            int size;
                            byte[] data = new byte[1048576];
                            do
                            {
                                size = s.Read(data, 0, data.Length);
                                if (size > 0)
                                {
                                    streamWriter.Write(data, 0, size);
                                }
                            } while (size > 0);

                            streamWriter.Close();
                            // Files behalten Datum aus Zipheader
                            File.SetCreationTimeUtc(fullFileName, theEntry.DateTime.ToUniversalTime());
                            File.SetLastWriteTimeUtc(fullFileName, theEntry.DateTime.ToUniversalTime());
                        }
                    }
                }
            }
            s.Close();
        }

        private static bool IsInsideFolder(string baseFolder, string path)
        {
            string root = baseFolder.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            return path.Equals(root, StringComparison.OrdinalIgnoreCase)
                || path.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }
        #endregion

        #region GetZipEntryNames
        /// <summary>
        /// Returns all entries of a zip-archive file from a memory stream
        /// </summary>
        public static List<String> GetZipEntries(byte[] zippedData)
        {
            return GetZipEntries(new MemoryStream(zippedData));
        }

        /// <summary>
        /// Returns all entries of a zip-archive file from a specific folder
        /// </summary>
        public static List<String> GetZipEntries(string fileName)
        {
            return GetZipEntries(new FileStream(fileName, FileMode.Open));
        }

        /// <summary>
        /// Returns all file/folder names in a zip-archive file
        /// </summary>
        /// <remarks>
        /// Aufbau des Rückgabewertes:
        /// Ein Elemet eines String-Array enthält alle Folder- und Filenames, welche in einem .zip-Archiv liegen
        /// die Folder sind am Schluss nicht mit '\' abgeschlossen. Die Files tragen auch keine '\'.
        /// </remarks>
        private static List<String> GetZipEntries(Stream inputStream)
        {
            ZipInputStream s = new ZipInputStream(inputStream);
            ZipEntry theEntry;
            List<System.String> HeaderEntries = new List<string>();

            // Zunaechst wird nur der Header mit den einzelnen Dateien und Verzeichnisnamen eingelesen
            // Entsprechend kommt eine leere Datei raus.

            while ((theEntry = s.GetNextEntry()) != null)
            {
                HeaderEntries.Add(theEntry.Name);
            }

            s.Close();

            return HeaderEntries;

        }
        #endregion

        #region InMemory
        /// <summary>
        /// Unzips a specific file in a zip-archive file
        /// </summary>
        /// <param name="zippedData">zippedData, that the specific file is in</param>
        /// <param name="entryName">name of the specific file</param>
        public static byte[] unzipFileInMemory(byte[] zippedData, String entryName)
        {
            byte[] memoryBytes = null;
            ZipInputStream s = new ZipInputStream(new MemoryStream(zippedData));
            ZipEntry theEntry;

            while ((theEntry = s.GetNextEntry()) != null)
            {
                if ( theEntry.Name.Equals( entryName))
                {
                    int size;
                    byte[] data = new byte[1048576];
                    using (MemoryStream memStream = new MemoryStream())
                    {
                        while ((size = s.Read(data, 0, data.Length)) > 0)
                        {
                            memStream.Write(data, 0, size);
                        }
                        memoryBytes = memStream.ToArray();

                    }
                }
            }

            s.Close();

            return memoryBytes;
        }
        #endregion

    }
}
