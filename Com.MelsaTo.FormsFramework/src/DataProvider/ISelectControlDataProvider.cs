using System.Data;

namespace Com.MelsaTo.FormsFramework.DataProvider
{
	/// <summary>
	/// Data source of SelectControlWithDataProvider and its popup: rows are looked up by the text
	/// the user typed, and the popup opens on the rows of the last lookup.
	/// </summary>
	public interface ISelectControlDataProvider
	{
		/// <summary>
		/// Loads the rows that match the filter text and keeps them as the current table.
		/// </summary>
		DataTable LoadData(string filter);

		/// <summary>
		/// The rows of the last LoadData, or all rows when nothing was loaded yet.
		/// </summary>
		DataTable GetCurrentTable();
	}
}
