/*
 * Keeps a two-level menu in memory and rebuilds all its buttons from it after every change.
 * Entries are merged by title in GetEntry, so calls from several plugins with the same title add
 * to one entry, and a sub entry whose title is already present replaces the old one.
 * RebuildEntries draws the buttons at the bottom and then calls RebuildItems for the open entry's
 * title and sub entries. SetControls swaps a panel's children and disposes the replaced buttons. A
 * click goes through OpenEntry and RunHandler, which set PluginLoader.ActivePlugin before a
 * handler runs and disable both panels while it runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Com.MelsaTo.FormsFramework.Base;
using Com.MelsaTo.FormsFramework.GuiConfig;
using WeifenLuo.WinFormsUI.Docking;

namespace Com.MelsaTo.FormsFramework.Forms
{
    /// <summary>
    /// The main menu on the left, in the manner of Outlook: the entries are stacked as buttons at
    /// the bottom, the open entry's title is on top and its sub entries fill the middle; a
    /// collapsible sub entry opens and closes the entries under it. A click makes the item's
    /// plugin the active one and runs its handler, and the menu takes no clicks until that is done.
    /// The middle is drawn as the GUI config's menu layout says (colour, gradient or
    /// ResourceManager.MenuBackGroundImage).
    /// </summary>
    internal class MainMenuOutlookStyle : DaltedorDockContent, IMainMenu
    {
        /// <summary>
        /// One node of the menu, used for top-level entries and for sub entries alike; only
        /// top-level entries get SubEntries filled.
        /// </summary>
        private class MenuItem
        {
            public string Title;
            public Image Image;
            public EventHandler Handler;
            public Type PluginType;
            /// <summary>
            /// A disabled item is still built as a button, only greyed out; the children of a
            /// collapsible item take their parent's value.
            /// </summary>
            public bool Enabled = true;
            /// <summary>
            /// Null for a plain sub entry; non-null, possibly empty, marks a collapsible one.
            /// </summary>
            public List<MainMenuEntryCollapsed> Collapsed;
            /// <summary>
            /// Toggled by clicks and kept across rebuilds, because the same MenuItem object stays
            /// in the list.
            /// </summary>
            public bool Expanded;
            public List<MenuItem> SubEntries = new List<MenuItem>();
        }

        private Label labelTitle;
        private Panel panelItems;
        private Panel panelEntries;
        /// <summary>
        /// Top-level entries in the order they were first added; the first one becomes the top
        /// button.
        /// </summary>
        private readonly List<MenuItem> m_entries = new List<MenuItem>();
        /// <summary>
        /// The entry whose sub entries are shown; after any rebuild it is null only when m_entries
        /// is empty.
        /// </summary>
        private MenuItem m_openEntry;
        /// <summary>
        /// Bold copy of the form font, made in InitializeComponent and set on each top-level
        /// button.
        /// </summary>
        private Font m_entryFont;

        public MainMenuOutlookStyle()
        {
            InitializeComponent();

            // Applies only when the setting is the boolean true and the value really is a Color;
            // otherwise panelItems keeps SystemColors.Window.
            if (true.Equals(GuiConfigHelper.GetMenuLayout(GuiConfigHelper.MenuLayout.usecustomsetting))
                && GuiConfigHelper.GetMenuLayout(GuiConfigHelper.MenuLayout.backgroundcolor) is Color)
            {
                panelItems.BackColor = (Color)GuiConfigHelper.GetMenuLayout(GuiConfigHelper.MenuLayout.backgroundcolor);
            }
        }

        #region IMainMenu Members

        /// <summary>
        /// A second call with the same title overwrites image and handler but keeps the first
        /// pluginType and all existing sub entries.
        /// </summary>
        public void AddMenuEntry(string menuTitle, Image titleImage, EventHandler handler, Type pluginType)
        {
            MenuItem entry = GetEntry(menuTitle, pluginType);
            entry.Image = titleImage;
            entry.Handler = handler;
            RebuildEntries();
        }

        /// <summary>
        /// Overload that adds the sub entry enabled.
        /// </summary>
        public void AddSubMenuEntry(string menuTitle, string subMenuTitle, Image titleImage, EventHandler handler, Type pluginType)
        {
            AddSubMenuEntry(menuTitle, subMenuTitle, titleImage, handler, pluginType, true);
        }

        public void AddSubMenuEntry(string menuTitle, string subMenuTitle, Image titleImage, EventHandler handler, Type pluginType, bool enabled)
        {
            // The sub entry keeps its own plugin type, which RunHandler activates when it is
            // clicked, apart from the entry's.
            MenuItem sub = new MenuItem { Title = subMenuTitle, Image = titleImage, Handler = handler, PluginType = pluginType, Enabled = enabled };
            AddSubEntry(menuTitle, sub, pluginType);
        }

        public void AddSubEntryCollapsible(string menuTitle, string subMenuTitle, Image titleImage, EventHandler handler, List<MainMenuEntryCollapsed> entries, Type pluginType)
        {
            // A null list becomes an empty one, so the item still counts as collapsible and gets
            // the expand marker even with no children.
            MenuItem sub = new MenuItem { Title = subMenuTitle, Image = titleImage, Handler = handler, PluginType = pluginType, Collapsed = entries ?? new List<MainMenuEntryCollapsed>() };
            AddSubEntry(menuTitle, sub, pluginType);
        }

        public void RemoveMenuEntry(string menuTitle)
        {
            MenuItem entry = FindItem(m_entries, menuTitle);
            if (entry != null)
            {
                m_entries.Remove(entry);
                // Removing the open entry opens the first remaining one for display only; unlike
                // OpenEntry, its plugin is not activated here.
                if (entry == m_openEntry)
                {
                    m_openEntry = m_entries.Count > 0 ? m_entries[0] : null;
                }
                RebuildEntries();
            }
        }

        public void RemoveSubMenuEntry(string menuTitle, string subMenuTitle)
        {
            MenuItem entry = FindItem(m_entries, menuTitle);
            // An unknown sub title makes FindItem return null, and Remove(null) returns false, so
            // nothing happens. Only the open entry's sub entries are on screen, so only they need
            // a rebuild.
            if (entry != null && entry.SubEntries.Remove(FindItem(entry.SubEntries, subMenuTitle)) && entry == m_openEntry)
            {
                RebuildItems();
            }
        }

        /// <summary>
        /// RunHandler calls this after disabling the panels; being public through IMainMenu, other
        /// callers can turn clicks back on too.
        /// </summary>
        public void EnableMenu()
        {
            panelItems.Enabled = true;
            panelEntries.Enabled = true;
        }

        #endregion

        /// <summary>
        /// Opens the first entry once the plugins have made theirs, and takes clicks.
        /// </summary>
        public override void ActivateDocument()
        {
            if (m_entries.Count > 0)
            {
                // An entry that is already open stays open, otherwise the first one opens; either
                // way its plugin becomes active and the panels are rebuilt.
                OpenEntry(m_openEntry ?? m_entries[0]);
            }
            // Runs even without entries, so the menu takes clicks afterwards in every case.
            EnableMenu();
        }

        private static MenuItem FindItem(List<MenuItem> items, string title)
        {
            // First item whose title matches by String.Equals (case-sensitive), or null; each
            // stored item is expected to carry a title.
            return items.Find(delegate(MenuItem item) { return item.Title.Equals(title); });
        }

        /// <summary>
        /// The entry of that title; made when missing, so that several plugins can share one.
        /// </summary>
        private MenuItem GetEntry(string menuTitle, Type pluginType)
        {
            MenuItem entry = FindItem(m_entries, menuTitle);
            if (entry == null)
            {
                // The plugin type is recorded only when the entry is made, so the first caller
                // with a title decides which plugin the entry activates.
                entry = new MenuItem { Title = menuTitle, PluginType = pluginType };
                m_entries.Add(entry);
            }
            return entry;
        }

        private void AddSubEntry(string menuTitle, MenuItem sub, Type pluginType)
        {
            MenuItem entry = GetEntry(menuTitle, pluginType);
            // Removing the same title first makes a re-add replace it; the new sub entry goes to
            // the end rather than to the old place.
            entry.SubEntries.Remove(FindItem(entry.SubEntries, sub.Title));
            entry.SubEntries.Add(sub);
            // A full rebuild, since GetEntry may just have created a new top-level entry.
            RebuildEntries();
        }

        /// <summary>
        /// Opens the entry and makes its plugin the active one.
        /// </summary>
        private void OpenEntry(MenuItem entry)
        {
            // Set before RebuildEntries so that the new entry is highlighted and its sub entries
            // are the ones drawn.
            m_openEntry = entry;
            ActivatePlugin(entry.PluginType);
            RebuildEntries();
        }

        private static void ActivatePlugin(Type pluginType)
        {
            // A null type, or a type PluginLoader has not registered, leaves the active plugin
            // unchanged.
            if (pluginType != null)
            {
                IPlugin plugin = PluginLoader.GetRegisteredPlugin(pluginType);
                if (plugin != null)
                {
                    PluginLoader.ActivePlugin = plugin;
                }
            }
        }

        private void RebuildEntries()
        {
            // Defaults the open entry before drawing, so the first added entry is shown without a
            // click.
            if (m_openEntry == null && m_entries.Count > 0)
            {
                m_openEntry = m_entries[0];
            }

            List<Control> buttons = new List<Control>();
            foreach (MenuItem entry in m_entries)
            {
                // Copied into a local so that each delegate captures its own entry instead of the
                // shared loop variable.
                MenuItem clicked = entry;
                Button button = CreateButton(entry.Title, entry.Image, 0, true, delegate(object sender, EventArgs e)
                {
                    // Opens the entry first and then runs its handler; RunHandler does nothing
                    // when Handler is null, as for entries made only through sub entries.
                    OpenEntry(clicked);
                    RunHandler(clicked.Handler, clicked.PluginType, sender);
                });
                button.Font = m_entryFont;
                button.BackColor = entry == m_openEntry ? SystemColors.GradientActiveCaption : SystemColors.Control;
                buttons.Add(button);
            }
            SetControls(panelEntries, buttons);
            // Fixed 32 pixels per entry, e.g. three entries give a 96-pixel strip at the bottom.
            panelEntries.Height = buttons.Count * 32;
            RebuildItems();
        }

        private void RebuildItems()
        {
            // Empty title when there is no entry at all.
            labelTitle.Text = m_openEntry == null ? string.Empty : m_openEntry.Title;

            List<Control> items = new List<Control>();
            if (m_openEntry != null)
            {
                foreach (MenuItem sub in m_openEntry.SubEntries)
                {
                    MenuItem clicked = sub;
                    // Collapsible sub entries get one marker in front when expanded and another
                    // when collapsed; plain ones show the bare title.
                    string title = sub.Collapsed == null ? sub.Title : (sub.Expanded ? "\u25BE " : "\u25B8 ") + sub.Title;
                    items.Add(CreateButton(title, sub.Image, 8, sub.Enabled, delegate(object sender, EventArgs e)
                    {
                        if (clicked.Collapsed != null)
                        {
                            // The toggle and rebuild happen before the handler, so they take
                            // effect even when Handler is null.
                            clicked.Expanded = !clicked.Expanded;
                            RebuildItems();
                        }
                        RunHandler(clicked.Handler, clicked.PluginType, sender);
                    }));
                    if (sub.Collapsed != null && sub.Expanded)
                    {
                        foreach (MainMenuEntryCollapsed child in sub.Collapsed)
                        {
                            // Copied to a local so that each child button runs its own child's
                            // handler.
                            EventHandler handler = child.Handler;
                            items.Add(CreateButton(child.SubMenuTitle, child.TitleImage, 32, sub.Enabled, delegate(object sender, EventArgs e)
                            {
                                // Children run under the parent sub entry's plugin type.
                                RunHandler(handler, clicked.PluginType, sender);
                            }));
                        }
                    }
                }
            }
            SetControls(panelItems, items);
        }

        /// <summary>
        /// Docked to the top in reverse order, so that the first control is on top. The old ones
        /// are disposed once the click that may have come from one of them is done.
        /// </summary>
        private void SetControls(Panel panel, List<Control> controls)
        {
            Control[] old = new Control[panel.Controls.Count];
            // The current children are kept so they can be disposed; Clear alone only detaches
            // them.
            panel.Controls.CopyTo(old, 0);
            panel.SuspendLayout();
            panel.Controls.Clear();
            // Reverses the caller's list in place; both callers build a new list each time.
            controls.Reverse();
            panel.Controls.AddRange(controls.ToArray());
            panel.ResumeLayout();

            MethodInvoker dispose = delegate { foreach (Control control in old) control.Dispose(); };
            // While the handle exists this may run inside the Click of an old button, so disposal
            // is posted; before that no click can be running and they are disposed at once.
            if (IsHandleCreated)
                BeginInvoke(dispose);
            else
                dispose();
        }

        private static Button CreateButton(string text, Image image, int indent, bool enabled, EventHandler click)
        {
            Button button = new Button();
            button.Dock = DockStyle.Top;
            button.Enabled = enabled;
            button.FlatStyle = FlatStyle.Flat;
            button.FlatAppearance.BorderSize = 0;
            button.FlatAppearance.MouseOverBackColor = SystemColors.GradientInactiveCaption;
            button.BackColor = Color.Transparent;
            // At least 28 pixels, more for tall images: a 32-pixel image gives 38.
            button.Height = Math.Max(28, image == null ? 0 : image.Height + 6);
            button.Image = image;
            button.ImageAlign = ContentAlignment.MiddleLeft;
            // Left padding is the indent: 0 for entries, 8 for sub entries, 32 for collapsed
            // children.
            button.Padding = new Padding(indent, 0, 0, 0);
            button.Text = text;
            button.TextAlign = ContentAlignment.MiddleLeft;
            button.TextImageRelation = TextImageRelation.ImageBeforeText;
            // Without this the flat button would ignore its BackColor, including the highlight set
            // in RebuildEntries.
            button.UseVisualStyleBackColor = false;
            button.Click += click;
            return button;
        }

        /// <summary>
        /// Activates the item's plugin and runs its handler; until it returns, or the main window
        /// resumes its layout, the menu takes no clicks.
        /// </summary>
        private void RunHandler(EventHandler handler, Type pluginType, object sender)
        {
            if (handler == null)
            {
                // An item without a handler neither activates its plugin nor disables the menu.
                return;
            }

            // Activated before the call so that the handler already sees its plugin as the active
            // one.
            ActivatePlugin(pluginType);

            panelItems.Enabled = false;
            panelEntries.Enabled = false;
            try
            {
                handler(sender, EventArgs.Empty);
            }
            finally
            {
                // In finally, so the menu takes clicks again even when the handler throws; the
                // exception still propagates.
                EnableMenu();
            }
        }

        private void panelItems_Paint(object sender, PaintEventArgs e)
        {
            Rectangle bounds = panelItems.ClientRectangle;
            // Without the custom setting the plain BackColor shows; a zero-sized area is skipped
            // because LinearGradientBrush does not accept an empty rectangle.
            if (!true.Equals(GuiConfigHelper.GetMenuLayout(GuiConfigHelper.MenuLayout.usecustomsetting)) || bounds.Width == 0 || bounds.Height == 0)
            {
                return;
            }

            Image image = ResourceManager.MenuBackGroundImage;
            object start = GuiConfigHelper.GetMenuLayout(GuiConfigHelper.MenuLayout.gradientstartcolor);
            object end = GuiConfigHelper.GetMenuLayout(GuiConfigHelper.MenuLayout.gradientendcolor);
            // When the image flag is true and an image exists, it is stretched over the panel and
            // the gradient is not drawn.
            if (true.Equals(GuiConfigHelper.GetMenuLayout(GuiConfigHelper.MenuLayout.backgroundimage)) && image != null)
            {
                e.Graphics.DrawImage(image, bounds);
            }
            else if (start is Color && end is Color)
            {
                object angle = GuiConfigHelper.GetMenuLayout(GuiConfigHelper.MenuLayout.paintangle);
                object ratio = GuiConfigHelper.GetMenuLayout(GuiConfigHelper.MenuLayout.paintratio);
                // Without a float angle the gradient runs at 90 degrees, from top to bottom.
                using (LinearGradientBrush brush = new LinearGradientBrush(bounds, (Color)start, (Color)end, angle is float ? (float)angle : 90f))
                {
                    // The ratio is where along the gradient the end colour is reached.
                    if (ratio is float && (float)ratio > 0f && (float)ratio < 1f)
                    {
                        // With a ratio of 0.3 the colour moves from start to end over the top 30
                        // percent and stays the end colour below; a ratio outside (0, 1) keeps the
                        // even blend.
                        Blend blend = new Blend(3);
                        blend.Positions = new float[] { 0f, (float)ratio, 1f };
                        blend.Factors = new float[] { 0f, 1f, 1f };
                        brush.Blend = blend;
                    }
                    e.Graphics.FillRectangle(brush, bounds);
                }
            }
        }

        /// <summary>
        /// The order of adding makes panelItems dock last, so labelTitle takes the top,
        /// panelEntries the bottom, and panelItems fills what is left; the Resize handler repaints
        /// it whole, because the background is stretched to the current size.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelTitle = new Label();
            this.panelItems = new Panel();
            this.panelEntries = new Panel();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            this.labelTitle.BackColor = SystemColors.ActiveCaption;
            this.labelTitle.Dock = DockStyle.Top;
            this.labelTitle.Font = new Font(this.Font.FontFamily, 11f, FontStyle.Bold);
            this.labelTitle.ForeColor = SystemColors.ActiveCaptionText;
            this.labelTitle.Height = 30;
            this.labelTitle.Padding = new Padding(6, 0, 0, 0);
            this.m_entryFont = new Font(this.Font, FontStyle.Bold);
            this.labelTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // panelItems
            // 
            this.panelItems.AutoScroll = true;
            this.panelItems.BackColor = SystemColors.Window;
            this.panelItems.Dock = DockStyle.Fill;
            this.panelItems.Paint += new PaintEventHandler(this.panelItems_Paint);
            this.panelItems.Resize += delegate { this.panelItems.Invalidate(); };
            // 
            // panelEntries
            // 
            this.panelEntries.Dock = DockStyle.Bottom;
            this.panelEntries.Height = 0;
            // 
            // MainMenuOutlookStyle
            // 
            this.ClientSize = new Size(250, 500);
            this.CloseButtonVisible = false;
            this.Controls.Add(this.panelItems);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.panelEntries);
            this.DockAreas = DockAreas.DockLeft;
            this.Name = "MainMenuOutlookStyle";
            this.ShowHint = DockState.DockLeft;
            this.TabText = "Menü";
            this.Text = "Menü";
            this.ResumeLayout(false);
        }
    }
}
