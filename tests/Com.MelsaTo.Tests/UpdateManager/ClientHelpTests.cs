/*
 * Tests help-file handling after UpdateEnv.SignIn, with HelpPath pointed at a fresh temp folder
 * and message boxes answered automatically. In the first test there is no local help, so an update
 * is required. GetClientHelp then fetches the file with a .version beside it, and afterwards
 * nothing is required. The second test writes version 1 beside the compact help and answers No to
 * the offered update.
 */
using System.IO;
using System.Windows.Forms;
using Com.MelsaTo.UpdateManager.Utility;
using Xunit;

namespace Com.MelsaTo.Tests.UpdateManager
{
	[Collection("UpdateManager")]
	public class ClientHelpTests
	{
		[Fact]
		public void FirstUseDownloadsHelpAndItsVersionThenNoUpdateIsRequired()
		{
			UpdateEnv.SignIn();
			string dir = TestUtil.NewFolder();
			ClientHelpUtil.HelpPath = dir;
			string file = ClientHelpUtil.GetHelpFile("EXAMPLE", "de", false);
			Assert.Equal(Path.Combine(dir, "help", "EXAMPLE_de.chm"), file);

			using (MessageBoxes boxes = new MessageBoxes(t => DialogResult.Yes))
			{
				Assert.True(ClientHelpUtil.HelpUpdateRequired("EXAMPLE", "de", false));
				Assert.Equal(file, ClientHelpUtil.GetClientHelp("EXAMPLE", "de", false));
				Assert.False(ClientHelpUtil.HelpUpdateRequired("EXAMPLE", "de", false));
				// Only one message appears across all three calls.
				Assert.Single(boxes.Texts);
				Assert.Contains("erstmalig", boxes.Texts[0]);
			}
			Assert.Contains("Version 3", File.ReadAllText(file));
			// The version is read from the properties file written beside the help.
			Assert.Equal(3, ClientHelpUtil.GetClientHelpVersion(file + ".version"));
		}

		[Fact]
		public void OlderLocalHelpAsksForUpdateAndNoMeansNotRequired()
		{
			UpdateEnv.SignIn();
			ClientHelpUtil.HelpPath = TestUtil.NewFolder();
			string file = ClientHelpUtil.GetHelpFile("EXAMPLE", "de", true);
			Assert.EndsWith("EXAMPLE_compact_de.chm", file);
			File.WriteAllText(file + ".version", "<properties><entry key=\"Version\">1</entry><entry key=\"Build\">7</entry></properties>");

			using (MessageBoxes boxes = new MessageBoxes(t => DialogResult.No))
			{
				Assert.False(ClientHelpUtil.HelpUpdateRequired("EXAMPLE", "de", true));
				Assert.Contains("neue Version der Hilfe", Assert.Single(boxes.Texts));
			}
		}
	}
}
