/*
 * Couples an overview grid, assigned from outside through GridViewOverview, with a detail tab. The
 * current row's bound object goes into bindingSourceCurrentRow, and a toolbar adds, removes and
 * steps through records. Grid events, toolbar clicks, the position box and tab switches all lead
 * to SetSelectedRecord, which rebinds the current record, updates the position display and
 * reapplies row errors. Errors are read from a List<ControlErrorObject> in the row's Tag, matched
 * to controls through _controlHashtable and shown on errorProvider; each hit also marks the
 * enclosing tab pages on ContainerErrorProvider. Derived code sets DataType, fills
 * _controlHashtable and may override the three virtual hooks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Com.MelsaTo.FormsFramework.Utility;
using Com.MelsaTo.FormsFramework.Utility.Feldhilfe;
using Com.MelsaTo.FormsFramework.Base.Collection;

using Com.MelsaTo.FormsFramework.Properties;

using Com.MelsaTo.FormsFramework.Constants;

using Com.MelsaTo;
using Com.MelsaTo.FormsFramework.GuiConfig;

namespace Com.MelsaTo.FormsFramework.Controls
{
  /// <summary>
  /// Userkontrols zur DaltedorDataGridView
  /// Die DaltedorDataGridView stellt die Übersicht der Datensätze mit einer Navigation dar
  /// Unter dem Tab Control gibt es ein Tab "Datensatz", in dem die aktuelle Zeile details
  /// angezeigt werden.
  /// </summary>
  public partial class DaltedorDataGridWithEntry : UserControl
  {
    #region components
    /// <summary>
    /// Stays null until GridViewOverview is set; the toolbar handlers and SetToEdit use it without
    /// a null check.
    /// </summary>
    protected DaltedorDataGridView _gridViewOverview;
    /// <summary>
    /// Must name a type with a public parameterless constructor, because New and the empty-row case
    /// in SetSelectedRecord create instances of it through Activator.
    /// </summary>
    protected Type _dataType;
    /// <summary>
    /// Optional; when null, SetErrorToTabControl marks no tab pages and only the field-level
    /// errorProvider shows errors.
    /// </summary>
    private ErrorProvider _containerErrorProvider;
    #endregion components

    #region Properties
    public ErrorProvider ContainerErrorProvider
    {
      get { return _containerErrorProvider; }
      set { _containerErrorProvider = value; }
    }

    /// <summary>
    /// Typ der Anzuzeignden Daten.
    /// </summary>
    protected Type DataType
    {
      get { return _dataType; }
      set { _dataType = value; }
    }
    /// <summary>
    /// Übersichtfenster
    /// </summary>
    public DaltedorDataGridView GridViewOverview
    {
      get { return _gridViewOverview; }
      set
      {
        // The handlers are attached to every grid assigned here; none are detached from a grid
        // that was assigned earlier.
        _gridViewOverview = value;
        //Event für die DataBindings notwendig,
        _gridViewOverview.DataSourceChanged += new EventHandler(_gridViewOverview_DataSourceChanged);
        _gridViewOverview.RowErrorTextChanged += new DataGridViewRowEventHandler(_gridViewOverview_RowErrorTextChanged);
      }
    }

    void _gridViewOverview_RowErrorTextChanged(object sender, DataGridViewRowEventArgs e)
    {
      // Rebuilds all error icons from the row that raised the event, even if that row is not the
      // current one.
      SetPlausiError(e.Row);
    }

    /// <summary>
    /// Returns the grid's bindings rather than this control's own bindings, and null while no grid
    /// is assigned.
    /// </summary>
    public ControlBindingsCollection DataBindings
    {
      get
      {
        if (_gridViewOverview != null)
        {
          return _gridViewOverview.DataBindings;
        }
        else
          return null;
      }
    }

    void _gridViewOverview_DataSourceChanged(object sender, EventArgs e)
    {
      //wenn noch nicht initialisiert, dann auf den ersten Datensatz initialiseren.
      if (_gridViewOverview.RowCount > 0 && _gridViewOverview.CurrentRow == null)
      {
        // Moves the CurrencyManager of the data source to the first row, so a freshly bound list
        // with, say, 3 rows shows row 1 instead of an empty detail tab.
        _gridViewOverview.BindingContext[_gridViewOverview.DataSource].Position = 0;
      }
      //Ansicht aktualisieren
      SetSelectedRecord();
    }
    #endregion Properties

    /// <summary>
    /// Speichert die Hashtable für die FelderName-Control Zuordnung
    /// </summary>
    protected Hashtable _controlHashtable = new Hashtable();

    /// <summary>
    /// InitializeComponent only builds the tabs, the toolbar and the components; the grid itself is
    /// supplied later through GridViewOverview.
    /// </summary>
    public DaltedorDataGridWithEntry()
    {
      InitializeComponent();
    }

    /// <summary>
    /// kann überschrieben werden, um Default Werte für den neuen Datensatz zu konfigurieren
    /// </summary>
    protected virtual object InitNewObject(object newObject)
    {
      return newObject;
    }
    /// <summary>
    /// Called by the delete handler after the record has left the list and before the grid is set
    /// back to view.
    /// </summary>
    protected virtual void UpdateBindingListData(IBindingList list)
    {

    }
    /// <summary>
    /// Überschreibt alle Standardwerte mit Werten für die Oberfläche
    /// </summary>
    protected virtual void UpdateControls()
    {

    }

    private void toolStripButtonNew_Click(object sender, EventArgs e)
    {
      if (_gridViewOverview != null)
      {
        DaltedorTrace.WriteLineVerbose(this, "Neues Element vom Typ <" + DataType.ToString() + "> hinzufügen.");
        // The grid's DataSource must implement IBindingList; otherwise the Add below is called on
        // null.
        IBindingList bindingListView = _gridViewOverview.DataSource as IBindingList;

        BindingListHelper.SetToEdit(_gridViewOverview);

        // Passing null as the argument array selects the parameterless constructor.
        object newObject = Activator.CreateInstance(DataType, null);
        //Initialisieren
        newObject = InitNewObject(newObject);


        bindingListView.Add(newObject);
      
        BindingListHelper.SetToView(_gridViewOverview);
        _gridViewOverview.Refresh();

        // The new record sits at the end of the list, so jumping to the last row makes it the
        // current row before the detail tab is rebound.
        DataGridViewNavigation.Navigate(NavigateEnumeration.NavigationType.LAST, _gridViewOverview);

        ControlUtil.SetControlsToEditMode(splitContainer1.Panel2.Controls, null);

        SetSelectedRecord();
        
        // Runs after SetSelectedRecord, so the hook sees bindingSourceCurrentRow already bound to
        // the new record.
        UpdateControls();

        if (FeldhilfeManager.FeldHilfe != null)
        {
            FeldhilfeManager.FeldHilfe.SuppressHelpRequest = false;
        }
      }
    }
    private void toolStripButtonDelete_Click(object sender, EventArgs e)
    {
      if (_gridViewOverview.RowCount > 0)
      {
        IBindingList bindingListData = _gridViewOverview.DataSource as IBindingList;
        BindingListHelper.SetToEdit(_gridViewOverview);
        //Datensatz löschen
        //Wert aus Gridview entfernen
        bindingListData.Remove(bindingSourceCurrentRow.DataSource);
        UpdateBindingListData(bindingListData);
        BindingListHelper.SetToView(_gridViewOverview);
        _gridViewOverview.Refresh();

        if (_gridViewOverview.RowCount > 0)
        {
          //Direkt nach dem Löschen zum letzten Datensatz
          _gridViewOverview.BindingContext[_gridViewOverview.DataSource].Position = _gridViewOverview.RowCount - 1;
        }
        // As after a new record: the detail tab is bound to the new current record first, so
        // that UpdateControls works on it.
        SetSelectedRecord();
        UpdateControls();
        if (FeldhilfeManager.FeldHilfe != null)
        {
            FeldhilfeManager.FeldHilfe.SuppressHelpRequest = false;
        }
      }

    }
    private void toolStripButtonPrev_Click(object sender, EventArgs e)
    {
        // Prev and Next only move the grid; SetSelectedRecord is needed afterwards so the detail
        // tab, position box and error icons follow.
        DataGridViewNavigation.Navigate(NavigateEnumeration.NavigationType.PREVIOUS, _gridViewOverview);
        SetSelectedRecord();
        if (FeldhilfeManager.FeldHilfe != null)
        {
            FeldhilfeManager.FeldHilfe.SuppressHelpRequest = false;
        }
    }
    private void toolStripButtonNext_Click(object sender, EventArgs e)
    {
        DataGridViewNavigation.Navigate(NavigateEnumeration.NavigationType.NEXT, _gridViewOverview);
        SetSelectedRecord();
        if (FeldhilfeManager.FeldHilfe != null)
        {
            FeldhilfeManager.FeldHilfe.SuppressHelpRequest = false;
        }
    }
    
    private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
    {
      // The detail tab is refreshed on every switch to it; in the designer no binding is
      // attempted.
      if (tabControl1.SelectedTab == tabPageData)
      {
        if (!this.DesignMode)
        {
          SetSelectedRecord();
        }
      }
    }

    private void SetSelectedRecord()
    {
      if (_gridViewOverview != null)
      {
        // The label shows the total count, while the text box shows the one-based position, e.g.
        // row index 4 becomes "5".
        toolStripLabelPosCount.Text = _gridViewOverview.RowCount.ToString();
        DataGridViewRow row = _gridViewOverview.CurrentRow;
        if (row != null && row.DataBoundItem != null)
        {
          bindingSourceCurrentRow.DataSource = row.DataBoundItem;
          toolStripTextBox1.Text = (row.Index + 1).ToString();
        }
        else
        {
          // "0" marks that no record is selected, which the TextChanged handler keeps as is.
          toolStripTextBox1.Text = "0";
          //Neue Instanz anlegen, um keinen NULL Provider haben zu können
          bindingSourceCurrentRow.DataSource = Activator.CreateInstance(DataType, null);
        }

        // Called with a null row too; then only the old error icons are cleared.
        SetPlausiError(row);    
      }
    }

    public void SetToView()
    {
      toolStrip1.Enabled = true;
      // In view mode only navigation stays enabled; New and Delete are switched off.
      toolStripButtonDelete.Enabled = false;
      toolStripButtonNew.Enabled = false;
      toolStripButtonNext.Enabled = true;
      toolStripButtonPrev.Enabled = true;
      toolStripTextBox1.Enabled = true;
    }
    public void SetToEdit()
    {
      toolStrip1.Enabled = true;
      toolStripButtonDelete.Enabled = true;
      toolStripButtonNew.Enabled = true;
      toolStripButtonNext.Enabled = true;
      toolStripButtonPrev.Enabled = true;
      toolStripTextBox1.Enabled = true;

      // With an empty grid the Panel2 detail controls are passed to
      // ControlUtil.SetControlsToViewMode even though the toolbar is in edit mode.
      if (_gridViewOverview.RowCount == 0)
      {
        ControlUtil.SetControlsToViewMode(splitContainer1.Panel2.Controls);
      }
    }
    /// <summary>
    /// Sorgt für die Begrenzung der Eingabe auf die maximale Anzahl Datensätze,
    /// kann auch Null sein.
    /// </summary>
    private void toolStripTextBox1_TextChanged(object sender, EventArgs e)
    {

      try
      {
        // Setting Text below raises this handler again; the second pass finds an in-range value
        // and stops. Example: 12 rows and input "20" becomes "12".
        int pos = Convert.ToInt32(toolStripTextBox1.Text);
        if (pos > _gridViewOverview.RowCount)
        {
          toolStripTextBox1.Text = _gridViewOverview.RowCount.ToString();
        }
        else if (pos == 0)
        {
          toolStripTextBox1.Text = "0";
        }
      }
      catch
      {
        // Any text that Convert.ToInt32 rejects, such as letters, is wiped.
        toolStripTextBox1.Text = string.Empty;
      }
    }

    private void toolStripTextBox1_KeyDown(object sender, KeyEventArgs e)
    {
      // Keys.Return and Keys.Enter are the same enum value, so one test would suffice.
      if (e.KeyData == Keys.Return || e.KeyData == Keys.Enter)
      {
        try
        {
          int pos = Convert.ToInt32(toolStripTextBox1.Text);
          // Converts the one-based input to the zero-based position: "3" selects index 2.
          _gridViewOverview.BindingContext[_gridViewOverview.DataSource].Position = pos - 1;
          SetSelectedRecord();
        }
        catch
        {
          toolStripTextBox1.Text = string.Empty;
        }
      }
    }

    /// <summary>
    /// Example: property "Ort", error "Pflichtfeld" and existing text "- Plz: ungültig" give "-
    /// Plz: ungültig", a line break, then "- Ort: Pflichtfeld", after the new part has passed
    /// through StringUtils.WordWrapString with 80 and 5.
    /// </summary>
    private string AppendErrorText(string errorText, string property, string errorTextExisting)
    {
      string newText = property + ": ";
      if (!string.IsNullOrEmpty(errorText))
      {
        newText += errorText;
      }
      //Textumbruch beachten, max. 5 Zeilen anzeigen.
      newText = StringUtils.WordWrapString(newText, 80, 5);
      newText = "- " + newText;

      if (!string.IsNullOrEmpty(errorTextExisting))
      {
        newText = Environment.NewLine + newText;
      }
      errorTextExisting += newText;
      return errorTextExisting;
    }
    private void SetPlausiError(DataGridViewRow row)
    {
      // Only the own errorProvider is cleared here; entries that SetErrorToTabControl wrote to
      // ContainerErrorProvider are not reset by this method.
      errorProvider.Clear();
      //Zeilen mit Fehlertexten markieren
      //Fehler im Tag suchen.
      if (row != null && row.Tag != null && row.Tag is List<ControlErrorObject>)
      {
        List<ControlErrorObject> errorList = row.Tag as List<ControlErrorObject>;

        foreach (ControlErrorObject item in errorList)
        {
          if (!string.IsNullOrEmpty(item.PropertyName) && !string.IsNullOrEmpty(item.ErrorText) && _controlHashtable != null)
          {
            //Suche nach Control anhand des Feldes
            string key = DataType.Name.ToLower() + "." + item.PropertyName.ToLower();
            // Lookup tries the type-qualified key first: DataType.Name "Kunde" and property "Ort"
            // give "kunde.ort", then the plain "ort".
            string keyWithoutTypeName = item.PropertyName.ToLower();
            object control = null;

            if (_controlHashtable.ContainsKey(key))
            {
              control = _controlHashtable[key];
            }
            else if (_controlHashtable.ContainsKey(keyWithoutTypeName))
            {
              control = _controlHashtable[keyWithoutTypeName];
            }
            //Wenn das einzelne Control im Array vorhanden ist => Ausgabe der Fehlermeldung
            if (control is Control)
            {
              // A hashtable value may be a single Control or a List<Control>; any other value is
              // ignored.
              SetErrorToControl(item.ErrorText, item.PropertyName, control as Control);
            }
            //wenn Control als List dort existiert => alle Controls im Array auf Fehlermeldung prüfen
            else if (control is List<Control>)
            {
              List<Control> controlList = control as List<Control>;
              foreach (Control cntrl in controlList)
              {
                SetErrorToControl(item.ErrorText, item.PropertyName, cntrl);
              }
            }
          }
        }
      }
    }

    private void SetErrorToControl(string errorText, string property, Control foundCntrl)
    {
      if (foundCntrl != null)
      {
        errorProvider.SetIconAlignment(foundCntrl, ErrorIconAlignment.MiddleLeft);
        // Appending to the existing text lets several errors on the same control appear as one
        // list.
        string currentText = errorProvider.GetError(foundCntrl);
        errorText = AppendErrorText(errorText, property, currentText);
        errorProvider.SetError(foundCntrl, errorText);

        //bis zum Vaterelement Verfolgen
        SetErrorToTabControl(this);
      }
    }

    /// <summary>
    /// rekursive Methode um die Fehler im Tabelement zu sammeln und anzuzeigen.
    /// </summary>
    private void SetErrorToTabControl(Control control)
    {
      //Bis zum Vaterelement weiter verfolgen und alle Fehler an den entsprechenden Elementen darstellen.
      if (control.Parent is TabPage || control.Parent is GroupBox && control.Parent.Parent is TabPage)
      {
        // Only a TabPage directly above the control, or one above a GroupBox, is found; deeper
        // nesting ends the walk.
        TabPage tabPage = null;
        if (control.Parent is TabPage)
        {
          tabPage = control.Parent as TabPage;
        }
        else if (control.Parent is GroupBox && control.Parent.Parent is TabPage)
        {
          tabPage = control.Parent.Parent as TabPage;
        }
        if (tabPage != null && _containerErrorProvider != null)
        {
          _containerErrorProvider.SetIconAlignment(tabPage.Parent, ErrorIconAlignment.TopLeft);
          string currentText = _containerErrorProvider.GetError(tabPage.Parent);
          // The substring test keeps a tab from being listed twice when the same walk runs for
          // several controls.
          if (!currentText.Contains(tabPage.Text))
          {
            if (!string.IsNullOrEmpty(currentText))
            {
              currentText += Environment.NewLine;
            }
            currentText += "- Fehler bei " + tabPage.Text;
            _containerErrorProvider.SetError(tabPage.Parent, currentText);
          }
          //Parent weiterverfolgen
          SetErrorToTabControl(tabPage.Parent);
        }
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        // components owns bindingSourceCurrentRow and errorProvider, so both are disposed here.
        components.Dispose();
      }
      base.Dispose(disposing);
    }
  }
}
