namespace Com.MelsaTo.FormsFramework.Utility
{
	/// <summary>
	/// The arguments the calling application was started with.
	/// </summary>
	public class ApplicationArguments
	{
		/// <summary>
		/// Server to use instead of the one in the user configuration.
		/// </summary>
		public string Host { get; set; }

		/// <summary>
		/// Mandant to choose without asking.
		/// </summary>
		public string Mandant { get; set; }

		/// <summary>
		/// Sign in at once with the remembered credentials.
		/// </summary>
		public bool AutoLogin { get; set; }
	}
}
