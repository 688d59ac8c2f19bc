/*
 * A plain theme for DockPanelSuite 3.1.1, standing in for its theme packages (ThemeVS2005/2012/2015),
 * which no registry serves. 3.1.1 shows no content until DockPanel.Theme is a theme with every part;
 * this one draws plain tabs, captions and auto-hide tabs in system colours.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace PlainDockTheme
{
	public class PlainTheme : ThemeBase
	{
		public PlainTheme()
		{
			Parts parts = new Parts();
			Extender.DockPaneCaptionFactory = parts;
			Extender.DockPaneStripFactory = parts;
			Extender.AutoHideStripFactory = parts;
			Extender.AutoHideWindowFactory = parts;
			Extender.DockWindowFactory = parts;
			Extender.WindowSplitterControlFactory = parts;
			Extender.DockPaneSplitterControlFactory = parts;
			Extender.DockOutlineFactory = parts;
			Extender.DockIndicatorFactory = parts;
			Extender.PaneIndicatorFactory = parts;
			Extender.PanelIndicatorFactory = parts;
		}

		private class Parts : DockPanelExtender.IDockPaneCaptionFactory, DockPanelExtender.IDockPaneStripFactory,
			DockPanelExtender.IAutoHideStripFactory, DockPanelExtender.IAutoHideWindowFactory,
			DockPanelExtender.IDockWindowFactory, DockPanelExtender.IWindowSplitterControlFactory,
			DockPanelExtender.IDockPaneSplitterControlFactory, DockPanelExtender.IDockOutlineFactory,
			DockPanelExtender.IDockIndicatorFactory, DockPanelExtender.IPaneIndicatorFactory,
			DockPanelExtender.IPanelIndicatorFactory
		{
			public DockPaneCaptionBase CreateDockPaneCaption(DockPane pane) { return new PaneCaption(pane); }
			public DockPaneStripBase CreateDockPaneStrip(DockPane pane) { return new PaneStrip(pane); }
			public AutoHideStripBase CreateAutoHideStrip(DockPanel panel) { return new AutoHideStrip(panel); }
			public DockPanel.AutoHideWindowControl CreateAutoHideWindow(DockPanel panel) { return new AutoHideWindow(panel); }
			public DockWindow CreateDockWindow(DockPanel panel, DockState state) { return new Window(panel, state); }
			public SplitterBase CreateSplitterControl(ISplitterHost host) { return new Splitter(host); }
			public DockPane.SplitterControlBase CreateSplitterControl(DockPane pane) { return new DockPane.SplitterControlBase(pane); }
			public DockOutlineBase CreateDockOutline() { return new Outline(); }
			public DockPanel.DockDragHandler.DockIndicator CreateDockIndicator(DockPanel.DockDragHandler handler) { return new DockPanel.DockDragHandler.DockIndicator(handler); }
			public DockPanel.IPaneIndicator CreatePaneIndicator(ThemeBase theme) { return new Indicator(DockStyle.None); }
			public DockPanel.IPanelIndicator CreatePanelIndicator(DockStyle style, ThemeBase theme) { return new Indicator(style); }
		}

		private class Window : DockWindow
		{
			public Window(DockPanel panel, DockState state) : base(panel, state) { }
		}

		/// <summary>
		/// The window an auto-hidden content slides out in: the splitter on the side towards the middle
		/// of the panel, the active pane in the rest (the library's window lays out neither).
		/// </summary>
		private class AutoHideWindow : DockPanel.AutoHideWindowControl
		{
			public AutoHideWindow(DockPanel panel) : base(panel) { }

			protected override void OnLayout(LayoutEventArgs levent)
			{
				DockStyle side = DockStyle.None;
				if (DockState == DockState.DockLeftAutoHide) side = DockStyle.Right;
				else if (DockState == DockState.DockRightAutoHide) side = DockStyle.Left;
				else if (DockState == DockState.DockTopAutoHide) side = DockStyle.Bottom;
				else if (DockState == DockState.DockBottomAutoHide) side = DockStyle.Top;
				if (side != DockStyle.None)
				{
					if (m_splitter.Dock != side)
						m_splitter.Dock = side;
					// Panes of other auto-hidden contents stay in this window too; only the active one shows.
					foreach (Control control in Controls)
						if (control is DockPane)
							control.Bounds = control == ActivePane ? DisplayingRectangle : Rectangle.Empty;
				}
				base.OnLayout(levent);
			}

			protected override void OnActiveContentChanged(EventArgs e)
			{
				base.OnActiveContentChanged(e);
				PerformLayout();
			}
		}

		/// <summary>The bar between a dock window (or the slid-out auto-hide window) and the rest; dragging it resizes.</summary>
		private class Splitter : SplitterBase
		{
			private readonly ISplitterHost m_host;

			public Splitter(ISplitterHost host) { m_host = host; }

			protected override int SplitterSize
			{
				get { return m_host.IsDockWindow ? m_host.DockPanel.Theme.Measures.SplitterSize : m_host.DockPanel.Theme.Measures.AutoHideSplitterSize; }
			}

			protected override void StartDrag()
			{
				m_host.DockPanel.BeginDrag(m_host, m_host.DragControl.RectangleToScreen(Bounds));
			}
		}

		/// <summary>Dragged contents dock where they are dropped; no outline is drawn on the way.</summary>
		private class Outline : DockOutlineBase
		{
			protected override void OnShow() { }
			protected override void OnClose() { }
		}

		/// <summary>
		/// Drop targets while dragging: one box at each edge of the panel (style = that edge) or, over
		/// a pane (style None), a cross of five boxes for its edges and its middle.
		/// </summary>
		private class Indicator : Control, DockPanel.IPaneIndicator, DockPanel.IPanelIndicator
		{
			private const int Box = 24;
			private readonly DockStyle m_style;

			public Indicator(DockStyle style)
			{
				m_style = style;
				Size = style == DockStyle.None ? new Size(3 * Box, 3 * Box) : new Size(Box, Box);
				SetStyle(ControlStyles.SupportsTransparentBackColor, true);
				BackColor = Color.Transparent;
			}

			public DockStyle Status { get; set; }

			private Dictionary<DockStyle, Rectangle> Boxes()
			{
				Dictionary<DockStyle, Rectangle> boxes = new Dictionary<DockStyle, Rectangle>();
				if (m_style != DockStyle.None)
				{
					boxes[m_style] = new Rectangle(0, 0, Box, Box);
					return boxes;
				}
				boxes[DockStyle.Top] = new Rectangle(Box, 0, Box, Box);
				boxes[DockStyle.Left] = new Rectangle(0, Box, Box, Box);
				boxes[DockStyle.Fill] = new Rectangle(Box, Box, Box, Box);
				boxes[DockStyle.Right] = new Rectangle(2 * Box, Box, Box, Box);
				boxes[DockStyle.Bottom] = new Rectangle(Box, 2 * Box, Box, Box);
				return boxes;
			}

			public GraphicsPath DisplayingGraphicsPath
			{
				get
				{
					GraphicsPath path = new GraphicsPath();
					foreach (Rectangle r in Boxes().Values)
						path.AddRectangle(r);
					return path;
				}
			}

			/// <summary>pt is in screen coordinates; answers the box under it, or None.</summary>
			public DockStyle HitTest(Point pt)
			{
				if (!Visible)
					return DockStyle.None;
				Point p = PointToClient(pt);
				foreach (KeyValuePair<DockStyle, Rectangle> box in Boxes())
					if (box.Value.Contains(p))
						return box.Key;
				return DockStyle.None;
			}

			protected override void OnPaint(PaintEventArgs e)
			{
				foreach (KeyValuePair<DockStyle, Rectangle> box in Boxes())
				{
					Rectangle r = box.Value;
					e.Graphics.FillRectangle(box.Key == Status ? SystemBrushes.Highlight : SystemBrushes.Window, r);
					e.Graphics.DrawRectangle(SystemPens.ControlDarkDark, r.X, r.Y, r.Width - 1, r.Height - 1);
					// A dark band on the side the content would dock to (the whole inside for the middle).
					Rectangle mark = Rectangle.Inflate(r, -5, -5);
					if (box.Key == DockStyle.Left) mark.Width /= 3;
					else if (box.Key == DockStyle.Right) { mark.X += mark.Width * 2 / 3; mark.Width /= 3; }
					else if (box.Key == DockStyle.Top) mark.Height /= 3;
					else if (box.Key == DockStyle.Bottom) { mark.Y += mark.Height * 2 / 3; mark.Height /= 3; }
					e.Graphics.FillRectangle(SystemBrushes.ControlDark, mark);
				}
			}
		}
	}
}
