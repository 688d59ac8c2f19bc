using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace Com.MelsaTo.FrameworkCommon.Utility
{
	/// <summary>
	/// Klasse mit konvenienzmethoden für Textdateihandling
	/// </summary>
	public class FileUtil
    {
        /// <summary>
        /// Schreibt die Zeilen einer sting-liste in eine Textdatei
        /// </summary>
        /// <param name="fileName">Dateiname</param>
        /// <param name="lines">Textzeilen in eine string-liste</param>
        public static void WriteTextFile(string fileName, List<string> lines)
        {
            WriteTextFile(fileName, lines.ToArray());
        }

        /// <summary>
        /// Schreibt ein string-array in eine Textdatei
        /// </summary>
        /// <param name="fileName">Dateiname</param>
        /// <param name="lines">Textzeilen in einem string-array</param>
        public static void WriteTextFile(string fileName, string[] lines)
        {
            StreamWriter sw = null;
            try
            {
                sw = new StreamWriter(fileName, false, Encoding.GetEncoding("windows-1252"));
            }
            catch (Exception ex)
            {
                MessageBox.Show(MultiLang.ml.ml_string(5, "Fehler beim Öffnen der Datei '") + fileName + "': " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            foreach (string line in lines)
            {
                sw.WriteLine(line);
            }
            sw.Close();
        }

        /// <summary>
        /// Liest eine Textdatei spaltenweise mit streamreader ein
        /// </summary>
        /// <param name="fileName">Dateiname</param>
        /// <returns>List<string> mit einer Spalte</returns>
        public static List<string> ReadTextFile(string fileName)
        {
            List<string> csvContent = new List<string>();
            StreamReader sr = null;
            try
            {
                sr = new StreamReader(fileName, Encoding.GetEncoding("windows-1252"));
            }
            catch (Exception ex)
            {
                MessageBox.Show(MultiLang.ml.ml_string(5, "Fehler beim Öffnen der Datei '") + fileName + "': " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            string currentRow = null;
            while ((currentRow = sr.ReadLine()) != null)
            {
                csvContent.Add(currentRow);
            }
            sr.Close();
            return csvContent;
        }

        /// <summary>
        /// Liest eine Textdatei ein und liefert den Inhalt in einen sting
        /// </summary>
        /// <param name="fileName">Dateiname mit Encoding</param>
        /// <returns>String mit Inhalt der Datei</returns>
        public static string ReadTextFileInString(string fileName, Encoding encoding)
        {
            string content = "";
            StreamReader sr = null;

            try
            {
                sr = new StreamReader(fileName, encoding);
            }
            catch (Exception ex)
            {
                MessageBox.Show(MultiLang.ml.ml_string(5, "Fehler beim Öffnen der Datei '") + fileName + "': " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            content = sr.ReadToEnd();
            sr.Close();
            return content;
        }

        /// <summary>
        /// Liest eine Textdatei ein und liefert den Inhalt in einen string
        /// </summary>
        /// <param name="filename">Dateiname</param>
        /// <returns>string mit dem Datei-Inhalt</returns>
        public static string ReadTextFileInString(string fileName)
        {
            string content = "";
            StreamReader sr = null;
            try
            {
                sr = new StreamReader(fileName, true);
            }
            catch (Exception ex)
            {
                MessageBox.Show(MultiLang.ml.ml_string(5, "Fehler beim Öffnen der Datei '") + fileName + "': " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            content = sr.ReadToEnd();
            sr.Close();
            return content;
        }

        /// <summary>
        /// Schreibt binäre Daten in eine Datei
        /// </summary>
        public static bool WriteByteArrayToFile(byte[] buff, string fileName)
        {
            bool ret = false;
            try
            {
                BinaryWriter bw;
                bw = new BinaryWriter(new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite));
                bw.Write(buff);
                bw.Close();
                ret = true;
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
            return ret;
        }

        /// <summary>
        /// Überprüft ob die Datei geöffnet ist oder nicht.
        /// <remarks>Datei muss geschlossen werden, bevor IsFileLocked aufgerufen wird.</remarks>
        /// </summary>
        public static bool IsFileLocked(FileInfo file)
        {
            FileStream stream = null;

            try
            {
                stream = file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (IOException)
            {
                //the file is unavailable because it is:
                //still being written to
                //or being processed by another thread
                //or does not exist (has already been processed)
                return true;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

            //file is not locked
            return false;
        }

    }
}
