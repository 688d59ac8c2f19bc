/*
 * Keeps the client's settings as named sections of named settings and maps them to an XML file
 * shaped as /config/section/setting. The expected order is: construct with a file name, register
 * every section and setting with its default (loadDefaultConfig does this), call Load to fill
 * values, then Save to write them back; GetConfiguration runs exactly that sequence. Only
 * registered settings are ever read, so elements in the file that were never registered are
 * ignored on load and dropped by the next save. The service path getters join Host with one of the
 * context paths.
 */
#region using

using System.Collections.Generic;
using System.Xml;
using Com.MelsaTo.FrameworkCommon.Constants;

#endregion

namespace Com.MelsaTo.Configuration
{
	#region Section
	/// <summary>
	/// Klasse für einen Abschnitt in der Konfigurationsdatei.
	/// </summary>
	public class Section
	{
		/// <summary>
		/// The name is both the key in Sections and the XML element name under config, so it must
		/// be a valid XML name.
		/// </summary>
		public string Name;
		public Settings Settings;

		public Section(string sectionName)
		{
			Name = sectionName;
			Settings = new Settings();
		}
	}
	#endregion

	#region Sections
	/// <summary>
	/// Listenklasse für Abschnitte.
	/// </summary>
	public class Sections : System.Collections.Generic.Dictionary<string, Section>
	{
		/// <summary>
		/// Fügt einen neuen Abschnitt zur Liste hinzu.
		/// </summary>
		/// <param name="name">Name des neuen Abschnitts.</param>
		public void Add(string name)
		{
			// Throws ArgumentException if a section of that name exists, so AddSetting calls this
			// only after a failed lookup.
			Add(name, new Section(name));
		}
	}
	#endregion


}

namespace Com.MelsaTo.Configuration
{
	#region Config
	/// <summary>
	/// Konfiguration.
	/// </summary>
	public class Config
	{
		/// <summary>
		/// Path used by both Load and Save, and shown in their error messages.
		/// </summary>
		private string fileName;

		public Sections Sections;

		/// <summary>
		/// Legt eine neue Instanz der Klasse Config an.
		/// </summary>
		/// <param name="fileName">Name der Konfigurationsdatei.</param>
		public Config(string fileName)
		{
			// Namen der Konfigurationsdatei setzen
			this.fileName = fileName;

			// Herstellen der Abschnitts-Liste
			Sections = new Sections();
		}

		/// <summary>
		/// Lädt eine nach Namen angegebene Konfigurationsdatei im eigenen Format.
		/// </summary>
		/// <returns>True wenn alle Einstellungen aus Datei gelesen, false wenn mindestens eine Einstellung nicht gelesen werden konnte.</returns>
		public bool Load()
		{
			

			// Variable für den Returnwert
			bool rv = true;

			// XmlDokument für geladene Konfigurationsdatei
			XmlDocument cfg = new XmlDocument();
			// With a null resolver the loader resolves no external DTDs or entities, so only the
			// file itself is read.
			cfg.XmlResolver = null;
			try
			{
				// Konfiguration laden
				cfg.Load(fileName);
			}
			catch(System.IO.IOException exc)
			{
				// A missing file arrives here as FileNotFoundException, which is an IOException.
				// It is rethrown with a localized prefix and the file name, keeping only the
				// original message.
				throw new System.IO.IOException(MultiLang.ml.ml_string(3, "Fehler beim Laden der Konfigurationsdatei") + " '" + fileName + "': " + exc.Message);
			}
			catch(XmlException exc)
			{
				throw new XmlException(MultiLang.ml.ml_string(3, "Fehler beim Laden der Konfigurationsdatei") + " '" + fileName + "': " + exc.Message, exc);
			}

			// Einstellungen aus Konfigurationsdatei lesen
			foreach(Section section in Sections.Values)
			{
				foreach(Setting setting in section.Settings.Values)
				{
					// Einstellung aus Datei lesen
					XmlNode nd = cfg.SelectSingleNode("/config/" + section.Name + "/" + setting.Name);
					if(nd != null)
					{
						// Einstellung wurde aus Datei gelesen
						setting.Value = nd.InnerText;
						setting.WasInFile = true;
					}
					else
					{
						// Einstellung wurde nicht aus Datei gelesen, also Vorgabewert setzen
						setting.Value = setting.DefaultValue;
						setting.WasInFile = false;
						// The loop keeps going, so every setting is filled even when the result is
						// false.
						rv = false;  // nicht alle Config-Einstellungen in Datei vorhanden
					}
				}
			}

			// True only if every registered setting was found. With no registered settings the
			// result is true.
			return rv;
		}

