using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using Com.MelsaTo.FormsFramework.Utility;
using Com.MelsaTo.FormsFramework.WebService.Manager;
using System.Xml.Serialization;
using System.IO;
using Microsoft.Win32;
using Com.MelsaTo.FormsFramework.Base;
using Com.MelsaTo.Configuration;
using Com.MelsaTo.FrameworkCommon.Constants;
using Com.MelsaTo.FormsFramework.Constants;


namespace Com.MelsaTo.FormsFramework.GuiConfig
{
	/// <summary>
	/// Reads the GUI layout configuration and provides its values.
	/// </summary>
	public class GuiConfigHelper
	{

		/// <summary>
		/// Keys into the colour table; GetColor returns SystemColors.Control for any key that
		/// LoadConfig did not set.
		/// </summary>
		public enum Colors
		{
			content,
			menustrip,
			toolbar,
			statusstrip,
			datagrid,
			groupbox,
			groupBoxHeaderText
		}
		
		/// <summary>
		/// Keys into the control layout table; values are stored exactly as read from the XML, and
		/// GetControlLayout returns null for a key that was not set.
		/// </summary>
		public enum ControlLayout
		{
			borderStyleTextBox,
            flatStyle
        }

        /// <summary>
        /// Keys into the menu layout table; colour, angle and ratio are only set when their XML
        /// value is non-empty, so their getters may return null.
        /// </summary>
        public enum MenuLayout
		{
			usecustomsetting,
			backgroundcolor,
			gradientstartcolor,
			gradientendcolor,
			backgroundimage,
			paintangle,
			paintratio
		}

        /// <summary>
        /// Undefined means "not resolved yet"; the GuiVersion getter repeats the logon lookup on
        /// every read while the value stays Undefined.
        /// </summary>
        private static Enumerations.GUI_Version _guiVersion = Enumerations.GUI_Version.Undefined;

        static Hashtable _colorHt = new Hashtable();

        static Hashtable _controlLayoutHt = new Hashtable();

        static Hashtable _menuLayoutHt = new Hashtable();

        /// <summary>
        /// Fixed once by the static constructor; when true, the layout is compact whatever the
        /// licence.
        /// </summary>
        private static bool _forceCompact = false;

        private static bool _useGuiConfig = false;

        private static CultureInfo _cultureInfo = null;


        /// <summary>
        /// Runs before the first use of the class. With no user config section, _forceCompact stays
        /// false.
        /// </summary>
        static GuiConfigHelper()
        {
            Config section = Config.GetConfiguration( ApplicationConstants.m_UserConfigFileName, false );
  
            if ( section != null )
            {
                string fc = section.GetSettingValue( Com.MelsaTo.Configuration.ClientLayoutEnumerations.Sections.ClientLayout.ToString(),
                    Com.MelsaTo.Configuration.ClientLayoutEnumerations.Settings.ForceCompact.ToString() );

                // Case-sensitive comparison: "True" or "TRUE" leave compact mode off.
                if ( fc != null && fc.Equals( "true" ) )
                {
                    _forceCompact=true;
                }
            }
        }

        /// <summary>
        /// The cultureinfo for the daltedor dataclient application.
        /// </summary>
        public static CultureInfo CultureInfo
        {
            get{ return _cultureInfo; }
            set{ _cultureInfo = value; }
        }

        /// <summary>
        /// States whether the GuiConfig settings should be used.
        /// This can be setted by the calling application.
        /// This is used for the GUI version PROFESSIONAL to view compact.
        /// </summary>
        public static bool UseGuiConfig
        {
            get{ return _useGuiConfig; }
            set{ _useGuiConfig = value; }
        }

        /// <summary>
        /// Sets the color with the specified key.
        /// </summary>
        /// <param name="key">The key of the color</param>
        /// <param name="color">The color to set</param>
        private static void SetColor( Colors key, Color color )
        {
            // Adds the key or replaces its previous value.
            _colorHt[ key ] = color;
        }

        /// <summary>
        /// Gets the color with the specified key.
        /// </summary>
        /// <param name="key">The key of the color</param>
        /// <returns>The color with the specified key</returns>
        public static Color GetColor( GuiConfigHelper.Colors key )
        {
            // Fallback for keys not loaded, e.g. before LoadConfig or after the XML could not be
            // read.
            Color color = SystemColors.Control;

            if ( _colorHt.ContainsKey( key ) && _colorHt[ key ] != null )
            {
                color = (Color) _colorHt[ key ];
            }
            return color;
        }

