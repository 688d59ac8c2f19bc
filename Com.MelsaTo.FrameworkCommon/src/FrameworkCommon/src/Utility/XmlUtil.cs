/*
 * Converts objects to and from XML with XmlSerializer, either as strings or as files. The file
 * methods write and read with Encoding.Default on both sides, so a file written here reads back
 * here, while the string methods default to UTF-8. With throwExceptions false, the file variants
 * swallow errors and return null or write nothing.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Text;

namespace Com.MelsaTo.FrameworkCommon.src.Utility
{
	/// <summary>
	/// Utility common methods for xml documents.
	/// </summary>
	public class XmlUtil
	{
		/// <summary>
		/// Deserializes an instance of the specified type from a string
		/// containing an XML document.
		/// </summary>
		/// <param name="xmlString">
		/// An XML string that describes an object.
		/// </param>
		/// <param name="objectType">
		/// A Type object that represents the type of object referenced by the obj parameter.
		/// </param>
		/// <returns>
		/// Deserialized instance of Object
		/// </returns>
		public static object DeserializeFromXmlString(string xmlString, Type objectType)
		{
			// The UTF-8 default matches the default of SerializeToXmlString.
			return DeserializeFromXmlString(xmlString, objectType, Encoding.UTF8);
		}

		/// <summary>
		/// Deserializes an instance of the specified type from a string
		/// containing an XML document.
		/// </summary>
		/// <param name="xmlString">
		/// An XML string that describes an object.
		/// </param>
		/// <param name="objectType">
		/// A Type object that represents the type of object referenced by the obj parameter.
		/// </param>
		/// <returns>
		/// Deserialized instance of Object
		/// </returns>
		public static object DeserializeFromXmlString(string xmlString, Type objectType, Encoding encoding)
		{
			MemoryStream stream = null;

			try
			{
				// The serializer is built for objectType, so the XML root must match that type or
				// Deserialize throws InvalidOperationException.
				XmlSerializer serializer = new XmlSerializer(objectType);
				// The string is turned back into bytes with the given encoding, and the reader
				// then decodes those bytes. The encoding should therefore be the one named in the
				// string's XML declaration, or non-ASCII text can be misread.
				stream = new MemoryStream(encoding.GetBytes(xmlString));
				return serializer.Deserialize(stream);
			}
			finally
			{
				if (stream != null)
				{
					stream.Close();
				}
			}
		}
		
		/// <summary>
		/// Serializes the given Object into an xml string.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public static string SerializeToXmlString(object obj)
		{
			return SerializeToXmlString(obj, Encoding.UTF8);
		}

		/// <summary>
		/// Serializes the given Object into an xml string.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public static string SerializeToXmlString(object obj, Encoding encoding)
		{
			MemoryStream stream = null;
			StreamWriter writer = null;

			try
			{
				// Uses the runtime type of obj, so a null obj throws NullReferenceException here.
				XmlSerializer serializer = new XmlSerializer(obj.GetType());
				stream = new MemoryStream();
				writer = new StreamWriter(stream, encoding);
				// The writer's encoding decides the encoding attribute written into the XML
				// declaration.
				serializer.Serialize(writer, obj);

				byte[] dataArray = stream.ToArray();

				// Decodes the bytes with the same encoding, so the returned string carries a
				// declaration naming that encoding.
				return encoding.GetString(dataArray, 0, dataArray.Length);
			}
			finally
			{
				if (stream != null)
				{
					stream.Close();
				}
				if (writer != null)
				{
					writer.Close();
				}
			}
		}

		/// <summary>
		/// Deserializes an instance of the specified type from an file
		/// containing an XML document.
		/// </summary>
		/// <param name="fileName">
		/// The name of the file to deserailze.
		/// </param>
		/// <param name="objectType">
		/// A Type object that represents the type of object referenced by the obj parameter.
		/// </param>
		/// <param name="throwExceptions">
		/// If false the default value "NULL" will be returned.
		/// </param>
		/// <returns>
		/// Deserialized instance of Object
		/// </returns>
		public static object DeserializeFromXmlFile(string fileName, Type objectType, bool throwExceptions)
		{
			object obj = null;
			try
			{
				// This is a non-short-circuit OR. With throwExceptions true a missing file is
				// still read, so File.ReadAllText raises FileNotFoundException and the catch
				// rethrows it. With false, a missing file returns null.
				if (File.Exists(fileName) | throwExceptions)
				{
					string xmlString = File.ReadAllText(fileName, Encoding.Default);
					// An empty file yields null without calling the serializer.
					if (xmlString != string.Empty)
					{
						obj = XmlUtil.DeserializeFromXmlString(xmlString, objectType, Encoding.Default);
					}
				}
			}
			catch
			{
				if (throwExceptions)
				{
					// Rethrows while keeping the original stack trace.
					throw;
				}
				else
				{
					obj = null;
				}
			}
			return obj;
		}
		
		/// <summary>
		/// Deserializes an instance of the specified type from an file
		/// containing an XML document.
		/// </summary>
		/// <param name="fileName">
		/// The name of the file to deserailze.
		/// </param>
		/// <param name="objectType">
		/// A Type object that represents the type of object referenced by the obj parameter.
		/// </param>
		/// <returns>
		/// Deserialized instance of Object
		/// </returns>
		public static object DeserializeFromXmlFile(string fileName, Type objectType)
		{
			return DeserializeFromXmlFile(fileName, objectType, false);	
		}

		/// <summary>
		/// Serializes the given Object into an xml file.
		/// </summary>
		/// <param name="fileName">
		/// The name of the file to write.
		/// </param>
		/// <param name="obj">
		/// The Object that will be serialized.
		/// </param>
		public static void SerializeToXmlFile(string fileName, object obj, bool throwExceptions)
		{
			string xmlString = null;
			StreamWriter writer = null;

			try
			{
				// Serialization happens before the file is opened, so a serialization failure
				// leaves an existing file untouched.
				xmlString = XmlUtil.SerializeToXmlString(obj, Encoding.Default);
				// Append is false, so an existing file is overwritten.
				writer = new StreamWriter(fileName, false, Encoding.Default);
				writer.Write(xmlString);
			}
			catch
			{
				// With throwExceptions false, every failure is dropped and the caller gets no
				// signal.
				if (throwExceptions)
				{
					throw;
				}			
			}
			finally
			{
				// Cleanup
				if (writer != null)
				{
					writer.Close();
				}
			}
		}

		/// <summary>
		/// Serializes the given Object into an xml file.
		/// </summary>
		/// <param name="fileName">
		/// The name of the file to write.
		/// </param>
		/// <param name="obj">
		/// The Object that will be serialized.
		/// </param>
		public static void SerializeToXmlFile(string fileName, object obj)
		{
			// Defaults to swallowing errors.
			SerializeToXmlFile(fileName, obj, false);
		}
	}
}
