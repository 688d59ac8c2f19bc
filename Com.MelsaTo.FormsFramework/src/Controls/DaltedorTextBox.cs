using System;
using Com.MelsaTo.FormsFramework.Utility;
using Com.MelsaTo.FormsFramework.Utility.Feldhilfe;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Reflection;
using Com.MelsaTo.FormsFramework.GuiConfig;

namespace Com.MelsaTo.FormsFramework.Controls
{
    /// <summary>
    /// Eigene Klasse von TextBox. Sichert u.a. Format des zukünftigen Inhaltes ab.
    /// Bei Dateneigabe muss diese im vorgegebenen Format eingebeben werden.
    /// </summary>
    public class DaltedorTextBox   : TextBox
    {
        /// <summary>
        /// Set only through ErrorIcon; a null icon leaves the ErrorProvider's current icon in
        /// place.
        /// </summary>
        private System.Drawing.Icon m_ErrorIcon;
       
        /// <summary>
        /// Set by PreviewKeyDown when Return is pressed and AcceptsReturn is false, so that
        /// KeyPress swallows the Enter character.
        /// </summary>
        private bool m_enterPressed = false;
        /// <summary>
        /// -1 means no limit; Validating checks the line count only when this is greater than 0.
        /// </summary>
        private int m_maxLines = -1;
        /// <summary>
        /// Re-entry guard: the TextChanged handler assigns Text itself, which raises TextChanged
        /// again.
        /// </summary>
        private bool isTextChanging = false;
        public event EventHandler DirtyStateChanged;


        private string m_Format = "";
        private string m_FormatErrorText = MultiLang.ml.ml_string(108, "Format stimmt nicht überein.");

        private bool m_editable = true;
        private ErrorProvider ep;

        /// <summary>
        /// Baseline for the dirty check. DirtyStateChanged fires on every change whose text differs
        /// from it, not only on the first one.
        /// </summary>
        private string m_initText = "";
        

        private Color borderColor = Color.Black;
        private float borderSize = 2f;
        /// <summary>
        /// Requested style. None means a custom border: the base control then gets Fixed3D and
        /// NCPaint draws the border over the frame.
        /// </summary>
        private BorderStyle borderStyle = BorderStyle.Fixed3D;
        /// <summary>
        /// Custom drawing in WndProc and NCPaint runs only while borderStyle equals this value.
        /// </summary>
        private BorderStyle drawNewBorderStyle = BorderStyle.None;


        public DaltedorTextBox()
        {
            Init();
        }



        /// <summary>
        /// The format is stored before Init, so it is already in place when the handlers are
        /// attached.
        /// </summary>
        public DaltedorTextBox(string format)
            : base()
        {
            this.m_Format = format;
            Init();
               
        }
 
        /// <summary>
        /// Feld ist editierbar
        /// </summary>
        public  Boolean Editable
        {
            get { return m_editable; }
            set
            {
                m_editable = value;
            }

        }
        /// <summary>
        /// Icon für ErrorProvider 
        /// </summary>
        public System.Drawing.Icon ErrorIcon
        {
            get { return m_ErrorIcon; }
            set
            {
                m_ErrorIcon = value;
                if (m_ErrorIcon != null)
                {
                    // ep is created in Init, so every constructor path has set it before this
                    // runs.
                    ep.Icon = m_ErrorIcon;
                }
           }

        }

        /// <summary>
        /// Format für Feld als Kominationn aus Sonderzeichen und zugelassenen Zeichen
        /// : D (Zahlen 0..9)
        /// : A (Bustaben a..Zz..A..z)
        /// : A (alphanumerische A..z0..9)
        /// : X alle Zeichen
        /// </summary>
        public string Format
        {
            get { return m_Format; }
            set
            {
                m_Format = value;
            }
        }