        /// <summary>
        /// Sets the controllayout with the specified key.
        /// </summary>
        /// <param name="key">The key of the controllayout, like ControlLayout.borderStyleTextBox</param>
        /// <param name="value">The value of the controllayout, like BorderStyle.Fixed3D</param>
        private static void SetControlLayout( ControlLayout key, Object value )
        {
            _controlLayoutHt[ key ] = value;
        }

        /// <summary>
        /// Gets the controllayout with the specified key.
        /// </summary>
        /// <param name="key">The key of the controllayout, like ControlLayout.borderStyleTextBox</param>
        /// <returns>The layout value with the specified key, like BorderStyle.Fixed3D</returns>
        public static Object GetControlLayout( GuiConfigHelper.ControlLayout key )
        {
            // Callers get null when the key was not loaded and must cast the value themselves.
            Object layoutValue = null;

            if ( _controlLayoutHt.ContainsKey( key ) && _controlLayoutHt[ key ] != null )
            {
                layoutValue = _controlLayoutHt[ key ];
            }
            return layoutValue;
        }

        /// <summary>
        /// Sets the menulayout with the specified key.
        /// </summary>
        /// <param name="key">The key of the menulayout, like MenuLayout.usecustomsetting</param>
        /// <param name="value">The value of the menulayout, like Boolean true</param>
        private static void SetMenuLayout( MenuLayout key, Object value )
        {
            _menuLayoutHt[ key ] = value;
        }

        /// <summary>
        /// Gets the menulayout with the specified key.
        /// </summary>
        /// <param name="key">The key of the menulayout, like MenuLayout.usecustomsetting</param>
        /// <returns>The menulayout with the specified key, like Boolean true</returns>
        public static Object GetMenuLayout( GuiConfigHelper.MenuLayout key )
        {
            Object menuLayoutValue = null;

            if ( _menuLayoutHt.ContainsKey( key ) && _menuLayoutHt[ key ] != null )
            {
                menuLayoutValue = _menuLayoutHt[ key ];
            }
            return menuLayoutValue;
        }

        /// <summary>
        /// Loads the colors from the stream into a local hashtable.
        /// </summary>
        public static void LoadConfig()
        {
            // Overwrites whatever a caller set through UseGuiConfig; reading the layout may also
            // trigger the logon lookup of the GUI version.
            _useGuiConfig = GuiConfigHelper.IsCompactLayout();

            LayoutConfig layoutConfig = null;

            Stream stream = null;
            // Any error while opening or deserialising only leaves layoutConfig null; the tables
            // are not cleared, so earlier values and getter defaults remain.
            try
            {
                XmlSerializer ser = new XmlSerializer(typeof(LayoutConfig));
                stream = ResourceManager.GuiConfig.OpenRead();
                object obj = ser.Deserialize(stream);
                if (obj is LayoutConfig)
                {

                    layoutConfig = obj as LayoutConfig;
                }

            }
            catch
            {

                layoutConfig = null;
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }

            }

