/*
 * Stand-in for the generated client types of the server's logon service (sign-in, sign-off,
 * licence key) and of its connection test; StandIn/Services.cs answers them.
 */
using System;

namespace Com.MelsaTo.WebService.LogonService
{
	public interface ILogonBaseService
	{
		LogonDto logonWithLanguage(string twoLetterIsoLanguageName);
		void logoff();
		/// <summary>Null: key accepted; otherwise why it was refused.</summary>
		ExceptionDto saveLicenceKey(string licenceKey);
	}

	public class LogonDto
	{
		public bool aspHosted;
		public bool canOrderTransactions;
		public string aesEmailSupport;
		public string partnerEmailSupport;
		public string aesEmailFeedback;
		public string partnerEmailFeedback;
		public bool hasValidLicenceKey;
		public bool connectUser;
		public ExceptionDto exceptionDto;
		public MandantDto[] mandantDtoList;
		/// <summary>0 standard, 1 test customer.</summary>
		public int customerType;
		public LicenceDto licenceDto;
		/// <summary>Compact, Professional or Compact_Extended.</summary>
		public string guiVersion;
	}

	public class MandantDto
	{
		// Properties, not fields: the login's list box binds to them by name.
		public string number { get; set; }
		public string name { get; set; }
	}

	public class LicenceDto
	{
		public LicencePluginDto[] pluginDtoList;
		public PluginExceptionDto[] pluginExceptionDtoList;
	}

	public class LicencePluginDto
	{
		public string pluginId;
		/// <summary>0 productive, 1 demo, 2 test.</summary>
		public int modusType;
		public DateTime? expirationDate;
		public int transactionsRemaining;
		public int daysRemaining;
		public int? invoiceType;
		public bool demoMode;
		public string[] moduleList;
	}

	public class PluginExceptionDto
	{
		public string pluginId;
		public string message;
	}

	public class ExceptionDto
	{
		public string message;
		public string stack;
	}
}

namespace Com.MelsaTo.WebService.ConnectionVerifyService
{
	public interface IConnectionVerifyService
	{
		bool verifyConnection();
	}
}
