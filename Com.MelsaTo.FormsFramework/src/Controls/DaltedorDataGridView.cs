using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Com.MelsaTo.FormsFramework.Utility;
using Com.MelsaTo.FormsFramework.Utility.Feldhilfe;
using Com.MelsaTo.FormsFramework.Constants;
using Com.MelsaTo.FormsFramework.Base.Collection;
using Com.MelsaTo.FormsFramework.GuiConfig;

namespace Com.MelsaTo.FormsFramework.Controls
{
	/// <summary>
	/// Controle zudem Auszeichnen der DALTEDOR-Forms Datagrids auf Eingabefehler etc.
	/// </summary>
	public class DaltedorDataGridView : DataGridView
    {
		#region Membervariablen
		/// <summary>
		/// Shared by every grid instance. While it is true, the Leave handler skips
		/// Application.DoEvents, because Leave also fires while contents are being loaded, before
		/// the grid ever had focus.
		/// </summary>
		private static bool _contentsInitializing = false;
		private int selectedIndex = -1;
		private bool ctrlHit = false;
		/// <summary>
		/// Maps a row index to error text set from outside through SetRowErrorText. Cell validation
		/// starts from this text and adds its own messages below it. Keys are the row indices at
		/// the time the text was stored.
		/// </summary>
		private System.Collections.Hashtable errorHt = new System.Collections.Hashtable();
        /// <summary>
        /// -1 means no limit. Any value of 0 or more caps the row count through the UserAddedRow
        /// and UserDeletingRow handlers.
        /// </summary>
        private int maxRows = -1;
        private bool m_daltedorAutoResizeColumns = true;
		private DataGridViewColumn m_fillColumn = null;
		private bool _editable = true;
		/// <summary>
		/// Holds the array passed to GridData. After each list or cell change it is replaced by the
		/// array rebuilt from the binding list.
		/// </summary>
		private Array _gridData;
		/// <summary>
		/// True only while the GridData setter binds new data. During that time validation still
		/// writes error text but does not cancel, so binding is not held up by an invalid cell.
		/// </summary>
		private bool _fillingData = false;
		#endregion

		#region Properties
		/// <summary>
		/// ContentsInitializing
		/// </summary>
		public static bool ContentsInitializing
		{
			get { return _contentsInitializing; }
			set { _contentsInitializing = value; }
		}

		/// <summary>
		/// Editable
		/// </summary>
		public bool Editable
		{
			get { return _editable; }
			set { _editable = value; }
		}

		/// <summary>
		/// GridData
		/// </summary>
		/// <remarks>korrigiert noch nicht modifizierte datagedviewRows</remarks>
		[Bindable(true)]
		public Array GridData
		{
			get { return _gridData; }
			set
			{
				// At design time nothing is bound, and the field keeps its previous value.
				if (!this.DesignMode)
				{
					_fillingData = true;
					try
					{
						_gridData = value;
						IBindingList lstGridData = BindingListHelper.GetBindingList(_gridData);
						// DataSource is assigned even when no binding list could be built, which
						// empties the grid.
						DataSource = lstGridData;
						if (lstGridData != null)
						{
							CausesValidation = true;
							// Removing before adding keeps one subscription per handler when
							// GridData is set several times. Removing a handler that is not
							// attached does nothing.
							CellValueChanged -= DaltedorDataGridView_CellValueChanged;
							lstGridData.ListChanged -= bindingList_ListChanged;
							CellValueChanged += DaltedorDataGridView_CellValueChanged;
							lstGridData.ListChanged += bindingList_ListChanged;
						}
					}
					finally
					{
						// Reset in finally so a failing bind cannot leave validation permanently
						// non-cancelling.
						_fillingData = false;
					}
				}
			}
		}

		private void DaltedorDataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			DataGridViewCell cell = Rows[e.RowIndex].Cells[e.ColumnIndex];
			// Every cell edit goes through the same write-back as a list change. The event args
			// are null because that handler never reads them.
			bindingList_ListChanged(DataSource, null);
		}
		
