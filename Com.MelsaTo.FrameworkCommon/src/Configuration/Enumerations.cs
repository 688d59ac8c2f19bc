/*
 * Names the sections and settings of the client configuration. Config turns each member into a
 * string with ToString and uses it as both dictionary key and XML element name. Renaming a member
 * therefore changes the file format and leaves values stored under the old name unread.
 */
namespace Com.MelsaTo.Configuration
{
	#region ConnectionConfig
	/// <summary>
	/// Connection enumerations. 
	/// </summary>
	public class ConnectionEnumerations
	{
		/// <summary>
		/// Connection enumerations. 
		/// </summary>
		public enum Sections
		{
			ConnectionSettings
		}

		/// <summary>
		/// Connection enumerations. 
		/// </summary>
		public enum Settings
		{
			/// <summary>
			/// Only the member names reach the configuration, not their numeric values, so members
			/// can be reordered or added anywhere.
			/// </summary>
			Host,
			PasswordSalt,
			PassPhrase,
			SaltValue,
			ContextPath,
			ContextPathCxf,
			ProxyActivated,
			Proxy,
			ProxyPort,
			ProxyDomain,
			ProxyUser,
			ProxyPassword,
			ContextPathCleverCxf,
			ContextPathExperiumCxf
		}
	}
	#endregion

	#region ClientLayoutConfig
	/// <summary>
	/// ClientLayout enumerations. 
	/// </summary>
	public class ClientLayoutEnumerations
	{
		/// <summary>
		/// ClientLayout enumerations. 
		/// </summary>
		public enum Sections
		{
			ClientLayout
		}

		/// <summary>
		/// ClientLayout enumerations. 
		/// </summary>
		public enum Settings
		{
			/// <summary>
			/// Layout flags whose defaults loadDefaultConfig sets as the strings 'true' or 'false'.
			/// </summary>
			ForceCompact,
			ShowInfoCenterADMINISTRATION,
			ShowInfoCenterAES,
			ShowInfoCenterAES_FORMS,
			ShowInfoCenterEDEC,
			ShowInfoCenterEDEC_EVV_ADMIN,
			ShowInfoCenterEMAIL,
			ShowInfoCenterSANSCREEN
		}
	}
	#endregion

	#region ClientHelp Config
	/// <summary>
	/// ClientHelp enumerations. 
	/// </summary>
	public class ClientHelpEnumerations
	{
		/// <summary>
		/// ClientHelp enumerations. 
		/// </summary>
		public enum Sections
		{
			ClientHelp
		}

		/// <summary>
		/// ClientHelp enumerations. 
		/// </summary>
		public enum Settings
		{			
			SaveHelpInProgramPath
		}
	}
	#endregion

	#region ClientImport
	/// <summary>
	/// ClientImport enumerations.
	/// </summary>
	public class ClientImportEnumerations
	{
		/// <summary>
		/// ClientImport enumerations.
		/// </summary>
		public enum Sections
		{
			ClientImport
		}

		/// <summary>
		/// ClientImport enumerations.
		/// </summary>
		public enum Settings
		{
			ImportBaseDir
		}
	}
	#endregion

}
