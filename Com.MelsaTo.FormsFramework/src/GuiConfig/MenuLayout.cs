/*
 * Holds the menu part of LayoutConfig as XmlSerializer reads it; GuiConfigHelper.LoadConfig turns
 * it into menu layout values. Colors stay as "r,g,b" text, and angle and ratio stay as text too;
 * each is parsed only when non-empty. A missing element is therefore just a null string, not a
 * failed parse.
 */
using System.Xml.Serialization;

namespace Com.MelsaTo.FormsFramework.GuiConfig
{
	/// <summary>
	/// Summary description for MenuLayout.
	/// </summary>
	public class MenuLayout
	{
		public MenuLayout()
		{}

		#region Fields
		private bool usecustomsetting;
		private string gradientstartcolor;
		private string gradientendcolor;
		private bool backgroundimage; 
		/// <summary>
		/// LoadConfig parses this with float.Parse, which uses the current culture's decimal
		/// separator.
		/// </summary>
		private string paintangle;
		private string painratio;
		private string backgroundcolor;
		#endregion
		#region Public Methods
		public bool Usecustomsetting
		{
			get { return usecustomsetting; }
			set { usecustomsetting = value; }
		}


	
		public string Gradientstartcolor
		{
			get { return gradientstartcolor; }
			set { gradientstartcolor = value; }
		}

	
		public string Gradientendcolor
		{
			get { return gradientendcolor; }
			set { gradientendcolor = value; }
		}

	
		public bool Backgroundimage
		{
			get { return backgroundimage; }
			set { backgroundimage = value; }
		}

	
		public string Paintangle
		{
			get { return paintangle; }
			set { paintangle = value; }
		}

	
		public string Painratio
		{
			get { return painratio; }
			set { painratio = value; }
		}

	
		public string Backgroundcolor
		{
			get { return backgroundcolor; }
			set { backgroundcolor = value; }
		}
		#endregion
	}
}
