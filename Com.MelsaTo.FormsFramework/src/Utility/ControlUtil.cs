using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Com.MelsaTo.FrameworkCommon.Constants;
using ErrorLevel = Com.MelsaTo.FormsFramework.Constants.Enumerations.ErrorLevel;

namespace Com.MelsaTo.FormsFramework.Utility
{
	/// <summary>
	/// Helpers for filling, switching and labelling controls.
	/// </summary>
	public static class ControlUtil
	{
		/// <summary>
		/// Binds the combo box to the table; with addDefaultEntry an empty entry
		/// (ApplicationConstants.m_ComboBoxDefaultWert / m_ComboBoxDefaultValue) comes first.
		/// </summary>
		public static void FillComboBox(ref ComboBox comboBox, DataTable table, string displayMember, string valueMember, bool addDefaultEntry, object selectedValue)
		{
			if (addDefaultEntry)
			{
				AddDefaultRow(table, displayMember, valueMember);
			}
			comboBox.DataSource = null;
			comboBox.DisplayMember = displayMember;
			comboBox.ValueMember = valueMember;
			comboBox.DataSource = table;
			if (selectedValue != null)
			{
				comboBox.SelectedValue = selectedValue;
			}
		}

		/// <summary>
		/// Like FillComboBox, with the rows sorted by sortColumn.
		/// </summary>
		public static void FillComboBox2(ComboBox comboBox, DataTable table, string displayMember, string valueMember, bool addDefaultEntry, string sortColumn)
		{
			DataTable sorted = table;
			if (!string.IsNullOrEmpty(sortColumn))
			{
				DataView view = new DataView(table);
				view.Sort = sortColumn;
				sorted = view.ToTable();
			}
			FillComboBox(ref comboBox, sorted, displayMember, valueMember, addDefaultEntry, null);
		}

		/// <summary>
		/// A table with the list's keys as Wert and its values as Bezeichnung.
		/// </summary>
		public static DataTable GetSortedListAsDataTable(SortedList list, bool addDefaultEntry)
		{
			string display = Constants.Enumerations.ComboBoxColumn.Bezeichnung.ToString();
			string value = Constants.Enumerations.ComboBoxColumn.Wert.ToString();
			DataTable table = new DataTable();
			table.Columns.Add(display, typeof(object));
			table.Columns.Add(value, typeof(object));
			if (addDefaultEntry)
			{
				AddDefaultRow(table, display, value);
			}
			foreach (DictionaryEntry entry in list)
			{
				table.Rows.Add(entry.Value, entry.Key);
			}
			return table;
		}

		private static void AddDefaultRow(DataTable table, string displayMember, string valueMember)
		{
			DataRow row = table.NewRow();
			row[displayMember] = ApplicationConstants.m_ComboBoxDefaultWert;
			row[valueMember] = ApplicationConstants.m_ComboBoxDefaultValue;
			table.Rows.InsertAt(row, 0);
		}

		/// <summary>
		/// Makes the input controls editable, walking into containers; focusControl, if given, gets
		/// the focus.
		/// </summary>
		public static void SetControlsToEditMode(Control.ControlCollection controls, Control focusControl)
		{
			SetEditable(controls, true);
			if (focusControl != null)
			{
				focusControl.Focus();
			}
		}

		/// <summary>
		/// Makes the input controls read-only, walking into containers.
		/// </summary>
		public static void SetControlsToViewMode(Control.ControlCollection controls)
		{
			SetEditable(controls, false);
		}

		private static void SetEditable(Control.ControlCollection controls, bool editable)
		{
			foreach (Control control in controls)
			{
				if (control is TextBoxBase)
				{
					((TextBoxBase)control).ReadOnly = !editable;
				}
				else if (control.IsChangeableControl())
				{
					control.Enabled = editable;
				}
				else if (control.HasChildren)
				{
					SetEditable(control.Controls, editable);
				}
			}
		}

		/// <summary>
		/// True for controls that hold a value the user changes.
		/// </summary>
		public static bool IsChangeableControl(this Control control)
		{
			return control is TextBoxBase || control is ComboBox || control is ListBox || control is ButtonBase && !(control is Button)
				|| control is DateTimePicker || control is UpDownBase;
		}

		/// <summary>
		/// Shows the message in the label, red for errors.
		/// </summary>
		public static void ShowErrorMessage(Control label, string message, ErrorLevel level)
		{
			label.ForeColor = GetColor(level);
			label.Text = message;
			label.Visible = true;
		}

		/// <summary>
		/// Shows the message in the status label, red for errors.
		/// </summary>
		public static void ShowErrorMessage(ToolStripItem label, string message, ErrorLevel level)
		{
			label.ForeColor = GetColor(level);
			label.Text = message;
			label.Visible = true;
		}

		public static void HideErrorMessage(ToolStripItem label)
		{
			label.Text = string.Empty;
		}

		private static Color GetColor(ErrorLevel level)
		{
			return level == ErrorLevel.Error ? Color.Red : Color.DarkGreen;
		}
	}
}
