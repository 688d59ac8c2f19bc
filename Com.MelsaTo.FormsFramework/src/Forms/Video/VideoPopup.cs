using System.Windows.Forms;

namespace Com.MelsaTo.FormsFramework.Forms.Video
{
    /// <summary>
    /// Window for the "first steps" video; the top menu only keeps a field of it.
    /// </summary>
    public class VideoPopup : Form
    {
    }
}
