/*
 * Tests the login dialog and its side dialogs against the test web service. Each test runs inside
 * an ExitGuard, which takes the dialog's Application.Exit calls so the test host keeps running.
 * Open writes the user config and a product config through Prepare and then shows the dialog.
 * Logon goes through the real logon worker, while LoggedOn calls the worker's completion handler
 * directly with a prepared LogonDto. Private controls and methods are reached by name through
 * FormsEnv's Get and Call. Two tests run a thread that calls into libc, so they need Linux, and
 * the network namespace test needs root.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Com.MelsaTo.Configuration;
using Com.MelsaTo.FormsFramework.Base;
using Com.MelsaTo.FormsFramework.Configuration;
using Com.MelsaTo.FormsFramework.Exceptions;
using Com.MelsaTo.FormsFramework.Forms;
using Com.MelsaTo.FormsFramework.Forms.Login;
using Com.MelsaTo.FormsFramework.GuiConfig;
using Com.MelsaTo.FormsFramework.Utility;
using Com.MelsaTo.FormsFramework.WebService.Manager;
using Com.MelsaTo.FrameworkCommon.Base.Security;
using Com.MelsaTo.FrameworkCommon.Constants;
using Com.MelsaTo.Tests.UpdateManager;
using Com.MelsaTo.WebService;
using Com.MelsaTo.WebService.LogonService;
using Xunit;
using static Com.MelsaTo.Tests.FormsFramework.FormsEnv;

namespace Com.MelsaTo.Tests.FormsFramework
{
	[Collection("Forms")]
	public class LoginTests
	{
		/// <summary>
		/// The user config section that holds the connection settings.
		/// </summary>
		private const string Cs = "ConnectionSettings";

		/// <summary>
		/// The first form of the open forms, so it sees Application.Exit first: it counts the call
		/// and cancels it, which leaves every other form (and the test host) alone. On Dispose the
		/// login dialogs still open are closed and the guard leaves.
		/// </summary>
		private sealed class ExitGuard : Form
		{
			public int Exits;
			/// <summary>
			/// The list behind Application.OpenForms, reached by reflection, so that the guard can
			/// be put at its front without being shown.
			/// </summary>
			private readonly ArrayList m_forms = (ArrayList)typeof(ReadOnlyCollectionBase).GetProperty("InnerList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Application.OpenForms);

			public ExitGuard()
			{
				lock (Application.OpenForms)
					m_forms.Insert(0, this);
				// Only closings caused by Application.Exit are counted and cancelled; any other
				// close of the guard goes through.
				FormClosing += (s, e) => { if (e.CloseReason == CloseReason.ApplicationExitCall) { Exits++; e.Cancel = true; } };
			}

			protected override void Dispose(bool disposing)
			{
				// Copied with ToList first, because closing a form removes it from OpenForms
				// during the loop.
				foreach (Login login in Application.OpenForms.OfType<Login>().ToList())
					login.Close();
				lock (Application.OpenForms)
					m_forms.Remove(this);
				base.Dispose(disposing);
			}
		}

		/// <summary>The login dialog as the start opens it, the user config naming host.</summary>
		private static Login Open(string host = "localhost", ApplicationArguments args = null)
		{
			Prepare(host);
			Login login = new Login(args ?? new ApplicationArguments());
			login.Show();
			// Waits up to five seconds for the dialog to become visible.
			Pump(() => login.Visible);
			return login;
		}

		/// <summary>The user config names host; the product config (its partner element with a closing tag) allows registration.</summary>
		private static void Prepare(string host)
		{
			SignIn();
			Config cfg = Config.GetConfiguration(ApplicationConstants.m_UserConfigFileName, false);
			cfg.SetSettingValue(Cs, "Host", host);
			cfg.Save();
			string product = Path.Combine(TestUtil.NewFolder(), "ProductConfig.xml");
			// The partner element is written with a separate closing tag, as the summary requires.
			File.WriteAllText(product, "<product><partner number=\"100\"></partner><registration value=\"true\"/><ondemand url=\"http://localhost/odm\"/></product>");
			ResourceManager.ProductConfig = new FileInfo(product);
		}

		private static T F<T>(Login login, string field) { return Get<T>(login, field); }
		private static string Status(Form form) { return Get<ToolStripStatusLabel>(form, "toolStripLabel").Text; }
		private static string[] Tabs(Login login) { return F<TabControl>(login, "tabLoginControl").TabPages.Cast<TabPage>().Select(p => p.Text).ToArray(); }
		/// <summary>
		/// Reloads the config from disk on each call, so it sees what the dialog saved.
		/// </summary>
		private static string Setting(string name) { return Config.GetConfiguration(ApplicationConstants.m_UserConfigFileName, false).GetSettingValue(Cs, name); }

		/// <summary>Clicks Anmelden with these credentials and waits for the logon worker.</summary>
		private static void Logon(Login login, string customer, string user, string password)
		{
			F<TextBox>(login, "txtCustomer").Text = customer;
			F<TextBox>(login, "txtUser").Text = user;
			F<TextBox>(login, "txtPassword").Text = password;
			F<Button>(login, "btnLogin").PerformClick();
			// Waits up to fifteen seconds for the worker to finish; the 200 ms pump that follows
			// lets the completion handler's UI changes show.
			Pump(() => !F<BackgroundWorker>(login, "backgroundWorkerLogon").IsBusy, 15000);
			Pump(() => false, 200);
		}

		/// <summary>
		/// What the logon worker hands over once the server accepted the user and the licence: the
		/// test sets it itself (the stand-in refuses every licence), with the credentials and the
		/// LogonDto as DoLogonProcess and LogonManager would hold them.
		/// </summary>
		private static void LoggedOn(Login login, LogonDto logon, params string[] mandants)
		{
			LogonCredentials.WSLogonCustomer = F<TextBox>(login, "txtCustomer").Text = "10001";
			LogonCredentials.WSLogonUserName = F<TextBox>(login, "txtUser").Text = "anna";
			LogonCredentials.WSLogonPassword = F<TextBox>(login, "txtPassword").Text = "anna-pw";
			// Each mandant number becomes a MandantDto named "Mandant " plus the number; with no
			// numbers the list is empty.
			logon.mandantDtoList = mandants.Select(m => new MandantDto { number = m, name = "Mandant " + m }).ToArray();
			// A licence given by the caller, as in the trial test, is kept; otherwise one with no
			// plugins is used.
			logon.licenceDto = logon.licenceDto ?? new LicenceDto { pluginDtoList = new LicencePluginDto[0] };
			typeof(LogonManager).GetField("m_logonDto", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, logon);
			// The handler gets logon as its result, with no error and no cancel.
			Call(login, "backgroundWorkerLogon_RunWorkerCompleted", null, new RunWorkerCompletedEventArgs(logon, null, false));
		}

		[Fact]
		public void TheLoginDialogOpensWithItsTabs()
		{
			using (new ExitGuard())
			{
				Login login = Open();
				Assert.Equal("Anmeldung", login.Text);
				// The language tab comes with language folders beside the assembly (see the language test).
				Assert.Equal(new[] { "Anmeldung", "Verbindung", "Optionen" }, Tabs(login).Where(t => t != "Sprache"));
				// The product config allows registration, but the button stays hidden while a host
				// is set; the registration test opens with an empty host and sees it.
				Assert.False(F<Button>(login, "btnRegister").Visible);
			}
		}

		[Fact]
		public void ConnectionWithProxyIsSavedEncryptedAndTestedHereAndOffTheMachine()
		{
			using (new ExitGuard())
			{
				Login login = Open();
				F<TabControl>(login, "tabLoginControl").SelectedTab = F<TabPage>(login, "tabConnection");
				F<CheckBox>(login, "checkBoxProxy").Checked = true;
				Assert.True(F<GroupBox>(login, "groupBoxProxy").Enabled);
				F<TextBox>(login, "textProxy").Text = "localhost";
				F<MaskedTextBox>(login, "maskedTextPort").Text = "3128";
				F<TextBox>(login, "textBoxProxyUser").Text = "puser";
				F<TextBox>(login, "textBoxProxyPassword").Text = "pw-secret";
				// A test that reaches the server also saves the connection settings, as the checks
				// below show.
				Click(F<Button>(login, "btnTestConnection"));
				Assert.Equal("Der Server ist erreichbar.", Status(login));
				Assert.Equal("True", Setting("ProxyActivated"));
				Assert.Equal("3128", Setting("ProxyPort"));
				Assert.NotEqual("pw-secret", Setting("ProxyPassword"));
				// The password is decrypted with the pass phrase and salt stored next to it in the
				// same section.
				Assert.Equal("pw-secret", Crypt.DecryptStringWithRijndael(Setting("ProxyPassword"), Setting("PassPhrase"), Setting("SaltValue")));

				// A host off this machine is not reached; the saved settings stay as they were.
				F<TextBox>(login, "txtHost").Text = "server.invalid";
				Click(F<Button>(login, "btnTestConnection"));
				Assert.Equal("Der Server ist nicht erreichbar. Bitte prüfen Sie die Verbindungseinstellungen.", Status(login));
				// A failed test leaves the saved Host and leaves no temporary config file behind.
				Assert.Equal("localhost", Setting("Host"));
				Assert.False(File.Exists(ApplicationConstants.m_UserConfigFileName + "tmp"));

				// Showing the tab again reads the settings back, the proxy password decrypted.
				F<TabControl>(login, "tabLoginControl").SelectedTab = F<TabPage>(login, "tabLogin");
				F<TabControl>(login, "tabLoginControl").SelectedTab = F<TabPage>(login, "tabConnection");
				Assert.Equal("localhost", F<TextBox>(login, "txtHost").Text);
				Assert.Equal("pw-secret", F<TextBox>(login, "textBoxProxyPassword").Text);
				F<CheckBox>(login, "checkBoxProxy").Checked = false;
				Click(F<Button>(login, "btnTestConnection"));
			}
		}

		[Fact]
		public void HostFromTheCommandLineKeepsTheStoredProxySettings()
		{
			using (new ExitGuard())
			{
				Config cfg = Config.GetConfiguration(ApplicationConstants.m_UserConfigFileName, false);
				cfg.SetSettingValue(Cs, "Proxy", "localhost");
				cfg.SetSettingValue(Cs, "ProxyPort", "8080");
				cfg.Save();
				Login login = Open("localhost", new ApplicationArguments { Host = "localhost" });
				Assert.Equal("localhost", F<TextBox>(login, "textProxy").Text);
				Click(F<Button>(login, "btnTestConnection"));
				Assert.Equal("Der Server ist erreichbar.", Status(login));
				// The port from the stored config survives a host given on the command line.
				Assert.Equal("8080", Setting("ProxyPort"));
			}
		}

		[Fact]
		public void SignInWithEmptyFieldWrongPasswordAndRightOnesEndsAtTheRefusedLicence()
		{
			using (new ExitGuard())
			{
				Login login = Open();
				Logon(login, "10001", "anna", "");
				Assert.Equal("Bitte füllen Sie alle Felder aus.", Status(login));
				Logon(login, "10001", "anna", "falsch");
				Assert.Equal("Kunde, Benutzer oder Passwort ist falsch.", Status(login));
				// After a failed logon the fields are enabled again for another try.
				Assert.True(F<TextBox>(login, "txtCustomer").Enabled);
				Logon(login, "10001", "anna", "anna-pw");
				Assert.Equal("Für den Kunden 10001 ist kein gültiger Lizenzschlüssel hinterlegt.", Status(login));
				Assert.Same(F<TabPage>(login, "tabLizenz"), F<TabControl>(login, "tabLoginControl").SelectedTab);

				F<Button>(login, "buttonSaveLicence").PerformClick();
				Assert.Equal("Bitte geben Sie einen gültigen Lizenzschlüssel ein.", Status(login));
				F<TextBox>(login, "textBoxLizenz").Text = "ABCD-1234-EFGH-5678";
				F<Button>(login, "buttonSaveLicence").PerformClick();
				// The answer to the licence key comes later, so the status is polled.
				Assert.True(Pump(() => Status(login) == "Der Lizenzschlüssel ist ungültig."));
				Assert.False(login.LoginSucessful);
				Assert.False(LogonCredentials.Authenticated);
			}
		}

		[Fact]
		public void RememberedCredentialsAreReadBackAtTheNextStart()
		{
			using (new ExitGuard())
			{
				Login login = Open();
				F<CheckBox>(login, "chkSaveCredentials").Checked = true;
				// A single mandant is taken without asking.
				LoggedOn(login, new LogonDto(), "M01");
				Assert.True(login.LoginSucessful);
				Assert.Equal("M01", LogonCredentials.WSLogonMandant);
				string file = ApplicationConstants.m_UserDataFileName;
				// The saved file does not hold the password in clear.
				Assert.DoesNotContain("anna-pw", File.ReadAllText(file));

				// A second dialog reads the saved credentials back into its fields.
				Login next = Open();
				Assert.Equal(new[] { "10001", "anna", "anna-pw" }, new[] { "txtCustomer", "txtUser", "txtPassword" }.Select(t => F<TextBox>(next, t).Text));
				// Deleted so that later tests start without remembered credentials.
				File.Delete(file);
			}
		}

		[DllImport("libc")]
		private static extern int setfsuid(int fsuid);

		[Fact]
		public void RememberedCredentialsOfAnOlderVersionAreReadWhenTheFileCannotBeRewritten()
		{
			// Saved by an older version (no version mark, no pass phrase of its own), read-only to
			// the user who reads it: a thread with the file rights of "nobody".
			string file = ApplicationConstants.m_UserDataFileName;
			// Written the way the older data looked: a BinaryFormatter stream whose password is
			// encrypted with the old pass phrase and salt.
			using (FileStream stream = File.Create(file))
				new BinaryFormatter().Serialize(stream, new UserLogonData { Customer = "10001", UserName = "anna", Password = Crypt.EncryptStringWithRijndael("anna-pw", Crypt.m_oldPassPhrase, Crypt.m_oldSaltValue) });
			File.SetAttributes(file, FileAttributes.ReadOnly);
			UserLogonData data = null;
			// setfsuid changes the file-system user id of the calling thread only, so the rest of
			// the test process keeps its own rights.
			Thread thread = new Thread(() => { setfsuid(65534); data = UserLogonDataHelper.ReadUserLogonData(); });
			thread.Start();
			bool done = thread.Join(20000);
			// The file is deleted before the asserts, so a failing check does not leave it for
			// other tests.
			File.Delete(file);
			Assert.True(done);
			Assert.Equal("anna-pw", data.Password);
		}

		[Fact]
		public void ChoosingALanguageWritesCultureSettings()
		{
			CultureInfo before = CultureManager.SelectedCulture;
			// A language folder beside the assembly makes that culture a choice; made records
			// whether the test created the folder, so that only then is it removed.
			string fr = Path.Combine(Path.GetDirectoryName(typeof(Login).Assembly.Location), "fr");
			bool made = !Directory.Exists(fr);
			Directory.CreateDirectory(fr);
			try
			{
				using (new ExitGuard())
				{
					Login login = Open();
					F<TabControl>(login, "tabLoginControl").SelectedTab = F<TabPage>(login, "tabLanguage");
					ListBox cultures = F<ListBox>(login, "lstCultures");
					Assert.Contains(cultures.Items.Cast<CultureInfo>(), c => c.Name == "fr");
					cultures.SelectedItem = cultures.Items.Cast<CultureInfo>().First(c => c.Name == "fr");
					F<Button>(login, "buttonSaveLanguage").PerformClick();
					Assert.Contains("<Culture>fr</Culture>", File.ReadAllText(Path.Combine(ApplicationConstants.m_ApplicationPath, "CultureSettings.xml")));
					Assert.Equal("fr", GuiConfigHelper.CultureInfo.Name);
					// The dialog is built anew and stays on the language tab.
					Assert.Same(F<TabPage>(login, "tabLanguage"), F<TabControl>(login, "tabLoginControl").SelectedTab);
				}
			}
			finally
			{
				if (made)
					Directory.Delete(fr);
				// The culture in effect before the test is restored and saved, or de if there was
				// none.
				CultureManager.SelectedCulture = before ?? new CultureInfo("de");
				CultureManager.SaveCultureSettings();
			}
		}

		[Fact]
		public void OnlineRegistrationAndActivationGiveAnAccountThatIsRefusedALicence()
		{
			using (new ExitGuard())
			{
				// An empty host makes the register button visible.
				Login login = Open("");
				Button register = F<Button>(login, "btnRegister");
				Assert.True(register.Visible);
				string codes = Path.Combine(ApplicationConstants.m_ApplicationPath, "ActivationCodes.txt");
				Modal<Registration>(register.PerformClick, reg =>
				{
					string[] fields = { "Kunde", "Muster AG", "Strasse", "Weg 1", "Plz", "8000", "Ort", "Zuerich", "ContactPersonVorname", "Max", "ContactPersonNachname", "Muster",
						"ContactEmail", "max@muster.de", "ContactUser", "max", "ContactPassword1", "max-pw", "ContactPassword2", "max-pw" };
					// fields holds name and value in pairs; each name completes a text box field
					// name.
					for (int i = 0; i < fields.Length; i += 2)
						Get<TextBox>(reg, "daltedorTextBox" + fields[i]).Text = fields[i + 1];
					// Leaving a field while the passwords differ keeps Registrieren off, without a message.
					using (MessageBoxes boxes = new MessageBoxes(t => DialogResult.OK))
					{
						Get<TextBox>(reg, "daltedorTextBoxContactPassword2").Text = "max-pw2";
						// The leave handler is called directly instead of moving focus.
						Call(reg, "textBox_Leave", Get<TextBox>(reg, "daltedorTextBoxKunde"), EventArgs.Empty);
						Pump(() => false, 300);
						Assert.Empty(boxes.Texts);
						Assert.False(Get<Button>(reg, "btnRegister").Enabled);
					}
					Get<TextBox>(reg, "daltedorTextBoxContactPassword2").Text = "max-pw";
					// Leaving a field enables Registrieren once all are valid.
					Call(reg, "textBox_Leave", Get<TextBox>(reg, "daltedorTextBoxKunde"), EventArgs.Empty);
					Get<Button>(reg, "btnRegister").PerformClick();
					Label info = Get<Label>(reg, "labelInfo");
					// The registration answer arrives later, so the info label is polled.
					Assert.True(Pump(() => info.Text.StartsWith("Ihre Daten sind bei uns eingegangen.")));
					using (MessageBoxes boxes = new MessageBoxes(t => DialogResult.OK))
					{
						Get<Button>(reg, "btnActivate").PerformClick();
						// Activating without a code shows exactly one message, which lists the
						// missing field.
						Assert.Equal("Bitte füllen Sie die folgenden Pflichtfelder aus:" + Environment.NewLine + "- Aktivierungs-Code" + Environment.NewLine, boxes.Texts.Single());
					}
					// Takes the last line of the codes file that mentions " max " and keeps its
					// last run of non-space characters as the code.
					string code = Regex.Match(File.ReadAllLines(codes).Last(l => l.Contains(" max ")), @"\S+$").Value;
					Get<TextBox>(reg, "daltedorTextBoxActivationCode").Text = code;
					Get<Button>(reg, "btnActivate").PerformClick();
					Assert.True(Pump(() => info.Text.StartsWith("Ihr Testzugang ist nun aktiviert.")));
				});
				Assert.Equal("http://localhost", Setting("Host"));
				Assert.Equal("Der Server ist erreichbar.", Status(login));
				string customer = F<TextBox>(login, "txtCustomer").Text;
				Assert.Equal("max", F<TextBox>(login, "txtUser").Text);
				Assert.Equal("", F<TextBox>(login, "txtPassword").Text);
				Logon(login, customer, "max", "max-pw");
				// The new account signs in but gets no licence.
				Assert.Equal("Für den Kunden " + customer + " ist kein gültiger Lizenzschlüssel hinterlegt.", Status(login));
			}
		}

		[Fact]
		public void CancelEndsTheProgram()
		{
			using (ExitGuard guard = new ExitGuard())
			{
				Login login = Open();
				F<Button>(login, "btnCancel").PerformClick();
				// Cancel calls Application.Exit, which the guard counts and cancels; the dialog is
				// still disposed.
				Assert.True(guard.Exits > 0);
				Assert.True(login.IsDisposed);
				Assert.False(login.LoginSucessful);
			}
		}

		[DllImport("libc", SetLastError = true)]
		private static extern int unshare(int flags);

		[Fact]
		public void DomainSignInWithoutADirectoryEndsInTheCodesFailureMessage()
		{
			// The directory lookup would ask the name server for "RootDSE": it runs on a thread
			// moved into a network namespace of its own (no interface up), so nothing leaves the
			// machine and the lookup fails as it does where no directory is.
			Prepare("localhost");
			// Switches the next start to directory login; the options are reset after the thread.
			UserLogonDataHelper.WriteLogonOptions(new LogonOptions { UseLdapAuthentification = true });
			string status = null, password = null;
			Exception error = null;
			Thread thread = new Thread(() =>
			{
				try
				{
					Assert.True(unshare(0x40000000) == 0, "unshare(CLONE_NEWNET) needs root: errno " + Marshal.GetLastWin32Error());
					// The dialog is built and loaded on this STA thread but never shown;
					// Login_Load is called by reflection.
					Login login = new Login(new ApplicationArguments());
					Call(login, "Login_Load", login, EventArgs.Empty);
					status = Status(login);
					password = F<TextBox>(login, "txtPassword").Text;
					login.Dispose();
				}
				catch (Exception e) { error = e; }
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			thread.Join();
			// Reset before the asserts, so a failure does not leave directory login on for later
			// tests.
			UserLogonDataHelper.WriteLogonOptions(new LogonOptions());
			Assert.Null(error);
			// The status names the current system user.
			Assert.Equal("Authentifizierung an Domäne fehlgeschlagen für <" + Environment.UserName + ">", status);
			// The password box holds the user name encrypted with Crypt.EncryptPassword.
			Assert.Equal(Crypt.EncryptPassword(Environment.UserName), password);
		}

		[Fact]
		public void MandantFromTheListWhenTheArgumentNamesNone()
		{
			using (new ExitGuard())
			{
				// X99 is not among the mandants, so the dialog reduces to the mandant tab and
				// asks.
				Login login = Open("localhost", new ApplicationArguments { Mandant = "X99" });
				LoggedOn(login, new LogonDto(), "M01", "M02");
				Assert.Equal(new[] { "Mandant" }, Tabs(login));
				ListBox list = F<ListBox>(login, "lstMandanten");
				Assert.Equal(2, list.Items.Count);
				// Index 1 is M02 in the order given to LoggedOn.
				list.SelectedIndex = 1;
				F<Button>(login, "btnSetMandant").PerformClick();
				Assert.True(login.LoginSucessful && LogonCredentials.Authenticated);
				Assert.Equal("M02", LogonCredentials.WSLogonMandant);
			}
		}

		[Fact]
		public void MandantArgumentIsTakenWithoutAsking()
		{
			using (new ExitGuard())
			{
				// The lowercase "m02" still matches M02, and the dialog closes without asking.
				Login login = Open("localhost", new ApplicationArguments { Mandant = "m02" });
				LoggedOn(login, new LogonDto(), "M01", "M02");
				Assert.True(login.IsDisposed && login.LoginSucessful);
				Assert.Equal("M02", LogonCredentials.WSLogonMandant);
			}
		}

		[Fact]
		public void NoMandantIsReported()
		{
			using (new ExitGuard())
			{
				Login login = Open();
				// An empty mandant list is reported, and the login does not succeed.
				LoggedOn(login, new LogonDto());
				Assert.Equal("Für diesen Benutzer ist kein Mandant vorhanden.", Status(login));
				Assert.False(login.LoginSucessful);
			}
		}

		[Fact]
		public void TrialTabShowsWhatIsLeftExpiresAndItsOrderIsAnsweredUnpaid()
		{
			using (ExitGuard guard = new ExitGuard())
			{
				// A customer with one trial plugin; days and transactions left are shown as given.
				Func<int, LogonDto> trial = transactions => new LogonDto { customerType = 1, licenceDto = new LicenceDto { pluginDtoList = new[] {
					new LicencePluginDto { pluginId = "EDEC_EVV_ADMIN", modusType = 2, daysRemaining = 12, transactionsRemaining = transactions } } } };
				Login login = Open();
				LoggedOn(login, trial(40), "M01", "M02");
				Label info = F<Label>(login, "lblEvalInfo");
				Assert.Equal(new[] { "Test-Version" }, Tabs(login));
				Assert.Equal("12 Tage / 40 Transaktionen", info.Text);
				Assert.Equal(Color.Green, info.ForeColor);
				Assert.True(F<Button>(login, "btnContinue").Enabled);

				login.Close();
				login = Open();
				// With no transactions left, the trial counts as expired and Continue is disabled.
				LoggedOn(login, trial(0), "M01", "M02");
				info = F<Label>(login, "lblEvalInfo");
				Assert.Equal("Ihre Test-Version ist abgelaufen!", info.Text);
				Assert.Equal(Color.Red, info.ForeColor);
				Assert.False(F<Button>(login, "btnContinue").Enabled);

				Modal<ProductOrder>(F<Button>(login, "btnOrder").PerformClick, order =>
				{
					Assert.Equal("EDEC_EVV_ADMIN", Get<ComboBox>(order, "comboBoxProdukt").Text);
					Get<Button>(order, "btnOrder").PerformClick();
					// The order is answered as not carried out, and the login dialog stays open on
					// the trial tab.
					Assert.Equal("Die Bestellung wurde nicht ausgeführt: die Zahlung wurde nicht bestätigt.", Get<Label>(order, "labelInfo").Text);
				});
				Assert.False(login.IsDisposed);
				Assert.Equal(new[] { "Test-Version" }, Tabs(login));
				F<Button>(login, "btnEvaluationCancel").PerformClick();
				// Both Application.Exit calls made during this test are counted, the trial cancel
				// being the second.
				Assert.Equal(2, guard.Exits);
			}
		}

		[Fact]
		public void LogonToAHostOffTheMachineTriesAgainAndReportsTheServerUnreachable()
		{
			SignIn();
			Config cfg = Config.GetConfiguration(ApplicationConstants.m_UserConfigFileName, false);
			cfg.SetSettingValue(Cs, "Host", "server.invalid");
			cfg.Save();
			// A culture is set if none is, so that the exception message can be built.
			GuiConfigHelper.CultureInfo = GuiConfigHelper.CultureInfo ?? new CultureInfo("de");
			DaltedorServerException e = Assert.ThrowsAny<DaltedorServerException>(() => LogonManager.Logon());
			Assert.IsType<DaltedorServerNotAvailableException>(e);
			Assert.Equal("Der Server ist nicht erreichbar.", e.Message);
			// LogonManager's base error counter is back to zero after its retries.
			Assert.Equal(0, typeof(LogonManager).BaseType.GetField("m_errorCounter", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null));
			// Signs in again so later tests find the usual state.
			SignIn();
		}
	}
}
