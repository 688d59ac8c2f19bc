/*
 * Checks that a new trace switch is cached by name, starts at Error level, and passes error lines
 * while dropping verbose ones. It also checks that the switch is stored in the application's
 * config file with value "1", which the test removes again.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Xml;
using Xunit;

namespace Com.MelsaTo.Tests.Common
{
	public class TraceSwitchTests
	{
		[Fact]
		public void NewSwitchIsSavedAtErrorLevelAndFiltersLines()
		{
			// A unique name ensures no switch from an earlier run already exists.
			string name = "Test" + Guid.NewGuid().ToString("N");
			StringWriter sw = new StringWriter();
			TextWriterTraceListener listener = new TextWriterTraceListener(sw);
			// The listener captures trace output; removing it in finally keeps other tests from
			// writing into it.
			Trace.Listeners.Add(listener);
			try
			{
				TraceSwitch ts = DaltedorTrace.GetTraceSwitch(name);
				Assert.Same(ts, DaltedorTrace.GetTraceSwitch(name));
				Assert.Equal(TraceLevel.Error, ts.Level);
				DaltedorTrace.WriteLineError(ts, "kaputt " + name);
				DaltedorTrace.WriteLineVerbose(ts, "details " + name);
			}
			finally
			{
				Trace.Listeners.Remove(listener);
			}
			Assert.Contains("ERROR  : \"kaputt " + name + "\"", sw.ToString());
			Assert.DoesNotContain("details " + name, sw.ToString());

			// other tests' switches may be saved meanwhile: retry a read that meets a half-written file
			string file = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
			XmlDocument cfg = new XmlDocument();
			// Up to five failed loads are retried 100 ms apart; at i = 5 the filter is false and
			// the sixth failure propagates.
			for (int i = 0; ; i++) { try { cfg.Load(file); break; } catch (Exception) when (i < 5) { Thread.Sleep(100); } }
			XmlNode entry = cfg.SelectSingleNode("/configuration/system.diagnostics/switches/add[@name='" + name + "']");
			Assert.Equal("1", entry.Attributes["value"].Value);
			// Removing the entry and saving keeps the config file from growing with every run.
			entry.ParentNode.RemoveChild(entry);
			cfg.Save(file);
		}
	}
}
