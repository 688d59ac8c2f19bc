using System.IO;
using System.Threading;
using System.Windows.Forms;
using Com.MelsaTo.FrameworkCommon.Constants;
using Com.MelsaTo.FrameworkCommon.Exceptions;
using Com.MelsaTo.FrameworkCommon.Utility;
using Com.MelsaTo.UpdateManager.Base.Update;
using Com.MelsaTo.UpdateManager.Utility;
using Com.MelsaTo.WebService.UpdateService;
using Xunit;

namespace Com.MelsaTo.Tests.UpdateManager
{
	[Collection("UpdateManager")]
	public class UpdateClientTests
	{
		[Fact]
		public void ApplicationGoesOnWithoutNewerVersionAndOtherwiseHandsOverToApplicationManager()
		{
			UpdateEnv.SignIn();
			// The server's data offers BasisAdministration 2.0.0.0.
			string app = TestUtil.NewFolder(), exe = Path.Combine(app, "BasisAdministration.exe");
			UpdateEnv.WriteConfig(exe, "2.0.0.0");
			// The local version equals the server version, so the call returns normally.
			UpdateClient.ApplicationUpdate(app, "BasisAdministration.exe", null);

			UpdateEnv.WriteConfig(exe, "1.0.0.0");
			using (ApplicationManagerStandIn manager = new ApplicationManagerStandIn())
			{
				Assert.Throws<DaltedorStopProcessingException>(() => UpdateClient.ApplicationUpdate(app, "BasisAdministration.exe", null));
				// Waits up to 50 times 100 ms for the started manager to write its arguments.
				for (int i = 0; i < 50 && !File.Exists(manager.ArgsFile); i++)
					Thread.Sleep(100);
				// The arguments are the startup path followed by the executable name.
				Assert.Equal(Application.StartupPath + " BasisAdministration.exe", File.ReadAllText(manager.ArgsFile).Trim());
			}
		}

		[Fact]
		public void LocalVersionFromConfigDecidesAndMissingConfigCountsAsZero()
		{
			UpdateEnv.SignIn();
			string startup = TestUtil.NewFolder();
			Directory.CreateDirectory(Path.Combine(startup, "basis"));
			UpdateInfo none = UpdateClient.CheckServerVersion("basis", "BasisAdministration.dll", startup);
			Assert.True(none.clientUpdate);
			Assert.Equal("2.0.0.0", none.version);

			UpdateEnv.WriteConfig(Path.Combine(startup, "basis", "BasisAdministration.dll"), "2.0.0.0");
			Assert.False(UpdateClient.CheckServerVersion("basis", "BasisAdministration.dll", startup).clientUpdate);
		}

		[Fact]
		public void FailedInstallKeepsBackupWithoutLockedFoldersAndRestoreBringsItBack()
		{
			string startup = TestUtil.NewFolder(), dir = Path.Combine(startup, "basis");
			foreach (string sub in new[] { "data", "help", "plugin", "install" })
				Directory.CreateDirectory(Path.Combine(dir, sub));
			File.WriteAllText(Path.Combine(dir, "a.dll"), "old");
			File.WriteAllText(Path.Combine(dir, "data", "d.txt"), "data");
			File.WriteAllText(Path.Combine(dir, "help", "h.chm"), "help");
			File.WriteAllText(Path.Combine(dir, "install", "a.zip"), "not a zip");

			// The fake zip makes installation fail once the old files have been moved aside.
			Assert.Throws<DaltedorUpdateInstallException>(() => UpdateClient.InstallAvailableUpdate("basis", "a.dll", startup));
			Assert.False(File.Exists(Path.Combine(dir, "a.dll")));
			Assert.True(File.Exists(Path.Combine(dir, "backup", "a.dll")));
			Assert.True(File.Exists(Path.Combine(dir, "backup", "data", "d.txt")));
			// Help and plugin are not copied into backup, and help stays where it was.
			Assert.False(Directory.Exists(Path.Combine(dir, "backup", "help")));
			Assert.False(Directory.Exists(Path.Combine(dir, "backup", "plugin")));
			Assert.True(File.Exists(Path.Combine(dir, "help", "h.chm")));

			// Restoring brings back both the assembly and the data folder contents.
			UpdateClient.RestoreBackup("basis", startup);
			Assert.Equal("old", File.ReadAllText(Path.Combine(dir, "a.dll")));
			Assert.Equal("data", File.ReadAllText(Path.Combine(dir, "data", "d.txt")));
		}

		[Fact]
		public void RepairResetsApplicationManagerVersionAndRemovesDownloadedHelp()
		{
			// The help goes under the application path, where repair looks for downloaded help.
			string help = Path.Combine(ApplicationConstants.m_ApplicationPath, "help");
			Directory.CreateDirectory(help);
			File.WriteAllText(Path.Combine(help, "EXAMPLE_de.chm"), "help");
			File.WriteAllText(Path.Combine(help, "EXAMPLE_de.chm.version"), "<properties><entry key=\"Version\">3</entry></properties>");
			using (ApplicationManagerStandIn manager = new ApplicationManagerStandIn())
			{
				RepairApplication.Repair();
				Assert.Equal("0.0.0.0", AssemblyUtil.GetVersionFromAppConfig("ApplicationManager", "ApplicationManager.exe", Application.StartupPath));
			}
			// The help file and its .version file are both deleted.
			Assert.Empty(Directory.GetFiles(help));
		}
	}
}
