using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

namespace Com.MelsaTo.FormsFramework.Controls
{
    /// <summary>
    /// Eigene PictureBox die blinkt
    /// </summary>
    public partial class BlinkingPictureBox : UserControl
    {
        /// <summary>
        /// Wie lange darf das Bild in Millisekunden blinken bis es fest angezeig wird
        /// </summary>
        private int _blinkTime = 10000;

        /// <summary>
        /// Wie lange sollen die Blinkphasen in Millisekunden sein
        /// </summary>
        private Int32 _blinkRate = 500;

        /// <summary>
        /// Wie lange blinkt das Bild schon
        /// </summary>
        private int _blinkedTime = 0;

        /// <summary>
        /// Wie lange darf das Bild in Millisekunden blinken bis es fest angezeig wird
        /// </summary>
        public int BlinkTime
        {
            get
            {
                return _blinkTime;
            }
            set
            {
                _blinkTime = value;
            }
        }

        /// <summary>
        /// Wie lange sollen die Blinkphasen in Millisekunden sein
        /// </summary>
        public int BlinkRate
        {
            get
            {
                return _blinkRate;
            }
            set
            {

                _blinkRate = value;
            }
        }

        /// <summary>
        /// Das Image was angezeigt werden soll
        /// </summary>
        public Image Image
        {
            get
            {
                return this.pictureBox1.Image;
            }
            set
            {
                this.pictureBox1.Image = value;
            }
        }

        /// <summary>
        /// Neues BlinkingPictureBox
        /// </summary>
        public BlinkingPictureBox()
        {
            // Creates pictureBox1, which the Image property and the timer use.
            InitializeComponent();

            this.VisibleChanged += new EventHandler(BlinkingPictureBox_VisibleChanged);

            // Neuen Timer Starten; components gibt ihn beim Dispose frei
            this.components = new System.ComponentModel.Container();
            Timer timer = new Timer(this.components);
            // The interval is read once here. A later BlinkRate only changes the step by which the
            // elapsed time is counted, not the tick interval.
            timer.Interval = _blinkRate;
            timer.Tick += new EventHandler(timer_Tick);
            timer.Start();
        }


        /// <summary>
        /// Sollte das BlinkingPictureBox immer wieder Angezeigt werden, müssen die Variablen zurück gesetzt werden
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void BlinkingPictureBox_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                // Each time the control becomes visible, the count restarts and the image blinks
                // again.
                _blinkedTime = 0;
            }
        }

        /// <summary>
        /// Befehle die ausgeführt werden sollen nach Timeout
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void timer_Tick(object sender, EventArgs e)
        {

            // Nur blinken wenn das BlinkingPictureBox sichtbar ist
            if (Visible)
            {
                // Toggles while the counter is at most BlinkTime. With the defaults, the counter
                // values 0, 500 … 10000 give 21 toggles, about 10.5 s, before the image is shown
                // steadily.
                if (_blinkedTime <= _blinkTime)//Falls wir schon das Maximum erreicht haben brauchen wir nicht zu blinken
                {
                    // Bild ein-/ausblenden
                    _blinkedTime = _blinkedTime + _blinkRate;
                    pictureBox1.Visible = !pictureBox1.Visible;
                }
                else
                {
                    // An odd number of toggles would leave the image hidden, so it is forced on.
                    pictureBox1.Visible = true;
                }
            }
        }
    }
}
