using System.Reflection;
using System.Resources;

namespace MultiLang
{
	/// <summary>
	/// Zusammenfassung für ml.
	/// </summary>
	internal class ml
	{
		private static string RootNamespace;
		private static ResourceManager ResMgr;
		
		static ml()
		{
            RootNamespace = "Com.MelsaTo.FormsFramework";

			// Load the ressource manager that is responsible for the application's language
			ResMgr = new ResourceManager(RootNamespace + ".MultiLang", Assembly.GetExecutingAssembly());
		}

		/// <summary>
		///  String der Resource Datei zurückgeben
		/// </summary>
		/// <param name="StringID"></param>
		/// <param name="Text">Text des Strings, fuer Sourcecode lesbarkeit</param>
		/// <returns></returns>
		public static string ml_string(int StringID, string Text)
		{
			return ResMgr.GetString("_" + StringID.ToString());
		}
	}
}
