using System;
using System.Resources;
using System.Threading;
using System.Globalization;
using System.Reflection;

namespace MultiLang
{
	internal class LocalizedText
	{
		static string RootNamespace = "Com.MelsaTo.UpdateManager";					// folder.filename
		public static string[] SupportedCultures= new String[] {"de","en","fr","it"};			// available cultures
        static ResourceManager ResMgr = new ResourceManager(RootNamespace+".MultiLang", System.Reflection.Assembly.GetExecutingAssembly());

		// Changes culture of application to "culture" string
		public static void ml_UseCulture(CultureInfo ci)
		{
			Thread.CurrentThread.CurrentUICulture = ci;
		}

		// Returns the string corresponding to the "StringID" 
		// index from the file MultiLang.<culture>.resx
		public static string ml_string(int StringID, string Text)
		{
			return ResMgr.GetString("_"+StringID);
		}

        public static string ml_resource (Int32 StringID)
            {
            return ResMgr.GetString("_" + StringID);
            }
    }
}
