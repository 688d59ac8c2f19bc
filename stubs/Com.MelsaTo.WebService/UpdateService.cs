/*
 * Stand-in for the generated client types of the server's update service (signed update packages
 * and help files); StandIn/Services.cs answers them.
 */
namespace Com.MelsaTo.WebService.UpdateService
{
	public interface IUpdateService
	{
		ClientHelpPluginDto getClientHelp(string pluginId, string twoLetterISOLanguageName, bool isCompact);
		bool isNewClientHelpAvailable(string pluginId, long clientHelpVersion, string twoLetterISOLanguageName, bool isCompact);
		UpdateInfo checkForClientModuleUpdateViaId(CLIENT_UPDATE_ID id, string version);
		SignedFile getNewClientVersionZipFileViaId(CLIENT_UPDATE_ID id);
	}

	public class UpdateInfo
	{
		public bool clientUpdate;
		/// <summary>The server's version of the module.</summary>
		public string version;
	}

	public class SignedFile
	{
		/// <summary>The package, a zip.</summary>
		public byte[] data;
		/// <summary>RSA PKCS#1 v1.5 over the SHA-1 of data.</summary>
		public byte[] signature;
	}

	public class ClientHelpPluginDto
	{
		public byte[] clientHelpFile;
		/// <summary>XML with &lt;entry key="Version"&gt;N&lt;/entry&gt;.</summary>
		public byte[] clientHelpVersionFile;
	}

	public enum CLIENT_UPDATE_ID
	{
		NONE,
		AES,
		APPLICATION_MANAGER,
		AUSFUHR_PORTAL,
		BASIS_ADMINISTRATION,
		EDEC_EVV_ADMIN,
		EDEC,
		EMAIL_NOTIFY,
		EXPORT_CONTROL,
		FORM1,
		SANSCREEN,
		EXPERIUM
	}
}
