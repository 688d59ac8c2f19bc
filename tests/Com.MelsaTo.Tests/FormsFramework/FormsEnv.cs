using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Forms;
using Com.MelsaTo.FormsFramework.AppContext;
using Com.MelsaTo.FormsFramework.Base;
using Com.MelsaTo.FormsFramework.Base.Plugin;
using Com.MelsaTo.FormsFramework.Controls;
using Com.MelsaTo.FormsFramework.Factory;
using Com.MelsaTo.FormsFramework.Forms;
using Com.MelsaTo.FormsFramework.GuiConfig;
using Com.MelsaTo.FormsFramework.WebService.Manager;
using Com.MelsaTo.FrameworkCommon.Constants;
using Com.MelsaTo.Tests.UpdateManager;
using Com.MelsaTo.WebService;
using Com.MelsaTo.WebService.LogonService;
using Xunit;

namespace Com.MelsaTo.Tests.FormsFramework
{
	/// <summary>The forms tests share the sign-in, the main window and the static managers.</summary>
	[CollectionDefinition("Forms", DisableParallelization = true)]
	public class FormsCollection { }

	/// <summary>A plugin billed per transaction (invoice type 1), as the loader fills it from a licence.</summary>
	public class ShopPlugin : PluginAbstract<ShopPlugin>, IPlugin
	{
		private ShopPlugin()
		{
			PluginId = "EXAMPLE";
			PluginName = "Beispiel-Plugin";
			PluginVersion = "1.0.0.0";
			InvoiceType = 1;
			MenuToolStrip = new Strip();
		}

		internal class Strip : MenuToolStripBase
		{
			public Strip() { ToolStripBase = new ToolStrip(new ToolStripButton("Neu")); }
		}
	}

	internal static class FormsEnv
	{
		private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

		static FormsEnv()
		{
			// The code reads the calling application as the entry assembly, which a test host has
			// not: under Mono a domain's first executed assembly becomes its entry assembly.
			if (Assembly.GetEntryAssembly() == null)
			{
				string dir = TestUtil.NewFolder(), exe = Path.Combine(dir, "MelsaToTestApp.exe");
				Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir);
				AssemblyBuilder ab = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("MelsaToTestApp"), AssemblyBuilderAccess.Save, dir);
				TypeBuilder tb = ab.DefineDynamicModule("MelsaToTestApp", "MelsaToTestApp.exe").DefineType("Program");
				MethodBuilder main = tb.DefineMethod("Main", MethodAttributes.Static | MethodAttributes.Public);
				main.GetILGenerator().Emit(OpCodes.Ret);
				tb.CreateType();
				ab.SetEntryPoint(main);
				ab.Save("MelsaToTestApp.exe");
				// Its .config is also the application config (Properties.Settings): sections declared.
				File.WriteAllText(exe + ".config", "<configuration><configSections><sectionGroup name='applicationSettings' type='System.Configuration.ApplicationSettingsGroup, System'>"
					+ "<section name='App.Properties.Settings' type='System.Configuration.ClientSettingsSection, System'/></sectionGroup></configSections><applicationSettings>"
					+ "<App.Properties.Settings><setting name='Version' serializeAs='String'><value>3.1.0.0</value></setting></App.Properties.Settings></applicationSettings></configuration>");
				AppDomain.CurrentDomain.ExecuteAssembly(exe);
			}
			Directory.CreateDirectory(ApplicationConstants.m_ApplicationPath);
			ResourceManager.ApplicationIcon = SystemIcons.Application;
			ResourceManager.Logo = new Bitmap(160, 48);
			ResourceManager.MenuBackGroundImage = new Bitmap(200, 400);
			FrameworkApplicationContext.ProductName = "MelsaTo Test";
		}

		/// <summary>
		/// The state after signing in with mandant M01: the stand-in's logon answer (whose licence
		/// refusal stops the login dialog) set as LogonManager's.
		/// </summary>
		public static void SignIn()
		{
			UpdateEnv.SignIn();
			LogonCredentials.WSLogonMandant = "M01";
			LogonDto logon = ((ILogonBaseService)ServiceFactory.Instance().GetWebService(typeof(ILogonBaseService), false)).logonWithLanguage("de");
			typeof(LogonManager).GetField("m_logonDto", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, logon);
		}

		/// <summary>The main window, shown, with ShopPlugin registered and active.</summary>
		public static FormContainer MainWindow()
		{
			SignIn();
			FormContainer main = (FormContainer)FormFactory.Instance().GetFormContainer();
			if (!main.Visible)
			{
				main.Show();
				// A closed main window took the plugin's tool strip with it.
				PluginAbstract<ShopPlugin> plugin = ShopPlugin.Instance();
				plugin.MenuToolStrip = new ShopPlugin.Strip();
				List<IPlugin> registered = (List<IPlugin>)typeof(PluginLoader).GetField("m_RegisteredPluginList", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
				if (!registered.Contains(plugin))
					registered.Add(plugin);
				plugin.Register(main);
				typeof(PluginLoader).GetField("m_ActivePlugin", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
				PluginLoader.ActivePlugin = plugin;
			}
			Pump(() => false, 300);
			return main;
		}

		/// <summary>Runs the message loop until the condition holds (true) or the time is up (false).</summary>
		public static bool Pump(Func<bool> done, int milliseconds = 5000)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!done())
			{
				if (watch.ElapsedMilliseconds > milliseconds)
					return false;
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
			return true;
		}

		/// <summary>
		/// Opens a modal form through open and runs body on it in its modal loop; the form is closed
		/// afterwards and an error of body is thrown here.
		/// </summary>
		public static void Modal<T>(Action open, Action<T> body) where T : Form
		{
			Exception error = null;
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += delegate
			{
				T form = null;
				foreach (Form f in Application.OpenForms)
					if (f is T && f.Visible)
						form = (T)f;
				if (form == null)
					return;
				timer.Stop();
				try
				{
					Pump(() => false, 300);
					body(form);
				}
				catch (Exception e)
				{
					error = e;
				}
				form.Close();
			};
			timer.Start();
			open();
			timer.Dispose();
			if (error != null)
				throw new TargetInvocationException(error);
		}

		/// <summary>The value of a private field (of the type or a base type).</summary>
		public static T Get<T>(object owner, string field)
		{
			Type type = owner.GetType();
			while (type.GetField(field, Private) == null)
				type = type.BaseType;
			return (T)type.GetField(field, Private).GetValue(owner);
		}

		public static object Call(object owner, string method, params object[] args)
		{
			return owner.GetType().GetMethod(method, Private).Invoke(owner, args);
		}

		/// <summary>Clicks the button, showing the tab pages it is on first.</summary>
		public static void Click(Button button)
		{
			for (Control c = button; c != null; c = c.Parent)
				if (c is TabPage)
					((TabControl)c.Parent).SelectedTab = (TabPage)c;
			Pump(() => false, 100);
			button.PerformClick();
		}

		/// <summary>A shown form with the controls one below the other.</summary>
		public static Form Host(params Control[] controls)
		{
			Form form = new Form { ClientSize = new Size(520, 460) };
			int top = 10;
			foreach (Control c in controls)
			{
				c.Location = new Point(30, top);
				top += c.Height + 10;
				form.Controls.Add(c);
			}
			form.Show();
			Pump(() => false, 200);
			return form;
		}
	}
}
