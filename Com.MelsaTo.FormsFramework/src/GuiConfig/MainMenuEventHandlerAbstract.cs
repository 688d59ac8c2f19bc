using Com.MelsaTo.FormsFramework.Base;
using Com.MelsaTo.FormsFramework.Controls;
using Com.MelsaTo.FormsFramework.Constants;
using Com.MelsaTo.FormsFramework.Exceptions;
using Com.MelsaTo.FormsFramework.Forms;
using Com.MelsaTo.FrameworkCommon.Constants;
using Com.MelsaTo.WebService.AdminService;
using System.Windows.Forms;

namespace Com.MelsaTo.FormsFramework.GuiConfig
{
    public abstract class MainMenuEventHandlerAbstract
    {
        private static bool _contentsInitializing;
        /// <summary>
        /// The setter copies the value into DaltedorDataGridView.ContentsInitializing. Set it
        /// through this property, not the field, so that both flags stay equal.
        /// </summary>
        public static bool ContentsInitializing 
        {
            get { return _contentsInitializing; }
            set
            {
                _contentsInitializing = value;
                DaltedorDataGridView.ContentsInitializing = value;
            }
        }
    }
}
