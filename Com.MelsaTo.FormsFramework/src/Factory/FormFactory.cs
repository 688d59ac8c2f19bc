using System.Windows.Forms;
using Com.MelsaTo.FormsFramework.Controls;
using Com.MelsaTo.FormsFramework.Forms;

namespace Com.MelsaTo.FormsFramework.Factory
{
	/// <summary>
	/// Holds the parts of the main window: the form container and the splash form, made on first
	/// request, and the status strip that the container hands in.
	/// </summary>
	public class FormFactory
	{
		private static readonly FormFactory m_instance = new FormFactory();

		private FormContainer m_formContainer;
		private StatusStripBottom m_statusStrip;
		private Form m_splashForm;

		private FormFactory()
		{
		}

		public static FormFactory Instance()
		{
			return m_instance;
		}

		public IFormContainer GetFormContainer()
		{
			if (m_formContainer == null || m_formContainer.IsDisposed)
			{
				m_formContainer = new FormContainer();
			}
			return m_formContainer;
		}

		public void SetStatusStrip(StatusStripBottom statusStrip)
		{
			m_statusStrip = statusStrip;
		}

		public StatusStripBottom GetStatusStrip()
		{
			return m_statusStrip;
		}

		public Form GetSplashForm()
		{
			if (m_splashForm == null || m_splashForm.IsDisposed)
			{
				m_splashForm = new SplashForm();
			}
			return m_splashForm;
		}
	}
}
