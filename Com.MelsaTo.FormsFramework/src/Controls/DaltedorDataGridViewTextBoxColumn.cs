using System;
using Com.MelsaTo.FormsFramework.Utility;

namespace Com.MelsaTo.FormsFramework.Controls
{
	/// <summary>
	/// Summary description for DatagridViewTextBoxColumn mit Formatmatcher.
	/// </summary>
	public class DaltedorDataGridViewTextBoxColumn : System.Windows.Forms.DataGridViewTextBoxColumn
	{
		/// <summary>
		/// Konstruktor
		/// </summary>
		public DaltedorDataGridViewTextBoxColumn()
		{
		}

		/// <summary>
		/// Konstruktor mit Format
		/// </summary>
		/// <param name="format"></param>
		public DaltedorDataGridViewTextBoxColumn(string format)
		{
			// Without this constructor, the format stays an empty string.
			m_Format = format;
		}

		private string m_Format = "";
		/// <summary>
		/// Format-Eigenschaft
		/// </summary>
		public string Format
		{
			get { return m_Format; }
			set { m_Format = value; }
		}

		private string m_FormatErrorText = global::MultiLang.ml.ml_string(108, "Format stimmt nicht überein.");
		/// <summary>
		/// FormatErrorText
		/// </summary>
		public string FormatErrorText
		{
			get { return m_FormatErrorText; }
			set
			{
				// Null or empty values are ignored, so the localized default text is kept.
				if(!string.IsNullOrEmpty(value))
				{
					m_FormatErrorText = value;
				}
			}
		}

		/// <summary>
		/// True allows empty cells. With false, an empty value that matches the format gets the
		/// mandatory field message during validation.
		/// </summary>
		private bool m_nullable = true;
		/// <summary>
		/// Nullable
		/// </summary>
		public bool Nullable
		{
			get { return m_nullable; }
			set { m_nullable = value; }
		}
	}
}
