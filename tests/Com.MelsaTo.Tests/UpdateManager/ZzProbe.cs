using System;
using System.IO;
using System.Windows.Forms;
using Xunit;
using Xunit.Abstractions;
namespace Com.MelsaTo.Tests.UpdateManager
{
	public class ZzProbe
	{
		private readonly ITestOutputHelper o;
		public ZzProbe(ITestOutputHelper o) { this.o = o; }
		[Fact]
		public void Probe()
		{
			o.WriteLine("StartupPath=" + Application.StartupPath);
			o.WriteLine("Entry=" + System.Reflection.Assembly.GetEntryAssembly());
			o.WriteLine("AppPath=" + Com.MelsaTo.FrameworkCommon.Constants.ApplicationConstants.m_ApplicationPath);
			o.WriteLine("UserCfg=" + Com.MelsaTo.FrameworkCommon.Constants.ApplicationConstants.m_UserConfigFileName);
			o.WriteLine("Base=" + AppDomain.CurrentDomain.BaseDirectory);
			o.WriteLine("IOMAP=" + Environment.GetEnvironmentVariable("MONO_IOMAP"));
			string dir = TestUtil.NewFolder();
			File.WriteAllText(Path.Combine(dir, "a.txt"), "a");
			try { o.WriteLine("copy=" + Com.MelsaTo.FrameworkCommon.Utility.FileSystemUtil.CopyFileOrFolder(Path.Combine(dir, "a.txt"), Path.Combine(dir, "b"), false)); }
			catch (Exception e) { o.WriteLine("copy ex " + e.GetType() + " " + e.Message); }
		}
	}
}
