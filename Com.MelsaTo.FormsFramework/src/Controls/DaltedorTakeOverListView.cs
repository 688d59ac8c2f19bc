/*
 * Two-list picker: keyed entries move through four buttons between a list of all candidates and a
 * list of chosen ones, and each move rebuilds both ListViews from the two SortedLists. Keys are
 * the display texts and act as identity when an entry moves, while each ListViewItem's Tag holds
 * the boxed key-value pair whose value is carried over. Keys listed in UnremoveableItems cannot be
 * moved back out of the chosen list. GetArraySelected turns the chosen values into an array of
 * DataMemberType, and Editable, applied through EnabledChanged, switches the child controls and
 * their colours on or off.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace Com.MelsaTo.FormsFramework.Controls
{
    public class DaltedorTakeOverListView : UserControl
    {
        /// <summary>
        /// Both lists map display text to a data object; the control relies on them sharing no
        /// keys, and the ListSelected setter restores this by stripping selected keys from this
        /// list.
        /// </summary>
        private SortedList<string,object> m_listAll = new SortedList<string,object>();
        private SortedList<string,object> m_listSelected = new SortedList<string,object>();
        /// <summary>
        /// Element type for GetArraySelected; Array.CreateInstance throws while it is null, so it
        /// must be set before that call.
        /// </summary>
        private Type m_dataMemberType = null;
        /// <summary>
        /// Matched against item texts, that is keys; only the two remove buttons consult it, so
        /// ListSelected can still load such keys and the take-over buttons can still add them.
        /// </summary>
        private List<string> m_unremoveableItems = new List<string>();
        private bool m_editable = true;

        public DaltedorTakeOverListView()
        {
            InitializeComponent();
            this.EnabledChanged += new EventHandler(DaltedorTakeOverListView_EnabledChanged);
        }

        /// <summary>
        /// Liste von Eintraegen, die nicht aus der "selected"-Liste entfernt werden koennen.
        /// </summary>
        public List<string> UnremoveableItems
        {
            get { return m_unremoveableItems; }
            set { m_unremoveableItems = value; }
        }

        /// <summary>
        /// Gibt dem ControlObjekt einen Editierbaren Zustand.
        /// </summary>
        public bool Editable
        {
            get { return m_editable; }
            // The setter reapplies the enabled state at once; setting true does not re-enable a
            // disabled control, it only stops forcing it off.
            set { m_editable = value; DaltedorTakeOverListView_EnabledChanged(this, EventArgs.Empty); }
        }

        private void DaltedorTakeOverListView_EnabledChanged(object sender, EventArgs e)
        {
            // Switching Enabled off raises EnabledChanged again; the nested call syncs the
            // children, and this call then repeats the same settings.
            if ((!Editable) && (Enabled == true))
            {
                Enabled = false;
            }
            // Each child is set individually so the lists and buttons follow the container's
            // state, with Control and GrayText colours marking the disabled look.
            this.listViewAll.Enabled = this.Enabled;
            this.listViewSelected.Enabled = this.Enabled;
            this.buttonRemoveAll.Enabled = this.Enabled;
            this.buttonRemoveSelected.Enabled = this.Enabled;
            this.buttonTakeOverAll.Enabled = this.Enabled;
            this.buttonTakeOverSelected.Enabled = this.Enabled;
            if (this.Enabled)
            {
                this.listViewAll.BackColor = System.Drawing.SystemColors.Window;
                this.listViewSelected.BackColor = System.Drawing.SystemColors.Window;
                this.listViewAll.ForeColor = System.Drawing.SystemColors.WindowText;
                this.listViewSelected.ForeColor = System.Drawing.SystemColors.WindowText;
            }
            else
            {
                this.listViewAll.BackColor = System.Drawing.SystemColors.Control;
                this.listViewSelected.BackColor = System.Drawing.SystemColors.Control;
                this.listViewAll.ForeColor = System.Drawing.SystemColors.GrayText;
                this.listViewSelected.ForeColor = System.Drawing.SystemColors.GrayText;
            }
        }

        /// <summary>
        /// Typ des Daten-Objekts in den Listen.
        /// </summary>
        public Type DataMemberType
        {
            get { return m_dataMemberType; }
            set { m_dataMemberType = value; }
        }

        /// <summary>
        /// Beschriftung der ausgewählten Liste.
        /// </summary>
        public string LabelSelected
        {
            set { this.labelSelected.Text = value; }
            get { return this.labelSelected.Text; }
        }

        /// <summary>
        /// Beschriftung der Alle-Liste.
        /// </summary>
        public string LabelAll
        {
            set { this.labelAll.Text = value; }
            get { return this.labelAll.Text; }
        }

        /// <summary>
        /// Setzt eine Liste der selektierten Objekte.
        /// </summary>
        public SortedList<string,object> ListSelected
        {
            set
            {
                // Stores the caller's instance, so later moves change that same SortedList; set
                // ListAll first, because selected keys are removed from the all-list only here,
                // and setting ListAll afterwards shows entries in both lists.
                this.m_listSelected = value;
                this.RemoveSelectedEntriesFromListAll();
                this.fillListView(this.listViewSelected, this.m_listSelected);
            }
        }

        /// <summary>
        /// Gibt ein Array mit den selektierten Objekten zurueck.
        /// </summary>
        /// <returns></returns>
        public Array GetArraySelected()
        {
            // Values come in sorted key order, e.g. a selected list {"B": x, "A": y} gives the
            // array [y, x].
            IList<object> list = m_listSelected.Values;
            Array a = Array.CreateInstance(this.m_dataMemberType, list.Count);
            int i = 0;
            foreach (object o in list)
            {
                // SetValue throws if a value cannot be stored in an array of DataMemberType.
                a.SetValue(o, i);
                i++;
            }
            return a;

        }

        /// <summary>
        /// Entfernt die selektierten Einträge von der Liste mit allen Einträgen
        /// </summary>
        public void RemoveSelectedEntriesFromListAll()
        {
            // Only the all-list changes while the selected keys are enumerated; keys missing from
            // the all-list are skipped.
            foreach (string key in this.m_listSelected.Keys)
            {
                if (m_listAll.ContainsKey(key))
                {
                    this.m_listAll.Remove(key);
                }
            }
            // The selected view is not refreshed here; the ListSelected setter does that right
            // after this call.
            this.fillListView(listViewAll, this.m_listAll);
        }

        /// <summary>
        /// Objekt-Liste fuer die Alle-Liste.
        /// </summary>
        public SortedList<string,object> ListAll
        {
            set
            {
                this.m_listAll = value;
                this.fillListView(this.listViewAll, this.m_listAll);
            }
        }

        /// <summary>
        /// Liste einfuellen.
        /// </summary>
        /// <param name="view">Zu fuellendes Control</param>
        /// <param name="list">Liste.</param>
        private void fillListView(ListView view, SortedList<string,object> list)
        {
            // Clear also removes columns; both views use List mode, so the items alone are shown.
            view.Clear();

            foreach(KeyValuePair<string,object> item in list)
            {
                // The pair is boxed so the Tag keeps both key and value; GetDisplayValue and
                // GetValue unbox it again.
                Object o = item;
                ListViewItem lvItem = new ListViewItem();
                Object displayValue = this.GetDisplayValue(o);
                lvItem.Text = displayValue.ToString();
                lvItem.Tag = o;
                view.Items.Add(lvItem);
            }
        }

        private string GetDisplayValue(Object o)
        {
            string result = "";
            // The cast expects the boxed pair that fillListView stores; any other object throws
            // InvalidCastException.
            KeyValuePair<string,object> kv = (KeyValuePair<string,object>)o;
            if (kv.Key != null)
            {
                result = kv.Key.ToString();
            }
            return result;
        }

        private Object GetValue(Object o)
        {
            // A null value stays null, which an array of any DataMemberType can hold.
            Object result = null;
            KeyValuePair<string,object> kv = (KeyValuePair<string,object>)o;
            if (kv.Value != null)
            {
                result = kv.Value;
            }
            return result;
        }

        private void buttonTakeOverSelected_Click(object sender, EventArgs e)
        {
            // The views are rebuilt only after the loop, so the collections being enumerated stay
            // unchanged while entries move between the SortedLists.
            foreach (ListViewItem viewItem in this.listViewAll.SelectedItems)
            {
                if (viewItem.Tag != null)
                {
                    // The view text is the key, so it finds the matching entry; Add throws on a
                    // key already selected, which the rule that the lists share no keys rules out.
                    m_listSelected.Add(viewItem.Text, GetValue(viewItem.Tag));
                    m_listAll.Remove(viewItem.Text);
                }
            }
            fillListView(this.listViewAll, m_listAll);
            fillListView(this.listViewSelected, m_listSelected);
        }

        private void buttonRemoveSelected_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem viewItem in this.listViewSelected.SelectedItems)
            {
                // Entries whose text is in UnremoveableItems stay selected, e.g. with "Admin"
                // listed, Remove-All moves every other entry and leaves "Admin" in the selected
                // view.
                if ((viewItem != null) && (viewItem.Tag != null) && (!m_unremoveableItems.Contains(viewItem.Text)))
                {
                    m_listAll.Add(viewItem.Text, GetValue(viewItem.Tag));
                    m_listSelected.Remove(viewItem.Text);
                }
            }
            fillListView(this.listViewAll, m_listAll);
            fillListView(this.listViewSelected, m_listSelected);
        }

        private void buttonTakeOverAll_Click(object sender, EventArgs e)
        {
            // The loop runs over the view's items rather than m_listAll, because m_listAll shrinks
            // inside the loop.
            foreach (ListViewItem viewItem in this.listViewAll.Items)
            {
                if (viewItem.Tag != null)
                {
                    m_listSelected.Add(viewItem.Text, GetValue(viewItem.Tag));
                    m_listAll.Remove(viewItem.Text);
                }
            }
            fillListView(this.listViewAll, m_listAll);
            fillListView(this.listViewSelected, m_listSelected);
        }

        private void buttonRemoveAll_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem viewItem in this.listViewSelected.Items)
            {
                if ((viewItem != null) && (viewItem.Tag != null) && (!m_unremoveableItems.Contains(viewItem.Text)))
                {
                    m_listAll.Add(viewItem.Text, GetValue(viewItem.Tag));
                    m_listSelected.Remove(viewItem.Text);
                }
            }
            fillListView(this.listViewAll, m_listAll);
            fillListView(this.listViewSelected, m_listSelected);
        }

        #region Vom Designer generierter Code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Frees the designer components; child controls are disposed through the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
       

        #region Vom Designer generierter Code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DaltedorTakeOverListView));
            this.buttonRemoveAll = new System.Windows.Forms.Button();
            this.buttonRemoveSelected = new System.Windows.Forms.Button();
            this.buttonTakeOverAll = new System.Windows.Forms.Button();
            this.buttonTakeOverSelected = new System.Windows.Forms.Button();
            this.listViewAll = new System.Windows.Forms.ListView();
            this.listViewSelected = new System.Windows.Forms.ListView();
            this.labelSelected = new System.Windows.Forms.Label();
            this.labelAll = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonRemoveAll
            // 
            resources.ApplyResources(this.buttonRemoveAll, "buttonRemoveAll");
            this.buttonRemoveAll.Name = "buttonRemoveAll";
            this.buttonRemoveAll.UseVisualStyleBackColor = true;
            this.buttonRemoveAll.Click += new System.EventHandler(this.buttonRemoveAll_Click);
            // 
            // buttonRemoveSelected
            // 
            resources.ApplyResources(this.buttonRemoveSelected, "buttonRemoveSelected");
            this.buttonRemoveSelected.Name = "buttonRemoveSelected";
            this.buttonRemoveSelected.UseVisualStyleBackColor = true;
            this.buttonRemoveSelected.Click += new System.EventHandler(this.buttonRemoveSelected_Click);
            // 
            // buttonTakeOverAll
            // 
            resources.ApplyResources(this.buttonTakeOverAll, "buttonTakeOverAll");
            this.buttonTakeOverAll.Name = "buttonTakeOverAll";
            this.buttonTakeOverAll.UseVisualStyleBackColor = true;
            this.buttonTakeOverAll.Click += new System.EventHandler(this.buttonTakeOverAll_Click);
            // 
            // buttonTakeOverSelected
            // 
            resources.ApplyResources(this.buttonTakeOverSelected, "buttonTakeOverSelected");
            this.buttonTakeOverSelected.Name = "buttonTakeOverSelected";
            this.buttonTakeOverSelected.UseVisualStyleBackColor = true;
            this.buttonTakeOverSelected.Click += new System.EventHandler(this.buttonTakeOverSelected_Click);
            // 
            // listViewAll
            // 
            this.listViewAll.FullRowSelect = true;
            resources.ApplyResources(this.listViewAll, "listViewAll");
            this.listViewAll.Name = "listViewAll";
            this.listViewAll.UseCompatibleStateImageBehavior = false;
            this.listViewAll.View = System.Windows.Forms.View.List;
            // 
            // listViewSelected
            // 
            resources.ApplyResources(this.listViewSelected, "listViewSelected");
            this.listViewSelected.Name = "listViewSelected";
            this.listViewSelected.UseCompatibleStateImageBehavior = false;
            this.listViewSelected.View = System.Windows.Forms.View.List;
            // 
            // labelSelected
            // 
            resources.ApplyResources(this.labelSelected, "labelSelected");
            this.labelSelected.Name = "labelSelected";
            // 
            // labelAll
            // 
            resources.ApplyResources(this.labelAll, "labelAll");
            this.labelAll.Name = "labelAll";
            // 
            // DaltedorTakeOverListView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelAll);
            this.Controls.Add(this.labelSelected);
            this.Controls.Add(this.buttonRemoveAll);
            this.Controls.Add(this.buttonRemoveSelected);
            this.Controls.Add(this.buttonTakeOverAll);
            this.Controls.Add(this.buttonTakeOverSelected);
            this.Controls.Add(this.listViewAll);
            this.Controls.Add(this.listViewSelected);
            this.Name = "DaltedorTakeOverListView";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button buttonRemoveAll;
        private System.Windows.Forms.Button buttonRemoveSelected;
        private System.Windows.Forms.Button buttonTakeOverAll;
        private System.Windows.Forms.Button buttonTakeOverSelected;
        private System.Windows.Forms.ListView listViewAll;
        private System.Windows.Forms.ListView listViewSelected;
        private System.Windows.Forms.Label labelSelected;
        private System.Windows.Forms.Label labelAll;

        #endregion
    }
}
