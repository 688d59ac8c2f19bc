/*
 * Locates assembly files and reads or resets a setting named Version in the applicationSettings of
 * an assembly's config file, which has the assembly file name plus '.config'. Reading never throws
 * for config problems: a missing file, a missing setting and a parse error all give '0'.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Reflection;
using Com.MelsaTo;


namespace Com.MelsaTo.FrameworkCommon.Utility
{
	/// <summary>
	/// Util class for assemblys.
	/// </summary>
	public class AssemblyUtil
	{	
		/// <summary>
		/// Gets the assemblies path.
		/// </summary>
		/// <param name="assemblyName">AssemblyName</param>
		/// <returns>Returns the accociated assembly path</returns>
		public static string GetAssemblyPath(AssemblyName assemblyName)
		{
			// CodeBase is a URI whose LocalPath is the file system path. Null is returned if no
			// file exists there.
			string assemblyPath = null;

			// Get the path with the local file:// URL prefix
			Uri uri = new Uri(assemblyName.CodeBase);
			
			// Check whether the file exists
			if (File.Exists(uri.LocalPath))
			{
				// file exists so get its directory
				FileInfo _fileInfo=new FileInfo(uri.LocalPath);
				
				assemblyPath = _fileInfo.DirectoryName;
			}

			return assemblyPath;
		}

		/// <summary>
		/// Gets the version value from the assemblys app.config. 
		/// </summary>
		/// <param name="assemblyPath"></param>
		/// <param name="assemblyName"></param>
		/// <param name="startupPath"></param>
		/// <returns></returns>
		public static string GetVersionFromAppConfig(string assemblyPath, string assemblyName, string startupPath)
		{
			// A leading backslash is dropped because Path.Combine returns a rooted second argument
			// unchanged, discarding startupPath. For example, 'start' with '\sub' would give
			// '\sub' rather than 'start\sub'.
			if(assemblyPath.StartsWith("\\"))
				assemblyPath = assemblyPath.Substring(1);

			return GetVersionFromAppConfig(Path.Combine(Path.Combine(startupPath, assemblyPath), assemblyName));
		}
		
		/// <summary>
		/// Gets the version value from the assemblys app.config. 
		/// </summary>
		/// <param name="assembly"></param>
		/// <returns></returns>
		public static string GetVersionFromAppConfig(Assembly assembly)
		{
			return GetVersionFromAppConfig(GetAssemblyFileName(assembly));
		}
		
		public static string GetAssemblyFileName(Assembly assembly)
		{
			return assembly.Location;
		}
		
		private static string GetVersionFromAppConfig(string assemblyFileName)
		{
			// '0' is the result in every case where no Version value is read.
			string version = "0";
			string _xmlFilepath = assemblyFileName + ".config";
			if (File.Exists(_xmlFilepath))
			{
				try
				{
					//Load the xml-Document
					XPathDocument xpathDoc;
					XmlReaderSettings readerSettings = new XmlReaderSettings();
					readerSettings.XmlResolver = null;
					using (XmlReader reader = XmlReader.Create(_xmlFilepath, readerSettings))
					{
						xpathDoc = new XPathDocument(reader);
					}
					XPathNavigator nav = xpathDoc.CreateNavigator();
					// Expects configuration/applicationSettings, then a settings group, then
					// setting elements. Only the first applicationSettings element and its first
					// child are examined.
					XPathNodeIterator settingNodeIter = nav.Select("configuration/applicationSettings");

					//Goto the correct node
					settingNodeIter.MoveNext();
					settingNodeIter.Current.MoveToFirstChild();

					//Search for the correct property node and go to it's value
					foreach (XPathNavigator node in settingNodeIter.Current.Select("setting"))
					{
						// The name attribute must equal 'Version' exactly, including case. The
						// navigator then returns to the setting element to reach its value child.
						if (node.MoveToAttribute("name","") && node.Value.Equals("Version"))
						{
							node.MoveToParent();
							if(node.MoveToChild("value", ""))
							{
								//Get the value
								version = node.Value;
							}
							// Stops at the first Version setting even if it has no value child,
							// and the result stays '0' in that case.
							break;
						}			
					}
				}
				catch(Exception exc)
				{
					// Failures are only logged as warnings and turned into the fallback '0'.
					DaltedorTrace.WriteLineWarning(typeof(AssemblyUtil), "Fehler beim Einlesen der Config-Datei: <" + _xmlFilepath + ">: " + exc.Message);
					return version;
				}
			}

			return version;
		}

		/// <summary>
		/// Resets the version value from the assemblys app.config. 
		/// </summary>
		/// <param name="assemblyFileName"></param>
		public static void ResetVersionInAppConfig(string assemblyFileName)
		{
			string dummyVersion = "0.0.0.0";
			string _xmlFilepath = assemblyFileName + ".config";
			if (File.Exists(_xmlFilepath))
			{
				try
				{
					//Load the xml-Document - notice that we dont use an xpath document here
					XmlDocument xmlDoc = new XmlDocument();
					xmlDoc.XmlResolver = null;
					// XmlDocument is used here instead of XPathDocument because only its navigator
					// can edit nodes.
					xmlDoc.Load(_xmlFilepath);
					XPathNavigator nav = xmlDoc.CreateNavigator();
					XPathNodeIterator settingNodeIter = nav.Select("configuration/applicationSettings");

					//Goto the correct node
					settingNodeIter.MoveNext();
					settingNodeIter.Current.MoveToFirstChild();

					//Search for the correct property node and go to it's value
					foreach (XPathNavigator node in settingNodeIter.Current.Select("setting"))
					{
						if (node.MoveToAttribute("name","") && node.Value.Equals("Version"))
						{
							node.MoveToParent();
							if(node.MoveToChild("value", ""))
							{
								//Set the value
								node.SetValue(dummyVersion);
							}
							break;
						}			
					}

					//save it
					xmlDoc.Save(_xmlFilepath);
				}
				catch(Exception exc)
				{
					// Errors, including failures while saving, are only logged and never reported
					// to the caller.
					DaltedorTrace.WriteLineWarning(typeof(AssemblyUtil), "Fehler beim Zurücksetzen der Version: <" + _xmlFilepath + ">: " + exc.Message);
				}
			}

		}
	}
}
