using System.Xml.Serialization;

namespace Com.MelsaTo.FormsFramework.GuiConfig
{
	/// <summary>
	/// LayoutConfig is used for serializing and deserializing the data to and from GuiConfig.xml
	/// </summary>
	public class LayoutConfig
	{
		#region fields

		/// <summary>
		/// XmlSerializer requires a public parameterless constructor.
		/// </summary>
		public LayoutConfig()
		{ }

		/// <summary>
		/// A section absent from the XML leaves its property null.
		/// </summary>
		private MenuLayout m_menuLayout;
		private Colors m_colors;
		private ControlLayout m_controlLayout;
		#endregion
		#region Public Methods

		public ControlLayout ControlLayout
		{
			get { return m_controlLayout; }
			set { m_controlLayout = value; }
		}


		public MenuLayout MenuLayout
		{
			get { return m_menuLayout; }
			set { m_menuLayout = value; }
		}


		public Colors Colors
		{
			get { return m_colors; }
			set { m_colors = value; }
		}
		#endregion
	}

}
