namespace Com.MelsaTo.FormsFramework.Controls
{
  partial class DaltedorDataGridWithEntry
  {
    private System.ComponentModel.IContainer components;

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DaltedorDataGridWithEntry));
      this.tabControl1 = new System.Windows.Forms.TabControl();
      this.tabPageOverview = new System.Windows.Forms.TabPage();
      this.tabPageData = new System.Windows.Forms.TabPage();
      this.splitContainer1 = new System.Windows.Forms.SplitContainer();
      this.toolStrip1 = new System.Windows.Forms.ToolStrip();
      this.toolStripButtonNew = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.toolStripButtonDelete = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      this.toolStripButtonPrev = new System.Windows.Forms.ToolStripButton();
      this.toolStripTextBox1 = new System.Windows.Forms.ToolStripTextBox();
      this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
      this.toolStripLabelPosCount = new System.Windows.Forms.ToolStripLabel();
      this.toolStripButtonNext = new System.Windows.Forms.ToolStripButton();
      this.bindingSourceCurrentRow = new System.Windows.Forms.BindingSource(this.components);
      this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
      this.tabControl1.SuspendLayout();
      this.tabPageData.SuspendLayout();
      this.splitContainer1.Panel1.SuspendLayout();
      this.splitContainer1.SuspendLayout();
      this.toolStrip1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.bindingSourceCurrentRow)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
      this.SuspendLayout();
      // 
      // tabControl1
      // 
      this.tabControl1.Controls.Add(this.tabPageOverview);
      this.tabControl1.Controls.Add(this.tabPageData);
      resources.ApplyResources(this.tabControl1, "tabControl1");
      this.tabControl1.Name = "tabControl1";
      this.tabControl1.SelectedIndex = 0;
      this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
      // 
      // tabPageOverview
      // 
      this.tabPageOverview.BackColor = System.Drawing.SystemColors.Control;
      resources.ApplyResources(this.tabPageOverview, "tabPageOverview");
      this.tabPageOverview.Name = "tabPageOverview";
      // 
      // tabPageData
      // 
      this.tabPageData.BackColor = System.Drawing.SystemColors.Control;
      this.tabPageData.Controls.Add(this.splitContainer1);
      resources.ApplyResources(this.tabPageData, "tabPageData");
      this.tabPageData.Name = "tabPageData";
      // 
      // splitContainer1
      // 
      resources.ApplyResources(this.splitContainer1, "splitContainer1");
      this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
      this.splitContainer1.Name = "splitContainer1";
      // 
      // splitContainer1.Panel1
      // 
      this.splitContainer1.Panel1.Controls.Add(this.toolStrip1);
      // 
      // toolStrip1
      // 
      this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.toolStripButtonNew,
        this.toolStripSeparator1,
        this.toolStripButtonDelete,
        this.toolStripSeparator2,
        this.toolStripButtonPrev,
        this.toolStripTextBox1,
        this.toolStripLabel1,
        this.toolStripLabelPosCount,
        this.toolStripButtonNext});
      resources.ApplyResources(this.toolStrip1, "toolStrip1");
      this.toolStrip1.Name = "toolStrip1";
      // 
      // toolStripButtonNew
      // 
      this.toolStripButtonNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.toolStripButtonNew.Image = global::Com.MelsaTo.FormsFramework.Properties.Resources.Neu;
      resources.ApplyResources(this.toolStripButtonNew, "toolStripButtonNew");
      this.toolStripButtonNew.Name = "toolStripButtonNew";
      this.toolStripButtonNew.Click += new System.EventHandler(this.toolStripButtonNew_Click);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
      // 
      // toolStripButtonDelete
      // 
      this.toolStripButtonDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.toolStripButtonDelete.Image = global::Com.MelsaTo.FormsFramework.Properties.Resources.Loeschen;
      resources.ApplyResources(this.toolStripButtonDelete, "toolStripButtonDelete");
      this.toolStripButtonDelete.Name = "toolStripButtonDelete";
      this.toolStripButtonDelete.Click += new System.EventHandler(this.toolStripButtonDelete_Click);
      // 
      // toolStripSeparator2
      // 
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
      // 
      // toolStripButtonPrev
      // 
      this.toolStripButtonPrev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.toolStripButtonPrev.Image = global::Com.MelsaTo.FormsFramework.Properties.Resources.Vorheriger_Datensatz;
      resources.ApplyResources(this.toolStripButtonPrev, "toolStripButtonPrev");
      this.toolStripButtonPrev.Name = "toolStripButtonPrev";
      this.toolStripButtonPrev.Click += new System.EventHandler(this.toolStripButtonPrev_Click);
      // 
      // toolStripTextBox1
      // 
      this.toolStripTextBox1.Name = "toolStripTextBox1";
      resources.ApplyResources(this.toolStripTextBox1, "toolStripTextBox1");
      this.toolStripTextBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.toolStripTextBox1_KeyDown);
      this.toolStripTextBox1.TextChanged += new System.EventHandler(this.toolStripTextBox1_TextChanged);
      // 
      // toolStripLabel1
      // 
      this.toolStripLabel1.Name = "toolStripLabel1";
      resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
      // 
      // toolStripLabelPosCount
      // 
      this.toolStripLabelPosCount.Name = "toolStripLabelPosCount";
      resources.ApplyResources(this.toolStripLabelPosCount, "toolStripLabelPosCount");
      // 
      // toolStripButtonNext
      // 
      this.toolStripButtonNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.toolStripButtonNext.Image = global::Com.MelsaTo.FormsFramework.Properties.Resources.Naechster_Datensatz;
      resources.ApplyResources(this.toolStripButtonNext, "toolStripButtonNext");
      this.toolStripButtonNext.Name = "toolStripButtonNext";
      this.toolStripButtonNext.Click += new System.EventHandler(this.toolStripButtonNext_Click);
      // 
      // errorProvider
      // 
      this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
      this.errorProvider.ContainerControl = this;
      // 
      // DaltedorDataGridWithEntry
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.tabControl1);
      this.Name = "DaltedorDataGridWithEntry";
      this.tabControl1.ResumeLayout(false);
      this.tabPageData.ResumeLayout(false);
      this.splitContainer1.Panel1.ResumeLayout(false);
      this.splitContainer1.Panel1.PerformLayout();
      this.splitContainer1.ResumeLayout(false);
      this.toolStrip1.ResumeLayout(false);
      this.toolStrip1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.bindingSourceCurrentRow)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
      this.ResumeLayout(false);
    }

    public System.Windows.Forms.TabControl tabControl1;
    public System.Windows.Forms.TabPage tabPageOverview;
    public System.Windows.Forms.TabPage tabPageData;
    private System.Windows.Forms.ToolStripButton toolStripButtonNew;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripButton toolStripButtonDelete;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    private System.Windows.Forms.ToolStripButton toolStripButtonPrev;
    private System.Windows.Forms.ToolStripTextBox toolStripTextBox1;
    private System.Windows.Forms.ToolStripLabel toolStripLabel1;
    private System.Windows.Forms.ToolStripLabel toolStripLabelPosCount;
    private System.Windows.Forms.ToolStripButton toolStripButtonNext;
    public System.Windows.Forms.BindingSource bindingSourceCurrentRow;
    protected System.Windows.Forms.ToolStrip toolStrip1;
    public System.Windows.Forms.SplitContainer splitContainer1;
    private System.Windows.Forms.ErrorProvider errorProvider;
  }
}