		/// <summary>
		/// Konfigurationsdatei im eigenen Format speichern.
		/// </summary>
		public void Save()
		{
			// XmlDokument für zu speichernde Konfigurationsdatei
			XmlDocument cfg = new XmlDocument();
			// A fresh document is built on each call, so the file holds exactly the registered
			// sections and settings, in dictionary enumeration order.
			cfg.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"yes\"?><config></config>");

			// Einstellungen in Abschnitte in das Dokument aufnehmen
			foreach(Section section in Sections.Values)
			{
				// Abschnitt anlegen
				XmlElement elemSection = cfg.CreateElement(section.Name);
				cfg.DocumentElement.AppendChild(elemSection);

				// jede Einstellung hinzufügen
				foreach(Setting setting in section.Settings.Values)
				{
					// Einstellung anlegen
					XmlElement elemSetting = cfg.CreateElement(setting.Name);
					// Writes Value, not ValueOrDefault. A setting that was never loaded or set has
					// a null Value and is written as an empty element, which a later Load reads
					// back as an empty string.
					elemSetting.InnerText = setting.Value;
					elemSection.AppendChild(elemSetting);
				}
			}

			// cfg.Save overwrites the whole file; IO and XML errors are rethrown with the file
			// name.
			try
			{
				// Konfiguration speichern
				cfg.Save(fileName);
			}
			catch(System.IO.IOException e)
			{
				throw new System.IO.IOException("Fehler beim Speichern der Konfigurationsdatei '" + fileName + "': " + e.Message);
			}
			catch(XmlException ex)
			{
				throw new XmlException("Fehler beim Speichern der Konfigurationsdatei '" + fileName + "': " + ex.Message, ex);
			}
		}

		/// <summary>
		/// Fügt dem Abschnitt sectionName eine neue Einstellung hinzu (wenn noch nicht vorhanden).
		/// </summary>
		/// <param name="sectionName">Name des Abschnitts.</param>
		/// <param name="settingName">Name der Einstellung.</param>
		/// <param name="defaultSettingValue">Vorgabewert für die Einstellung.</param>
		public void AddSetting(string sectionName, string settingName, string defaultSettingValue)
		{
			// Leaves Value null, so ValueOrDefault falls back to the default.
			AddSetting(sectionName, settingName, defaultSettingValue, null);
		}

		/// <summary>
		/// Fügt dem Abschnitt sectionName eine neue Einstellung hinzu (wenn noch nicht vorhanden).
		/// </summary>
		/// <param name="sectionName">Name des Abschnitts.</param>
		/// <param name="settingName">Name der Einstellung.</param>
		/// <param name="defaultSettingValue">Vorgabewert für die Einstellung.</param>
		/// <param name="settingValue">Wert der Einstellung.</param>
		public void AddSetting(string sectionName, string settingName, string defaultSettingValue, string settingValue)
		{
			Section section = null;

			// Looks the section up and creates it on KeyNotFoundException, so a section comes into
			// being when its first setting is added.
			try
			{
				// Abschnitt suchen
				section = Sections[sectionName];
			}
			catch(System.Collections.Generic.KeyNotFoundException)
			{
				// Abschnitt nicht vorhanden, Abschnitt anlegen
				Sections.Add(sectionName);
				section = Sections[sectionName];
			}

			// Einstellung hinzufügen
			section.Settings.Add(settingName, defaultSettingValue);
			// Value is overwritten even when settingValue is null.
			section.Settings[settingName].Value = settingValue;
		}

