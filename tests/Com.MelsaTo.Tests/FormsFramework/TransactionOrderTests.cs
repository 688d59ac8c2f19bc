using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Com.MelsaTo.FormsFramework.Controls;
using Com.MelsaTo.FormsFramework.Forms;
using Com.MelsaTo.Tests.UpdateManager;
using Com.MelsaTo.WebService.StandIn;
using Xunit;
using static Com.MelsaTo.Tests.FormsFramework.FormsEnv;

namespace Com.MelsaTo.Tests.FormsFramework
{
	[Collection("Forms")]
	public class TransactionOrderTests
	{
		private static int Counter()
		{
			ToolStrip strip = ShopPlugin.Instance().MenuToolStrip.ToolStrip;
			ToolStripControlHost host = strip.Items["menuToolStripCounter"] as ToolStripControlHost;
			// Gives -1 while the counter item is not on the strip yet, which lets the tests wait
			// for it.
			return host == null ? -1 : ((CounterLib.Counter)host.Control).Value;
		}

		[Fact]
		public void OrderFromTheShopMenuIsRefusedWithoutFieldsUnpaidUntilPaidAndThenTheCounterGrows()
		{
			FormContainer main = MainWindow();
			Assert.True(Pump(() => Counter() >= 0));
			int before = Counter();
			ToolStripMenuItem shop = Get<ToolStripMenuItem>(main, "orderTransactionsToolStripMenuItem");
			Modal<TransactionOrder>(shop.PerformClick, dlg =>
			{
				ComboBox packages = Get<ComboBox>(dlg, "daltedorComboBoxTransaktionspaket");
				DaltedorTextBox person = Get<DaltedorTextBox>(dlg, "daltedorTextBoxContactPerson"), email = Get<DaltedorTextBox>(dlg, "daltedorTextBoxContactEmail");
				Button order = Get<Button>(dlg, "btnOrder");
				Label info = Get<Label>(dlg, "labelInfo");
				Assert.Equal(new[] { "100 Transaktionen zum Preis von 49,00 € netto", "500 Transaktionen zum Preis von 199,00 € netto" }, packages.Items.Cast<object>().Select(packages.GetItemText));
				Assert.Equal("Muster Handels AG", Get<DaltedorTextBox>(dlg, "daltedorTextBoxKunde").Text);
				Assert.False(order.Enabled);

				// The e-mail address is missing: the button stays off, and a click is refused.
				person.Focus();
				person.Text = "Max Muster";
				packages.SelectedIndex = 1;
				Get<DaltedorTextBox>(dlg, "daltedorTextBoxCustRefNo").Focus();
				Pump(() => false, 200);
				Assert.False(order.Enabled);
				using (MessageBoxes boxes = new MessageBoxes(t => DialogResult.OK))
				{
					// A disabled button ignores PerformClick, so the handler is called by name to
					// see the refusal.
					Call(dlg, "btnOrder_Click", order, EventArgs.Empty);
					Assert.True(Pump(() => boxes.Texts.Count > 0));
					// The refusal lists missing fields one per line, and here it ends with the
					// mail field.
					Assert.EndsWith("- Email" + Environment.NewLine, boxes.Texts[0]);
				}
				Assert.Equal("", info.Text);

				// An invalid address keeps the button off, without a warning on leaving; a click warns and orders nothing.
				using (MessageBoxes boxes = new MessageBoxes(t => DialogResult.OK))
				{
					email.Focus();
					email.Text = "max@firma";
					person.Focus();
					Pump(() => false, 200);
					Assert.False(order.Enabled);
					Assert.Empty(boxes.Texts);
					Call(dlg, "btnOrder_Click", order, EventArgs.Empty);
					Assert.True(Pump(() => boxes.Texts.Count > 0));
					Assert.Equal("Bitte geben Sie eine gültige E-Mail-Adresse ein!", boxes.Texts.Single());
				}
				Assert.Equal("", info.Text);

				email.Focus();
				email.Text = "max@firma.de";
				person.Focus();
				Pump(() => false, 200);
				Assert.True(order.Enabled);
				// The order is sent, but the unpaid server data leaves it unconfirmed and the
				// counter unchanged.
				order.PerformClick();
				Assert.True(Pump(() => info.Text != ""));
				Assert.Contains("nicht bestätigt", info.Text);
				Assert.Equal(before, Counter());

				// Reset in finally so later tests see unpaid orders again.
				ServerData.Paid = true;
				try
				{
					// Entering and leaving the mail field reruns validation so the button comes
					// back on for the second order.
					email.Focus();
					person.Focus();
					Pump(() => order.Enabled);
					order.PerformClick();
					// With index 1 chosen, a counter at 100 before must reach 600.
					Assert.True(Pump(() => !order.Visible && Counter() == before + 500));
					Assert.Equal("Vielen Dank! 500 Transaktionen wurden gutgeschrieben.", info.Text);
					Assert.Equal(Color.Green, info.ForeColor);
				}
				finally
				{
					ServerData.Paid = false;
				}
			});
		}

		[Fact]
		public void APriceListWithoutPackagesOrdersNothing()
		{
			FormContainer main = MainWindow();
			XmlElement list;
			string prices;
			lock (ServerData.Sync)
			{
				// The EXAMPLE price list is emptied under the same lock used to restore it. Its
				// original XML is kept to put back.
				list = ServerData.Find(ServerData.Root, "priceList", "plugin", "EXAMPLE");
				prices = list.InnerXml;
				list.InnerXml = "";
			}
			try
			{
				Modal<TransactionOrder>(Get<ToolStripMenuItem>(main, "orderTransactionsToolStripMenuItem").PerformClick, dlg =>
				{
					Button order = Get<Button>(dlg, "btnOrder");
					DaltedorTextBox person = Get<DaltedorTextBox>(dlg, "daltedorTextBoxContactPerson"), email = Get<DaltedorTextBox>(dlg, "daltedorTextBoxContactEmail");
					person.Focus();
					person.Text = "Max Muster";
					email.Focus();
					email.Text = "max@firma.de";
					person.Focus();
					Pump(() => false, 200);
					Assert.False(order.Enabled);
					using (MessageBoxes boxes = new MessageBoxes(t => DialogResult.OK))
					{
						Call(dlg, "btnOrder_Click", order, EventArgs.Empty);
						Assert.True(Pump(() => boxes.Texts.Count > 0));
						// Without a package the button stays off, and the refusal names the
						// package field.
						Assert.EndsWith("- Transaktionspaket" + Environment.NewLine, boxes.Texts.Single());
					}
				});
			}
			finally
			{
				lock (ServerData.Sync)
					list.InnerXml = prices;
			}
		}
	}
}
