using System;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace Com.MelsaTo.FormsFramework.Utility
{
    /// <summary>
    /// Diese Klasse beinhaltet verschiedene XML-Hilfsfunktionen.
    /// </summary>
    public class XMLUtil
    {
        /// <summary>
        /// Deserialisiert ein Objekt aus einem XML-String.
        /// </summary>
        /// <param name="xmlString">Der XML-String.</param>
        /// <param name="objectType">Der Typ des zu erstellenden Objekts.</param>
        /// <param name="encoding">Gibt die Kodierung an.</param>
        /// <returns>Das deserialisierte Objekt.</returns>
        public static object DeserializeFromXmlString(string xmlString, Type objectType, Encoding encoding)
        {
            MemoryStream memoryStream = null;
            try
            {
                XmlSerializer serializer = new XmlSerializer(objectType);
                // The reader decodes the bytes itself, so the encoding passed in should match the
                // XML declaration in the string.
                memoryStream = new MemoryStream(encoding.GetBytes(xmlString));
                XmlReaderSettings settings = new XmlReaderSettings();
                // A document with a DOCTYPE throws an XmlException instead of being processed.
                // With no resolver, no external resources are loaded.
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                using (XmlReader reader = XmlReader.Create(memoryStream, settings))
                {
                    return serializer.Deserialize(reader);
                }
            }
            finally
            {
                if (memoryStream != null)
                {
                    memoryStream.Close();
                }
            }
        }

        /// <summary>
        /// Serialisiert ein beliebiges Objekt in einen XML-String.
        /// </summary>
        /// <param name="obj">Das zu serialisierende Objekt.</param>
        /// <param name="encoding">Gibt die Kodierung an.</param>
        /// <remarks>Wird für den Aufruf ein Objekt typ TextBox an dem eine Eventmethode gebunden ist übergeben, führt dies
        /// zu einer Exception.</remarks>
        /// <returns>Der XML-String.</returns>
        public static string SerializeToXmlString(object obj, Encoding encoding)
        {
            MemoryStream memoryStream = null;
            StreamWriter streamWriter = null;
            try
            {
                XmlSerializer serializer = new XmlSerializer(obj.GetType());
                memoryStream = new MemoryStream();
                streamWriter = new StreamWriter(memoryStream, encoding);
                serializer.Serialize(streamWriter, obj);

                byte[] byteArray = memoryStream.ToArray();
                return encoding.GetString(byteArray, 0, byteArray.Length);
            }
            finally
            {
                if (memoryStream != null)
                {
                    memoryStream.Close();
                }
                if (streamWriter != null)
                {
                    streamWriter.Close();
                }
            }
        }

        /// <summary>
        /// Deserialisiert ein Objekt aus dem in der übergebenen Datei enthaltenen XML-Code und gibt diese zurück.
        /// </summary>
        /// <param name="fileName">Der Dateiname der XML-Datei.</param>
        /// <param name="objectType">Der Typ des zu erstellenden Objekts.</param>
        /// <returns>Das deserialisierte Objekt (als Object zurück, muss nach dem casten werden).</returns>
        public static object DeserializeFromXmlFile(string fileName, Type objectType)
        {
            object obj = null;
            try
            {
                // A missing file, an empty file and any read or parse error all give null. Callers
                // must handle null.
                if (System.IO.File.Exists(fileName))
                {
                    // Encoding.Default is the machine's ANSI code page, the same one
                    // SerializeToXmlFile writes with, so files round-trip on one machine.
                    string s = System.IO.File.ReadAllText(fileName, Encoding.Default);
                    if (s != string.Empty)
                    {
                        obj = DeserializeFromXmlString(s, objectType, Encoding.Default);
                    }
                }
            }
            catch
            {
                obj = null;
            }
            return obj;
        }

        /// <summary>
        /// Serialisiert die Daten aus dem übergebenen Objekt als XML-Code und speichert diesen unter dem angegebenen Dateinamen.
        /// </summary>
        /// <param name="fileName">Der Dateiname der XML-Datei.</param>
        /// <param name="obj">Das zu serialisierende Objekt.</param>
        /// <remarks>Wird für den Aufruf ein Objekt typ TextBox an dem eine Eventmethode gebunden ist übergeben, führt dies
        /// zu einer Exception.</remarks>
        public static void SerializeToXmlFile(string fileName, object obj)
        {
            string xml = null;
            System.IO.StreamWriter streamWriter = null;
            try
            {
                xml = SerializeToXmlString(obj, Encoding.Default);
                // An existing file is overwritten, not appended to.
                streamWriter = new System.IO.StreamWriter(fileName, false, Encoding.Default);
                streamWriter.Write(xml);
            }
            catch
            {
                // fange Exception ab, wird in Aufrufender Methode nicht benötigt, da keine Fehlermeldung notwendig.
            }
            finally
            {
                if (streamWriter != null)
                {
                    streamWriter.Close();
                }
            }
        }
    }
}