		private void bindingList_ListChanged(object sender, ListChangedEventArgs e)
		{
			IBindingList bindingList = sender as IBindingList;
			// Rebuilds the array from the current binding list content, including rows added or
			// removed in the grid.
			Array modifiedRows = BindingListHelper.GetArray(_gridData, bindingList, this);
			// Any failure in the write-back is swallowed, for example no BindingSource or no
			// matching property. The grid then keeps its own state.
			try
			{
				// An array that is not an object[], such as an int[], leaves _gridData null after
				// this cast.
				_gridData = modifiedRows as object[];

				// Write-back happens only with exactly one data binding. Its DataSource must be a
				// BindingSource whose Current object has a property named by the binding field and
				// able to take the array.
				if (this.DataBindings.Count == 1)
				{
					Binding binding = this.DataBindings[0];
					BindingSource gridDataItemSource = (BindingSource)binding.DataSource;
					System.Reflection.PropertyInfo prop = gridDataItemSource.Current.GetType().GetProperty(binding.BindingMemberInfo.BindingField);

					prop.SetValue(gridDataItemSource.Current, modifiedRows, null);
				}
			}
			catch (Exception) { }
		}
		/// <summary>
		/// Gibt die Spalte an die die ginze Breite des Datagrids benutzt
		/// </summary>
		public DataGridViewColumn FillColumn
		{
			get { return m_fillColumn; }
			set { m_fillColumn = value; }
		}

		/// <summary>
		/// Flag um das automatische Anpassen der DataGridView Spaltenbreiten zu regeln.
		/// </summary>
		[Description("Die Spalten werden automatisch angepasst"),
		 Category("Layout")]
		public bool DaltedorAutoResizeColumns
		{
			get { return m_daltedorAutoResizeColumns; }
			set { m_daltedorAutoResizeColumns = value; }
		}

		/// <summary>
		/// Anzahl der Zeilen
		/// -1 Spezifikation, wenn die Zeile nicht beschränkt wird
		/// </summary>
		public int MaxRows
		{
			get { return maxRows; }
			set { maxRows = value; }
		}
		#endregion

	    #region Initialisierung
		/// <summary>
		/// Construktor für den DaltedorDataGridView-Control.
		/// Aufgaben:
		///   - Eventhandler hinzufügen
		///   - GuiConfig einstellen
		/// </summary>
		public DaltedorDataGridView()
        {
            this.CellToolTipTextNeeded += new DataGridViewCellToolTipTextNeededEventHandler(DaltedorDataGridView_CellToolTipTextNeeded);
			this.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.DaltedorDataGridView_EditingControlShowing);
			this.CellValidating += new DataGridViewCellValidatingEventHandler(DaltedorDataGridView_CellValidating);
			this.CellEnter += new DataGridViewCellEventHandler(DaltedorDataGridView_CellEnter);
			this.CellLeave += new DataGridViewCellEventHandler(DaltedorDataGridView_CellLeave);
			this.RowsRemoved += new DataGridViewRowsRemovedEventHandler(DaltedorDataGridView_RowsRemoved);
			this.UserAddedRow += new DataGridViewRowEventHandler(DaltedorDataGridView_UserAddedRow);
			this.UserDeletingRow += new DataGridViewRowCancelEventHandler(DaltedorDataGridView_UserDeletingRow);
			this.DataSourceChanged += new EventHandler(DaltedorDataGridView_DataSourceChanged);
			this.Leave += new EventHandler(DaltedorDataGridView_Leave);
			this.DataError += new DataGridViewDataErrorEventHandler(DaltedorDataGridView_DataError);