		/// <summary>
		/// Ermittelt zum angegebenen Abschnittsnamen und zur angegebenen Einstellung den Wert oder den Vorgabewert falls kein Wert vorhanden ist, nicht gespeichert!.
		/// </summary>
		/// <param name="sectionName">Name des Abschnitts.</param>
		/// <param name="settingName">Name der Einstellung.</param>
		/// <returns>Einstellung.</returns>
		public string GetSettingValueOrDefault(string sectionName, string settingName)
		{
	
				// Throws KeyNotFoundException if the section or setting was never registered.
				return Sections[sectionName].Settings[settingName].ValueOrDefault;
				
		}

		/// <summary>
		/// Returns null instead of throwing when the section or setting is unknown, because every
		/// exception is swallowed.
		/// </summary>
		public string GetSettingValue(string sectionName, string settingName)
		{
			string rv = null;
			try
			{
				rv = Sections[sectionName].Settings[settingName].Value;
			}
			catch {}
			return rv;

		}

		/// <summary>
		/// Sets Value of an existing setting. If the lookup throws because the section or setting
		/// is unknown, it registers the setting with settingValue as both default and value.
		/// </summary>
		public void SetSettingValue(string sectionName, string settingName, string settingValue)
		{
			try
			{
				Sections[sectionName].Settings[settingName].Value = settingValue;
			}
			catch
			{
				AddSetting(sectionName, settingName, settingValue, settingValue);
			}

		}
      
		/// <summary>
		/// Throws KeyNotFoundException for unknown names. Only the default changes; Value is kept.
		/// </summary>
		public void SetSettingDefaultValue(string sectionName, string settingName, string settingDefaultValue)
		{
			Sections[sectionName].Settings[settingName].DefaultValue = settingDefaultValue;
		}

		/// <summary>
		/// Throws KeyNotFoundException for unknown names, like the setter above.
		/// </summary>
		public string GetSettingDefaultValue(string sectionName, string settingName)
		{
			return Sections[sectionName].Settings[settingName].DefaultValue;
		}

