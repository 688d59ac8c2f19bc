/*
 * Holds one process-wide message text for certificate errors in a static field. It is empty until
 * some code sets it, and all callers share the same value.
 */
namespace Com.MelsaTo.FrameworkCommon.Utility
{
	/// <summary>
	/// Summary description for ErrorMessageUtility.
	/// </summary>
	public class ErrorMessageUtility
	{
		private static string _certificatePolicyError = "";

		/// <summary>
		/// Gibt den MessageText des Certificate Error zurück
		/// </summary>
		public static string CertificatePolicyError
		{
			get{ return _certificatePolicyError;}
			set{ _certificatePolicyError = value;}
		}
	}
}
