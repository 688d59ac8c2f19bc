/*
 * Holds one named configuration value next to its default, plus a flag for whether the last load
 * found it in the file. Settings keys these objects by their own name, so Config can look them up
 * by section and setting name.
 */
using Com.MelsaTo.FrameworkCommon.Constants;


namespace Com.MelsaTo.Configuration
{
	#region Setting
	/// <summary>
	/// Einstellung.
	/// </summary>
	public class Setting
	{
		private string m_Name;
		private string m_Value;
		private string m_DefaultValue;
		private bool m_WasInFile;

   
		/// <summary>
		/// Name der Einstellung.
		/// </summary>
		public string Name
		{
			get {return m_Name;}
			set {m_Name = value;}
		}

		/// <summary>
		/// Wert oder Vorgabewert falls kein Wert vorhanden ist, nicht gespeichert!
		/// </summary>
		public string ValueOrDefault
		{
			// Null and the empty string both fall back to the default, so a setting stored as an
			// empty element still yields its default. The setter writes the same field as Value.
			get {return string.IsNullOrEmpty(m_Value) ? m_DefaultValue : m_Value;} 
			set {m_Value = value; }
		}

		/// <summary>
		/// Wert der Einstellung.
		/// </summary>
		public string Value
		{
			get {return m_Value;} 
			set {m_Value = value; }
		}
    
		/// <summary>
		/// Vorgabewert der Einstellung.
		/// </summary>
		public string DefaultValue
		{
			get {return m_DefaultValue;}
			set {m_DefaultValue = value;}
		}

		/// <summary>
		/// True, wenn Einstellung beim Laden in der Datei ist.
		/// </summary>
		public bool WasInFile
		{
			get {return m_WasInFile;}
			set {m_WasInFile = value;}
		}

		/// <summary>
		/// Value stays null until Config.Load or a setter fills it.
		/// </summary>
		public Setting(string name, string defaultValue)
		{
			m_Name = name;
			m_DefaultValue = defaultValue;
		}
	}
	#endregion


	#region Settings
	/// <summary>
	/// Listenklasse für Einstellungen.
	/// </summary>
	public class Settings : System.Collections.Generic.Dictionary<string, Setting>
	{
		/// <summary>
		/// Fügt eine neue Einstellung zur Liste hinzu.
		/// </summary>
		/// <param name="settingName">Name der Einstellung.</param>
		/// <param name="defaultValue">Vorgabewert der Einstellung.</param>
		public void Add(string settingName, string defaultValue)
		{
			// The key is the setting's own name, and Dictionary.Add throws ArgumentException if
			// that name is already present.
			Add(settingName, new Setting(settingName, defaultValue));
		}

	}
	#endregion
}
