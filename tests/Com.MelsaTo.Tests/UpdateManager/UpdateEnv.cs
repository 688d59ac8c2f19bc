using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Com.MelsaTo.Configuration;
using Com.MelsaTo.FrameworkCommon.Constants;
using Com.MelsaTo.WebService;
using Com.MelsaTo.WebService.UpdateService;
using Xunit;

namespace Com.MelsaTo.Tests.UpdateManager
{
	/// <summary>The update tests share the user config, the sign-in and the service proxies.</summary>
	[CollectionDefinition("UpdateManager", DisableParallelization = true)]
	public class UpdateCollection { }

	internal static class UpdateEnv
	{
		/// <summary>Points the services at this machine and signs in as a user of the stand-in's data.</summary>
		public static void SignIn()
		{
			Config cfg = Config.GetConfiguration(ApplicationConstants.m_UserConfigFileName, false);
			cfg.SetSettingValue("ConnectionSettings", "Host", "localhost");
			cfg.Save();
			LogonCredentials.WSLogonCustomer = "10001";
			LogonCredentials.WSLogonUserName = "anna";
			LogonCredentials.WSLogonPassword = "anna-pw";
			LogonCredentials.Authenticated = false;
			ServiceFactory.Instance().DisposeServices();
		}

		/// <summary>Writes the assembly's .config with the Version setting that the update check reads.</summary>
		public static void WriteConfig(string assemblyFile, string version)
		{
			File.WriteAllText(assemblyFile + ".config", "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><applicationSettings><X.Properties.Settings>"
				+ "<setting name=\"Version\" serializeAs=\"String\"><value>" + version + "</value></setting></X.Properties.Settings></applicationSettings></configuration>");
		}

		/// <summary>
		/// Makes the update service hand out packages whose bytes were changed on the way, as a
		/// tampered download would arrive.
		/// </summary>
		public static void TamperDownloads()
		{
			IUpdateService server = (IUpdateService)ServiceFactory.Instance().GetWebService(typeof(IUpdateService), true);
			Dictionary<Type, object> services = (Dictionary<Type, object>)typeof(ServiceFactory).GetField("m_services", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ServiceFactory.Instance());
			lock (services)
				services[typeof(IUpdateService)] = new Tampering(server);
		}

		private class Tampering : IUpdateService
		{
			private readonly IUpdateService m_server;
			public Tampering(IUpdateService server) { m_server = server; }
			public ClientHelpPluginDto getClientHelp(string p, string l, bool c) { return m_server.getClientHelp(p, l, c); }
			public bool isNewClientHelpAvailable(string p, long v, string l, bool c) { return m_server.isNewClientHelpAvailable(p, v, l, c); }
			public UpdateInfo checkForClientModuleUpdateViaId(CLIENT_UPDATE_ID id, string v) { return m_server.checkForClientModuleUpdateViaId(id, v); }
			public SignedFile getNewClientVersionZipFileViaId(CLIENT_UPDATE_ID id)
			{
				SignedFile sf = m_server.getNewClientVersionZipFileViaId(id);
				sf.data[sf.data.Length / 2] ^= 0x20;
				return sf;
			}
		}
	}

	/// <summary>
	/// ApplicationManager, the separate updater that the code looks for in
	/// Application.StartupPath\ApplicationManager (for the tests, the test host's folder): a script
	/// that writes its arguments to ArgsFile, with a .config at version 1.2.0.0. Removed on Dispose.
	/// </summary>
	internal sealed class ApplicationManagerStandIn : IDisposable
	{
		public readonly string Exe = Path.Combine(Application.StartupPath, "ApplicationManager", "ApplicationManager.exe");
		public readonly string ArgsFile = Path.Combine(TestUtil.NewFolder(), "args.txt");

		public ApplicationManagerStandIn()
		{
			Assert.False(Directory.Exists(Path.GetDirectoryName(Exe)));
			Directory.CreateDirectory(Path.GetDirectoryName(Exe));
			File.WriteAllText(Exe, "#!/bin/sh\necho \"$@\" > '" + ArgsFile + "'\n");
			System.Diagnostics.Process.Start("chmod", "+x \"" + Exe + "\"").WaitForExit();
			UpdateEnv.WriteConfig(Exe, "1.2.0.0");
		}

		public void Dispose()
		{
			Directory.Delete(Path.GetDirectoryName(Exe), true);
		}
	}

	/// <summary>
	/// Answers every message box that opens while it lives (on any thread) and keeps its text.
	/// </summary>
	internal sealed class MessageBoxes : IDisposable
	{
		public readonly List<string> Texts = new List<string>();
		private readonly Func<string, DialogResult> m_answer;
		private readonly Thread m_thread;
		private volatile bool m_stop;

		public MessageBoxes(Func<string, DialogResult> answer)
		{
			m_answer = answer;
			m_thread = new Thread(Watch) { IsBackground = true };
			m_thread.Start();
		}

		private void Watch()
		{
			HashSet<Form> answered = new HashSet<Form>();
			while (!m_stop)
			{
				Thread.Sleep(100);
				List<Form> forms = new List<Form>();
				try
				{
					foreach (Form f in Application.OpenForms)
						forms.Add(f);
				}
				catch (InvalidOperationException)
				{
					continue;
				}
				foreach (Form f in forms)
				{
					if (f.GetType().Name != "MessageBoxForm" || !f.IsHandleCreated || !f.Visible || answered.Contains(f))
						continue;
					answered.Add(f);
					string text = (string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
					lock (Texts)
						Texts.Add(text);
					DialogResult result = m_answer(text);
					f.BeginInvoke((MethodInvoker)delegate { f.DialogResult = result; });
				}
			}
		}

		public void Dispose()
		{
			m_stop = true;
			m_thread.Join();
		}
	}
}