		/// <summary>
		/// Default Configuration laden.
		/// </summary>
		public void loadDefaultConfig()
		{
			// Setzen der Einstellungen
			// Host
			this.AddSetting(ConnectionEnumerations.Sections.ConnectionSettings.ToString(), ConnectionEnumerations.Settings.Host.ToString(), "");
			// Every key is the name of an enum member. Host defaults to empty, so with defaults
			// only, GetServicePath returns just '/mars/xfire/'.
			this.AddSetting(ConnectionEnumerations.Sections.ConnectionSettings.ToString(), ConnectionEnumerations.Settings.ContextPath.ToString(), "/mars/xfire/");
			
			//CXF
			this.AddSetting(ConnectionEnumerations.Sections.ConnectionSettings.ToString(), ConnectionEnumerations.Settings.ContextPathCxf.ToString(), "/mars/cxf/");

			// Pass phrase and salt of the proxy password, registered before it so that readers
			// walking the settings in order meet them first
			this.AddSetting(ConnectionEnumerations.Sections.ConnectionSettings.ToString(), ConnectionEnumerations.Settings.PasswordSalt.ToString(), "");
			this.AddSetting(ConnectionEnumerations.Sections.ConnectionSettings.ToString(), ConnectionEnumerations.Settings.PassPhrase.ToString(), "");
			this.AddSetting(ConnectionEnumerations.Sections.ConnectionSettings.ToString(), ConnectionEnumerations.Settings.SaltValue.ToString(), "");

			// Proxy
			this.AddSetting(ConnectionEnumerations.Sections.ConnectionSettings.ToString(), ConnectionEnumerations.Settings.ProxyActivated.ToString(), "false");
			// ProxyActivated and the layout and help flags are stored as the strings 'true' or 'false',
			// and parsing them is left to the readers.
			this.AddSetting(ConnectionEnumerations.Sections.ConnectionSettings.ToString(), ConnectionEnumerations.Settings.Proxy.ToString(), "");
			
			// Protokollport
			this.AddSetting(ConnectionEnumerations.Sections.ConnectionSettings.ToString(), ConnectionEnumerations.Settings.ProxyPort.ToString(), "");
			
			// NT User
			this.AddSetting(ConnectionEnumerations.Sections.ConnectionSettings.ToString(), ConnectionEnumerations.Settings.ProxyDomain.ToString(), "");
			// ProxyDomain, ProxyUser and ProxyPassword are stored like any other string setting and go into the
			// file on Save.
			this.AddSetting(ConnectionEnumerations.Sections.ConnectionSettings.ToString(), ConnectionEnumerations.Settings.ProxyUser.ToString(), "");
			this.AddSetting(ConnectionEnumerations.Sections.ConnectionSettings.ToString(), ConnectionEnumerations.Settings.ProxyPassword.ToString(), "");
			
			// Layout
			this.AddSetting(ClientLayoutEnumerations.Sections.ClientLayout.ToString(), ClientLayoutEnumerations.Settings.ForceCompact.ToString(), "false");
			// Each info center flag gets its own default; of the ones shown, only EDEC starts as
			// 'false'.
			this.AddSetting(ClientLayoutEnumerations.Sections.ClientLayout.ToString(), ClientLayoutEnumerations.Settings.ShowInfoCenterADMINISTRATION.ToString(), "true");
			this.AddSetting(ClientLayoutEnumerations.Sections.ClientLayout.ToString(), ClientLayoutEnumerations.Settings.ShowInfoCenterAES.ToString(), "true");
			this.AddSetting(ClientLayoutEnumerations.Sections.ClientLayout.ToString(), ClientLayoutEnumerations.Settings.ShowInfoCenterAES_FORMS.ToString(), "true");
			this.AddSetting(ClientLayoutEnumerations.Sections.ClientLayout.ToString(), ClientLayoutEnumerations.Settings.ShowInfoCenterEDEC.ToString(), "false");
			this.AddSetting(ClientLayoutEnumerations.Sections.ClientLayout.ToString(), ClientLayoutEnumerations.Settings.ShowInfoCenterEDEC_EVV_ADMIN.ToString(), "true");
			this.AddSetting(ClientLayoutEnumerations.Sections.ClientLayout.ToString(), ClientLayoutEnumerations.Settings.ShowInfoCenterEMAIL.ToString(), "true");
			this.AddSetting(ClientLayoutEnumerations.Sections.ClientLayout.ToString(), ClientLayoutEnumerations.Settings.ShowInfoCenterSANSCREEN.ToString(), "true");
			
			// Help
			this.AddSetting(ClientHelpEnumerations.Sections.ClientHelp.ToString(), ClientHelpEnumerations.Settings.SaveHelpInProgramPath.ToString(), "false");
			
			// Import
			this.AddSetting(ClientImportEnumerations.Sections.ClientImport.ToString(), ClientImportEnumerations.Settings.ImportBaseDir.ToString(), ApplicationConstants.m_ApplicationResources);

			//Clever
			this.AddSetting(ConnectionEnumerations.Sections.ConnectionSettings.ToString(), ConnectionEnumerations.Settings.ContextPathCleverCxf.ToString(), "/clever/cxf/");
			//Experium
			this.AddSetting(ConnectionEnumerations.Sections.ConnectionSettings.ToString(), ConnectionEnumerations.Settings.ContextPathExperiumCxf.ToString(), "/experium/cxf/");
		}

