/*
 * Checks that the file trace listener, given a path, a 100-byte limit and a count of 3, rolls its
 * log into numbered backups.
 */
using System.Diagnostics;
using System.IO;
using Com.MelsaTo;
using Xunit;

namespace Com.MelsaTo.Tests
{
	public class TracingTests
	{
		[Fact]
		public void ListenerWritesAndRollsOverIntoNumberedBackups()
		{
			string dir = TestUtil.NewFolder();
			string log = Path.Combine(dir, "app.log");
			CiFileTraceListener listener = new CiFileTraceListener(log + ";100;3");
			for (int i = 0; i < 20; i++)
			{
				listener.WriteLine("line number " + i.ToString("00") + " of the trace");
				listener.Flush();
			}
			listener.Close();

			Assert.True(File.Exists(log));
			Assert.True(File.Exists(log + ".1"));
			Assert.True(File.Exists(log + ".2"));
			Assert.False(File.Exists(log + ".3"));
			Assert.True(new FileInfo(log).Length <= 100);
			Assert.Contains("line number 19", File.ReadAllText(log));
			Assert.Contains("line number 17", File.ReadAllText(log + ".1"));
		}
	}
}
