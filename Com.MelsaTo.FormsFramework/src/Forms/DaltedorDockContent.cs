using System.ComponentModel;
using System.Drawing;

using System.Windows.Forms;

using WeifenLuo.WinFormsUI.Docking;

using Com.MelsaTo.FormsFramework.GuiConfig;

namespace Com.MelsaTo.FormsFramework.Forms
{
	/// <summary>
	/// Summary description for DaltedorDockContent.
	/// </summary>
	public class DaltedorDockContent : DockContent, IDaltedorDockContent
	{
		public DaltedorDockContent()
		{
		}

		/// <summary>
		/// Called by the main window when this content becomes the active document; does nothing
		/// here, a content overrides it to refresh what it shows.
		/// </summary>
		public virtual void ActivateDocument()
		{
		}

		#region GUI Config methods
		/// <summary>
		/// Call after the controls have been added, since only direct children present at call time
		/// are handled; nested TabControls are not reached. Does nothing unless UseGuiConfig is
		/// true.
		/// </summary>
		protected void ConfigureGui()
		{
			if ( GuiConfig.GuiConfigHelper.UseGuiConfig )
			{
				bool tabControlConfigured = false;
				Color contentBackgroundColor = GuiConfig.GuiConfigHelper.GetColor( GuiConfig.GuiConfigHelper.Colors.content );

				foreach ( Control control in this.Controls )
				{
					if ( control is TabControl )
					{
						tabControlConfigured = true;
						ConfigureTabControl( control as TabControl, contentBackgroundColor );
					}
				}

				// With at least one top-level TabControl, the pages get the content colour and the
				// form's own BackColor stays unchanged.
				if ( !tabControlConfigured )
				{
					this.BackColor = contentBackgroundColor;
				}
			}
		}

		private void ConfigureTabControl( TabControl tab, Color color )
		{
			if ( tab != null )
			{
				foreach ( TabPage page in tab.TabPages )
				{
					page.BackColor = color;
				}
			}
		}
		#endregion

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DaltedorDockContent));
            this.SuspendLayout();
            // 
            // DaltedorDockContent
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "DaltedorDockContent";
            this.ResumeLayout( false );

		}
	}
}
