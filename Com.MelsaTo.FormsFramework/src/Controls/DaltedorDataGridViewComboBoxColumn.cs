using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Com.MelsaTo.FormsFramework.Constants;
using Com.MelsaTo.FormsFramework.DataProvider;

namespace Com.MelsaTo.FormsFramework.Controls
{
    /// <summary>
    /// Ableitung der Combobox im Datagrid mit ein klein bischen mehr Funktionalität
    /// </summary>
    public class DaltedorDataGridViewComboBoxColumn : DataGridViewComboBoxColumn
    {
        /// <summary>
        /// Ist die Kodingsliste verwhanden welche hier eingestellt wird
        /// vorgesehen ist die Benutzung vom DaltedorDataGridViewComboBoxColumn Panel im Designer-Modus
        /// dadurch ist man in der Lage den Namen der Codeordnung ohne Hartkorierung von ID-Zahle einzustellen 
        /// </summary>
        private ICodelistDataProvider _codeListDataProvider;
        /// <summary>
        /// Must be set before CodeListDataProvider. Only the provider setter loads the list, and
        /// changing the number later does not reload it.
        /// </summary>
        private String _codeListNumber;


        /// <summary>
        /// Codelistnummer
        /// </summary>
        [Description("Nummer der Codeliste")]
        [Category("Data")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public String CodeListNumber
        {
            get
            {
                return _codeListNumber;
            }
            set
            {
                _codeListNumber = value;
            }
        }

        /// <summary>
        /// Der DataProvider muss angegeben werden
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ICodelistDataProvider CodeListDataProvider
        {
            get
            {
                return _codeListDataProvider;
            }
            set
            {
                this._codeListDataProvider = value;
                // Loads only when both a provider and a code list number are present; otherwise
                // the column's DataSource is left as it is.
                if ((this._codeListDataProvider != null) & (!string.IsNullOrEmpty(this._codeListNumber)))//Systemconfig im Visuellen-Konstruktor-Modus prüfung hilft nicht !
                {
                    DataView dv = null;

                    DataTable dt = _codeListDataProvider.GetCodeListAsDataTable(this._codeListNumber);
                    // A null table also leaves the DataSource unchanged.
                    if (dt != null)
                    {
                        dv = dt.DefaultView;
                        // The table must have columns named after the enum members Bezeichnung and
                        // Wert. Entries are sorted by Bezeichnung.
                        dv.Sort = Enumerations.ComboBoxColumn.Bezeichnung.ToString();
                        this.DisplayMember = Enumerations.ComboBoxColumn.Bezeichnung.ToString();
                        this.ValueMember = Enumerations.ComboBoxColumn.Wert.ToString();
                        BindingSource bs = new BindingSource();
                        bs.DataSource = dv;
                        this.DataSource = bs;
                    }
                }
            }
        }

        public DaltedorDataGridViewComboBoxColumn()
        {
        }
    }
}
