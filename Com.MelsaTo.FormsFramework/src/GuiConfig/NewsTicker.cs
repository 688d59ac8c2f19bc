/*
 * Periodically downloads a news page on a background worker and raises NewsChangedEvent when the
 * text differs from the last one kept. The constructor loads the previously kept text from a
 * backup file and sets up a Windows Forms timer. Start downloads at once and arms the timer, whose
 * ticks start further downloads while none is running. The download stores the text in _content,
 * and the completion handler compares it with _contentBackup, which is written back to the backup
 * file when the application exits.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
namespace Com.MelsaTo.FormsFramework.GuiConfig
{
    public delegate void delNewsChanged();

    public class NewsTicker
    {
        public event delNewsChanged NewsChangedEvent;

        /// <summary>
        /// Address of the news page
        /// </summary>
        private Uri _newsUrl;

        public Uri Url 
        {
            get
            {
                return _newsUrl;
            }
        }
        public string Content
        {
            get
            {
                return _content;
            }
        }

        /// <summary>
        /// Filename used to save the news content on disc
        /// </summary>
        private string _fileName;

        /// <summary>
        /// BackgroundWorker to download the news content
        /// </summary>
        private BackgroundWorker worker = new BackgroundWorker();

        /// <summary>
        /// Timer used to check the news page
        /// </summary>
        private Timer _timer;

        /// <summary>
        /// content saved on disk
        /// </summary>
        private string _contentBackup = string.Empty;
        /// <summary>
        /// Last downloaded text. The worker sets it, and the completion handler and the Content
        /// property read it.
        /// </summary>
        private string _content = string.Empty;

        internal NewsTicker(Uri url, int checkInterval, string backUpFileName)
        {
            DaltedorTrace.WriteLineVerbose(this, "NewTicker-Intervall = " + checkInterval);
            DaltedorTrace.WriteLineVerbose(this, "NewTicker-Url = " + url.AbsoluteUri);
            DaltedorTrace.WriteLineVerbose(this, "NewTicker-Backup Datei = " + backUpFileName);

            _fileName = backUpFileName;
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            Application.ApplicationExit += new System.EventHandler(Application_ApplicationExit);

            _newsUrl = url;

            FileInfo file = new FileInfo(_fileName);
            if (file.Exists)
            {
                // The whole file is read as UTF-8 in one call, the same encoding used when it is
                // saved on exit.
                FileStream stream = file.OpenRead();
                byte[] buffer = new byte[file.Length];
                stream.Read(buffer, 0, (int)file.Length);
                stream.Close();
                _contentBackup = System.Text.Encoding.UTF8.GetString(buffer);
            }

            _timer = new System.Windows.Forms.Timer();
            // Milliseconds between checks. Timer.Interval rejects values below 1 with
            // ArgumentOutOfRangeException.
            _timer.Interval = checkInterval;
            _timer.Tick += new System.EventHandler(timer_Tick);
        }

        internal void Start()
        {
            // The IsBusy guard is needed because RunWorkerAsync throws InvalidOperationException
            // while a download is still running.
            if (!worker.IsBusy) worker.RunWorkerAsync();
            _timer.Start();
        }

        internal void Stop()
        {
            // A download already in progress still completes and can still raise the event.
            _timer.Stop();
        }

        internal bool Running
        {
            get { return _timer.Enabled; }
        }

        private void Application_ApplicationExit(object sender, EventArgs e)
        {
            //Save backup file
            try
            {
                // Errors are swallowed, so a path that cannot be written does not disturb
                // shutdown.
                FileStream stream = new FileStream(_fileName, FileMode.Create);
                byte[] buffer = UTF8Encoding.UTF8.GetBytes(_contentBackup);
                stream.Write(buffer, 0, buffer.Length);
                stream.Close();
            }
            catch { }
        }

        private void timer_Tick(object sender, System.EventArgs e)
        {
            if (!worker.IsBusy) worker.RunWorkerAsync();
        }

        private void worker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // An exception here is not raised to the caller; it reaches the completion handler
            // through e.Error.
            _content = new WebClient().DownloadString(_newsUrl);
        }

        private void worker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // A failed download (offline, server down) is no news.
            if (e.Error != null)
            {
                return;
            }
            bool fireEvent = false;
            // A page containing the empty content div counts as no news: it becomes the new backup
            // but raises nothing. Otherwise the event fires when the backup is empty or differs;
            // for example, backup "A" and download "B" fires once, and a second "B" does not.
            if (string.IsNullOrEmpty(_contentBackup) && !_content.Contains("<div id=\"content\"></div>"))
            {
                fireEvent = true;
            }
            else if (!_contentBackup.Equals(_content) && !_content.Contains("<div id=\"content\"></div>"))
            {
                fireEvent = true;
            }
            else if (_content.Contains("<div id=\"content\"></div>"))
            {
                _contentBackup = _content;
            }

            if (fireEvent)
            {
                // The backup is updated before the event is raised, so the same text on the next
                // tick raises nothing.
                _contentBackup = _content;
                if (NewsChangedEvent != null)
                {
                    NewsChangedEvent();
                }
            }

        }
    }
}
