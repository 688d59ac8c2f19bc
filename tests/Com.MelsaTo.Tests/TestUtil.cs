using System;
using System.IO;
using Xunit;

// The code under test keeps its state in statics (user config, services, trace switches): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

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
