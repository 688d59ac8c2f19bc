using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Com.MelsaTo.FrameworkCommon.Utility;
using Com.MelsaTo.UpdateManager.Base.Update;
using Xunit;

namespace Com.MelsaTo.Tests.UpdateManager
{
	/// <summary>
	/// Shares the user config, sign-in and service proxies with the other update tests, so the
	/// collection runs without parallelism.
	/// </summary>
	[Collection("UpdateManager")]
	public class UpdateDialogTests
	{
		/// <summary>
		/// AssemblyName gets the file name too, so name and file agree.
		/// </summary>
		private static AssemblyInfo Item(string path, string file, AssemblyUpdateType type)
		{
			return new AssemblyInfo { AssemblyPath = path, AssemblyFileName = file, AssemblyName = file, AssemblyUpdateType = type };
		}

		/// <summary>A plugin folder with version 1.0.0.0 of BasisAdministration.</summary>
		private static string Plugin(string startup, string path)
		{
			string dir = Path.Combine(startup, path);
			Directory.CreateDirectory(dir);
			File.WriteAllText(Path.Combine(dir, "BasisAdministration.dll"), "old dll");
			UpdateEnv.WriteConfig(Path.Combine(dir, "BasisAdministration.dll"), "1.0.0.0");
			return dir;
		}

		private static UpdateDialog Run(List<AssemblyInfo> items, string startup)
		{
			// ShowDialog blocks until the dialog finishes, so any box it raises must be answered
			// by a live MessageBoxes.
			UpdateDialog dlg = new UpdateDialog(items, startup, null);
			dlg.ShowDialog();
			return dlg;
		}

		[Fact]
		public void NewerPluginIsDownloadedVerifiedAndInstalledAndOtherTypesPassThrough()
		{
			UpdateEnv.SignIn();
			string startup = TestUtil.NewFolder(), dir = Plugin(startup, "basis");
			Directory.CreateDirectory(Path.Combine(dir, "data"));
			File.WriteAllText(Path.Combine(dir, "data", "old.txt"), "old");
			Directory.CreateDirectory(Path.Combine(dir, "help"));
			File.WriteAllText(Path.Combine(dir, "help", "keep.chm"), "help");
			AssemblyInfo plugin = Item("basis", "BasisAdministration.dll", AssemblyUpdateType.Client);
			AssemblyInfo other = Item("other", "Other.dll", AssemblyUpdateType.File);

			UpdateDialog dlg;
			// Answers OK to anything, but the assertion below expects that no box ever opens.
			using (MessageBoxes boxes = new MessageBoxes(t => DialogResult.OK))
			{
				dlg = Run(new List<AssemblyInfo> { plugin, other }, startup);
				Assert.Empty(boxes.Texts);
			}

			// Both items come back in the order given, although the File item is neither
			// downloaded nor installed.
			Assert.Equal(new[] { plugin, other }, dlg.AssemblyToLoadList);
			Assert.False(dlg.ErrorUpdateButContinue);
			Assert.Equal("2.0.0.0", AssemblyUtil.GetVersionFromAppConfig("basis", "BasisAdministration.dll", startup));
			Assert.NotEqual("old dll", File.ReadAllText(Path.Combine(dir, "BasisAdministration.dll")));
			// The old data folder is gone after the install, while the help folder survives.
			Assert.False(Directory.Exists(Path.Combine(dir, "data")));
			Assert.True(File.Exists(Path.Combine(dir, "help", "keep.chm")));
			Assert.False(Directory.Exists(Path.Combine(dir, "install")));
			Assert.False(Directory.Exists(Path.Combine(dir, "backup")));
			Assert.False(Directory.Exists(Path.Combine(startup, "other")));
		}

		[Fact]
		public void TamperedPackageFailsTheItemAndDeniedWriteLoadsOnlyWhenTheUserAgrees()
		{
			UpdateEnv.SignIn();
			// Flips one byte in every package the service hands out, so its signature check fails.
			UpdateEnv.TamperDownloads();
			string startup = TestUtil.NewFolder(), denied = Plugin(startup, "denied"), tampered = Plugin(startup, "tampered");
			// The write check creates a folder of this name; a file in its way makes it fail.
			File.WriteAllText(Path.Combine(denied, "persmissionTmp"), "");
			AssemblyInfo first = Item("denied", "BasisAdministration.dll", AssemblyUpdateType.Client);
			AssemblyInfo second = Item("tampered", "BasisAdministration.dll", AssemblyUpdateType.Client);

			UpdateDialog dlg;
			// Only the prompt containing "trotzdem starten" is answered Yes, which lets the
			// write-denied item load anyway.
			using (MessageBoxes boxes = new MessageBoxes(t => t.Contains("trotzdem starten") ? DialogResult.Yes : DialogResult.OK))
			{
				try
				{
					dlg = Run(new List<AssemblyInfo> { first, second }, startup);
				}
				finally
				{
					// Signing in again replaces the tampering proxy even if Run throws, so later
					// tests get the real service.
					UpdateEnv.SignIn();
				}
				Assert.Equal(2, boxes.Texts.Count);
				Assert.Contains("Keine Schreibberechtigung", boxes.Texts[0]);
				Assert.Contains("Signaturprüfung", boxes.Texts[1]);
			}

			// The denied item loads because the user agreed, while the tampered item is dropped.
			Assert.Equal(new[] { first }, dlg.AssemblyToLoadList);
			Assert.True(dlg.ErrorUpdateButContinue);
			Assert.Equal("1.0.0.0", AssemblyUtil.GetVersionFromAppConfig("denied", "BasisAdministration.dll", startup));
			Assert.Equal("1.0.0.0", AssemblyUtil.GetVersionFromAppConfig("tampered", "BasisAdministration.dll", startup));
			// A failed verification leaves the old dll in place and leaves no install folder
			// behind.
			Assert.Equal("old dll", File.ReadAllText(Path.Combine(tampered, "BasisAdministration.dll")));
			Assert.False(Directory.Exists(Path.Combine(tampered, "install")));
		}
	}
}
