/*
 * Runs the framework's main window end to end on the Forms message loop and checks what users see.
 * The Started fixture builds a plugin folder and a product config, sets the licence data a sign-in
 * would leave, and runs FrameworkApplicationContext.StartAfterLogin. Window() starts it again
 * whenever a test closed the window or unregistered the second plugin. Tests click menu buttons,
 * tool strip items and dock tabs, then check the active plugin, the shown strip, the info tab,
 * saved settings and message box texts. Guard and Logons stand in for process exit, restart and
 * logoff, and much of the framework's state is reached through private fields by reflection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Com.MelsaTo.Configuration;
using Com.MelsaTo.FormsFramework.AppContext;
using Com.MelsaTo.FormsFramework.Base;
using Com.MelsaTo.FormsFramework.Base.Plugin;
using Com.MelsaTo.FormsFramework.Base.TopMenu;
using Com.MelsaTo.FormsFramework.Configuration;
using Com.MelsaTo.FormsFramework.Controls;
using Com.MelsaTo.FormsFramework.Factory;
using Com.MelsaTo.FormsFramework.Forms;
using Com.MelsaTo.FormsFramework.GuiConfig;
using Com.MelsaTo.FormsFramework.src.Forms.About;
using Com.MelsaTo.FormsFramework.Utility;
using Com.MelsaTo.FormsFramework.WebService.Manager;
using Com.MelsaTo.FrameworkCommon.Constants;
using Com.MelsaTo.FrameworkCommon.Utility;
using Com.MelsaTo.Tests.UpdateManager;
using Com.MelsaTo.WebService;
using Com.MelsaTo.WebService.AdminService;
using Com.MelsaTo.WebService.LogonService;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;
using static Com.MelsaTo.Tests.FormsFramework.FormsEnv;

namespace Com.MelsaTo.Tests.FormsFramework
{
	/// <summary>A second plugin (id SECOND in the product config), so that documents switch between two plugins.</summary>
	public class SecondPlugin : PluginAbstract<SecondPlugin>, IPlugin, IMainMenuConfig, IInfoCenterConfig, ITopMenuConfig
	{
		/// <summary>
		/// Added to the tools menu by the top-menu entry point, with its Tag set to the plugin id;
		/// the tests read Available to see whether it is offered for the active plugin.
		/// </summary>
		internal readonly ToolStripMenuItem Item = new ToolStripMenuItem("Zweites: Protokoll") { Name = "secondLog" };
		/// <summary>
		/// Each config interface points at the instance itself, so the main-menu, info-center and
		/// top-menu hooks of this class are the ones used; Info becomes the default info tab and
		/// Strip the plugin's tool strip.
		/// </summary>
		private SecondPlugin() { MainMenuEntryConfig = this; InfoCenterConfig = this; TopMenuConfig = this; DefaultInfoCenterTabType = typeof(Info); MenuToolStrip = new Strip(); }
		/// <summary>
		/// The entry gets no handler, so a click on it only makes the plugin active; the sub-entry
		/// Beleg reuses an open Doc before making a new one.
		/// </summary>
		public void CreateMenuEntries(IFormContainer c)
		{
			MainMenuManager.AddMainMenuEntry("Zweites", null, null, typeof(SecondPlugin));
			MainMenuManager.AddMainMenuSubEntry("Zweites", "Beleg", null, delegate { FormContainer.ShowContent(FormContainer.GetContent(typeof(Doc)) ?? new Doc()); }, typeof(SecondPlugin));
		}
		/// <summary>
		/// Removed by the entry's text, which is why an unregistered plugin's button leaves the
		/// main menu.
		/// </summary>
		public void RemoveMenuEntries() { MainMenuManager.RemoveMainMenuEntry("Zweites"); }
		public void CreateInfoCenterPages() { InfoCenterManager.AddTabPage(new Info()); }
		/// <summary>
		/// Top-menu overload: the item is tagged with PluginId and added under the tools menu; the
		/// tests expect it to be available only while this plugin is active.
		/// </summary>
		public void CreateMenuEntries()
		{
			Item.Tag = PluginId;
			TopMenuManager.AddMenuItems(new List<ToolStripItem> { Item }, "toolsToolStripMenuItem");
			Item.Visible = true;
		}
		/// <summary>
		/// HideOnClose hides the document on close instead of disposing it, so GetContent can still
		/// find it for the next click on Beleg.
		/// </summary>
		internal class Doc : DaltedorDockContent { public Doc() { Text = "Beleg"; ShowHint = DockState.Document; HideOnClose = true; } }
		internal class Info : DaltedorDockContent { public Info() { Text = "Zweites"; } }
		/// <summary>
		/// Only the strip's identity matters to the tests, which compare it with the strip shown in
		/// the menu split container.
		/// </summary>
		private class Strip : MenuToolStripBase { public Strip() { ToolStripBase = new ToolStrip(new ToolStripButton("Prüfen")); } }
	}

	/// <summary>The plugin of a licence with an exception (PRO).</summary>
	public class ProPlugin : PluginAbstract<ProPlugin>, IPlugin { private ProPlugin() { } }

	/// <summary>
	/// Tests in the same xUnit collection do not run in parallel, which these need, as they share
	/// one message loop and the framework's static state.
	/// </summary>
	[Collection("Forms")]
	public class MainWindowTests : IClassFixture<MainWindowTests.Started>
	{
		/// <summary>
		/// Flags for the framework's private static fields; PostClick adds Public to reach
		/// XplatUI.PostMessage.
		/// </summary>
		private const BindingFlags Static = BindingFlags.NonPublic | BindingFlags.Static;
		private readonly Started m_started;

		public MainWindowTests(Started started) { m_started = started; }

		/// <summary>
		/// The start's sequence begun behind the licence check: the state a sign-in leaves (licence
		/// data set here), then FrameworkApplicationContext.StartAfterLogin with a product config of
		/// the example plugin, this assembly's SecondPlugin, PRO (licensed with an exception) and OTHER
		/// (not licensed). The release notes at the first start are ticked "don't show again".
		/// </summary>
		public sealed class Started : IDisposable
		{
			/// <summary>
			/// Dir comes from TestUtil.NewFolder and holds the product config and the plugins
			/// folder; ReleaseFile and Language are set in the constructor and removed in Dispose.
			/// </summary>
			public readonly string Dir = TestUtil.NewFolder(), ReleaseFile, Language;
			/// <summary>
			/// Texts of the message boxes answered during the latest Start; after the first start
			/// they hold the PRO licence exception.
			/// </summary>
			public List<string> Boxes;
			/// <summary>
			/// Null until a release-info dialog is seen; the ?? in Start keeps the first value
			/// across later restarts, and it becomes false if no dialog showed.
			/// </summary>
			public bool? ReleaseInfoAtStart;
			/// <summary>The active plugin, and whether the auto-hide strip was behind the panes, right after the start.</summary>
			public IPlugin ActiveAtStart;
			public bool StripBehindAtStart;
			/// <summary>
			/// Kept so the next Start can unhook this context's ShowError from
			/// Application.ThreadException.
			/// </summary>
			private FrameworkApplicationContext m_context;

			/// <summary>
			/// Order matters: the example plugin and its config are copied first, then the product
			/// config is written, then the saved release-info options are deleted, so the first
			/// Start finds everything and treats the release notes as new.
			/// </summary>
			public Started()
			{
				Pump(() => true); // FormsEnv sets up the calling application
				string plugins = Directory.CreateDirectory(Path.Combine(Dir, "plugins")).FullName;
				// Takes the first built Example.Plugin.dll below the example folder whose path
				// doesn't contain obj; First throws if nothing is built.
				string example = Directory.GetFiles(Path.Combine(Root, "example"), "Example.Plugin.dll", SearchOption.AllDirectories).First(f => !f.Contains("obj"));
				File.Copy(example, Path.Combine(plugins, "Example.Plugin.dll"));
				UpdateEnv.WriteConfig(Path.Combine(plugins, "Example.Plugin.dll"), "1.0.0.0");
				File.WriteAllText(Path.Combine(plugins, "ReleaseInfo_Beispiel.txt"), "Beispiel 1.0: Aufträge erfassen.");
				string self = typeof(SecondPlugin).Assembly.Location;
				// Two assemblies: the copied example dll with its release info file, and this test
				// assembly with SECOND, PRO and OTHER; OTHER's class name x names no type and
				// OTHER is not in the licence.
				File.WriteAllText(Path.Combine(Dir, "ProductConfig.xml"), "<product><assembly path=\"" + plugins + "\" name=\"Example.Plugin.dll\">"
					+ "<plugin id=\"EXAMPLE\" name=\"Beispiel\" fullclassname=\"Example.Plugin.ExamplePlugin\" releaseInfoFile=\"ReleaseInfo_Beispiel.txt\"/></assembly>"
					+ "<assembly path=\"" + Path.GetDirectoryName(self) + "\" name=\"" + Path.GetFileName(self) + "\"><plugin id=\"SECOND\" name=\"Zweites\" fullclassname=\"" + typeof(SecondPlugin).FullName + "\"/>"
					+ "<plugin id=\"PRO\" name=\"Profi\" fullclassname=\"" + typeof(ProPlugin).FullName + "\"/><plugin id=\"OTHER\" name=\"Nicht lizenziert\" fullclassname=\"x\"/></assembly></product>");
				// Placed beside the entry assembly; the on-demand dialog shows it as the tab
				// releaseInfo.
				ReleaseFile = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "releaseInfo.chm");
				File.WriteAllText(ReleaseFile, "Release notes");
				// Without saved options the start counts as the first, so the release-info dialog
				// appears with its suppress panel.
				File.Delete(ApplicationConstants.m_ReleaseInfoOptions);
				// A language folder beside the framework (the test runner copies it elsewhere).
				Language = Path.Combine(Path.GetDirectoryName(typeof(FormContainer).Assembly.Location), "fr");
				// Language stays null when the fr folder already existed, so Dispose deletes only
				// a folder made here.
				Language = Directory.Exists(Language) ? null : Directory.CreateDirectory(Language).FullName;
				Start("anna");
			}

			/// <summary>
			/// Each call tears down the previous window and plugins, signs in as the given user,
			/// and starts a new context through to an idle main window.
			/// </summary>
			public void Start(string user)
			{
				Fresh();
				SignIn();
				// Set after SignIn, so the user named in the status bar, the about dialog and the
				// feedback mail is the one passed here.
				LogonCredentials.WSLogonUserName = user;
				LogonCredentials.WSLogonPassword = user + "-pw";
				// Nulls the private user cache so nothing cached for the previous user carries
				// into this start.
				typeof(UserCacheManager).GetField("m_userCache", Static).SetValue(null, null);
				// EXAMPLE is licensed with invoice type 1, SECOND with the default 0, PRO with an
				// exception, OTHER not at all; the tests expect only EXAMPLE and SECOND
				// registered, PRO's message in a box, and PRO and OTHER still available.
				LogonManager.LogonDto.licenceDto = new LicenceDto
				{
					pluginDtoList = new[] { new LicencePluginDto { pluginId = "EXAMPLE", invoiceType = 1 }, new LicencePluginDto { pluginId = "SECOND" }, new LicencePluginDto { pluginId = "PRO" } },
					pluginExceptionDtoList = new[] { new PluginExceptionDto { pluginId = "PRO", message = "Lizenz abgelaufen" } }
				};
				ResourceManager.ProductConfig = new FileInfo(Path.Combine(Dir, "ProductConfig.xml"));
				CultureManager.LoadCultureSettings();
				FrameworkApplicationContext.AutoUpdate = false;
				// One process has one context: the error report of the one before is left out.
				if (m_context != null)
					Application.ThreadException -= (ThreadExceptionEventHandler)Delegate.CreateDelegate(typeof(ThreadExceptionEventHandler), m_context, "ShowError");
				FrameworkApplicationContext context = m_context = new FrameworkApplicationContext(new ApplicationArguments());
				// The login that the context starts first is left out: the sign-in is set above.
				Application.Idle -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), context, "Start");
				// Every box during the start is answered OK and its text kept for Boxes.
				using (MessageBoxes boxes = new MessageBoxes(t => DialogResult.OK))
				{
					Modal<ReleaseInfo>(() =>
					{
						context.StartAfterLogin();
						// Pumps for up to 20000 ms until neither the splash form nor the
						// release-info dialog is open.
						Pump(() => !Application.OpenForms.OfType<Form>().Any(f => f is SplashForm || f is ReleaseInfo), 20000);
					}, info =>
					{
						ReleaseInfoAtStart = ReleaseInfoAtStart ?? Get<Panel>(info, "panelSuppress").Visible;
						// Ticked so the saved options suppress the dialog on the next start, which
						// the release-info test checks.
						Get<CheckBox>(info, "checkBoxSuppress").Checked = true;
					});
					Boxes = boxes.Texts;
				}
				ReleaseInfoAtStart = ReleaseInfoAtStart ?? false;
				ActiveAtStart = PluginLoader.GetActivePlugin;
				// True when the dock panel's last child control is the auto-hide strip.
				StripBehindAtStart = Main.dockPanel1.Controls[Main.dockPanel1.Controls.Count - 1] is AutoHideStripBase;
				// A normal window over the primary screen gives the dock tabs a known size; the
				// 300 ms pump lets layout finish.
				Main.WindowState = FormWindowState.Normal;
				Main.Bounds = Screen.PrimaryScreen.Bounds;
				Pump(() => false, 300);
			}

			/// <summary>No main window and no plugins, as at the start of a process.</summary>
			private static void Fresh()
			{
				// The guard is open while the old window is disposed, so an Application.Exit
				// raised meanwhile is cancelled instead of ending the test process.
				using (new Guard())
				{
					Form old = Get<Form>(FormFactory.Instance(), "m_formContainer");
					if (old != null)
						old.Dispose();
				}
				// Each registered plugin's singleton field on its generic base type is nulled
				// before the list is cleared, so the next start builds new plugin instances.
				IList registered = (IList)typeof(PluginLoader).GetField("m_RegisteredPluginList", Static).GetValue(null);
				foreach (IPlugin plugin in registered)
					plugin.GetType().BaseType.GetField("pluginInstance", Static).SetValue(null, null);
				registered.Clear();
				((Hashtable)typeof(FormsUtil).GetField("_formsHt", Static).GetValue(null)).Clear();
				((IList)typeof(PluginLoader).GetField("m_AvailablePluginList", Static).GetValue(null)).Clear();
				// With no active plugin left, the next start picks its own.
				typeof(PluginLoader).GetField("m_ActivePlugin", Static).SetValue(null, null);
			}

			public void Dispose()
			{
				// Disposing the last window here also runs under a guard.
				Fresh();
				File.Delete(ReleaseFile);
				if (Language != null)
					Directory.Delete(Language);
			}
		}

		/// <summary>The repository's root, above the tests' build folder.</summary>
		private static readonly string Root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(new Uri(typeof(Started).Assembly.CodeBase).LocalPath), "../../../.."));

		/// <summary>The main window made last (FormFactory would make a new one once it is closed).</summary>
		private static FormContainer Main { get { return Get<FormContainer>(FormFactory.Instance(), "m_formContainer"); } }

		/// <summary>The main window with both plugins, started anew if a test closed it.</summary>
		private FormContainer Window()
		{
			// Restarts when the window or its menu is gone or SecondPlugin was unregistered, which
			// UnregisteredPluginLeavesTheMenuAndTheRegistry leaves behind.
			if (Main == null || Main.IsDisposed || Get<Control>(Main, "m_Menu").IsDisposed || !PluginLoader.IsPluginRegistered(typeof(SecondPlugin)))
				m_started.Start("anna");
			return Main;
		}

		/// <summary>
		/// Looks up a menu item by its field name on the main window.
		/// </summary>
		private static ToolStripMenuItem Item(string name) { return Get<ToolStripMenuItem>(Main, name); }

		/// <summary>Clicks the main-menu button (entry or sub-entry) with that text.</summary>
		private static void MenuButton(string text)
		{
			Control menu = Get<Control>(Main, "m_Menu");
			// Searches all panels of the menu; First throws if no button has that text, and the
			// 300 ms pump lets the click's handlers and layout run.
			menu.Controls.OfType<Panel>().SelectMany(p => p.Controls.OfType<Button>()).First(b => b.Text == text).PerformClick();
			Pump(() => false, 300);
		}

		/// <summary>
		/// The current singleton; after a restart this is a new instance.
		/// </summary>
		private static SecondPlugin Second { get { return (SecondPlugin)SecondPlugin.Instance(); } }

		/// <summary>
		/// Reads the public MenuToolStrip property on the plugin's runtime type and returns its
		/// ToolStrip.
		/// </summary>
		private static ToolStrip StripOf(IPlugin plugin) { return ((IMenuToolStrip)plugin.GetType().GetProperty("MenuToolStrip").GetValue(plugin)).ToolStrip; }

		/// <summary>
		/// Null when the upper panel has no control named menuToolStrip or it is not a ToolStrip.
		/// </summary>
		private static ToolStrip CurrentStrip { get { return Get<SplitContainer>(Main, "splitContainerMenu").Panel1.Controls["menuToolStrip"] as ToolStrip; } }

		/// <summary>
		/// Stands in for the end of the process. As the first open form it sees Application.Exit
		/// first, counts and cancels it, so nothing else closes; Application.Restart then starts a
		/// recorder in place of mono, whose command line is Restarted.
		/// </summary>
		private sealed class Guard : Form
		{
			/// <summary>
			/// Field of an internal type looked up by name; its value is saved in m_mono and put
			/// back in Dispose.
			/// </summary>
			private static readonly FieldInfo Mono = typeof(Form).Assembly.GetType("System.MonoToolsLocator").GetField("Mono");
			/// <summary>
			/// The list behind Application.OpenForms, so the guard can be put first without ever
			/// being shown.
			/// </summary>
			private readonly ArrayList m_forms = (ArrayList)typeof(ReadOnlyCollectionBase).GetProperty("InnerList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Application.OpenForms);
			private readonly object m_mono = Mono.GetValue(null);
			private readonly string m_args = Path.Combine(TestUtil.NewFolder(), "args");
			public int Exits;

			public Guard()
			{
				// The script writes all its arguments to the file m_args, which Restarted waits
				// for.
				File.WriteAllText(m_args + ".sh", "#!/bin/sh\necho \"$@\" > " + m_args + "\n");
				// Waits for chmod so the script is executable before any restart can run it.
				Process.Start("chmod", "+x " + m_args + ".sh").WaitForExit();
				Mono.SetValue(null, m_args + ".sh");
				// Locked on OpenForms while its inner list changes.
				lock (Application.OpenForms)
					m_forms.Insert(0, this);
				// Only closings from Application.Exit are counted and cancelled; other close
				// reasons pass through.
				FormClosing += (s, e) => { if (e.CloseReason == CloseReason.ApplicationExitCall) { Exits++; e.Cancel = true; } };
			}

			/// <summary>
			/// Pumps up to 5000 ms for the script's output; null means no restart happened.
			/// </summary>
			public string Restarted { get { Pump(() => File.Exists(m_args), 5000); return File.Exists(m_args) ? File.ReadAllText(m_args) : null; } }

			/// <summary>
			/// Removes itself from the open forms and puts the saved value back before the base
			/// dispose.
			/// </summary>
			protected override void Dispose(bool disposing)
			{
				lock (Application.OpenForms)
					m_forms.Remove(this);
				Mono.SetValue(null, m_mono);
				base.Dispose(disposing);
			}
		}

		/// <summary>The logon service, counting logoffs.</summary>
		private sealed class Logons : ILogonBaseService
		{
			/// <summary>
			/// Captured before the constructor puts this wrapper into the factory's private service
			/// table, so calls pass on to the service that was there.
			/// </summary>
			private readonly ILogonBaseService m_service = (ILogonBaseService)ServiceFactory.Instance().GetWebService(typeof(ILogonBaseService));
			public int Logoffs;
			public Logons() { ((IDictionary)Get<object>(ServiceFactory.Instance(), "m_services"))[typeof(ILogonBaseService)] = this; }
			public LogonDto logonWithLanguage(string language) { return m_service.logonWithLanguage(language); }
			/// <summary>
			/// Counted after the call returns, so a logoff that throws is not counted.
			/// </summary>
			public void logoff() { m_service.logoff(); Logoffs++; }
			public Com.MelsaTo.WebService.LogonService.ExceptionDto saveLicenceKey(string key) { return m_service.saveLicenceKey(key); }
		}

		/// <summary>The answer Yes to every question, the menu item clicked, and Restart caught.</summary>
		private static string ClickAndRestart(ToolStripMenuItem item, Logons logons, List<string> questions = null)
		{
			// Every question is answered Yes; the click must raise Application.Exit twice, both
			// cancelled, log off once and leave the window disposed or hidden; the returned text
			// is the restart's command line.
			using (Guard guard = new Guard())
			using (MessageBoxes boxes = new MessageBoxes(t => DialogResult.Yes))
			{
				item.PerformClick();
				string restarted = guard.Restarted;
				Assert.Equal(2, guard.Exits);
				Assert.Equal(1, logons.Logoffs);
				Assert.True(Main.IsDisposed || !Main.Visible);
				if (questions != null)
					questions.AddRange(boxes.Texts);
				return restarted;
			}
		}

		[Fact]
		public void StartLoadsOnlyTheLicensedPluginsOfTheProductConfigIntoTheMainWindow()
		{
			Window();
			Assert.Contains(m_started.Boxes, t => t.StartsWith("Das Plugin <Profi> konnte nicht geladen werden.") && t.Contains("Lizenz abgelaufen"));
			// PRO is left out by its licence exception and OTHER by its missing licence;
			// InvoiceType is 1 for EXAMPLE and 0 for SECOND.
			Assert.Equal(new[] { "EXAMPLE Beispiel 1", "SECOND Zweites 0" }, PluginLoader.RegisteredPlugins().Select(p => p.PluginId + " " + p.PluginName + " " + p.InvoiceType));
			Assert.Equal("1.0.0.0", PluginLoader.RegisteredPlugins()[0].PluginVersion);
			Assert.True(PluginLoader.IsPluginAvailable("OTHER") && PluginLoader.IsPluginAvailable("PRO"));
			Assert.Equal("Nicht lizenziert", PluginLoader.GetPluginNameById("OTHER"));
			Control menu = Get<Control>(Main, "m_Menu");
			// Reversed before comparing, as the panel's Controls collection holds Zweites first.
			Assert.Equal(new[] { "Beispiel", "Zweites" }, Get<Panel>(menu, "panelEntries").Controls.OfType<Button>().Select(b => b.Text).Reverse());
			// Beispiel's entry is open after the start, showing its single sub-entry.
			Assert.Equal("Auftrag erfassen", Get<Panel>(menu, "panelItems").Controls.OfType<Button>().Single().Text);
			Assert.NotNull(InfoCenterManager.GetTabPage(typeof(SecondPlugin.Info)));
			Assert.NotNull(InfoCenterManager.GetTabPage(PluginLoader.RegisteredPlugins()[0].GetType().Assembly.GetType("Example.Plugin.ExampleInfoPage")));
		}

		[Fact]
		public void StatusBarNamesCustomerMandantAndUser()
		{
			Window();
			Assert.Equal("Kunde: 10001, Mandant: M01, User: anna", Get<ToolStripStatusLabel>(Get<StatusStripBottom>(Main, "statusStripBottom1"), "labelInformation").Text);
		}

		[Fact]
		public void StartShowsThePanesWithTheFirstEntrysPluginActive()
		{
			Window();
			Assert.True(m_started.StripBehindAtStart);
			Assert.Equal("EXAMPLE", m_started.ActiveAtStart.PluginId);
			// An entry without a handler makes its plugin the active one too.
			MenuButton("Zweites");
			Assert.Same(Second, PluginLoader.GetActivePlugin);
			Assert.Same(StripOf(Second), CurrentStrip);
		}

		/// <summary>Clicks the control through the message loop, as the mouse does (Mono's XplatUI).</summary>
		private static void PostClick(Control control)
		{
			Type xplat = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUI"), msg = typeof(Form).Assembly.GetType("System.Windows.Forms.Msg");
			MethodInfo post = xplat.GetMethod("PostMessage", Static | BindingFlags.Public, null, new[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null);
			foreach (int button in new[] { 0x201, 0x202 }) // WM_LBUTTONDOWN, WM_LBUTTONUP at (5, 5)
				post.Invoke(null, new object[] { control.Handle, Enum.ToObject(msg, button), (IntPtr)(button == 0x201 ? 1 : 0), (IntPtr)0x00050005 });
		}

		[Fact]
		public void ErrorOfAPluginHandlerOpensTheErrorReportThatGoesOnOrEnds()
		{
			Window();
			// A sub-entry whose handler throws, added to the example's entry.
			MainMenuManager.AddMainMenuSubEntry("Beispiel", "Fehler", null, delegate { throw new InvalidOperationException("Fehler im Plugin"); }, null);
			MenuButton("Beispiel");
			Logons logons = new Logons();
			foreach (string answer in new[] { "buttonNext", "buttonClose" })
				using (Guard guard = new Guard())
				{
					bool shown = false;
					Button item = Get<Control>(Main, "m_Menu").Controls.OfType<Panel>().SelectMany(p => p.Controls.OfType<Button>()).First(b => b.Text == "Fehler");
					Modal<ExceptionInfo>(() =>
					{
						// Posted instead of PerformClick, so the exception is raised inside the
						// message loop, where Application.ThreadException handles it.
						PostClick(item);
						Pump(() => shown && !Application.OpenForms.OfType<ExceptionInfo>().Any());
					}, info =>
					{
						shown = true;
						Assert.Contains("Fehler im Plugin", Get<TextBox>(info, "textBoxErrorMessage").Text);
						Get<Button>(info, answer).PerformClick();
					});
					Assert.True(shown);
					// "Weiter" goes on; "Abbrechen" closes the main window, which logs off and exits.
					Assert.Equal(answer == "buttonNext", !Main.IsDisposed && Main.Visible);
					Assert.Equal(answer == "buttonNext" ? 0 : 1, logons.Logoffs);
					Assert.Equal(answer == "buttonNext" ? 0 : 1, guard.Exits);
				}
		}

		[Fact]
		public void ExampleOrderLogsItsEnteredPositionsOnly()
		{
			Window();
			MenuButton("Beispiel");
			MenuButton("Auftrag erfassen");
			Control order = (Control)Main.dockPanel1.ActiveDocument;
			ToolStrip strip = StripOf(PluginLoader.GetActivePlugin);
			// tsbNew starts an empty order before the fields are filled.
			strip.Items["tsbNew"].PerformClick();
			Get<TextBox>(order, "m_order").Text = "123456";
			Get<TextBox>(order, "m_customerName").Text = "Alpha Metall AG";
			// Index 1 is the country the expected log text names.
			Get<ComboBox>(order, "m_country").SelectedIndex = 1;
			// A new row, left blank.
			((System.ComponentModel.IBindingList)Get<DataGridView>(order, "m_positions").DataSource).AddNew();
			strip.Items["tsbSave"].PerformClick();
			// The log is the first list item on the example's info page.
			ListBox log = Get<ListBox>(InfoCenterManager.GetTabPage(order.GetType().Assembly.GetType("Example.Plugin.ExampleInfoPage")), "m_log");
			Assert.Contains("Auftrag 123456 für Alpha Metall AG nach Deutschland, 1 Position(en)", (string)log.Items[0]);
		}

		[Fact]
		public void SwitchingDocumentsSwitchesToolStripTopMenuAndInfoTab()
		{
			Window();
			MenuButton("Beispiel");
			MenuButton("Auftrag erfassen");
			IPlugin example = PluginLoader.GetActivePlugin;
			IDockContent order = Main.dockPanel1.ActiveDocument;
			Assert.Equal("EXAMPLE", example.PluginId);
			MenuButton("Zweites");
			MenuButton("Beleg");
			Assert.Same(Second, PluginLoader.GetActivePlugin);
			Assert.Same(StripOf(Second), CurrentStrip);
			Assert.True(Second.Item.Available);
			// The second plugin's info tab is the active content of its pane.
			Assert.Same(InfoCenterManager.GetTabPage(typeof(SecondPlugin.Info)), InfoCenterManager.GetTabPage(typeof(SecondPlugin.Info)).DockHandler.Pane.ActiveContent);

			// A click on the order's tab.
			DockPaneStripBase strip = order.DockHandler.Pane.Controls.OfType<DockPaneStripBase>().Single();
			MethodInfo hit = strip.GetType().GetMethod("HitTest", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(System.Drawing.Point) }, null);
			// Scans the strip's middle row from the left until HitTest gives the order's index
			// among the pane's displayed contents; First throws if no point hits it.
			System.Drawing.Point p = Enumerable.Range(0, strip.Width).Select(x => new System.Drawing.Point(x, strip.Height / 2)).First(q => (int)hit.Invoke(strip, new object[] { q }) == order.DockHandler.Pane.DisplayingContents.IndexOf(order));
			Cursor.Position = strip.PointToScreen(p);
			// The mouse-down is called directly with the found point, the cursor having been moved
			// there first.
			Call(strip, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
			Pump(() => false, 300);
			Assert.Same(example, PluginLoader.GetActivePlugin);
			Assert.Same(StripOf(example), CurrentStrip);
			Assert.False(Second.Item.Available);
			// The pane holding the second plugin's info tab now shows the example's info page.
			Assert.Equal("ExampleInfoPage", InfoCenterManager.GetTabPage(typeof(SecondPlugin.Info)).DockHandler.Pane.ActiveContent.GetType().Name);
		}

		[Fact]
		public void TransactionCounterShowsWhatTheServerHasLeft()
		{
			Window();
			MenuButton("Beispiel");
			MenuButton("Auftrag erfassen");
			// Fetched from the same service the framework asks, so both see the same numbers.
			PluginTransactionDto t = ((IAdminBaseService)ServiceFactory.Instance().GetWebService(typeof(IAdminBaseService))).getPluginTransaction("EXAMPLE");
			Func<ToolStripControlHost> host = () => CurrentStrip.Items["menuToolStripCounter"] as ToolStripControlHost;
			// The counter appears only after the background worker finishes, hence the wait.
			Assert.True(Pump(() => host() != null));
			Assert.Equal((int)Math.Max(0, t.totalTransactions.Value - t.usedTransactions.Value), ((CounterLib.Counter)host().Control).Value);
			Assert.Equal("Verfügbare Transaktionen.", host().ToolTipText);

			// Pointing at the counter shows the hand; a click opens the shop page, which fails at
			// Process.Start, as there is no browser here.
			CounterLib.Counter counter = (CounterLib.Counter)host().Control;
			Call(counter, "OnMouseEnter", EventArgs.Empty);
			Assert.Equal(Cursors.Hand, Main.Cursor);
			Call(counter, "OnMouseLeave", EventArgs.Empty);
			Assert.Equal(Cursors.Default, Main.Cursor);
			// The handler's exception arrives wrapped, so InnerException is the one thrown from
			// the click.
			Exception click = Assert.ThrowsAny<Exception>(() => Call(counter, "OnClick", EventArgs.Empty)).InnerException;
			Assert.Contains("Process.Start", click.StackTrace);
			Assert.Contains("FormContainer.host_Click", click.StackTrace);
		}

		[Fact]
		public void CounterFloorsAtZeroAndWidensPastFiveDigits()
		{
			FormContainer main = Window();
			ToolStrip strip = new ToolStrip();
			foreach (long used in new long[] { 120, 1 })
			{
				// Used 120 of 100 gives -20, floored to 0 with 5 digits; used 1 of 1000000 gives
				// 999999, which needs 6 digits.
				PluginTransactionDto dto = new PluginTransactionDto { totalTransactions = used == 1 ? 1000000 : 100, usedTransactions = used };
				// Calls the completion handler directly with a result list of strip and DTO,
				// without running the worker.
				Call(main, "backgroundWorkerTransactionCounter_RunWorkerCompleted", null, new System.ComponentModel.RunWorkerCompletedEventArgs(new List<object> { strip, dto }, null, false));
				CounterLib.Counter counter = (CounterLib.Counter)((ToolStripControlHost)strip.Items["menuToolStripCounter"]).Control;
				Assert.Equal(used == 1 ? "999999 6" : "0 5", counter.Value + " " + counter.DigitCount);
			}
		}

		[Fact]
		public void LanguageIsSavedAndTheProgramRestarts()
		{
			Window();
			// The first language not checked, so the click is a change; its Tag holds the
			// CultureInfo saved.
			ToolStripMenuItem other = Item("languageToolStripMenuItem").DropDownItems.OfType<ToolStripMenuItem>().First(i => !i.Checked);
			System.Globalization.CultureInfo before = CultureManager.SelectedCulture;
			string file = Path.Combine(ApplicationConstants.m_ApplicationPath, "CultureSettings.xml");
			try
			{
				// The restart's command line must contain the path of the running program.
				Assert.Contains(Environment.GetCommandLineArgs()[0], ClickAndRestart(other, new Logons()));
				Assert.Contains("<Culture>" + ((System.Globalization.CultureInfo)other.Tag).Name + "</Culture>", File.ReadAllText(file));
			}
			finally
			{
				// The culture and the settings file are put back even when an assertion fails.
				CultureManager.SelectedCulture = before;
				File.Delete(file);
			}
		}

		[Fact]
		public void CompactLayoutIsSavedAndTheProgramRestarts()
		{
			Window();
			// The professional layout is the one checked before the switch.
			Assert.True(Item("toolStripMenuItemLayout").Available && Item("toolStripMenuItemProfessional").Checked);
			try
			{
				Assert.NotNull(ClickAndRestart(Item("toolStripMenuItemCompact"), new Logons()));
				Assert.Equal("true", Config.GetConfiguration(ApplicationConstants.m_UserConfigFileName).GetSettingValue("ClientLayout", "ForceCompact"));
			}
			finally
			{
				Config config = Config.GetConfiguration(ApplicationConstants.m_UserConfigFileName);
				// Reset to false so later starts use the normal layout again.
				config.SetSettingValue("ClientLayout", "ForceCompact", "false");
				config.Save();
			}
		}

		[Fact]
		public void HelpLocationIsSavedOnYesAndCleared()
		{
			Window();
			ToolStripMenuItem item = Item("hilfeImProgrammVerzeichnisSpeichernToolStripMenuItem");
			Func<string> saved = () => Config.GetConfiguration(ApplicationConstants.m_UserConfigFileName).GetSettingValueOrDefault("ClientHelp", "SaveHelpInProgramPath");
			string before = saved();
			// No first, then Yes: No leaves the item unchecked and the setting as before, Yes
			// checks it and saves True.
			foreach (DialogResult answer in new[] { DialogResult.No, DialogResult.Yes })
				using (MessageBoxes boxes = new MessageBoxes(t => answer))
				{
					item.PerformClick();
					Assert.Contains("Installations-Verzeichnis", boxes.Texts.Single());
					Assert.Equal(answer == DialogResult.Yes, item.Checked);
					Assert.Equal(answer == DialogResult.Yes ? "True" : before, saved());
				}
			// A click on the checked item saves False, outside any MessageBoxes.
			item.PerformClick();
			Assert.Equal("False", saved());
		}

		[Fact]
		public void ReleaseInfoAtStartIsNotShownAgainAndShownOnDemand()
		{
			Window();
			// Set by the first start, where the dialog showed its suppress panel.
			Assert.True(m_started.ReleaseInfoAtStart);
			string saved = File.ReadAllText(ApplicationConstants.m_ReleaseInfoOptions);
			Assert.Contains("<PluginId>EXAMPLE</PluginId>", saved);
			Assert.DoesNotContain("<SuppressOnNextStartup>false", saved);
			bool shown = false;
			// After the ticked suppress, the check shows no dialog.
			Modal<ReleaseInfo>(ReleaseInfoUtil.ShowReleaseInfoIfNecessary, info => shown = true);
			Assert.False(shown);
			Modal<ReleaseInfo>(Item("releaseInformationToolStripMenuItem").PerformClick, info =>
			{
				Assert.False(Get<Panel>(info, "panelSuppress").Visible);
				// On demand the suppress panel is hidden and the general notes come before the
				// example's.
				Assert.Equal(new[] { "releaseInfo", "ReleaseInfo_Beispiel" }, Get<TabControl>(info, "tabControl").TabPages.Cast<TabPage>().Select(p => p.Text));
			});
		}

		[Fact]
		public void ShippedConfigsGiveStartAndExampleTheirVersions()
		{
			// Read from the repository's shipped configs under Root, not from the copies.
			Assert.Equal("1.0.0.0", AssemblyUtil.GetVersionFromAppConfig("Start", "App", Root));
			Assert.Equal("1.0.0.0", AssemblyUtil.GetVersionFromAppConfig("example/Example.Plugin", "Example.Plugin.dll", Root));
		}

		[Fact]
		public void AboutNamesProductSignInAndPluginVersions()
		{
			Window();
			Modal<AboutDialog>(Item("überToolStripMenuItem").PerformClick, about =>
			{
				Assert.Contains("Kunde: 10001, Mandant: M01, User: anna", Get<Label>(about, "labelProduct").Text);
				// The framework's assembly version, the example's configured version, and the
				// second plugin's own version, in that order.
				Assert.Equal(new[] { "Framework " + typeof(AboutDialog).Assembly.GetName().Version, "Beispiel 1.0.0.0", "Zweites " + Second.PluginVersion },
					Get<ListView>(about, "listViewVersions").Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text));
			});
		}

		[Fact]
		public void FeedbackIsMailedToTheFeedbackAddress()
		{
			Window();
			// Mail settings are set and a local SMTP server records the dialogue as its result.
			ErrorReportTests.MailSettings(true);
			Task<string> smtp = ErrorReportTests.SmtpServer();
			Modal<Feedback>(Item("anregungenIdeenFeedbackToolStripMenuItem").PerformClick, feedback =>
			{
				Get<TextBox>(feedback, "textBoxMessage").Text = "Bitte Strg+S auch im Beleg.";
				Get<Button>(feedback, "buttonSend").PerformClick();
				// Waits up to 15000 ms for the server to finish before checking the status text.
				Assert.True(Pump(() => smtp.IsCompleted, 15000));
				Assert.Equal("Die E-Mail wurde erfolgreich versendet.", Get<Label>(feedback, "labelStatus").Text);
			});
			Assert.Contains("RCPT TO:<" + LogonManager.GetFeedbackEMail() + ">", smtp.Result);
			// The customer, mandant and user are appended to the message as HTML lines.
			Assert.Contains("Bitte Strg+S auch im Beleg.<br/><br/>Kunde: 10001<br/>Mandant: M01<br/>Benutzername: anna", smtp.Result);
		}

		[Fact]
		public void RepairResetsTheVersionsAndRestarts()
		{
			Window();
			// The configs' texts are kept so finally can write them back.
			string exe = Assembly.GetEntryAssembly().Location + ".config", plugin = Path.Combine(m_started.Dir, "plugins", "Example.Plugin.dll.config");
			string help = Directory.CreateDirectory(Path.Combine(ApplicationConstants.m_ApplicationPath, "help")).FullName, exeConfig = File.ReadAllText(exe), pluginConfig = File.ReadAllText(plugin);
			// A stale help file that the repair must delete.
			File.WriteAllText(Path.Combine(help, "EXAMPLE_de.chm"), "alt");
			try
			{
				Assert.NotNull(ClickAndRestart(Item("reparierenToolStripMenuItem1"), new Logons()));
				Assert.Contains("<value>0.0.0.0</value>", File.ReadAllText(exe));
				Assert.Contains("<value>0.0.0.0</value>", File.ReadAllText(plugin));
				Assert.False(File.Exists(Path.Combine(help, "EXAMPLE_de.chm")));
			}
			finally
			{
				File.WriteAllText(exe, exeConfig);
				File.WriteAllText(plugin, pluginConfig);
			}
		}

		[Fact]
		public void ReloginRestarts()
		{
			Window();
			List<string> questions = new List<string>();
			Assert.NotNull(ClickAndRestart(Item("neuAnmeldenToolStripMenuItem"), new Logons(), questions));
			// A relogin asks exactly one question.
			Assert.Equal(new[] { "Wollen Sie sich neu anmelden?" }, questions);
		}

		[Fact]
		public void SwitchUserForcesTheManualLoginAndRestarts()
		{
			// Started as another user for this test; finally clears the forced manual login and
			// starts again with the default user.
			m_started.Start("bruno");
			try
			{
				Assert.True(Item("benutzerWechselnToolStripMenuItem").Available);
				Assert.NotNull(ClickAndRestart(Item("benutzerWechselnToolStripMenuItem"), new Logons()));
				Assert.True(UserLogonDataHelper.ReadLogonOptions().ForceManualLogin);
			}
			finally
			{
				LogonOptions options = UserLogonDataHelper.ReadLogonOptions();
				options.ForceManualLogin = false;
				UserLogonDataHelper.WriteLogonOptions(options);
				m_started.Start("anna");
			}
		}

		[Fact]
		public void ExitLogsOff()
		{
			Window();
			Logons logons = new Logons();
			using (Guard guard = new Guard())
			{
				// A plain exit raises Application.Exit once, unlike the two of a restart; the pump
				// waits up to 2000 ms for the window to be disposed.
				Item("beendenToolStripMenuItem1").PerformClick();
				Pump(() => Main.IsDisposed, 2000);
				Assert.Equal(1, logons.Logoffs);
				Assert.Equal(1, guard.Exits);
			}
		}

		[Fact]
		public void UnregisteredPluginLeavesTheMenuAndTheRegistry()
		{
			Window();
			// Looked up by the assembly of one of its types.
			Assert.Same(Second, PluginLoader.GetRegisteredPlugin(typeof(SecondPlugin.Doc).Assembly));
			PluginLoader.UnregisterPlugin(typeof(SecondPlugin));
			Assert.False(PluginLoader.IsPluginRegistered(typeof(SecondPlugin)));
			Assert.True(PluginLoader.IsPluginAvailable("SECOND"));
			// The next Window() call starts again, as SecondPlugin is no longer registered.
			Assert.Equal(new[] { "Beispiel" }, Get<Panel>(Get<Control>(Main, "m_Menu"), "panelEntries").Controls.OfType<Button>().Select(b => b.Text));
		}
	}
}
