using System;
using System.IO;

namespace Com.MelsaTo.Tests
{
	internal static class TestUtil
	{
		public static string NewFolder()
		{
			string dir = Path.Combine(Path.GetTempPath(), "melsato-tests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}
	}
}
