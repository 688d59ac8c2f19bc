using System.Data;

namespace Com.MelsaTo.FormsFramework.DataProvider
{
	/// <summary>
	/// Supplies code lists for combo boxes (DaltedorComboBox, DaltedorDataGridViewComboBoxColumn).
	/// </summary>
	public interface ICodelistDataProvider
	{
		/// <summary>
		/// The code list with the given number as a table with the columns named by
		/// Enumerations.ComboBoxColumn: Bezeichnung (the text shown) and Wert (the value); null
		/// when the list is unknown.
		/// </summary>
		DataTable GetCodeListAsDataTable(string codeList);
	}
}