		/// <summary>
		/// Config holen
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public static Config GetConfiguration(string fileName)
		{
			// Defaults to saving, so reading the configuration also creates or rewrites the file.
			return GetConfiguration(fileName, true);
		}
		
		/// <summary>
		/// Config holen
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public static Config GetConfiguration(string fileName, bool withSave)
		{
			// Config-Manager
			Config configManager = new Config(fileName);
			// Defaults must be registered before Load, because Load reads only registered
			// settings.
			configManager.loadDefaultConfig();
			
			// Konfiguration aus Datei laden
			if(System.IO.File.Exists(fileName))
				configManager.Load();
				
			// Default-Konfiguration in Datei schreiben falls sie noch nicht existiert
			if(withSave)
				configManager.Save();
			
			// When the file is absent, Load is skipped and every Value stays null. With withSave
			// the file is then created with empty elements, and a later load reads empty strings
			// that ValueOrDefault maps back to the defaults. Load's false result for an incomplete
			// file is not checked here.
			return configManager;
		}
		
		/// <summary>
		/// Gets Service Path from the config file.
		/// </summary>
		/// <returns></returns>
		public string GetServicePath()
		{
			// Both parts fall back to their defaults when their stored values are empty.
			string host = this.GetSettingValueOrDefault(ConnectionEnumerations.Sections.ConnectionSettings.ToString(), ConnectionEnumerations.Settings.Host.ToString());
			string ctxPath = this.GetSettingValueOrDefault(ConnectionEnumerations.Sections.ConnectionSettings.ToString(), ConnectionEnumerations.Settings.ContextPath.ToString());
			Com.MelsaTo.DaltedorTrace.WriteLineVerbose(this, "URL: " + host + ctxPath);
			// Plain concatenation with no separator added. Host 'srv' and the default context path
			// give 'srv/mars/xfire/', and a trailing slash on Host would give a double slash.
			return host + ctxPath;
		}

		/// <summary>
		/// Gets Service Path (normal CXF) from the config file.
		/// </summary>
		/// <returns></returns>
		public string GetServicePathCxf()
		{
			// Same concatenation with the CXF context path, whose default is '/mars/cxf/'.
			string host = this.GetSettingValueOrDefault(ConnectionEnumerations.Sections.ConnectionSettings.ToString(), ConnectionEnumerations.Settings.Host.ToString());
			string ctxPath = this.GetSettingValueOrDefault(ConnectionEnumerations.Sections.ConnectionSettings.ToString(), ConnectionEnumerations.Settings.ContextPathCxf.ToString());
			return host + ctxPath;
		}

		/// <summary>
		/// Gets Service Path (clever CXF) from the config file.
		/// </summary>
		/// <returns></returns>
		public string GetServicePathCleverCxf()
		{
			// Same concatenation with the clever CXF context path, whose default is
			// '/clever/cxf/'.
			string host = this.GetSettingValueOrDefault(ConnectionEnumerations.Sections.ConnectionSettings.ToString(), ConnectionEnumerations.Settings.Host.ToString());
			string ctxPath = this.GetSettingValueOrDefault(ConnectionEnumerations.Sections.ConnectionSettings.ToString(), ConnectionEnumerations.Settings.ContextPathCleverCxf.ToString());
			return host + ctxPath;
		}

		/// <summary>
		/// Gets Service Path (experium CXF) from the config file.
		/// </summary>
		/// <returns></returns>
		public string GetServicePathExperiumCxf()
		{
			// Same concatenation with the experium CXF context path, whose default is
			// '/experium/cxf/'.
			string host = this.GetSettingValueOrDefault(ConnectionEnumerations.Sections.ConnectionSettings.ToString(), ConnectionEnumerations.Settings.Host.ToString());
			string ctxPath = this.GetSettingValueOrDefault(ConnectionEnumerations.Sections.ConnectionSettings.ToString(), ConnectionEnumerations.Settings.ContextPathExperiumCxf.ToString());
			return host + ctxPath;
		}

	}
	#endregion
}
