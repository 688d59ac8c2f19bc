/*
 * Tests the error report dialogs on the shown main window, working them through FormsEnv's Modal,
 * Get and Click helpers. Each test first writes mail settings with MailSettings, which decides
 * whether sending goes over SMTP or MAPI. It then notes AdminServer.ClientErrors.Count so it can
 * find and count the reports the dialog stores. For the SMTP case, SmtpServer is started before
 * the dialog opens, so the send button finds a listener on port 25. The test then checks the text
 * that listener received.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Com.MelsaTo.FormsFramework.Forms;
using Com.MelsaTo.FormsFramework.Utility;
using Com.MelsaTo.FrameworkCommon.Constants;
using Com.MelsaTo.FrameworkCommon.Utility;
using Com.MelsaTo.WebService.StandIn;
using Xunit;
using static Com.MelsaTo.Tests.FormsFramework.FormsEnv;

namespace Com.MelsaTo.Tests.FormsFramework
{
	/// <summary>
	/// Tests in the Forms collection run one after another, because they share the sign-in, the
	/// main window and static managers.
	/// </summary>
	[Collection("Forms")]
	public class ErrorReportTests
	{
		/// <summary>
		/// An SMTP server on 127.0.0.1:25 (the port EmailUtil uses) that takes one mail within ten
		/// seconds; the task gives what the client sent.
		/// </summary>
		internal static Task<string> SmtpServer()
		{
			// Only the loopback address is bound, so the mail never leaves the machine; Start
			// throws if port 25 is already held.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 25);
			listener.Start();
			// The accept is begun before Task.Run returns, so a client that connects as soon as
			// the dialog opens is not missed.
			Task<TcpClient> accept = listener.AcceptTcpClientAsync();
			return Task.Run(() =>
			{
				StringBuilder mail = new StringBuilder();
				// With no client within ten seconds the task gives an empty string; the listener
				// is stopped in either case.
				if (accept.Wait(10000))
					using (TcpClient client = accept.Result)
					{
						// A client that goes silent makes ReadLine fail after ten seconds instead
						// of blocking the task.
						client.ReceiveTimeout = 10000;
						StreamReader reader = new StreamReader(client.GetStream());
						StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
						// An SMTP client sends nothing until it gets this 220 greeting.
						writer.WriteLine("220 localhost");
						// True while the message body is being read, that is, after DATA and
						// before the lone ".".
						bool data = false;
						for (string line; (line = reader.ReadLine()) != null;)
						{
							// Every line is kept, commands and body alike, so the result holds
							// both the envelope and the headers.
							mail.AppendLine(line);
							// Outside the body, each command gets one reply; inside it, only the
							// "." terminator is answered. Trace: "DATA" sets data and gets 354,
							// body lines get nothing, "." clears data (it is not "DATA") and gets
							// 250, and "QUIT" gets 221, after which the client closes and ReadLine
							// returns null.
							if (!data || line == ".")
								writer.WriteLine((data = line == "DATA") ? "354 go on" : line == "QUIT" ? "221 bye" : "250 OK");
						}
					}
				// Stopping frees port 25 for the next test that calls SmtpServer.
				listener.Stop();
				return mail.ToString();
			});
		}

		internal static void MailSettings(bool smtp)
		{
			EmailUtil.saveMailSettings(new EmailSettingItem { SMTPMail = smtp, SMTPServer = "127.0.0.1", SMTPUser = "", SMTPPassword = "" });
		}

		[Fact]
		public void ErrorReportShowsDetailsIsSavedOnTheServerAndMailedBySmtp()
		{
			FormContainer main = MainWindow();
			MailSettings(true);
			Exception error;
			// Thrown and caught so the exception carries a stack trace; the inner exception's text
			// is later expected in the saved report.
			try { throw new InvalidOperationException("Beleg 4711 konnte nicht gelesen werden", new IOException("Datei gesperrt")); }
			catch (Exception e) { error = e; }
			// The report this dialog stores lands at index reports.
			int reports = AdminServer.ClientErrors.Count;
			Task<string> smtp = SmtpServer();

			Modal<ExceptionInfo>(() => new ExceptionInfo(error, true).ShowDialog(main), dlg =>
			{
				// The report already exists while the dialog is shown, before anything is clicked.
				string saved = AdminServer.ClientErrors[reports].stacktrace;
				// Customer, user, product version from the entry assembly's config, and
				// ShopPlugin's name and version all come from FormsEnv's sign-in and plugin setup.
				foreach (string part in new[] { "Kunde: 10001", "Benutzername: anna", "MelsaTo Test: " + AssemblyUtil.GetVersionFromAppConfig(Assembly.GetEntryAssembly()), "Beispiel-Plugin: 1.0.0.0", "Datei gesperrt" })
					Assert.Contains(part, saved);
				Assert.Equal("anna@localhost", Get<Label>(dlg, "labelUserEmail").Text);
				TabControl tabs = Get<TabControl>(dlg, "tabSimpleError");
				Assert.Equal(1, tabs.TabCount);
				Get<Button>(dlg, "buttonDetail").PerformClick();
				// The detail button adds two tabs to the one shown at first.
				Assert.Equal(3, tabs.TabCount);

				Click(Get<Button>(dlg, "buttonSendEmail"));
				// The task ends once the client has sent QUIT and closed.
				Assert.True(smtp.Wait(10000));
				Assert.Equal("Die E-Mail wurde erfolgreich versendet.", Get<Label>(dlg, "labelStatus").Text);
			});
			// Exactly one report for the whole dialog: sending the mail stores no second one.
			Assert.Equal(reports + 1, AdminServer.ClientErrors.Count);
			foreach (string part in new[] { "MAIL FROM:<anna@localhost>", "RCPT TO:<support@localhost>", "Subject: Fehlermeldung von ATLAS (SMTP)" })
				Assert.Contains(part, smtp.Result);
		}

		[Fact]
		public void WithoutMapiClientTheMailFailsWithMapisOwnMessage()
		{
			FormContainer main = MainWindow();
			MailSettings(false);
			int reports = AdminServer.ClientErrors.Count;
			Modal<ExceptionInfo>(() => new ExceptionInfo(new Exception("x"), false, false).ShowDialog(main), dlg =>
			{
				Click(Get<Button>(dlg, "buttonSendEmail"));
				Label status = Get<Label>(dlg, "labelStatus");
				// No MAPI client exists where the tests run, so the login fails and its message is
				// shown in red.
				Assert.Equal("Email an Support konnte nicht versendet werden! Fehler: Der Login in MAPI ist fehlgeschlagen", status.Text);
				Assert.Equal(Color.Red, status.ForeColor);
			});
			// With these constructor arguments the dialog stores no report, unlike the first test.
			Assert.Equal(reports, AdminServer.ClientErrors.Count);
		}

		[Fact]
		public void ImportErrorReportIsSavedAndNextContinues()
		{
			FormContainer main = MainWindow();
			MailSettings(false);
			int reports = AdminServer.ClientErrors.Count;
			DialogResult result = DialogResult.None;
			// The result is caught inside open because ShowDialog only returns after Modal's body
			// has closed the form.
			Modal<ImportExceptionInfo>(() => result = new ImportExceptionInfo(new FormatException("Zeile 3: Menge fehlt"), "EXAMPLE").ShowDialog(main), dlg =>
			{
				Assert.Equal("Zeile 3: Menge fehlt", Get<TextBox>(dlg, "textBoxErrorMessage").Text);
				// The private method is called by reflection; the path ends in the plugin id
				// passed to the constructor.
				Assert.EndsWith(Path.Combine("resource", "EXAMPLE", "importDir"), (string)Call(dlg, "GetClientImportDir"));
				Click(Get<Button>(dlg, "buttonSendEmail"));
				Assert.StartsWith("Email an Support konnte nicht versendet werden!", Get<Label>(dlg, "labelStatus").Text);
				Click(Get<Button>(dlg, "buttonNext"));
			});
			Assert.NotEqual(DialogResult.Abort, result);
			// The stored report names the active plugin, set up by FormsEnv.MainWindow.
			Assert.Contains("Aktives Plugin: Beispiel-Plugin", AdminServer.ClientErrors[reports].stacktrace);
		}

		[Fact]
		public void EmailSettingsFromTheReportAreSavedEncryptedAndReadBack()
		{
			FormContainer main = MainWindow();
			MailSettings(false);
			Modal<ExceptionInfo>(() => new ExceptionInfo(new Exception("x"), false, false).ShowDialog(main), dlg =>
				Modal<EmailSettings>(() => Click(Get<Button>(dlg, "buttonMailSettings")), d =>
				{
					// The SMTP group stays disabled while MAPI is chosen.
					Assert.False(Get<Control>(d, "groupBoxSMTP").Enabled);
					Get<RadioButton>(d, "radioButtonSMTP").Checked = true;
					Get<TextBox>(d, "textBoxSMTPServer").Text = "smtp.invalid";
					Get<TextBox>(d, "textBoxSMTPUser").Text = "max";
					Get<TextBox>(d, "textBoxSMTPPassword").Text = "geheim";
					Click(Get<Button>(d, "buttonSave"));
				}));
			string saved = File.ReadAllText(ApplicationConstants.m_EmailSettingsFile);
			Assert.DoesNotContain("geheim", saved);
			// The file holds only Base64 text, not the password in clear.
			Assert.NotEmpty(Convert.FromBase64String(saved.Trim()));
			// A fresh dialog has to read back from the file what the first one saved.
			Modal<EmailSettings>(() => new EmailSettings().ShowDialog(main), d =>
			{
				Assert.True(Get<RadioButton>(d, "radioButtonSMTP").Checked && Get<Control>(d, "groupBoxSMTP").Enabled);
				// Each entry is split at ':' into a text box suffix and its expected text; for
				// example, "SMTPServer:smtp.invalid" requires textBoxSMTPServer to show
				// smtp.invalid. The address was never typed and comes from the sign-in.
				foreach (string box in new[] { "Emailadresse:anna@localhost", "SMTPServer:smtp.invalid", "SMTPUser:max", "SMTPPassword:geheim" })
					Assert.Equal(box.Split(':')[1], Get<TextBox>(d, "textBox" + box.Split(':')[0]).Text);
			});
		}
	}
}