			//GUI vereinheitlichen
			if (GuiConfigHelper.UseGuiConfig)
			{
				// Colours come from the GUI configuration only when it is enabled. The alternating
				// row colour below is always the system Control colour.
				BackgroundColor = GuiConfigHelper.GetColor(GuiConfigHelper.Colors.datagrid);
                DefaultCellStyle.BackColor = GuiConfigHelper.GetColor(GuiConfigHelper.Colors.datagrid);
			}
			AlternatingRowsDefaultCellStyle.BackColor = System.Drawing.SystemColors.Control;
        }

        #endregion

        /// <summary>
		/// Setzt bei einem Datenfehler in einer ComboBox-Spalte den Zellwert zurück.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DaltedorDataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Because this handler is attached, the grid no longer shows its default error dialog.
            // Errors in non-combo columns are ignored silently.
            DataGridViewColumn col = this.Columns[e.ColumnIndex];
			if (col is DataGridViewComboBoxColumn)
			{
				// A combo cell whose value is not among its items is cleared instead of raising
				// the error again.
				Rows[e.RowIndex].Cells[e.ColumnIndex].Value = null;
			}
		}

		private void DaltedorDataGridView_Leave(object sender, EventArgs e)
		{
			// Field help stays suppressed while pending messages are pumped, so focus moving away
			// does not request help for the grid.
			FeldhilfeManager.FeldHilfe.SuppressHelpRequest = true;
			// Das Leave-Event wird beim Initialisieren eines Inhalts ausgelöst.
			// Dann stand der Fokus aber noch gar nicht im DaltedorDataGridView, d.h. Leave()
			// ist falsch. DoEvents hier wirkt sich natürlich dann negativ auf die
			// Bildschirmaufbauzeit aus - also nur außerhalb der Initialisierung machen.
			if (!ContentsInitializing)
			{
				Application.DoEvents();
			}
			FeldhilfeManager.FeldHilfe.SuppressHelpRequest = false;
		}

		private void DaltedorDataGridView_DataSourceChanged(object sender, EventArgs e)
		{
			if (m_daltedorAutoResizeColumns)
			{
                // Alle Spalten benötigen einen Autosize-Mode um manuell im Designer angepasst werden zu können. 
                // Im next. Schritt falls nich die ganze Fensterbreite benutzt wird, auf Fill umstellen.
				int width = RowHeadersWidth;
				int spaceWidth = Width;
				if (VerticalScrollBar.Visible)
				{
                    // grid has vertical scrollbar
					spaceWidth = spaceWidth - VerticalScrollBar.Width;
				}
				
				// Without an explicit FillColumn, the last visible column is chosen. It stays set
				// for later data source changes.
				if (this.FillColumn == null)
				{
					foreach(DataGridViewColumn col in Columns)
					{
						if (col.Visible)
						{
							FillColumn = col;
						}
					}
				}
				if (this.FillColumn != null)
				{
					// Columns are first sized to their content so that the widths summed below
					// reflect the data.
					FillColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
					foreach(DataGridViewColumn col in Columns)
					{
						if (col.Visible)
						{
							width += col.Width;
						}
					}
                    // Example: row headers 40 plus columns 100, 150 and 200 give 490. Against a
                    // 600 wide grid without a scroll bar, the fill column stretches to fill the
                    // rest. An empty grid always gets Fill.
                    if (RowCount > 0 && width >= spaceWidth)
                    {
						FillColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			        }
					else
                    {   
						FillColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    }
				}
			}
		}

		/// <summary>
		/// Hilfsmethode um bei einer Begrenzung der Zeilenanzahl, den Zeilenzähler zurückzuwerfen
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DaltedorDataGridView_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
		{
			// Fires before the row is removed. Adding is re-enabled as soon as the count is back
			// at or under the limit.
			if (maxRows >= 0 && RowCount <= maxRows)
			{
				AllowUserToAddRows = true;
			}

			// The row's error text and its stored entry are cleared before the row goes away. The
			// entry is set to empty, not removed.
			e.Row.ErrorText = string.Empty;
			errorHt[e.Row.Index] = string.Empty;
		}

		/// <summary>
		/// Hilfsmethode um bei einer Begrenzung der Zeilenanzahl zu Begrenzen
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DaltedorDataGridView_UserAddedRow(object sender, DataGridViewRowEventArgs e)
		{
			// RowCount includes the placeholder row for new entries. Example with MaxRows 3:
			// typing into the placeholder after two rows creates a third row plus a new
			// placeholder. That gives 4 > 3, so the message appears and adding is turned off,
			// which leaves three rows.
			if (maxRows >= 0 && RowCount > maxRows)
			{
				MessageBox.Show(global::MultiLang.ml.ml_string(105, "Es können keine weiteren Einträge hinzugefügt werden. Maximale Anzahl der Einträge: ") + maxRows, global::MultiLang.ml.ml_string(106, "Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				AllowUserToAddRows = false;
			}
		}


		private void DaltedorDataGridView_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
		{
			// Numbering is redone on every removal, including removals made by code or by
			// rebinding.
			int ascendingCol = GetAscendingCol();
			if(ascendingCol >=0)
			{
				foreach (DataGridViewRow row in this.Rows)
				{
					// Numbers are 1-based and follow the current display order.
					row.Cells[ascendingCol].Value = row.Index+1;
				}
			}
		}

		/// <summary>
		/// Gibt die Ascending Spalte zurück
		/// Ascending-Spalten sind:
		/// Die Spalten "Nummer" sollen automatisch fortlaufend nummeriert werden.
		/// Sie sollen nicht veränderbar sein.
		/// Beim Löschen einer einzelnen Zeile müssen die noch vorhandenen Zeilen der
		/// Tabelle neu nummeriert werden.
		/// </summary>
		/// <returns></returns>
		public int GetAscendingCol()
		{
			// Only grids with more than five columns are searched. Narrower grids never renumber.
			// The name "nummer" is matched case-insensitively.
			if (this.Columns.Count > 5)
			{
				foreach (DataGridViewColumn col in this.Columns)
				{
					if (col.Name.ToLower().Equals("nummer"))
					{
						return col.Index;
					}
				}
			}
			return -1;
		}



		private void DaltedorDataGridView_CellEnter(object sender, DataGridViewCellEventArgs e)
		{
			// Help is requested only when the grid itself has focus. Otherwise help stays
			// suppressed until the next CellLeave.
			if(this.Enabled && this.Focused)
			{
				FeldhilfeManager.FeldHilfe.HelpRequested(sender);
				FeldhilfeManager.FeldHilfe.SuppressHelpRequest = false;
			}
			else
			{
				FeldhilfeManager.FeldHilfe.SuppressHelpRequest = true;
			}
		}

		private void DaltedorDataGridView_CellLeave(object sender, DataGridViewCellEventArgs e)
		{
			FeldhilfeManager.FeldHilfe.SuppressHelpRequest = false;
		}

		/// <summary>
		/// Mit dieser Methode wird eine Meldung an die im DataGridView-Row verwaltet wird.
		/// </summary>
		/// <param name="rowIndex">die fehlerhafte Zeile</param>
		/// <param name="errorText">der Fehlertext</param>
		public void SetRowErrorText(int rowIndex, string errorText)
		{
            // Kept on the row and in errorHt, so later cell validation keeps this text and appends
            // its own messages.
            this.Rows[rowIndex].ErrorText = errorText;
            errorHt[rowIndex] = errorText;
        }

		/// <summary>
		/// laesst Datagrid überprüfen
		/// verwendet auch den  FormatValidator
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DaltedorDataGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			// Header cells with index -1 are skipped.
			if(e.RowIndex >= 0 && e.ColumnIndex >= 0)
			{
				DataGridViewRow row = this.Rows[e.RowIndex];
				DataGridViewColumn col = this.Columns[e.ColumnIndex];
				if(col is DaltedorDataGridViewTextBoxColumn)
				{
					string rowErrorText = "";
					if(errorHt.ContainsKey(e.RowIndex))
					{
						rowErrorText = errorHt[e.RowIndex].ToString();
					}
					DaltedorDataGridViewTextBoxColumn tbCol = (DaltedorDataGridViewTextBoxColumn) col;
                    // Checks run only while adding rows is allowed. Once MaxRows has switched
                    // adding off, cells are no longer validated.
                    if (AllowUserToAddRows)
                    {
                        // The format is checked first. The mandatory check only applies to values
                        // that already match the format.
                        if (FormatMatcher.MatchFormat(e.FormattedValue.ToString(), tbCol.Format))
                        {
						    if(!tbCol.Nullable && String.IsNullOrEmpty(e.FormattedValue.ToString()))
						    {
							    // While data is being filled, the error is only shown and focus
							    // may leave the cell.
							    if(!_fillingData)
							    {
								    e.Cancel = true;
							    }
							    if(!string.IsNullOrEmpty(rowErrorText))
							    {
								    rowErrorText += Environment.NewLine;
							    }
							    rowErrorText += "- " + col.HeaderText +": "+ MessageConstantsAbstract<MessageConstants>.GetMessage(MessageConstants.FehlerMessage.MussFeldLeer);
                        
							    row.ErrorText = rowErrorText;
						    }
						    else
						    {
							    // A valid value resets the row to the externally stored text,
							    // dropping messages added here earlier.
							    row.ErrorText = rowErrorText;
						    }
					    }
					    else 
					    {
						    if(!_fillingData)
						    {
							    e.Cancel = true;
						    }
						    if(!string.IsNullOrEmpty(rowErrorText))
						    {
							    rowErrorText += Environment.NewLine;
						    }
						    // Example with header "PLZ" and format "99999": "- PLZ: Format stimmt
						    // nicht überein.<99999>".
						    rowErrorText += "- " + col.HeaderText +": "+ tbCol.FormatErrorText + "<"+tbCol.Format+">";
                        
						    row.ErrorText = rowErrorText;
					    }
                    }
				}
			}
		}

		/// <summary>
		/// ValidateCell
		/// </summary>
		/// <param name="cell"></param>
		/// <returns></returns>
		public bool ValidateCell(DataGridViewCell cell)
		{
			// Checks the edited, not yet committed text. A mismatch shows a message box. Cells of
			// other column types always return false.
			if(cell.OwningColumn is DaltedorDataGridViewTextBoxColumn)
			{
				DaltedorDataGridViewTextBoxColumn tbCol = (DaltedorDataGridViewTextBoxColumn) cell.OwningColumn;
				if (FormatMatcher.MatchFormat(cell.EditedFormattedValue.ToString(), tbCol.Format))
				{
					return true;
				}
				MessageBox.Show(tbCol.HeaderText +": "+ tbCol.FormatErrorText + "<"+tbCol.Format+">");
			}
			return false;
		}
		
		/// <summary>
		/// DaltedorDataGridView_EditingControlShowing
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void DaltedorDataGridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if(e.Control is DataGridViewComboBoxEditingControl)
            {
                // The grid reuses its editing control: removing first keeps one subscription each.
                ((DataGridViewComboBoxEditingControl)e.Control).PreviewKeyDown -= new PreviewKeyDownEventHandler(this.DaltedorComboBox_PreviewKeyDown);
                ((DataGridViewComboBoxEditingControl)e.Control).SelectedIndexChanged -= new EventHandler(DaltedorComboBox_SelectedIndexChanged);
                ((DataGridViewComboBoxEditingControl)e.Control).DropDown -= new EventHandler(AdjustWidthComboBox_DropDown);
                ((DataGridViewComboBoxEditingControl)e.Control).PreviewKeyDown += new PreviewKeyDownEventHandler(this.DaltedorComboBox_PreviewKeyDown);
                ((DataGridViewComboBoxEditingControl)e.Control).SelectedIndexChanged += new EventHandler(DaltedorComboBox_SelectedIndexChanged);
                ((DataGridViewComboBoxEditingControl)e.Control).DropDown += new EventHandler(AdjustWidthComboBox_DropDown);
            }
		}


		/// <summary>
		/// Ctrl or Alt combinations must not change the combo value. The index is remembered so the
		/// change they cause can be undone.
		/// </summary>
		private void DaltedorComboBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
            // Hit Ctrl-Key or Alt-Key
            // -> we don't want to change the value of the DataGridViewComboBoxElement
			ComboBox cBox = (ComboBox)sender;
			if (e.Control || e.Alt)
			{
				selectedIndex = cBox.SelectedIndex;
				ctrlHit = true;
				// Only this key press may be undone: the mark ends once its message is done.
				cBox.BeginInvoke(new MethodInvoker(delegate { ctrlHit = false; }));
			}
		}

		private void DaltedorComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			ComboBox cBox = (ComboBox)sender;

			// Restores at most once per key press, because ctrlHit is cleared after restoring.
			if (cBox.SelectedIndex != selectedIndex && ctrlHit)
			{
				// go back to the saved value
				cBox.SelectedIndex = selectedIndex;
				ctrlHit = false;
			}
		}

		/// <summary>
		/// Methode um die DropDownWidth passend zur Breite des Textes einzustellen.
		/// Behandelt auch teil HistoryCodes und normale Codes
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void AdjustWidthComboBox_DropDown(object sender, EventArgs e)
		{
			ComboBox senderComboBox = (ComboBox)sender;
			// Starts small so the width only grows to the longest item, instead of keeping the
			// width from an earlier drop-down.
			senderComboBox.DropDownWidth = 10;
			int width = senderComboBox.DropDownWidth;

			Graphics g = senderComboBox.CreateGraphics();
			Font font = senderComboBox.Font;

			// Room for the scroll bar is added only when the items exceed MaxDropDownItems.
			int vertScrollerWidth = (senderComboBox.Items.Count > senderComboBox.MaxDropDownItems) ? SystemInformation.VerticalScrollBarWidth : 0;

			foreach (var item in ((ComboBox)sender).Items)
			{
				string stringItem = "";

				if (item is System.Data.DataRowView)
				{
					System.Data.DataRowView rowView = (System.Data.DataRowView)item;
					int count = rowView.Row.ItemArray.Length;
					// For data row items, the last column of the row is taken as the text shown in
					// the list.
					stringItem = rowView.Row.ItemArray[count-1].ToString();
				}
				else
				{
					stringItem = item.ToString();
				}

				int newWidth = (int)g.MeasureString(stringItem, font).Width + vertScrollerWidth;
				if (width < newWidth)
				{
					width = newWidth;
				}
			}
			g.Dispose();
			senderComboBox.DropDownWidth = width;
		}

		/// <summary>
		/// Tooltip des Datagrids
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DaltedorDataGridView_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
			if(e.RowIndex >= 0 && e.ColumnIndex >= 0)
			{
				DataGridViewCell cell = this.Rows[e.RowIndex].Cells[e.ColumnIndex];
				Object value = null;

				//Bei einer Combobox zeichnen wir immer den FormattedValue, so wie dies zur Laufzeit macht
				if(cell is DataGridViewComboBoxCell)
				{
					value = ((DataGridViewComboBoxCell)cell).FormattedValue;
				}
					//bei einem Bild kein Wert
				else if(cell is DataGridViewImageCell)
				{
					value = null;
				}
					//Ansonsten den eigentlichen Wert
				else
				{
					value = cell.Value;
				}
				// A tooltip already set elsewhere is kept. Long values are wrapped at 100
				// characters.
				if (value != null && e.ToolTipText == String.Empty)
				{
					string toolTipString = value.ToString();

					toolTipString = StringUtils.WordWrapString(toolTipString, 100);
					e.ToolTipText = toolTipString;
				}
			}
		}

		/// <summary>
		/// ClearPlausifehler
		/// </summary>
		public void ClearPlausifehler()
		{
			// Only the stored texts are cleared. Error text already shown on rows stays until the
			// next validation.
			errorHt.Clear();
		}

		/// <summary>
		/// Gibt die Zeilen im Antrag zurück. Versteckte Spalten werden mit berücksichtigt.
		/// </summary>
		/// <returns></returns>
		public List<List<string>> GetRowValues()
		{
			return GetRowValues(true);
		}

		/// <summary>
		/// Gibt die Zeilen im Antrag zurück.
		/// </summary>
		/// <param name="includeInVisibleColumns">True: Versteckte Spalten werden mit berücksichtigt</param>
		/// <returns></returns>
		public List<List<string>> GetRowValues(bool includeInVisibleColumns)
		{
			List<List<string>> rows = new List<List<string>>();
			foreach (DataGridViewRow row in this.Rows)
			{
				// Rows include the placeholder row for new entries when adding is allowed.
				rows.Add(GetSingleRowValues(row, includeInVisibleColumns));
			}
			return rows;
		}

		/// <summary>
		/// Gibt eine Zeile auf Basis des RowIndex zurück.
		/// </summary>
		/// <param name="rowIndex"></param>
		/// <param name="includeInVisibleColumns">True: Versteckte Spalten werden mit berücksichtigt</param>
		/// <returns></returns>
		public List<string> GetSingleRowValues(int rowIndex, bool includeInVisibleColumns)
		{
			return GetSingleRowValues(this.Rows[rowIndex], includeInVisibleColumns);
		}

		/// <summary>
		/// Gibt eine Zeile zurück
		/// </summary>
		/// <param name="row"></param>
		/// <param name="includeInVisibleColumns">True: Versteckte Spalten werden mit berücksichtigt</param>
		/// <returns></returns>
		public List<string> GetSingleRowValues(DataGridViewRow row, bool includeInVisibleColumns)
		{
			List<string> rowValues = new List<string>();
			
			foreach (DataGridViewCell cell in row.Cells)
			{
				if (includeInVisibleColumns || cell.Visible)
				{
					object value = cell.Value;
					string strValue = string.Empty;
					if (value != null)
					{
						// Booleans become "1" or "0" and null becomes an empty string, so every
						// cell yields a string.
						if (value is bool)
						{
							if ((bool)value)
							{
								strValue = "1";
							}
							else
							{
								strValue = "0";
							}
						}
						else
						{
							strValue = value.ToString();
						}
					}
					rowValues.Add(strValue);
				}
			}
			
			return rowValues;
		}

		/// <summary>
		/// Gibt die Datagrid-Headererzeile zurück.
		/// Versteckte Spalten werden mit berücksichtigt.
		/// </summary>
		/// <returns></returns>
		public List<string> GetHeaderRow()
		{
			return GetHeaderRow(true);
		}

		/// <summary>
		/// Gibt die Datagrid-Headererzeile zurück.
		/// </summary>
		/// <param name="includeInVisibleColumns">True: Versteckte Spalten werden mit berücksichtigt</param>
		/// <returns></returns>
		public List<string> GetHeaderRow(bool includeInVisibleColumns)
		{
			List<string> headerRow = new List<string>();
			
			foreach (DataGridViewColumn column in this.Columns)
			{
				if (includeInVisibleColumns || column.Visible)
				{
					object value = column.HeaderText;
					string strValue = string.Empty;
					if (value != null)
					{
						strValue = value.ToString();
					}
					// Columns without header text, such as icon columns, fall back to their
					// tooltip.
					if (string.IsNullOrEmpty(strValue) && !string.IsNullOrEmpty(column.ToolTipText))
					{
						strValue = column.ToolTipText;
					}
					headerRow.Add(strValue);
				}
			}
			
			return headerRow;
		}
	}
}