            if (layoutConfig != null)
            {

                // Colors
                SetColor(Colors.toolbar, GetColorFromString(layoutConfig.Colors.Toolbar));
                SetColor(Colors.menustrip, GetColorFromString(layoutConfig.Colors.Menustrip));
                SetColor(Colors.statusstrip, GetColorFromString(layoutConfig.Colors.Statusstrip));
                SetColor(Colors.content, GetColorFromString(layoutConfig.Colors.Content));
                SetColor(Colors.groupbox, GetColorFromString(layoutConfig.Colors.Groupbox));
                SetColor(Colors.datagrid, GetColorFromString(layoutConfig.Colors.Datagrid));
                SetColor(Colors.groupBoxHeaderText, GetColorFromString(layoutConfig.Colors.GroupBoxHeaderText));

                // ControlLayout
                SetControlLayout(ControlLayout.borderStyleTextBox, layoutConfig.ControlLayout.BorderStyleTextBox);
                SetControlLayout(ControlLayout.flatStyle, layoutConfig.ControlLayout.FlatStyle);

                // MenuLayout
                if (IsCompactLayout())
                {
                    // Compact layout always uses the custom menu setting; the XML flag only counts
                    // for the professional layout.
                    SetMenuLayout(MenuLayout.usecustomsetting, true);
                }
                else
                {
                    SetMenuLayout(MenuLayout.usecustomsetting, layoutConfig.MenuLayout.Usecustomsetting);
                }

                // Empty entries are skipped so the getter yields null instead of the fallback
                // colour.
                if (!string.IsNullOrEmpty(layoutConfig.MenuLayout.Backgroundcolor))
                {
                    SetMenuLayout(MenuLayout.backgroundcolor, GetColorFromString(layoutConfig.MenuLayout.Backgroundcolor));
                }

                if (!string.IsNullOrEmpty(layoutConfig.MenuLayout.Gradientstartcolor))
                {
                    SetMenuLayout(MenuLayout.gradientstartcolor, GetColorFromString(layoutConfig.MenuLayout.Gradientstartcolor));
                }

                if (!string.IsNullOrEmpty(layoutConfig.MenuLayout.Gradientendcolor))
                {
                    SetMenuLayout(MenuLayout.gradientendcolor, GetColorFromString(layoutConfig.MenuLayout.Gradientendcolor));
                }

                if (!string.IsNullOrEmpty(layoutConfig.MenuLayout.Paintangle))
                {
                    // float.Parse uses the current culture, so the decimal separator in the XML
                    // must match it; an unparsable value throws out of LoadConfig.
                    SetMenuLayout(MenuLayout.paintangle, float.Parse(layoutConfig.MenuLayout.Paintangle));
                }

                if (!string.IsNullOrEmpty(layoutConfig.MenuLayout.Painratio))
                {
                    SetMenuLayout(MenuLayout.paintratio, float.Parse(layoutConfig.MenuLayout.Painratio));
                }

                // Always stored, so the getter returns false rather than null when the element is
                // absent.
                SetMenuLayout(MenuLayout.backgroundimage, layoutConfig.MenuLayout.Backgroundimage);
            }
        }

        /// <summary>
        /// Same as calling the two-argument overload with false.
        /// </summary>
        public static Color GetColorFromString(string rgbString)
        {
            return GetColorFromString(rgbString, false);
        }
		
        /// <summary>
        /// Converts the string to color returns white by default
        /// </summary>
        /// <param name="rgbString">The rgb string to convert, e.g. 255,255,255</param>
        /// <returns>The corresponding color, e.g. 255,255,255 means white</returns>
        public static Color GetColorFromString(string rgbString, bool nullValueOnFail)
        {

            // Returned for any input that is not exactly three comma-separated parts, e.g.
            // "255,255" or "1,2,3,4".
            Color color = SystemColors.Window;
            // rgbString must not be null; Split is called on it directly.
            string[] colorSplit = rgbString.Split(',');

            if (colorSplit.Length.Equals(3))
            {

                // Parts are trimmed, so " 0, 70, 213" gives (0, 70, 213). A non-numeric part
                // throws FormatException, and Color.FromArgb throws for values outside 0 to 255.
                int r = int.Parse(colorSplit[0].Trim()), 
                    g = int.Parse(colorSplit[1].Trim()), 
                    b = int.Parse(colorSplit[2].Trim());

                // The resulting colour is always fully opaque (alpha 255).
                color=Color.FromArgb(r, g, b);

            }
            else
            {
                color=SystemColors.Window;
            }

            return color;
        }

        private static Enumerations.GUI_Version GuiVersion
        {
            get
            {
                // Lazy lookup; if it yields Undefined the next read tries again.
                if (_guiVersion.Equals(Enumerations.GUI_Version.Undefined))
                {
                    GetGuiVersion();
                }
                return _guiVersion;
            }
            set
            {
                _guiVersion = value;
            }
        }

        private static String GuiVersionString
        {
            get
            {
                return GuiVersion.ToString();
            }
            set
            {
                // A string matching none of the three names leaves _guiVersion unchanged.
                if (value.Equals(Enumerations.GUI_Version.Compact.ToString()))
                {
                    _guiVersion = Enumerations.GUI_Version.Compact;
                }
                else if (value.Equals(Enumerations.GUI_Version.Professional.ToString()))
                {
                    _guiVersion = Enumerations.GUI_Version.Professional;
                }
                else if (value.Equals(Enumerations.GUI_Version.Compact_Extended.ToString()))
                {
                    _guiVersion = Enumerations.GUI_Version.Compact_Extended;
                }
            }
        }

