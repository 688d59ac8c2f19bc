/*
 * Binds configuration entries to a Windows Forms control tree and back again. The constructor
 * indexes each entry by its type and key joined with an underscore, and a control whose Tag holds
 * such a joined key is tied to that entry. FillControls walks the tree, writes stored values into
 * editable controls, reveals the panels that hold bound controls, and then hides top-level
 * containers left with nothing visible. GetDataFromControls walks the same tree the other way: it
 * writes control values into the entry objects held in the table and returns those that received a
 * value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Com.MelsaTo.WebService.AdminService;
using Com.MelsaTo.FormsFramework.GuiConfig;
using Com.MelsaTo.FormsFramework.Controls;
using Com.MelsaTo.FormsFramework.Utility;

namespace Com.MelsaTo.FormsFramework.Configuration
{
    public class ConfigCmUtil
    {
        /// <summary>
        /// Maps "type_key" strings to ConfigCmDto objects. FillControls and GetDataFromControls
        /// look up control tags here, and GetDataFromControls changes the stored objects in place.
        /// </summary>
        private Hashtable m_configHt;

        public ConfigCmUtil(ConfigCmDto[] configArray)
        {
            InitHashtable(configArray);
        }
        private void InitHashtable(ConfigCmDto[] configArray)
        {
            if (m_configHt == null)
            {
                m_configHt = new Hashtable();
            }
            m_configHt.Clear();
            if (configArray != null)
            {
                foreach (ConfigCmDto config in configArray)
                {
                    // A duplicate type and key pair makes Hashtable.Add throw, so the constructor
                    // fails. An entry with type "A" and key "B" is stored under "A_B", which is
                    // also what a control's Tag must hold.
                    m_configHt.Add(config.type + "_" + config.key, config);
                }
            }
        }

        public ConfigCmDto getValue(string type, string key)
        {
            // Returns null when no entry has that type and key.
            return (ConfigCmDto)m_configHt[type + "_" + key];
        }

        public void FillControls(Control.ControlCollection controlCollection)
        {
            FillControls(controlCollection, true);
        }

        private void FillControls(Control.ControlCollection controlCollection, bool firstLoop)
        {
            foreach (Control control in controlCollection)
            {
                // Containers that are not editable are only descended into and get no value
                // themselves. IsChangeableControl decides which controls count as editable.
                if(control.HasChildren && !control.IsChangeableControl())
                {
                    FillControls(control.Controls, false);
                    continue;
                }

                try
                {
                    // Stays empty when the control has no tag or no matching entry. The branches
                    // below then reset such controls: radio buttons and check boxes are unchecked
                    // and text boxes are cleared, while combo boxes are left alone.
                    string configValue = string.Empty;
                    string configKey;
                    if (control.Tag != null)
                    {
                        configKey = control.Tag.ToString();
                        if (!string.IsNullOrEmpty(configKey))
                        {
                            ConfigCmDto configCm = m_configHt[configKey] as ConfigCmDto;
                            if (configCm != null)
                            {
                                // A bound control makes its Panel visible, and also a
                                // DaltedorGroupPanel directly above that panel, so that
                                // ShowVisibleControls later finds a visible child.
                                if ((control.Parent != null) && (control.Parent is Panel))
                                {
                                    if ((control.Parent.Parent != null) && (control.Parent.Parent is DaltedorGroupPanel))
                                    {
                                        control.Parent.Parent.Visible = true;
                                    }
                                    control.Parent.Visible = true;
                                }

                                configValue = configCm.value;
                            }
                        }
                    }

                    // Several radio buttons may carry the same tag. Only the one whose Value
                    // equals the stored value is checked; for example, a stored "2" checks the
                    // button with Value "2" and unchecks the others.
                    if (control is DaltedorRadioButton)
                    {
                        DaltedorRadioButton radioButton = (control as DaltedorRadioButton);
                        if (!string.IsNullOrEmpty(configValue) && radioButton.Value.Equals(configValue))
                        {
                            radioButton.Checked = true;
                        }
                        else
                        {
                            radioButton.Checked = false;
                        }
                    }
                    else if (control is CheckBox)
                    {
                        CheckBox checkBox = control as CheckBox;
                        // Only the exact string "1" checks the box; "0", "true" or an empty value
                        // leave it unchecked.
                        if (!string.IsNullOrEmpty(configValue) && configValue.Equals("1"))
                        {
                            checkBox.Checked = true;
                        }
                        else
                        {
                            checkBox.Checked = false;
                        }

                    }
                    else if ((control is TextBox) || (control is MaskedTextBox))
                    {
                        control.Text = configValue;
                    }
                    else if (control is ComboBox)
                    {
                        // An empty value keeps the current selection. In the NumericUpDown branch
                        // below, an empty or non-numeric value makes Convert.ToDecimal throw, and
                        // a number outside Minimum..Maximum makes the Value setter throw; in both
                        // cases the outer catch leaves the control unchanged.
                        if (!string.IsNullOrEmpty(configValue))
                        {
                            (control as ComboBox).SelectedValue = configValue;
                        }
                    }
                    else if (control is NumericUpDown)
                    {
                        (control as NumericUpDown).Value = Convert.ToDecimal(configValue);
                    }
                    else if (control is DateTimePicker)
                    {
                        // Stored dates have the form "yyyyMMdd", which GetDataFromControls writes;
                        // "20240315" gives 15 March 2024. A non-digit part throws FormatException,
                        // which keeps the default for that part and all parts after it, so
                        // "2024xx15" gives 1 January 2024. A value shorter than eight characters,
                        // including the empty one, throws ArgumentOutOfRangeException instead. The
                        // outer catch takes that exception, as it does an impossible date such as
                        // month 13, and the picker keeps its value.
                        int year = 1980, month = 1, day = 1;
                        try
                        {
                            year = Int32.Parse(configValue.Substring(0, 4));
                            month = Int32.Parse(configValue.Substring(4, 2));
                            day = Int32.Parse(configValue.Substring(6, 2));
                        }
                        catch (FormatException) { }
                        (control as DateTimePicker).Value = new DateTime(year, month, day, 0, 0, 0);
                    }
                }
                catch
                {
                }
            }

            // Only the outermost call runs the visibility pass, after the whole tree is filled,
            // because the recursive calls pass false.
            if (firstLoop)
            {
                ShowVisibleControls(controlCollection);
            }
        }

        /// <summary>
        /// Each control in the top-level collection becomes visible exactly when one of its
        /// descendants is visible. A top-level control without children is therefore hidden.
        /// </summary>
        private void ShowVisibleControls(Control.ControlCollection controlCollection)
        {
            foreach (Control control in controlCollection)
            {
                control.Visible = HasVisibleControls(control.Controls);
            }
        }

        /// <summary>
        /// Depth-first search that stops at the first visible editable or childless control. A
        /// non-editable container counts only through its children, not through its own Visible
        /// flag. An empty collection gives false.
        /// </summary>
        private bool HasVisibleControls(Control.ControlCollection controlCollection)
        {
            bool hasVisibleControls = false;

            foreach (Control control in controlCollection)
            {
                if (control.HasChildren && !control.IsChangeableControl())
                {
                    hasVisibleControls = HasVisibleControls(control.Controls);
                }
                else
                {
                    hasVisibleControls = control.Visible;
                }
                if (hasVisibleControls)
                {
                    break;
                }
            }
            return hasVisibleControls;
        }

        /// <summary>
        /// Returns references to the same ConfigCmDto objects held in the table, with their value
        /// already overwritten. The table reflects the form afterwards even if the caller drops the
        /// list.
        /// </summary>
        public List<ConfigCmDto> GetDataFromControls(Control.ControlCollection controlCollection)
        {
            List<ConfigCmDto> configCmList = new List<ConfigCmDto>();

            foreach (Control control in controlCollection)
            {
                // Entries from nested containers are appended in tree order, ahead of the controls
                // that follow the container.
                if (control.HasChildren && !control.IsChangeableControl())
                {
                    List<ConfigCmDto> childList = GetDataFromControls(control.Controls);
                    foreach(ConfigCmDto configCm in childList)
                    {
                        configCmList.Add(configCm);
                    }
                    continue;
                }

                try
                {
                    ConfigCmDto configCm = null;
                    // Hidden controls are skipped, so entries shown only on hidden panels are not
                    // returned and keep their current value.
                    if ((control.Tag != null) && (control.Visible))
                    {
                        string configKey = control.Tag.ToString();
                        if (!string.IsNullOrEmpty(configKey))
                        {
                            configCm = m_configHt[configKey] as ConfigCmDto;
                        }
                    }

                    if (configCm != null)
                    {
                        bool validValue = false;
                        if (control is DaltedorRadioButton)
                        {
                            DaltedorRadioButton radioButton = control as DaltedorRadioButton;
                            // An unchecked radio button adds nothing. For a group sharing one key,
                            // only the checked button sets and adds the entry, and with none
                            // checked the entry is left out.
                            if (radioButton.Checked)
                            {
                                configCm.value = radioButton.Value;
                                validValue = true;
                            }
                        }
                        else if (control is CheckBox)
                        {
                            // Check boxes always produce "1" or "0", the values FillControls reads
                            // back.
                            if ((control as CheckBox).Checked)
                            {
                                configCm.value = "1";
                            }
                            else
                            {
                                configCm.value = "0";
                            }
                            validValue = true;
                        }
                        else if ((control is TextBox) || (control is MaskedTextBox))
                        {
                            configCm.value = control.Text;
                            validValue = true;
                        }
                        else if (control is ComboBox)
                        {
                            ComboBox comboBox = control as ComboBox;
                            // A combo box with no selection has a null SelectedValue. The call
                            // then throws, and the catch below leaves the entry out.
                            configCm.value = comboBox.SelectedValue.ToString();
                            validValue = true;
                        }
                        else if (control is NumericUpDown)
                        {
                            NumericUpDown numericUpDown = control as NumericUpDown;
                            // Formatted with the current culture, the same culture
                            // Convert.ToDecimal in FillControls uses to parse it; for example, 1.5
                            // becomes "1,5" under a German culture. The round trip holds while the
                            // culture stays the same.
                            configCm.value = numericUpDown.Value.ToString();
                            validValue = true;
                        }
                        else if (control is DateTimePicker)
                        {
                            DateTimePicker dateTimePicker = control as DateTimePicker;
                            // Only the date part is kept, in the yyyyMMdd form that FillControls
                            // parses.
                            configCm.value = dateTimePicker.Value.ToString("yyyyMMdd");
                            validValue = true;
                        }

                        if (validValue)
                        {
                            configCmList.Add(configCm);
                        }
                    }

                }
                catch
                {
                }
            }

            return configCmList;
        }
    }
}
