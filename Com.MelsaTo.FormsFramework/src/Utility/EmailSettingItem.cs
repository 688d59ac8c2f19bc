namespace Com.MelsaTo.FormsFramework.Utility
{
	/// <summary>
	/// How support mail is sent: through the MAPI mail client or through an SMTP server. EmailUtil
	/// keeps it as XML in one encrypted file.
	/// </summary>
	public class EmailSettingItem
	{
		/// <summary>
		/// True: SMTP with the settings below; false: the MAPI mail client.
		/// </summary>
		public bool SMTPMail { get; set; }

		public string SMTPServer { get; set; }

		/// <summary>
		/// With SMTPPassword, the SMTP login; without both, the default credentials are used.
		/// </summary>
		public string SMTPUser { get; set; }

		public string SMTPPassword { get; set; }
	}
}