        public string FormatErrorText
        {
            get { return m_FormatErrorText; }
            set
            {
                // Null or empty text is ignored and the previous message stays.
                if (!String.IsNullOrEmpty(value))
                {
                    m_FormatErrorText = value;
                }

            }
        }
        /// <summary>
        /// Wenn MaxLines > 0 verwenden als Begrenzung der Anzahl Zeilen (mit return) 
        /// </summary>
        public int MaxLines
        {
            get
            {
                return m_maxLines;
            }

            set
            {
                m_maxLines = value;
            }

        }

      
         /// <summary>
        /// Initialisierung der Textbox
        /// </summary>
        private void Init()
        {
            if (GuiConfigHelper.UseGuiConfig)
            {
                // This goes through the BorderStyle property, which sends WM_NCPAINT and so reads
                // Handle; that creates the window handle if none exists yet.
                BorderStyle = (BorderStyle)GuiConfigHelper.GetControlLayout(GuiConfigHelper.ControlLayout.borderStyleTextBox);
            }
            InitEventHandler();
            // Created after the handlers are attached. The ErrorIcon setter relies on it being
            // non-null.
            this.ep = new ErrorProvider();
            this.ep.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            this.m_maxLines = -1;


        }
        void InitEventHandler() 
        {
            this.TextChanged += new EventHandler(DaltedorTextBox_TextChanged);
            this.Validating += new CancelEventHandler(DaltedorTextBox_Validating); 
            this.EnabledChanged += new EventHandler(DaltedorTextBox_EnabledChanged);
            this.Enter += new EventHandler(DaltedorTextBox_Enter);
            this.PreviewKeyDown += new PreviewKeyDownEventHandler(DaltedorTextBox_PreviewKeyDown);
            this.KeyPress += new KeyPressEventHandler(DaltedorTextBox_KeyPress);
        }
        void DaltedorTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (this.m_enterPressed)
            {
                // Marks the Enter character as handled so a single-line box inserts nothing.
                e.Handled = true;
            }
        }
        void DaltedorTextBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Reset on every key, so only the character that belongs to the Return press is
            // swallowed.
            m_enterPressed = false;
            if (e.KeyCode.Equals(Keys.Return))
            {
                if (!this.AcceptsReturn)
                {
                    m_enterPressed = true;
                }
            }
        }
        void DaltedorTextBox_Enter(object sender, EventArgs e)
        {
            FeldhilfeManager.FeldHilfe.HelpRequested(sender);
        }


        void DaltedorTextBox_EnabledChanged(object sender, EventArgs e)
        {
            // A non-editable box is forced back to disabled. Setting Enabled raises this event
            // again, but then Enabled is already false, so it does not loop.
            if (!Editable)
            {
                if (this.Enabled == true)
                {
                    this.Enabled = false;
                }
            }
            if (borderStyle == BorderStyle.None)
            {//Show FIXED3D border for Disabled and FIXEDSINGLE for Enabled TextBox
                // The custom border takes the back colour. A disabled box with the Window colour
                // gets Control instead, so the border stays visible.
                borderColor = this.BackColor;
                if (!Enabled)
                {  //Disabled TextBox BackColor=Window
                    if (this.BackColor.Equals(System.Drawing.SystemColors.Window))
                    {
                        borderColor = System.Drawing.SystemColors.Control;
                    }
                }
                // wParam 1 asks for a repaint of the whole frame.
                NativeMethods.SendMessage(Handle, NativeMethods.WM_NCPAINT, (IntPtr)1, System.IntPtr.Zero);
            }
            return;
        }


        

        public string InitText
        {
            get { return m_initText; }  
            set { 
                 m_initText=value;   
                 // Text is set after the baseline, so the TextChanged this raises finds no
                 // difference and raises no DirtyStateChanged. The bound property is still
                 // written.
                 this.Text=value;
            }
        }



        void DaltedorTextBox_TextChanged(object sender, EventArgs e)
        {
            // Each Text assignment below re-enters here; the flag turns those calls into no-ops
            // until the finally block.
            if (isTextChanging)
            {
                return;
            }
            isTextChanging = true;
            try
            {
                DaltedorTextBox source = (DaltedorTextBox)sender;
                // Fires on every edit that differs from the baseline, so subscribers can be called
                // many times in a row.
                if (!source.Text.Equals(this.m_initText))
                {
                    if (DirtyStateChanged != null)
                    {
                        this.DirtyStateChanged(this, e);
                    }             
                }
                //die Zeilenumbrüche, die aus off Rahmen oder copy/paste stammen sind nicht kompatibel in WinForms.TextBox
                //wenn AcceptReturn, müssen alle Newlines in welcher Koderung auch immer zu newlines in *nix-Format wandeln (subst String)!
                //wenn nicht AcceptReturn -> alle newlines "" 
                if (!String.IsNullOrEmpty(source.Text))
                {
                    if (!this.AcceptsReturn)
                    {
                        // CRLF is removed first, then any lone LF or CR. Example: "a\r\nb\rc"
                        // becomes "abc".
                        source.Text = source.Text.Replace(Environment.NewLine, "");
                        source.Text = source.Text.Replace("\n", "");
                        source.Text = source.Text.Replace("\r", "");
                    }
                    if (this.AcceptsReturn)
                    {
                        // CRLF is collapsed to LF and then every LF is expanded, so a lone LF is
                        // converted and an existing CRLF is not doubled. Example: "a\r\nb\nc"
                        // becomes "a\r\nb\r\nc". A lone CR stays as it is.
                        string tmpText= source.Text.Replace(Environment.NewLine, "\n");
                        tmpText=tmpText.Replace("\n", Environment.NewLine);
                        source.Text=tmpText;
                    }
                }

                // Write-back needs exactly one binding whose DataSource is a BindingSource, and a
                // Current item with a public property named by BindingField. Any other source (an
                // object, a table, an empty list) is written back by the binding itself.
                BindingSource bs = source.DataBindings.Count == 1 ? source.DataBindings[0].DataSource as BindingSource : null;
                PropertyInfo pInfo = bs != null && bs.Current != null ? bs.Current.GetType().GetProperty(source.DataBindings[0].BindingMemberInfo.BindingField) : null;
                if (pInfo != null)//eigentlich sollte es binding sein, aber zur Sicherheit komplett abfragen
                {
                    object newPropertyValue = null;
                    Type oldtype = pInfo.PropertyType;

                    object oldValue = pInfo.GetValue(bs.Current, null);

                    if (!String.IsNullOrEmpty(source.Text))
                    {
                        // A trailing decimal separator would be lost by converting and calling
                        // ToString, so the method returns before write-back. Example: with a comma
                        // separator, "12," would come back as "12". The FullName test also matches
                        // Nullable<decimal>.
                        if (oldtype.FullName.ToLower().Contains("decimal") && source.Text.EndsWith(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator))
                        {
                            // das Decimalseparatorzeichen eines Double- oder Currency-Wertes hat der Benutzer gerade getippt
                            // damit er weiter tippen kann gibt er rely
                            return;
                        }

                        try
                        {
                            // Both a thrown exception and a null result fall back to oldValue, so
                            // unparsable text reverts to the stored value.
                            newPropertyValue = DataConverter.ConvertValueToPropertyType(oldtype, source.Text, pInfo.GetValue(bs.Current, null));
                        }
                        catch (Exception)
                        {
                            // Wert konnte nicht neu geholt werden -> alten Wert nehmen
                            newPropertyValue = null;

                        }
                        if (newPropertyValue == null)
                        {
                            // Wert konnte nicht umgewandelt werden -> alten Wert nehmen  
                            newPropertyValue = oldValue;

                        }
                    }

                    // With empty text, newPropertyValue is still null, so the property is set to
                    // null.
                    pInfo.SetValue(bs.Current, newPropertyValue, null);
                    if (newPropertyValue != null)
                    {
                        //der Wert kann in this.Text koregiert werden 
                        source.Text = newPropertyValue.ToString();
                    }
                    else
                    {
                        //Feld auch löschen 
                        source.Text = null;
                    }
                }
            }
            finally
            {
                isTextChanging = false;
            }
        }
        /// <summary>
        /// Prüft die Eingabe auf Format und maximale Anzahl Zeilen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void DaltedorTextBox_Validating(object sender, CancelEventArgs e)
        {
            bool tooManyLines = false;
            if (m_maxLines > 0)
            {
                if (this.Lines.Length > m_maxLines)
                {
                    tooManyLines = true;
                }
            }
            // The format check takes precedence. The line-limit error is only reported when the
            // format matches.
            if (FormatMatcher.MatchFormat(this.Text, this.m_Format))
            {
                if (tooManyLines)
                {
                    ep.SetError(this, "Maximale Anzahl Zeilen <" + m_maxLines.ToString() + "> überschritten");
                    // With the icon aligned MiddleLeft, boxes within 20 px of the container's left
                    // edge get no padding.
                    if (this.Location.X > 20)
                    {
                        ep.SetIconPadding(this, 17);
                    }
                    else
                    {
                        ep.SetIconPadding(this, 0);
                    }
                    ep.SetIconAlignment(this, ErrorIconAlignment.MiddleLeft);
                    // Cancel keeps focus in the box until the input is valid.
                    e.Cancel = true;

                }
                else
                {
                    // Each box owns its own ErrorProvider, so Clear only removes this box's error.
                    ep.Clear();
                }
            }
            else
            {
                // Example message: "Format stimmt nicht überein. <DD>".
                ep.SetError(this, m_FormatErrorText + " <" + this.m_Format + ">");
                if (this.Location.X > 20)
                {
                    ep.SetIconPadding(this, 17);
                }
                else
                {
                    ep.SetIconPadding(this, 0);
                }
                ep.SetIconAlignment(this, ErrorIconAlignment.MiddleLeft);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// integrierter Designer
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);
        }
        //   
        //BorderStyle=Window => missing border => set to Fixed3D
        //Control must fit into a container. Border proportions lost => set to Drawing2DPen
        public BorderStyle BorderStyle
        {
            get
            {
                return borderStyle;
            }
            set
            {
                borderStyle = value;

                // None is never passed to the base control. It is replaced by Fixed3D, and NCPaint
                // draws the custom border over that frame.
                if (value == BorderStyle.None)
                {//border style set to Customised border
                    if (this.BackColor.Equals(SystemColors.Window) && !Enabled)
                    {//Disabled TextBox fixed to be more like Enabled (white)->gray
                        borderColor = SystemColors.Control;
                    }
                    else borderColor = this.BackColor;
                    value = BorderStyle.Fixed3D;//None -> Fixed3D
                }
                base.BorderStyle = value;
                // Repaints the frame immediately so the new colour or style shows.
                NativeMethods.SendMessage(Handle, NativeMethods.WM_NCPAINT, (IntPtr)1, System.IntPtr.Zero);
                return;
            }
        }

        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            // The frame size has changed, so the custom border has to be redrawn.
            NativeMethods.SendMessage(Handle, NativeMethods.WM_NCPAINT, (IntPtr)1, IntPtr.Zero);
        }


        /// <summary>
        /// Interne Darstellung
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == NativeMethods.WM_NCPAINT)
            {
                // Only in custom-border mode; in every other style the default frame painting runs
                // untouched.
                if (borderStyle == drawNewBorderStyle)
                {
                    // GetHRegion uses Parent's coordinates, so nothing is done here without a
                    // parent.
                    if (this.Parent != null)
                    {
                        // Paint the non-client area of the textbox
                        this.NCPaint();

                        // Offset the WParam message member to exclude the client area so that
                        // base.DefWndProc will NOT paint it (which it does in the Aero theme by default, irrespective of the BorderStyle being None). 
                        // This helps in a flicker-free rendering
                        m.WParam = this.GetHRegion();
                        // Let the old WndProc handle re-calculating the non-client area
                        base.DefWndProc(ref m);

                        // Clean up Hrgn
                        NativeMethods.DeleteObject(m.WParam);
                        m.Result = new IntPtr(1);
                        return;
                    }

                }
            }
            //Pass through every other message to the default window procedure
            base.WndProc(ref m);
        }


        /// <summary>
        /// Interne Darstellung für Paint
        /// </summary>
        protected void NCPaint()
        {
            if (Parent == null)
            {
                return;
            }
            // Bitmap cannot be created with a zero or negative size.
            if ((Width <= 0) || (Height <= 0))
            {
                return;
            }
            if (borderStyle != this.drawNewBorderStyle)
            {
                return;
            }

            // Get the DC, which we will use to draw the non-client area (Hookup point to the low-level PAINT mechanism)
            // 0x413 = DCX_WINDOW | DCX_CACHE | DCX_CLIPSIBLINGS | DCX_LOCKWINDOWUPDATE
            IntPtr hdc = NativeMethods.GetDCEx(this.Handle, IntPtr.Zero, 0x413);
            if (hdc.Equals(IntPtr.Zero))
            {
                return;
            }

            // Create an off-screen bitmap. We will draw the non-client area of the textbox
            // onto this first, to counter the 'Aero' - induced flicker
            using (Bitmap b = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb))
            {
                using (Graphics g = Graphics.FromImage(b))
                {
                    // Paint the non-client area using the graphics object of our off-screen bitmap
                    Rectangle rc = new Rectangle(0, 0, Width, Height);
                    // Inset keeps the pen inside rc, so the full borderSize width is visible.
                    using (Pen p = new Pen(borderColor, borderSize))
                    {
                        p.Alignment = System.Drawing.Drawing2D.PenAlignment.Inset;
                        g.DrawRectangle(p, rc);
                    }

                    // We create an explicit region for the client area
                    // and incorporate that in the paint. Any click inside 
                    // the client area will be redirected to TextBox.WndProc.
                    using (Region r = new Region(new Rectangle(0, 0, Width, Height)))
                    {
                        // Only the outer 2 px ring is copied. Example: a 100x20 box excludes
                        // (2,2,96,16). This inset matches borderSize 2; changing one without the
                        // other clips the line or leaves a gap.
                        r.Exclude(new Rectangle(2, 2, Width - 4, Height - 4));

                        IntPtr hrgn = r.GetHrgn(g);
                        if (!hrgn.Equals(IntPtr.Zero))
                        {
                            NativeMethods.SelectClipRgn(hdc, hrgn);
                        }

                        // Blit the BitMap with the non-client area painted onto the NC area of the original textbox
                        IntPtr hdcBitmap = g.GetHdc();
                        IntPtr hBitmap = b.GetHbitmap();
                        IntPtr hOld = NativeMethods.SelectObject(hdcBitmap, hBitmap);
                        // The whole bitmap is copied, and the clip region limits the output to the
                        // ring.
                        NativeMethods.BitBlt(hdc, 0, 0, b.Width, b.Height, hdcBitmap, 0, 0, NativeMethods.TERNARY_RASTER_OPERATIONS.SRCCOPY);

                        // The clip is reset before the DC is released.
                        NativeMethods.SelectClipRgn(hdc, IntPtr.Zero);
                        NativeMethods.DeleteObject(hrgn);
                        NativeMethods.SelectObject(hdcBitmap, hOld);
                        g.ReleaseHdc(hdcBitmap);
                        NativeMethods.DeleteObject(hBitmap);
                        b.Dispose();
                    }
                }
            }
            // Done. Release back the DC and Bitmap resources
            NativeMethods.ReleaseDC(this.Handle, hdc);
        }

        /// <summary>
        /// Method to obtain a handle to a region obtained by subtracting two rectangles 
        /// Used extensively in calculating the invalid area to be redrawn in the Non Client area of the textbox
        /// </summary>
        /// <returns></returns>
        protected IntPtr GetHRegion()
        {
            // Window rectangle in screen coordinates minus the client rectangle gives the frame
            // region. The caller owns the returned handle; WndProc deletes it.
            Rectangle rcWindow = this.Parent.RectangleToScreen(this.Bounds);
            Rectangle rcClient = this.RectangleToScreen(ClientRectangle);
            Region r = new Region(rcWindow);
            r.Exclude(rcClient);
            IntPtr hrgn;
            using (Graphics g = this.CreateGraphics())
            {
                hrgn = r.GetHrgn(g);
            }
            // DO NOT FORGET TO: Free the native resources
            r.Dispose();
            return hrgn;
        }
    }
}