        /// <summary>
        /// Determines the GUI version from the logon data.
        /// </summary>
        private static Enumerations.GUI_Version GetGuiVersion()
        {
           

            DaltedorTrace.WriteLineInfo(typeof(GuiConfigHelper), "Start GetLicenseModulFromCustomer.");

            try
            {
                // Any exception here, e.g. no logon data yet, is caught below and results in
                // Undefined.
                string lguiVers = LogonManager.LogonDto.guiVersion;

                DaltedorTrace.WriteLineInfo( typeof( GuiConfigHelper), "GUI: " + lguiVers);

                DaltedorTrace.WriteLineInfo( typeof( GuiConfigHelper), "End GetLicenseModulFromCustomer.");

                // Exact, case-sensitive match against the enum names; an unknown value leaves the
                // previous value, which is Undefined on the first call.
                if (lguiVers.Equals( Enumerations.GUI_Version.Compact.ToString()))
                {
                    _guiVersion = Enumerations.GUI_Version.Compact;
                }
                else if (lguiVers.Equals( Enumerations.GUI_Version.Professional.ToString()))
                {
                    _guiVersion = Enumerations.GUI_Version.Professional;
                }
                else if (lguiVers.Equals( Enumerations.GUI_Version.Compact_Extended.ToString()))
                {
                    _guiVersion = Enumerations.GUI_Version.Compact_Extended;
                }
            }
            catch
            {
                _guiVersion = Enumerations.GUI_Version.Undefined;
            }
            

            return _guiVersion;
        }

        /// <summary>
        /// Returns whether or not the licensed GUI version is compact.
        /// </summary>
        /// <returns>Whether or not the licensed GUI version is compact</returns>
        public static bool IsCompactLicence()
        {
            Boolean result = false;
            
            // Compact_Extended counts as a compact licence.
            if( GuiVersion.Equals(Enumerations.GUI_Version.Compact) ||
                GuiVersion.Equals(Enumerations.GUI_Version.Compact_Extended))
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Returns whether or not the compact layout is to be shown.
        /// </summary>
        /// <returns>Whether or not the compact layout is to be shown</returns>
        public static bool IsCompactLayout()
        {
            // Compact when the licence is compact or the user config forces it.
            Boolean result = false;
            
            // Force kompakt
            if( GuiVersion.Equals(Enumerations.GUI_Version.Compact) ||
                GuiVersion.Equals(Enumerations.GUI_Version.Compact_Extended) ||
                _forceCompact )
            {
                result = true;
            }

            return result;
        }
        
        /// <summary>
        /// Returns whether or not the licensed GUI version is professional.
        /// </summary>
        /// <returns>Whether or not the licensed GUI version is professional</returns>
        public static bool IsProfessionalLicence()
        {
            Boolean result = false;
            
            if( GuiVersion.Equals(Enumerations.GUI_Version.Professional) )
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Returns whether or not the professional layout is to be shown.
        /// </summary>
        /// <returns>Whether or not the professional layout is to be shown</returns>
        public static bool IsProfessionalLayout()
        {
            // With an Undefined version neither licence check is true, and the layout is compact
            // only when forced.
            Boolean result = false;

            // prüfen ob _forceCompact gesetzt wurde um kompakt anzuzeigen
            // es ist dann egal welche Lizenz wir haben
            if( GuiVersion.Equals(Enumerations.GUI_Version.Professional) && !_forceCompact)
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Returns whether or not the classic Windows theme is active.
        /// </summary>
        /// <returns>Whether or not the classic Windows theme is active</returns>
        public static bool IsClassicTheme()
        {
            Boolean result = false;

            try
            {
                int lOsVersionMajor = Environment.OSVersion.Version.Major;

                // Is this XP?
                RegistryKey lKeyCurrentUser = Registry.CurrentUser.OpenSubKey( "Software\\Microsoft\\Windows\\CurrentVersion\\ThemeManager" );

                if( lKeyCurrentUser != null )
                {
                    object lTheme = lKeyCurrentUser.GetValue("ThemeActive");
                    lKeyCurrentUser.Close();

                    // A missing value, a non-string value or anything other than "0" counts as
                    // themed.
                    if ( lTheme is string && ((string)lTheme).Equals("0") )
                    {
                        result = true;
                    }

                }
                else
                {
                    // Is OS less than XP 2003...
                    if ( lOsVersionMajor <= 5 )
                    {
                        result = true;
                    }
                }

            }
            catch (Exception )
            {
                result = false;
            }

            return result;
        }

    }
}
