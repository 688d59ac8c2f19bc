using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Com.MelsaTo.FormsFramework.Base;
using Com.MelsaTo.FormsFramework.Factory;
using Com.MelsaTo.FormsFramework.Forms;
using Com.MelsaTo.FormsFramework.GuiConfig;
using Com.MelsaTo.FormsFramework.Utility;
using Com.MelsaTo.FrameworkCommon.Exceptions;
using Com.MelsaTo.UpdateManager.Base.Update;
using LoginForm = Com.MelsaTo.FormsFramework.Forms.Login.Login;

namespace Com.MelsaTo.FormsFramework.AppContext
{
	/// <summary>
	/// Runs the framework for the calling application, which sets ResourceManager up first: the
	/// login, the GUI configuration, the splash, with AutoUpdate the update of the application, the
	/// plugins and the main window. Started with Application.Run, it begins once the message loop
	/// runs and ends the loop when the sign-in fails or an update takes over.
	/// </summary>
	public class FrameworkApplicationContext : ApplicationContext
	{
		private readonly ApplicationArguments m_arguments;

		/// <summary>
		/// Name of the product, shown in titles and error reports.
		/// </summary>
		public static string ProductName { get; set; }

		/// <summary>
		/// Look for updates of the application and the plugins at start.
		/// </summary>
		public static bool AutoUpdate { get; set; }

		public FrameworkApplicationContext(ApplicationArguments arguments)
		{
			m_arguments = arguments;
			Application.Idle += Start;
			Application.ThreadException += ShowError;
		}

		/// <summary>
		/// An exception that escapes an event handler goes to the error report; "Abbrechen"
		/// (Abort) ends the program, "Weiter" goes on.
		/// </summary>
		private void ShowError(object sender, ThreadExceptionEventArgs e)
		{
			if (new ExceptionInfo(e.Exception).ShowDialog() == DialogResult.Abort)
			{
				if (MainForm != null)
				{
					// Closing the main window logs off and ends the program.
					MainForm.Close();
				}
				ExitThread();
			}
		}

		private void Start(object sender, EventArgs e)
		{
			Application.Idle -= Start;

			LoginForm login = new LoginForm(m_arguments);
			login.ShowDialog();
			if (!login.LoginSucessful)
			{
				ExitThread();
				return;
			}
			StartAfterLogin();
		}

		/// <summary>
		/// The sequence after a successful sign-in: GUI configuration, splash, update, plugins and
		/// the main window.
		/// </summary>
		internal void StartAfterLogin()
		{
			GuiConfigHelper.LoadConfig();

			Form splash = FormFactory.Instance().GetSplashForm();
			splash.Show();
			splash.Refresh();
			try
			{
				if (AutoUpdate)
				{
					string exe = Path.GetFileName(Assembly.GetEntryAssembly().Location);
					UpdateClient.ApplicationUpdate("", exe, ResourceManager.ApplicationIcon);
				}
				PluginLoader.LoadPlugins();
			}
			catch (DaltedorStopProcessingException)
			{
				splash.Close();
				ExitThread();
				return;
			}

			MainForm = (Form)FormFactory.Instance().GetFormContainer();
			MainForm.Show();
			// The main window maximizes itself once shown; under Mono that is lost while it is
			// being shown, and it would stay minimized.
			MainForm.WindowState = FormWindowState.Maximized;
		}

		/// <summary>
		/// Starts the application anew in a new process and ends this one; the static state of a
		/// run (plugins, user cache, GUI version) is never reset in place.
		/// </summary>
		public static void Restart()
		{
			// The main window is closed first, so that it logs off (Mono's Application.Exit closes
			// forms without raising FormClosed).
			foreach (Form form in Application.OpenForms)
			{
				if (form is IFormContainer)
				{
					form.Close();
					break;
				}
			}
			Application.Restart();
		}
	}
}
