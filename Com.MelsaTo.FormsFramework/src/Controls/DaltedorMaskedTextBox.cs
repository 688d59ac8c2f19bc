/*
 * Masked text box that checks its text against a format string on Validating, shows an
 * ErrorProvider message and keeps focus when the check fails, and on each text change writes the
 * converted value back to the current item of a single BindingSource binding. It raises
 * DirtyStateChanged whenever the text differs from the value last given through InitText. The
 * Editable flag is enforced when Enabled changes, by switching the control off again. When the
 * requested BorderStyle is None, the base control keeps a Fixed3D frame, and WndProc, NCPaint and
 * GetHRegion repaint that frame area on WM_NCPAINT as a two-pixel ring in a colour that follows
 * BackColor.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using Com.MelsaTo.FormsFramework.Utility;
using System.Globalization;
using Com.MelsaTo.FormsFramework.GuiConfig;
using System.Drawing;
using MultiLang;



namespace Com.MelsaTo.FormsFramework.Controls
{
    /// <summary>
    /// Extension of a normal MaskedTextBox.
    /// </summary>
    public class DaltedorMaskedTextBox : MaskedTextBox
    {
        /// <summary>
        /// Event tritt auf, wenn sich die Daten im MaskedTextBox geändert haben.
        /// </summary>
        public event EventHandler DirtyStateChanged;

        /// <summary>
        /// Format string passed to FormatMatcher.MatchFormat in Validating and shown in angle
        /// brackets in the error text; it stays empty unless the constructor or the Format property
        /// sets it.
        /// </summary>
        private string m_Format = "";
        private Icon m_ErrorIcon;
        /// <summary>
        /// Error provider used only by this control, created in Init; Validating sets and clears
        /// its message.
        /// </summary>
        private ErrorProvider ep;
        private string m_FormatErrorText = ml.ml_string(108,"Format stimmt nicht überein.");

        /// <summary>
        /// Baseline for the dirty check in the TextChanged handler; only InitText changes it.
        /// </summary>
        private string m_initText = "";
        private bool m_editable = true;

        /// <summary>
        /// Colour of the self-painted ring, recomputed from BackColor by the BorderStyle setter and
        /// the EnabledChanged handler.
        /// </summary>
        private Color borderColor = Color.Black;
        /// <summary>
        /// Pen width for the ring; NCPaint clips to a fixed two-pixel band, so any pen wider than
        /// two pixels is cut off at that band.
        /// </summary>
        private float borderSize = 2f;
        /// <summary>
        /// Style as requested by callers, which may be None even though the base control then shows
        /// Fixed3D.
        /// </summary>
        private BorderStyle borderStyle = BorderStyle.Fixed3D;
        /// <summary>
        /// Never assigned in this class, so it keeps the enum default BorderStyle.None; custom
        /// frame painting therefore runs only while the requested style is None.
        /// </summary>
        private BorderStyle drawNewBorderStyle;

        /// <summary>
        /// Ctor.
        /// </summary>
        public DaltedorMaskedTextBox()
        {
            Init();
        }

        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="format">Das zu prüfende Format.</param>
        public DaltedorMaskedTextBox(string format)
        {
            m_Format = format;
            Init();
        }

        /// <summary>
        /// Initialisiert den Anfangswert.
        /// </summary>        
        public string InitText
        {
            get { return m_initText; }
            set {
                // The baseline is assigned first, so the TextChanged raised by the next line
                // normally compares equal and does not report the control as dirty.
                m_initText = value;
                Text = value;
            }
        }


        /// <summary>
        /// Erstellt eine editierbares Control.
        /// </summary>
        public bool Editable
        {
            get
            {
                return m_editable;
            }
            set
            {
                // Only stored; it takes effect the next time Enabled changes, when the handler
                // switches a non-editable control off.
                m_editable = value;
            }
        }

        /// <summary>
        /// Icon welches bei Fehleingabe eingebunden wird.
        /// </summary>
        public Icon ErrorIcon
        {
            get
            {
                return m_ErrorIcon;
            }
            set
            {
                m_ErrorIcon = value;
                // A null icon leaves the provider's current icon in place.
                if (m_ErrorIcon != null)
                {
                    ep.Icon = m_ErrorIcon;
                }
            }
        }


        /// <summary>
        /// Gibt das zuletzt überprüfte Format eines Strings zurück.
        /// </summary>
        public string Format
        {
            get { return m_Format; }
            set { m_Format = value; }
        }

        /// <summary>
        /// Die Fehlerausgabe für das falsche Format.
        /// </summary>
        public string FormatErrorText
        {
            get { return m_FormatErrorText; }
            set 
            {
                // Null or empty values are ignored, so the error text never becomes blank.
                if (!String.IsNullOrEmpty(value)) 
                {
                    m_FormatErrorText = value;
                }
            }
        }

        private void Init()
        {
            // The configured style goes through this class's BorderStyle property, so a configured
            // None turns on the self-painted frame.
            if (GuiConfigHelper.UseGuiConfig)
            {
                BorderStyle = (BorderStyle)GuiConfigHelper.GetControlLayout(GuiConfigHelper.ControlLayout.borderStyleTextBox);
            }
            
            InitEventHandler();
            this.ep = new ErrorProvider();
            this.ep.BlinkStyle = ErrorBlinkStyle.NeverBlink;
        }

        private void InitEventHandler()
        {
            TextChanged +=new EventHandler(DaltedorMaskedTextBox_TextChanged);
            Validating +=new System.ComponentModel.CancelEventHandler(DaltedorMaskedTextBox_Validating);
            EnabledChanged += new EventHandler(DaltedorMaskedTextBox_EnabledChanged);
            Enter += new EventHandler(DaltedorMaskedTextBox_Enter);
        }

        void DaltedorMaskedTextBox_Enter(object sender, EventArgs e)
        {
            // Hands the control to the field-help manager each time it gets focus.
            Utility.Feldhilfe.FeldhilfeManager.FeldHilfe.HelpRequested(sender);
        }

        private void DaltedorMaskedTextBox_EnabledChanged(object sender, EventArgs e)
        {
            // Forcing Enabled off raises EnabledChanged again; that nested call finds Enabled
            // false, so the recursion stops after one level.
            if ((!Editable) && (Enabled == true))
            {
                Enabled = false;
            }

            // Only the self-painted None style needs its colour refreshed: a disabled control on
            // the default Window background gets Control as ring colour, any other case takes
            // BackColor.
            if (borderStyle == BorderStyle.None)
            {
                this.borderColor = this.BackColor;
                if (!Enabled)
                {
                    if (this.BackColor.Equals(SystemColors.Window))
                    {
                        this.borderColor = SystemColors.Control;
                    }
                }
                // WM_NCPAINT with wParam 1 asks for the whole frame to be repainted, which runs
                // the custom painting in WndProc.
                NativeMethods.SendMessage(this.Handle, NativeMethods.WM_NCPAINT, new IntPtr(1), IntPtr.Zero);
            }
        }

        private void DaltedorMaskedTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            bool formatMatch = FormatMatcher.MatchFormat(this.Text, m_Format);
            if (formatMatch)
            {
                // Clear removes the errors of every control on this provider, and this provider
                // serves only this control.
                ep.Clear();
            }
            else
            {
                // The message names the expected format, e.g. with FormatErrorText "Wrong format"
                // and Format "##.##" it reads "Wrong format <##.##>"; the icon sits left of the
                // control with 17 pixels of padding.
                ep.SetError(this, (m_FormatErrorText + " <" + m_Format + ">"));
                ep.SetIconPadding(this, 17);
                ep.SetIconAlignment(this, ErrorIconAlignment.MiddleLeft);

                // Cancelling validation keeps focus in the control until the text matches.
                e.Cancel = true;
            }
        }

        private void DaltedorMaskedTextBox_TextChanged(object sender, EventArgs e)
        {
            // The cast relies on the handler being attached only to this instance, as
            // InitEventHandler does.
            DaltedorMaskedTextBox control = (DaltedorMaskedTextBox)sender;
            // Write-back runs only with exactly one binding to a BindingSource whose current item
            // has a property named by the binding field. Any other source (an object, a table, an
            // empty list) is written back by the binding itself.
            BindingSource bSource = control.DataBindings.Count == 1 ? control.DataBindings[0].DataSource as BindingSource : null;
            // Example: a binding to field "Price" whose BindingSource has a current item with a
            // Price property yields that PropertyInfo; no current item or no such property leaves
            // it null and skips write-back.
            PropertyInfo modelProperty = bSource != null && bSource.Current != null ? bSource.Current.GetType().GetProperty(control.DataBindings[0].BindingMemberInfo.BindingField) : null;
            if (modelProperty != null)
            {
                // An incomplete mask also returns before the dirty check, so DirtyStateChanged is
                // not raised for partial input.
                if (!string.IsNullOrEmpty(control.Mask) && control.MaskCompleted == false)
                {
                    // if mask is used, wait until it is fully completed before setting the value
                    return;
                }
                
                Object newValue = null;
                Type propType = modelProperty.PropertyType;
                // Kept so that a failed conversion can restore the model's previous value.
                Object oldValue = modelProperty.GetValue(bSource.Current, null);

                // Empty text skips conversion, so newValue stays null and null is passed to the
                // property below.
                if (!string.IsNullOrEmpty(control.Text))
                {
                    // don't try to convert a decimal with trailing decimal sign
                    if (propType.FullName.ToLower().Contains("decimal") && (control.Text.EndsWith(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)))
                    {
                        // Example: with a comma as decimal separator, "12," stays unconverted
                        // until more digits follow; this return also skips the dirty check.
                        return;
                    }

                    try
                    {
                        // The converter also receives the current model value; any exception is
                        // treated like a null result.
                        newValue = DataConverter.ConvertValueToPropertyType(propType, control.Text, modelProperty.GetValue(bSource.Current, null));
                    }
                    catch (Exception)
                    {
                        newValue = null;
                    }
                    if (newValue == null)
                    {
                        // A rejected entry keeps the old model value, and the display below is
                        // reset to it.
                        newValue = oldValue;
                    }


                }
                // The model is written even when the value is unchanged, and Text is then
                // rewritten from the stored value, so the display shows newValue.ToString() rather
                // than the raw input.
                modelProperty.SetValue(bSource.Current, newValue, null);
                if (newValue != null)
                {
                    control.Text = newValue.ToString();
                }
                else
                {
                    control.Text = null;
                }
            }

            // The event fires on every change while the text differs from the baseline, not only
            // on the first one, and carries this control as sender.
            if (!control.Text.Equals(m_initText))
            {
                if (DirtyStateChanged != null)
                {
                    DirtyStateChanged.Invoke(this, e);
                }
            } 
        }

        /// <summary>
        /// Eigene Funktion für die border, damit der Rand eine bestimmte Farbe (Variable Ändern) haben kann
        /// </summary>
        public BorderStyle BorderStyle
        {
            get
            {
                return this.borderStyle;
            }

            set
            {
                // Hides the base property: None is kept in borderStyle while the base control gets
                // Fixed3D, whose frame is then painted over with a ring in borderColor; any other
                // style goes straight to the base.
                this.borderStyle = value;
                if (value == BorderStyle.None)
                {
                    // Same colour rule as the EnabledChanged handler: a disabled control on the
                    // Window background gets Control, otherwise the ring takes BackColor.
                    if (this.BackColor.Equals(SystemColors.Window) && !this.Enabled)
                    {
                        this.borderColor = SystemColors.Control;
                    }
                    else
                    {
                        this.borderColor = this.BackColor;
                    }
                    value = BorderStyle.Fixed3D;
                }
                base.BorderStyle = value;
                // The frame is repainted at once so a style change shows without waiting for the
                // next frame paint.
                NativeMethods.SendMessage(this.Handle, NativeMethods.WM_NCPAINT, new IntPtr(1), IntPtr.Zero);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // A resize changes the frame geometry, so the frame is repainted at the new size.
            NativeMethods.SendMessage(this.Handle, NativeMethods.WM_NCPAINT, new IntPtr(1), IntPtr.Zero);
        }

        protected override void WndProc(ref Message m)
        {
            // WParam carries the update region. It is replaced by the frame region from
            // GetHRegion, and that region is deleted after default processing because this code
            // owns it; the message is then handled, so the default frame does not paint over.
            if (m.Msg == NativeMethods.WM_NCPAINT && this.borderStyle == this.drawNewBorderStyle && this.Parent != null)
            {
                // NCPaint draws the ring first; default processing then runs with the frame region
                // from GetHRegion as its update region.
                this.NCPaint();
                m.WParam = this.GetHRegion();

                base.DefWndProc(ref m);

                NativeMethods.DeleteObject(m.WParam);
                m.Result = new IntPtr(1);
                return;
            }
            base.WndProc(ref m);
        }

        // Da es bei .NET-2.0 keine Hauseigene Funktion gibt die Border Farbe an zu passen malen wir selbst
        protected void NCPaint()
        {
            // Painting needs a parent, a non-empty size and the custom style; in every other case
            // the default frame is left as it is.
            if (this.Parent == null)
            {
                return;
            }
            if (this.Width <= 0 || this.Height <= 0)
            {
                return;
            }
            if (this.borderStyle != this.drawNewBorderStyle)
            {
                return;
            }

            // DCX_LOCKWINDOWUPDATE | DCX_CLIPSIBLINGS | DCX_CACHE | DCX_WINDOW
            IntPtr windowDC = NativeMethods.GetDCEx(this.Handle, IntPtr.Zero, 0x0413);

            if (windowDC.Equals(IntPtr.Zero))
            {
                // error - exit
                return;
            }

            // The ring is drawn into an off-screen bitmap of the full window size and then copied
            // to the window DC with a single BitBlt.
            using (Bitmap map = new Bitmap(this.Width, this.Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb))
            {
                using (Graphics g = Graphics.FromImage(map))
                {
                    Rectangle r = new Rectangle(0, 0, this.Width, this.Height);

                    using (Pen p = new Pen(this.borderColor, this.borderSize))
                    {
                        // Inset alignment keeps the whole pen inside the rectangle, so a two-pixel
                        // pen covers exactly the outer two pixels.
                        p.Alignment = System.Drawing.Drawing2D.PenAlignment.Inset;
                        g.DrawRectangle(p, r);
                    }

                    using (Region rgn = new Region(new Rectangle(0, 0, this.Width, this.Height)))
                    {
                        // Example: for a 100 by 20 control, the clip is the full 100 by 20 area
                        // minus the inner rectangle at (2,2) of size 96 by 16, which leaves a
                        // two-pixel ring.
                        rgn.Exclude(new Rectangle(2, 2, this.Width - 4, this.Height - 4));

                        IntPtr clip = rgn.GetHrgn(g);
                        if (!clip.Equals(IntPtr.Zero))
                        {
                            NativeMethods.SelectClipRgn(windowDC, clip);
                        }

                        IntPtr hdc = g.GetHdc();
                        IntPtr bitmap = map.GetHbitmap();
                        // The GDI bitmap is selected into the Graphics HDC so BitBlt can read from
                        // it; the previous object is kept so it can be restored.
                        IntPtr oldBitmap = NativeMethods.SelectObject(hdc, bitmap);

                        // The clip region limits the copy to the ring, so the client area is not
                        // overdrawn.
                        NativeMethods.BitBlt(windowDC, 0, 0, map.Width, map.Height, hdc, 0, 0, NativeMethods.TERNARY_RASTER_OPERATIONS.SRCCOPY);

                        // Cleanup runs in reverse order: the window clip is cleared and the region
                        // freed, then the old bitmap is restored before the HDC is released and
                        // the bitmap deleted, because GDI will not delete a bitmap that is still
                        // selected.
                        NativeMethods.SelectClipRgn(windowDC, IntPtr.Zero);
                        NativeMethods.DeleteObject(clip);

                        NativeMethods.SelectObject(hdc, oldBitmap);
                        g.ReleaseHdc(hdc);
                        NativeMethods.DeleteObject(bitmap);
                        map.Dispose();
                    }
                }
            }
            // The window DC from GetDCEx is released once all drawing into it is finished.
            NativeMethods.ReleaseDC(this.Handle, windowDC);
        }

        protected IntPtr GetHRegion()
        {
            // Bounds are in the parent's client coordinates, so they are converted through the
            // parent, while the client rectangle is converted through the control itself.
            Rectangle rcWindow = this.Parent.RectangleToScreen(this.Bounds);
            Rectangle rcClientArea = this.RectangleToScreen(this.ClientRectangle);

            Region rgnWindow = new Region(rcWindow);
            // The window rectangle minus the client area leaves the frame, in screen coordinates
            // as WM_NCPAINT expects for its region.
            rgnWindow.Exclude(rcClientArea);

            IntPtr hRegion;
            using (Graphics g = this.CreateGraphics())
            {
                // The returned HRGN belongs to the caller; WndProc deletes it after use.
                hRegion = rgnWindow.GetHrgn(g);
            }

            rgnWindow.Dispose();

            return hRegion;
        }
    }
}
