using System;
using System.Globalization;
using System.Threading;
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
		
		public static string[] SupportedCultures;
		
		static ml()
		{
            RootNamespace = "Com.MelsaTo.FrameworkCommon";

			SupportedCultures = new string[]{"de", "en", "fr", "it"};
			
			// Load the ressource manager that is responsible for the application's language
			ResMgr = new ResourceManager(RootNamespace + ".MultiLang", Assembly.GetExecutingAssembly());
		}

		/// <summary>
		/// Simple method to switch the application's language
		/// </summary>
		/// <param name="ci"></param>
		public static void ml_UseCulture(CultureInfo ci)
		{
			Thread.CurrentThread.CurrentUICulture = ci;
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

        /// <summary>
        ///  String der Resource Datei zurückgeben mit Rückgabewert der Resourcen-Datei
        /// </summary>
        /// <param name="StringID"></param>
        /// <returns></returns>
        public static string ml_resource(int StringID)
        {
            return ResMgr.GetString("_" + StringID.ToString());
        }
	}
}
