using System;
using System.Diagnostics;
using System.IO;
using System.Xml;
using Xunit;

namespace Com.MelsaTo.Tests.Common
{
	public class TraceSwitchTests
	{
		[Fact]
		public void NewSwitchIsSavedAtErrorLevelAndFiltersLines()
		{
			string name = "Test" + Guid.NewGuid().ToString("N");
			StringWriter sw = new StringWriter();
			TextWriterTraceListener listener = new TextWriterTraceListener(sw);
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

			XmlDocument cfg = new XmlDocument();
			cfg.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
			Assert.Equal("1", cfg.SelectSingleNode("/configuration/system.diagnostics/switches/add[@name='" + name + "']/@value").Value);
		}
	}
}
