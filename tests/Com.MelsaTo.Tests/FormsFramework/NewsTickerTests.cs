/*
 * Tests the news ticker against a local HTTP server and against an address where nothing answers.
 * The first test serves a page from a background thread and seeds the ticker's backup file with
 * that same page. It then swaps the page between waits and counts which content changes raise
 * NewsChangedEvent. Both tests pump the message loop while waiting, and both set the active ticker
 * back to an empty name in finally.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Com.MelsaTo.FormsFramework.GuiConfig;
using Xunit;
using static Com.MelsaTo.Tests.FormsFramework.FormsEnv;

namespace Com.MelsaTo.Tests.FormsFramework
{
	[Collection("Forms")]
	public class NewsTickerTests
	{
		/// <summary>A news address on this machine whose port nothing listens on.</summary>
		private static string FreeUrl()
		{
			// Port 0 lets the system pick an unused port. The listener stops right away, so the
			// address is free for HttpListener, or stays unanswered in the offline test.
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/news/";
			free.Stop();
			return url;
		}

		[Fact]
		public void ActivePluginsTickerPollsTheNewsPageAndTellsOnlyOfChanges()
		{
			string url = FreeUrl();
			string page = "<html><div id=\"content\">Version 2 ist da.</div></html>";
			int requests = 0;
			HttpListener server = new HttpListener();
			server.Prefixes.Add(url);
			server.Start();
			Task.Run(() =>
			{
				while (server.IsListening)
				{
					HttpListenerContext context = server.GetContext();
					byte[] body = Encoding.UTF8.GetBytes(page);
					requests++;
					context.Response.OutputStream.Write(body, 0, body.Length);
					context.Response.Close();
				}
			});
			// What the last run saw: the same page does not count as news.
			string backup = Path.Combine(TestUtil.NewFolder(), "news_EXAMPLE.txt");
			File.WriteAllText(backup, page);
			try
			{
				MainWindow();
				NewsTickerManager.Instance().AddNewsTicker("EXAMPLE", 200, new Uri(url), backup);
				NewsTicker ticker = NewsTickerManager.Instance().GetPluginNewsTicker("EXAMPLE");
				int changes = 0;
				ticker.NewsChangedEvent += () => changes++;
				ShopPlugin.Instance().StartNewsTicker();

				// Three polls of the unchanged page raise no change, because the backup already
				// holds that page.
				Assert.True(Pump(() => requests >= 3));
				Assert.Equal(0, changes);
				page = "<html><div id=\"content\"></div></html>";
				// An empty content block replaces Content without counting as news. If it had
				// raised the event, the next wait would already see one change, and the final
				// count would be two.
				Assert.True(Pump(() => ticker.Content == page));
				page = "<html><div id=\"content\">Version 3 ist da.</div></html>";
				Assert.True(Pump(() => changes == 1));
				int seen = requests;
				// Three more polls of the same page must not raise the event again.
				Assert.True(Pump(() => requests >= seen + 3));
				Assert.Equal(1, changes);
				Assert.Equal(page, ticker.Content);

				// The popup for the ticker opens modally, and only its title is checked.
				Modal<NewsTickerPopup>(() => NewsTickerManager.Instance().ShowBrowserPopup("EXAMPLE"), popup =>
				{
					Assert.Equal("Neuigkeiten", popup.Text);
				});
			}
			finally
			{
				NewsTickerManager.Instance().ActivateNewsTicker("");
				server.Close();
			}
		}

		[Fact]
		public void OfflineTickerWithoutBackupTellsOfNoNews()
		{
			NewsTickerManager.Instance().AddNewsTicker("OFFLINE", 200, new Uri(FreeUrl()), Path.Combine(TestUtil.NewFolder(), "news_OFFLINE.txt"));
			int changes = 0;
			NewsTickerManager.Instance().GetPluginNewsTicker("OFFLINE").NewsChangedEvent += () => changes++;
			try
			{
				NewsTickerManager.Instance().ActivateNewsTicker("OFFLINE");
				// The condition is never true, so this pumps for the full 1500 and gives the
				// ticker time to poll the unreachable address.
				Pump(() => false, 1500);
				Assert.Equal(0, changes);
			}
			finally
			{
				NewsTickerManager.Instance().ActivateNewsTicker("");
			}
		}
	}
}
