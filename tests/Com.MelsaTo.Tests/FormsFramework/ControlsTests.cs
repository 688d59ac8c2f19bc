/*
 * Drives the forms controls on real forms through helpers imported from FormsEnv. It covers
 * format-checked text boxes, code-list combo boxes, lookup fields with popups, the validating
 * grid, the master-detail editor, take-over lists, the hint panel, option buttons and tagged
 * server settings. It also covers the tree, the tool strip, and the release of a blinking picture
 * box. Most tests move focus and pump messages so that validation and binding run as they do for a
 * user. Members of the controls are reached through name strings passed to Get and Call, so
 * renaming those members breaks these tests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Com.MelsaTo.FormsFramework.Configuration;
using Com.MelsaTo.FormsFramework.Controls;
using Com.MelsaTo.FormsFramework.DataProvider;
using Com.MelsaTo.FormsFramework.Forms;
using Com.MelsaTo.WebService.AdminService;
using Xunit;
using static Com.MelsaTo.Tests.FormsFramework.FormsEnv;

namespace Com.MelsaTo.Tests.FormsFramework
{
	/// <summary>
	/// xUnit runs tests of one collection one after another, so forms in this class never run in
	/// parallel with each other.
	/// </summary>
	[Collection("Forms")]
	public class ControlsTests
	{
		/// <summary>
		/// Menge is nullable so an unset quantity stays null; the option-button test binds it to a
		/// check state.
		/// </summary>
		public class Order
		{
			public int? Menge { get; set; }
			public string Artikel { get; set; }
			public string Zoll { get; set; }
		}

		/// <summary>
		/// One fixed code list for the combo boxes; LoadData keeps the filtered customer table so
		/// that GetCurrentTable returns only the matching rows.
		/// </summary>
		private class Lists : ICodelistDataProvider, ISelectControlDataProvider
		{
			private DataTable m_current;
			public DataTable GetCodeListAsDataTable(string list) { return Table("Bezeichnung", "Wert", "Schweiz", "CH", "Deutschland", "DE"); }
			/// <summary>
			/// Prefix match on the number: "1002" keeps 10020 and 10021, "100" keeps all three.
			/// </summary>
			public DataTable LoadData(string filter) { m_current = Customers(); m_current.DefaultView.RowFilter = "Nummer Like '" + filter + "*'"; return m_current; }
			/// <summary>
			/// ToTable copies only the rows that pass the view's filter.
			/// </summary>
			public DataTable GetCurrentTable() { return m_current.DefaultView.ToTable(); }
		}

		/// <summary>
		/// Values come in pairs, one row per pair, in column order.
		/// </summary>
		private static DataTable Table(string first, string second, params string[] values)
		{
			DataTable table = new DataTable();
			table.Columns.Add(first);
			table.Columns.Add(second);
			for (int i = 0; i < values.Length; i += 2)
				table.Rows.Add(values[i], values[i + 1]);
			return table;
		}

		private static DataTable Customers()
		{
			// Three customers: one number starts with 1001, two with 1002, all with 100.
			return Table("Nummer", "Name", "10010", "Alpha Metall AG", "10020", "Beta Textil GmbH", "10021", "Beta Logistik GmbH");
		}

		[Fact]
		public void InputFieldsHoldTheFocusOnAFormatErrorWriteBackAndListTheCodeList()
		{
			Order order = new Order { Menge = 5 };
			DaltedorTextBox number = new DaltedorTextBox("n..5"), amount = new DaltedorTextBox("n..3");
			amount.DataBindings.Add("Text", new BindingSource { DataSource = order }, "Menge");
			DaltedorMaskedTextBox code = new DaltedorMaskedTextBox("a..3");
			DaltedorComboBox country = new DaltedorComboBox { DropDownStyle = ComboBoxStyle.DropDownList, CodeListNumber = "LAND", CodeListDataProvider = new Lists() };
			using (Host(number, code, amount, country))
			{
				number.Focus();
				// "12a" breaks the numeric format, so leaving the field must fail validation.
				number.Text = "12a";
				code.Focus();
				Pump(() => false, 200);
				// Validation failed, so focus stays in the field and the error provider "ep" holds
				// the message with the format in angle brackets.
				Assert.True(number.Focused);
				Assert.Equal("Format stimmt nicht überein. <n..5>", Get<ErrorProvider>(number, "ep").GetError(number));
				// Once corrected, leaving clears the error; "ab1" breaks the next field's format
				// and is flagged there.
				number.Text = "123";
				code.Focus();
				code.Text = "ab1";
				amount.Focus();
				Pump(() => false, 200);
				Assert.Equal("", Get<ErrorProvider>(number, "ep").GetError(number));
				Assert.Equal("Format stimmt nicht überein. <a..3>", Get<ErrorProvider>(code, "ep").GetError(code));

				amount.Text = "42";
				// The binding writes the parsed text into the object at once.
				Assert.Equal(42, order.Menge);
				// "4x" does not parse: the property keeps 42 and the text reverts to "42".
				amount.Text = "4x";
				Assert.Equal(42, order.Menge);
				Assert.Equal("42", amount.Text);

				// The list opens with an empty entry, then the items sorted by text, so
				// Deutschland comes before Schweiz although the provider returns Schweiz first;
				// index 1 is therefore DE.
				Assert.Equal(new[] { "", "Deutschland", "Schweiz" }, country.Items.Cast<object>().Select(country.GetItemText));
				country.SelectedIndex = 1;
				Assert.Equal("DE", country.SelectedValue);
			}
		}

		[Fact]
		public void SelectFieldsFillFromOneMatchAndOpenThePopupForSeveral()
		{
			TextBox name = new TextBox(), other = new TextBox();
			// This control gets the table directly, while the second one asks Lists;
			// ColumnToFillHt maps a column to the box that is filled from the chosen row.
			SelectControlNew local = new SelectControlNew { EditControlColumn = "Nummer" };
			local.ColumnToFillHt["Name"] = name;
			local.setPopUpData(Customers());
			SelectControlWithDataProvider remote = new SelectControlWithDataProvider { EditControlColumn = "Nummer", DataProvider = new Lists() };
			remote.ColumnToFillHt["Name"] = other;
			using (Host(local, name, remote, other))
			{
				TextBoxBase box = Get<TextBoxBase>(local, "maskedTextBox1");
				box.Focus();
				box.Text = "1001";
				name.Focus();
				// Only 10010 starts with "1001": leaving completes the number and fills the Name
				// box without a popup.
				Assert.True(Pump(() => name.Text == "Alpha Metall AG"));
				Assert.Equal("10010", local.Text);

				box.Focus();
				box.Text = "1002";
				// "1002" matches two rows, so leaving opens the popup modally; Choose takes the
				// second row, 10021.
				Modal<SelectControlPopUpNew>(() => name.Focus(), popup => Choose(popup, Get<DataGridView>(popup, "lookupTabledataGridView"), 2));
				Assert.Equal("10021 Beta Logistik GmbH", local.Text + " " + name.Text);

				box = Get<TextBoxBase>(remote, "maskedTextBox1");
				box.Focus();
				// The provider filters on "100": three rows, and the second is 10020.
				box.Text = "100";
				Modal<SelectControlPopUpWithDataProvider>(() => other.Focus(), popup =>
				{
					Choose(popup, popup.lookupTabledataGridView, 3);
					Assert.Equal("10020", popup.SelectedValue);
				});
				Assert.Equal("10020 Beta Textil GmbH", remote.Text + " " + other.Text);
			}
		}

		/// <summary>The popup lists that many rows; the user takes the second.</summary>
		private static void Choose(Form popup, DataGridView grid, int rows)
		{
			// Checks the popup's row count first, so a wrong filter fails here before any
			// selection is made.
			Assert.Equal(rows, grid.Rows.Count);
			grid.CurrentCell = grid.Rows[1].Cells[0];
			Get<Button>(popup, "selectbutton").PerformClick();
		}

		/// <summary>Types into a cell as a user does and ends the edit (false: refused).</summary>
		private static bool Edit(DataGridView grid, int row, int column, string text)
		{
			grid.CurrentCell = grid.Rows[row].Cells[column];
			// BeginEdit(true) selects the cell text, the editor text is replaced, and marking the
			// cell dirty makes EndEdit commit and validate it.
			grid.BeginEdit(true);
			grid.EditingControl.Text = text;
			grid.NotifyCurrentCellDirty(true);
			// False when validation cancels the commit.
			return grid.EndEdit();
		}

		[Fact]
		public void GridChecksFormatAndMandatoryFieldsAndWritesBack()
		{
			DaltedorDataGridView grid = new DaltedorDataGridView { AutoGenerateColumns = false, Size = new Size(400, 120) };
			// Artikel is mandatory; Zolltarif is the header text used in error messages.
			grid.Columns.Add(new DaltedorDataGridViewTextBoxColumn("an..20") { DataPropertyName = "Artikel", HeaderText = "Artikel", Nullable = false });
			grid.Columns.Add(new DaltedorDataGridViewTextBoxColumn("n8") { DataPropertyName = "Zoll", HeaderText = "Zolltarif" });
			Order[] orders = { new Order { Artikel = "Schrauben M6" }, new Order { Artikel = "Muttern M6" } };
			grid.GridData = orders;
			using (Host(grid))
			{
				grid.Focus();
				// Four digits where the "n8" format wants eight: the edit is refused and the row
				// error names the column header and the format.
				Assert.False(Edit(grid, 1, 1, "7318"));
				Assert.Equal("- Zolltarif: Format stimmt nicht überein.<n8>", grid.Rows[1].ErrorText);
				Assert.True(Edit(grid, 1, 1, "73181500"));
				Assert.Equal("", grid.Rows[1].ErrorText);
				// Emptying the mandatory column is refused with the mandatory-field message.
				Assert.False(Edit(grid, 0, 0, ""));
				Assert.Equal("- Artikel: Bitte füllen Sie das Pflichtfeld aus.", grid.Rows[0].ErrorText);
				// The accepted edit reached the bound object, and GridData still returns the same
				// instances.
				Assert.Equal("73181500", orders[1].Zoll);
				Assert.Same(orders[1], grid.GridData.GetValue(1));
			}
		}

		/// <summary>
		/// The grid sits on the overview tab, while the detail text box is bound to the current-row
		/// binding source.
		/// </summary>
		private class OrderEditor : DaltedorDataGridWithEntry
		{
			public readonly DaltedorDataGridView Grid = new DaltedorDataGridView { Dock = DockStyle.Fill };
			public readonly DaltedorTextBox Article = new DaltedorTextBox("an..20") { Top = 40 };

			public OrderEditor()
			{
				DataType = typeof(Order);
				Size = new Size(420, 200);
				tabPageOverview.Controls.Add(Grid);
				GridViewOverview = Grid;
				splitContainer1.Panel2.Controls.Add(Article);
				Article.DataBindings.Add("Text", bindingSourceCurrentRow, "Artikel");
			}

			/// <summary>
			/// Every record created with New starts with Artikel "Neu".
			/// </summary>
			protected override object InitNewObject(object newObject)
			{
				((Order)newObject).Artikel = "Neu";
				return newObject;
			}
		}

		[Fact]
		public void MasterDetailEditorAddsNavigatesAndEditsTheCurrentRecord()
		{
			OrderEditor editor = new OrderEditor();
			editor.Grid.GridData = new[] { new Order { Artikel = "Schrauben M6" }, new Order { Artikel = "Muttern M6" } };
			using (Host(editor))
			{
				editor.tabControl1.SelectedTab = editor.tabPageData;
				editor.SetToEdit();
				// New appends a third record: the position box shows "3" and the detail box shows
				// the default.
				Get<ToolStripButton>(editor, "toolStripButtonNew").PerformClick();
				Assert.Equal("3", Get<ToolStripTextBox>(editor, "toolStripTextBox1").Text);
				Assert.Equal("Neu", editor.Article.Text);
				editor.Article.Text = "Scheiben M6";
				// Moving back commits the typed text, so the array afterwards holds three records,
				// the last with the edit.
				Get<ToolStripButton>(editor, "toolStripButtonPrev").PerformClick();
				Assert.Equal("Muttern M6", editor.Article.Text);
				Assert.Equal(new[] { "Schrauben M6", "Muttern M6", "Scheiben M6" }, ((Order[])editor.Grid.GridData).Select(o => o.Artikel));
			}
		}

		[Fact]
		public void TakeOverListHintPanelAndOptionButton()
		{
			Order order = new Order();
			// Rechnung is already selected and marked unremovable.
			DaltedorTakeOverListView papers = new DaltedorTakeOverListView { DataMemberType = typeof(string), UnremoveableItems = { "Rechnung" } };
			papers.ListAll = new SortedList<string, object> { { "Lieferschein", "LS" }, { "Packliste", "PL" }, { "Rechnung", "RE" } };
			papers.ListSelected = new SortedList<string, object> { { "Rechnung", "RE" } };
			HintPanel hints = new HintPanel { PlausiHintList = new List<string> { "Kunde fehlt.", "Land fehlt." } };
			OptionButton express = new OptionButton { TextButton1 = "Ja", TextButton2 = "Nein" };
			express.DataBindings.Add("CheckState", new BindingSource { DataSource = order }, "Menge");
			using (Host(papers, hints, express))
			{
				ListView all = Get<ListView>(papers, "listViewAll");
				all.Items[0].Selected = true;
				// Take over Lieferschein, then remove everything: Rechnung stays selected, and the
				// other two are back in the full list.
				Get<Button>(papers, "buttonTakeOverSelected").PerformClick();
				Get<Button>(papers, "buttonRemoveAll").PerformClick();
				Assert.Equal(new[] { "Lieferschein", "Packliste" }, all.Items.Cast<ListViewItem>().Select(i => i.Text));
				// The selected side is returned as its values, not its keys.
				Assert.Equal(new[] { "RE" }, papers.GetArraySelected());

				Assert.Equal("1 / 2", Get<Label>(hints, "labelCounter").Text);
				Call(hints, "linkLabelForw_LinkClicked", null, null);
				// Paging forward shows the second hint and "2 / 2".
				Assert.Equal("Land fehlt. 2 / 2", Get<Label>(hints, "labelHint").Text + " " + Get<Label>(hints, "labelCounter").Text);
				Get<Button>(hints, "buttonExpand").PerformClick();
				Assert.True(hints.Height > 50);

				Get<RadioButton>(express, "radioButtonYes").Checked = true;
				// The option button's CheckState reaches Menge as its number: Checked gives 1,
				// Unchecked gives 0.
				Assert.Equal(1, order.Menge);
				Get<RadioButton>(express, "radioButtonNo").PerformClick();
				Assert.Equal(0, order.Menge);
			}
		}

		[Fact]
		public void ServerConfigurationFillsTaggedControlsAndIsReadBack()
		{
			// A tag of the form "Type_Key" links a control to one server setting of that type and
			// key.
			NumericUpDown copies = new NumericUpDown { Tag = "Print_Copies" };
			CheckBox duplex = new CheckBox { Tag = "Print_Duplex", Top = 30 };
			Panel print = new Panel { Visible = false }, mail = new Panel { Visible = false }, outer = new Panel { Height = 150 };
			print.Controls.AddRange(new Control[] { copies, duplex });
			mail.Controls.Add(new TextBox { Tag = "Mail_Server" });
			outer.Controls.AddRange(new Control[] { print, mail });
			ConfigCmUtil config = new ConfigCmUtil(new[] { new ConfigCmDto { type = "Print", key = "Copies", value = "2" }, new ConfigCmDto { type = "Print", key = "Duplex", value = "1" } });
			using (Form form = Host(outer))
			{
				// Filling shows the panel that holds filled controls and leaves the mail panel,
				// which has no data, hidden.
				config.FillControls(form.Controls);
				Assert.Equal(2, copies.Value);
				Assert.True(duplex.Checked && print.Visible && outer.Visible);
				Assert.False(mail.Visible);
				copies.Value = 3;
				duplex.Checked = false;
				// Reading back gives only the two settings the server sent, with the checkbox
				// written as "0" or "1".
				Assert.Equal(new[] { "Copies=3", "Duplex=0" }, config.GetDataFromControls(form.Controls).Select(c => c.key + "=" + c.value));
			}
		}

		[Fact]
		public void TakeOverListTurnsReadOnly()
		{
			DaltedorTakeOverListView papers = new DaltedorTakeOverListView { DataMemberType = typeof(Order) };
			papers.ListAll = new SortedList<string, object> { { "Sammelauftrag", new Order() } };
			using (Host(papers))
			{
				// Once editing is switched off, the take-over buttons are disabled.
				papers.Editable = false;
				Assert.False(Get<Button>(papers, "buttonTakeOverAll").Enabled);
			}
		}

		/// <summary>A mouse message at that point, as the tree receives it.</summary>
		private static void Mouse(Control control, int message, Point at)
		{
			// WParam 1; lParam packs y in the high word and x in the low one, so (100, 110) gives
			// 110 << 16 | 100.
			Call(control, "WndProc", Message.Create(control.Handle, message, (IntPtr)1, (IntPtr)(at.Y << 16 | at.X)));
		}

		[Fact]
		public void TreeExpandsAfterADoubleClickBesideTheNodes()
		{
			DaltedorTreeView tree = new DaltedorTreeView { Size = new Size(200, 120) };
			TreeNodeBase customers = new TreeNodeBase("Kunden"), articles = new TreeNodeBase("Artikel"), screws = new TreeNodeBase("Schrauben M6");
			customers.Nodes.Add("Alpha Metall AG");
			articles.Nodes.Add(screws);
			tree.Nodes.AddRange(new TreeNode[] { customers, articles });
			using (Host(tree))
			{
				// A double click at a point below both nodes (the tree is 120 high) must not stop
				// the node from expanding afterwards.
				Mouse(tree, 0x203, new Point(100, 110));
				articles.Expand();
				Assert.True(articles.IsExpanded);
				// Removing the dummy from a leaf that has none must not throw.
				screws.RemoveDummyNode();
			}
		}

		[Fact]
		public void HintPanelPagesWithoutHints()
		{
			HintPanel hints = new HintPanel();
			using (Host(hints))
			{
				// With no hints, paging both ways leaves the label empty and does not fail.
				Call(hints, "linkLabelBack_LinkClicked", null, null);
				Call(hints, "linkLabelForw_LinkClicked", null, null);
				Assert.Equal("", Get<Label>(hints, "labelHint").Text);
			}
		}

		private class PrintStrip : MenuToolStripBase
		{
			/// <summary>
			/// The items are named so that a handler registered with RegisterEventHandler can be
			/// matched to them.
			/// </summary>
			internal ToolStripButton tsbCheck = new ToolStripButton("Prüfen") { Name = "tsbCheck" };
			internal ToolStripDropDownButton tsbPrint = new ToolStripDropDownButton("Drucken") { Name = "tsbPrint" };
			internal ToolStripMenuItem tsmPdf = new ToolStripMenuItem("Als PDF") { Name = "tsmPdf" };

			public PrintStrip()
			{
				ToolStripBase = new ToolStrip();
				tsbPrint.DropDownItems.Add(tsmPdf);
				ToolStrip.Items.AddRange(new ToolStripItem[] { tsbCheck, tsbPrint });
			}
		}

		[Fact]
		public void ToolStripInitializedBeforeItIsShownKeepsItsButtonsAndDropDownEntries()
		{
			PrintStrip strip = new PrintStrip();
			using (Form form = new Form())
			{
				form.Controls.Add(strip.ToolStrip);
				// Initialize and the handlers run before the form is shown; afterwards the button
				// must still be visible and the menu item still owned by its drop-down.
				strip.Initialize();
				strip.RegisterEventHandler(strip.tsbCheck, delegate { });
				strip.RegisterEventHandler(strip.tsmPdf, delegate { });
				form.Show();
				Assert.True(strip.tsbCheck.Visible);
				Assert.Same(strip.tsbPrint, strip.tsmPdf.OwnerItem);
			}
		}

		/// <summary>
		/// Without inlining, the box's local lives only in this frame, so no stack reference
		/// survives into the caller when the GC runs.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static WeakReference ShownAndClosed()
		{
			BlinkingPictureBox box = new BlinkingPictureBox();
			using (Host(box))
				Pump(() => false, 100);
			return new WeakReference(box);
		}

		[Fact]
		public void BlinkingPictureBoxIsReleasedWhenItsFormCloses()
		{
			WeakReference box = ShownAndClosed();
			Pump(() => false, 100);
			// Two collections with finalizers run between them also collect what finalizers
			// release; a live reference means something still holds the box after its form closed.
			GC.Collect();
			GC.WaitForPendingFinalizers();
			GC.Collect();
			Assert.False(box.IsAlive);
		}

		[Fact]
		public void ComboBoxKeepsASelectionByCodeAfterAShortcut()
		{
			DaltedorComboBox country = new DaltedorComboBox { DropDownStyle = ComboBoxStyle.DropDownList, CodeListNumber = "LAND", CodeListDataProvider = new Lists() };
			using (Host(country))
			{
				country.Focus();
				country.SelectedIndex = 1;
				// The Ctrl+S shortcut goes to the combo box's handler; a selection made in code
				// afterwards must stick.
				Call(country, "DaltedorComboBox_PreviewKeyDown", country, new PreviewKeyDownEventArgs(Keys.Control | Keys.S));
				Pump(() => false, 100);
				country.SelectedIndex = 2;
				Assert.Equal(2, country.SelectedIndex);
			}
		}

		// Grid lookup and date editors, deleting in the master-detail editor and text boxes bound
		// without a BindingSource.

		private class LookupCell : DaltedorDataGridViewSelectCellWithDataProvider { }

		/// <summary>
		/// Mono's text box cell puts its own editor in place of the cell's, so the editors are
		/// entered here as the grid enters them: on the current cell of a data row.
		/// </summary>
		[Fact]
		public void LookupColumnsTakeDerivedCellsAndTheirEditorsEnterRowsWithoutValue()
		{
			DaltedorDataGridViewSelectColumnWithDataProvider supplier = new DaltedorDataGridViewSelectColumnWithDataProvider { CellTemplate = new LookupCell(), DataProvider = new Lists() };
			// The template must derive from the lookup cell; a plain text cell throws
			// InvalidCastException.
			Assert.Throws<InvalidCastException>(() => supplier.CellTemplate = new DataGridViewTextBoxCell());
			DataTable positions = new DataTable();
			positions.Columns.Add("Kunde", typeof(int));
			// One row whose value is DBNull, the case the editors must enter without failing.
			positions.Rows.Add(DBNull.Value);
			DataGridView grid = new DataGridView { DataSource = positions };
			using (Host(grid))
			{
				grid.CurrentCell = grid.Rows[0].Cells[0];
				// Both editor variants, each with an empty column map; entering either one on the
				// null cell leaves its text empty.
				foreach (Control editor in new Control[] { new DaltedorDataGridViewSelectControl { ColumnHt = new Hashtable() }, new DaltedorDataGridViewSelectControlWithDataProvider { ColumnHt = new Hashtable() } })
					using (editor)
					{
						((IDataGridViewEditingControl)editor).EditingControlDataGridView = grid;
						Call(editor, "OnEnter", EventArgs.Empty);
						Assert.Equal("", Get<TextBoxBase>(editor, "maskedTextBox1").Text);
					}
			}
		}

		/// <summary>The cell sets the new editor's first value before the grid hands itself over.</summary>
		[Fact]
		public void DateWithTimeCellEntersAndItsEditorHandsTheTimeBack()
		{
			DataGridView grid = new DataGridView();
			grid.Columns.Add(new DataGridViewDateWithTimeColumn());
			DataGridViewCell cell = grid.Rows[grid.Rows.Add(new DateTime(2024, 3, 5, 14, 30, 0))].Cells[0];
			using (Host(grid))
			{
				grid.CurrentCell = cell;
				Assert.True(grid.BeginEdit(true));
				// The editor's value is a day later than the cell's, with the same time.
				DataGridDateTimePicker editor = new DataGridDateTimePicker { EditingControlDataGridView = grid, Value = new DateTime(2024, 3, 6, 14, 30, 0) };
				object text = editor.GetEditingControlFormattedValue(DataGridViewDataErrorContexts.Commit);
				// Parsing the editor's formatted value gives back date and time together, so the
				// time is not lost.
				Assert.Equal(new DateTime(2024, 3, 6, 14, 30, 0), cell.ParseFormattedValue(text, cell.InheritedStyle, null, null));
			}
		}

		[Fact]
		public void DeletingARecordUpdatesTheControlsOfTheNextRecord()
		{
			CheckingEditor editor = new CheckingEditor();
			editor.Grid.GridData = new[] { new Order { Artikel = "Schrauben M6" }, new Order { Artikel = "Muttern M6" } };
			using (Host(editor))
			{
				editor.tabControl1.SelectedTab = editor.tabPageData;
				editor.SetToEdit();
				// Deleting the first record makes the second one current, and UpdateControls must
				// already see its text.
				Get<ToolStripButton>(editor, "toolStripButtonDelete").PerformClick();
				Assert.Equal("Muttern M6", editor.Seen);
			}
		}

		private class CheckingEditor : OrderEditor
		{
			public string Seen;
			/// <summary>
			/// Records the detail text at the moment the editor asks its controls to update.
			/// </summary>
			protected override void UpdateControls() { Seen = Article.Text; }
		}

		[Fact]
		public void TextBoxesBoundToAnObjectTakeText()
		{
			Order order = new Order();
			DaltedorTextBox article = new DaltedorTextBox();
			DaltedorMaskedTextBox tariff = new DaltedorMaskedTextBox();
			using (Host(article, tariff))
			{
				// Bound to the object directly, without a BindingSource; the focus changes push
				// each text into its property.
				article.DataBindings.Add("Text", order, "Artikel");
				tariff.DataBindings.Add("Text", order, "Zoll");
				article.Focus();
				article.Text = "Schrauben";
				tariff.Focus();
				tariff.Text = "7318";
				article.Focus();
				Pump(() => false, 100);
				Assert.Equal("Schrauben 7318", order.Artikel + " " + order.Zoll);
			}
		}
	}
}
