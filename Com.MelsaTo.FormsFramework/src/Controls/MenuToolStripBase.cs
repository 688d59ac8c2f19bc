/*
 * Builds a menu bar around a ToolStrip that a subclass supplies through ToolStripBase. Initialize
 * replaces each strip item that has a matching non-private field on the runtime type with a new,
 * disabled instance of the same type. It recurses into drop-down children and writes each
 * replacement back into its field. RegisterEventHandler then attaches a handler, enables the item
 * and passes any key in its Tag to KeyPressHandler. The order is: set ToolStripBase, call
 * Initialize, then register handlers on the fields, because fields read before Initialize still
 * hold the discarded items.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using Com.MelsaTo.FormsFramework.Utility;
using System.Reflection;
using Com.MelsaTo.FormsFramework.GuiConfig;

namespace Com.MelsaTo.FormsFramework.Controls
{
    /// <summary>
    /// Basisklasse der Menüs fuer BrickForms.
    /// </summary>
    public class MenuToolStripBase : UserControl, IMenuToolStrip
    {
        private ToolStrip m_toolStrip;
        private Hashtable _validateHt = new Hashtable();
        /// <summary>
        /// Names of items that RegisterHandler keeps disabled, and hidden inside drop-downs, even
        /// when a handler is given.
        /// </summary>
        protected List<String> _readOnlyItems = new List<String>();
        private System.ComponentModel.IContainer components = null;

        public ToolStrip ToolStrip
        {
            get { return m_toolStrip; }
        }

        /// <summary>
        /// Write-only; a subclass assigns its strip here before Initialize or ConfigureGui uses it.
        /// </summary>
        protected ToolStrip ToolStripBase
        {
            set { m_toolStrip = value; }
        }

        public MenuToolStripBase()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ConfigureGui() nach dem Initialize() aufrufen
        /// damit GuiConfig auf die Item's wirkt
        /// </summary>
        public virtual void ConfigureGui()
        {
            // With the config on, m_toolStrip must already be set, or the BackColor access throws
            // NullReferenceException.
            if( GuiConfigHelper.UseGuiConfig )
            {
                this.m_toolStrip.BackColor = GuiConfig.GuiConfigHelper.GetColor(GuiConfigHelper.Colors.toolbar);
            }
        }

        /// <summary>
        /// Initialisierung der ToolboxItems
        /// </summary>
        public void Initialize()
        {
            if (m_toolStrip != null)
            {              
                // The items are copied first because InitToolStripItem removes and inserts in
                // m_toolStrip.Items, which would disturb a foreach over that same collection.
                List<ToolStripItem> stripItems = new List<ToolStripItem>();
                foreach (ToolStripItem item in m_toolStrip.Items)
                {
                    stripItems.Add(item);
                }

                foreach (ToolStripItem toolStripItem in stripItems)
                {
                    InitToolStripItem(toolStripItem, m_toolStrip.Items);
                }
            }
            KeyPressHandler.Initialize();
        }

        /// <summary>
        /// Initialisierung des aktuellen ToolStripItem
        /// </summary>
        /// <param name="toolStripItem">aktueller ToolStripItem</param>
        private void InitToolStripItem(ToolStripItem toolStripItem, ToolStripItemCollection items)
        {
            // Fields are matched by item Name and only among those declared on the runtime type
            // itself. Inherited fields are not found, and items without a field keep their
            // original state.
            BindingFlags accessFlags = BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
            FieldInfo fieldInfo = this.GetType().GetField(toolStripItem.Name, accessFlags);
            // Private fields are skipped, so only protected, internal or public fields get their
            // item replaced.
            if (fieldInfo != null && !fieldInfo.IsPrivate)
            {
                // Taken before removal so the new item returns to the same slot.
                int oldIndex = items.IndexOf(toolStripItem);

                Type toolStripItemType = toolStripItem.GetType();
                //Neues Control erstellen
                object o = toolStripItemType.InvokeMember(toolStripItemType.FullName, BindingFlags.CreateInstance | accessFlags, null, null, null);
                if (o != null)
                {
                    ToolStripItem newItem = o as ToolStripItem;

                    //Tag-Attribut wird auch für das KeyPressHandling unter
                    //neuen Namen abgelegt
                    newItem.Name = toolStripItem.Name;
                    newItem.Image = toolStripItem.Image;
                    newItem.Text = toolStripItem.Text;
                    newItem.Tag = toolStripItem.Tag;
                    newItem.DisplayStyle = toolStripItem.DisplayStyle;
                    // Every replacement starts disabled; only RegisterHandler enables it.
                    newItem.Enabled = false;

                    // Items inside a drop-down start hidden and are shown by RegisterHandler once
                    // they get a handler; top-level items keep their own availability.
                    if (toolStripItem.OwnerItem != null)
                    {
                        newItem.Visible = false;
                    }
                    else
                    {
                        // Available is the item's own setting; Visible is false while the strip's
                        // form is not shown yet.
                        newItem.Visible = toolStripItem.Available;
                    }

                    //Wenn das alte Item ein SplitButton (oder anderes DropDown-Item) ist muss dieser neu befüllt werden..
                    if (newItem is ToolStripDropDownItem)
                    {
                        ToolStripDropDownItem oldSplitButton = toolStripItem as ToolStripDropDownItem;
                        ToolStripDropDownItem newSplitButton = newItem as ToolStripDropDownItem;

                        // The children are listed first because adding each one to the new button
                        // takes it out of the old button's collection while that collection is
                        // being enumerated.
                        List<ToolStripItem> dropDownItems = new List<ToolStripItem>();
                        foreach (ToolStripItem item in oldSplitButton.DropDownItems)
                        {
                            dropDownItems.Add(item);
                        }

                        foreach (ToolStripItem item in dropDownItems)
                        {
                            newSplitButton.DropDownItems.Add(item);
                        }

                        // Recursion starts only after all children sit in the new button, so each
                        // child's index in newSplitButton.DropDownItems is valid when it is
                        // replaced there.
                        foreach (ToolStripItem item in dropDownItems)
                        {
                            // Children are replaced inside the new split button, which may contain
                            // nested split buttons or other drop-down items.
                            InitToolStripItem(item, newSplitButton.DropDownItems);
                        }

                    }

                    // An item at index 2 of 5 is removed, leaving 4, and the new item is inserted
                    // at index 2, its old position.
                    items.Remove(toolStripItem);
                    items.Insert(oldIndex, newItem);

                    //Dem implementierenden Benutzer das neue Control zur Verfügung stellen
                    fieldInfo.SetValue(this, newItem);
                }
            }
        }

        /// <summary>
        /// Setzen der Eventhandler auf dem ToolStripItem, und ggfs. an den
        /// KeyPressHandler weitergeben.
        /// </summary>
        /// <param name="toolStripItem">das zu initialisierende ToolStripItem</param>
        /// <param name="eventHandler">der initialisierende Eventhandler</param>
        public void RegisterEventHandler(ToolStripItem toolStripItem, EventHandler eventHandler)
        {
            if (toolStripItem != null)
            {
                this.RegisterHandler(toolStripItem, eventHandler);
                if (toolStripItem.Tag != null)
                {
                    // A non-null Tag must hold a Keys value, or the unboxing cast throws
                    // InvalidCastException.
                    KeyPressHandler.RegisterEventHandler((Keys)toolStripItem.Tag, eventHandler);
                }
            }
        }

        private void RegisterHandler(ToolStripItem toolStripItem, EventHandler eventHandler)
        {
            // A null handler or a name in _readOnlyItems disables the item, and hides it if it
            // sits in a drop-down.
            if (eventHandler != null && !_readOnlyItems.Contains(toolStripItem.Name))
            {
             
                // A split button gets ButtonClick, so only its button part fires the handler while
                // its arrow still opens the drop-down.
                if (toolStripItem is ToolStripSplitButton)
                {
                    (toolStripItem as ToolStripSplitButton).ButtonClick += eventHandler;
                }
                else
                {
                    toolStripItem.Click += eventHandler;
                }
                toolStripItem.Enabled = true;
                if (toolStripItem.OwnerItem != null)
                {
                    toolStripItem.Visible = true;
                }
            }
            else
            {
                toolStripItem.Enabled = false;
                if (toolStripItem.OwnerItem != null)
                {
                    toolStripItem.Visible = false;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MenuToolStripBase));
            this.SuspendLayout();
            // 
            // MenuToolStripBase
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "MenuToolStripBase";
            this.ResumeLayout(false);
        }
    }
}
