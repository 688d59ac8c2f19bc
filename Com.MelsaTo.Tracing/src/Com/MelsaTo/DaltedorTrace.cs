/*
 * Writes trace lines to System.Diagnostics.Trace, optionally prefixed with date and time and
 * followed by class, method, line, file and path details of the calling frame or of every
 * non-framework frame. The static constructor finds the application config file and reads an
 * optional appSettings key that may name a separate trace config file. It then loads that file,
 * copies every formatting flag into static fields and saves it back, so missing keys appear with
 * their current defaults. GetTraceSwitch caches one TraceSwitch per name and reads its level from
 * system.diagnostics/switches, or adds a level-1 entry when there is none. The severity wrappers
 * check that switch before calling WriteLine, and all of this state is static and shared by every
 * caller.
 */
using System;
using System.Web;
using System.Reflection;
using System.Xml;
using System.Diagnostics;
using System.Text;
using System.IO;

namespace Com.MelsaTo
{
    public class DaltedorTrace
    {
        /// <summary>
        /// Base folder for the log path: the entry assembly's name under the roaming application
        /// data folder, or the app domain base directory when there is no entry assembly, as in
        /// hosted web code.
        /// </summary>
        internal static readonly string m_ApplicationPath;
        internal static readonly string m_ApplicationLogFilePath;
        /// <summary>
        /// Built as &lt;base&gt;\logs\&lt;entry assembly name&gt;.log, with the app domain's
        /// application name used when the entry assembly cannot be read.
        /// </summary>
        public static readonly string m_ApplicationLogFileName;

        /// <summary>
        /// Gibt bei einer WebApp true zurück.
        /// </summary>
        private static bool m_bWebTracing = false;

        /// <summary>
        /// Switches handed out by GetTraceSwitch, looked up by name so that each name gets one
        /// shared instance whose level CheckSwitcher can later change in place; a null result from
        /// the name lookup is treated as not cached.
        /// </summary>
        private static TSwitchCollection m_TSwitches = new TSwitchCollection();
        /// <summary>
        /// Lets m_fw_Changed drop change events that arrive too soon after the last successful
        /// reload.
        /// </summary>
        private static HighResStopClock m_stopClock = new HighResStopClock();
        private static FileSystemWatcher m_fw;

        // ------------------ Aufbau eines Schalters in der Config Datei -------------------

        private static readonly string m_r_sTSwitchAddPath = "/configuration/system.diagnostics/switches/add";
        /// <summary>
        /// Attribute that identifies a switch entry; together with the switch name it forms the
        /// lookup predicate for ReadAttributeValueInt32.
        /// </summary>
        private static readonly string m_r_sTSwitchesAttr = "name";

        // ------------------ Aufbau der Config Datei -------------------

        private static readonly string m_r_sAddPath = "/configuration/appSettings/add";

        private static readonly string m_r_sDateFormatKeyname = "Tracing_Dateformat";
        /// <summary>
        /// Passed straight to DateTime.ToString, so any .NET custom date format string placed in
        /// Tracing_Dateformat is accepted.
        /// </summary>
        private static string m_sDateFormat = "dd.MM.yyyy";

        private static readonly string m_r_sDateStampKeyname = "Tracing_Datestamp";
        /// <summary>
        /// Each Tracing_* flag below is an int read from appSettings, and any non-zero value turns
        /// that part of the line on; the 0 here is both the default and the value written into the
        /// file when the key is missing.
        /// </summary>
        private static int m_iSwitchDateStamp = 0;

        private static readonly string m_r_sTimeStampKeyname = "Tracing_Timestamp";
        private static int m_iSwitchTimeStamp = 0;

        private static readonly string m_r_sFunctionNameKeyname = "Tracing_Method";
        private static int m_iSwitchMthod = 0;

        private static readonly string m_r_sParamtersKeyname = "Tracing_Paramters";
        /// <summary>
        /// Only has an effect while the method flag is on; it switches from the bare method name to
        /// the full signature.
        /// </summary>
        private static int m_iSwitchParamters = 0;

        private static readonly string m_r_sFilePathKeyname = "Tracing_FilePath";
        private static int m_iSwitchFilePath = 0;

        private static readonly string m_r_sFilenameKeyname = "Tracing_Filename";
        private static int m_iSwitchFilename = 0;

        private static readonly string m_r_sClassKeyname = "Tracing_Classname";
        private static int m_iSwitchClassname = 0;

        private static readonly string m_r_sLineNrKeyname = "Tracing_LineNr";
        private static int m_iSwitchLineNr = 0;

        private static readonly string m_r_sStackTraceKeyname = "Tracing_StackTrace";
        private static int m_iSwitchStackTrace = 0;

        private static readonly string m_r_sClassnamespaceKeyname = "Tracing_Classnamespace";
        /// <summary>
        /// Only has an effect while the class flag is on; it keeps the namespace in the printed
        /// type name.
        /// </summary>
        private static int m_iSwitchClassnamespace = 0;

        /// <summary>
        /// Key whose value names a separate file holding the trace settings; when it is absent or
        /// the file does not exist, the application config file is used.
        /// </summary>
        private static readonly string m_r_sConfigFileKeyname = "Tracing_ConfigFile";
        /// <summary>
        /// Starts equal to m_sAppConfigFile; SetConfigFileName may replace it with the
        /// Tracing_ConfigFile value.
        /// </summary>
        private static string m_sTraceConfigFile;
        private static string m_sAppConfigFile;

        /// <summary>
        /// Updated to the time of each timestamped line written by WriteLine.
        /// </summary>
        private static DateTime m_timeHolder = DateTime.Now;
        private static DateTime m_timeStart = DateTime.Now;

        /// <summary>
        /// Switch named "Tracing" whose level is forced to Verbose in the static constructor.
        /// </summary>
        private static TraceSwitch m_ts;

        public DaltedorTrace()
        { }

        /// <summary>
        /// Order matters here: the log path must exist before GetLogFileName reads it, and
        /// m_sTraceConfigFile must be resolved by SetConfigFileName before GenerateFile loads and
        /// rewrites that file.
        /// </summary>
        static DaltedorTrace()
        {
            m_ApplicationPath = GetAppPath();
            m_ApplicationLogFilePath = System.IO.Path.Combine(m_ApplicationPath, "logs");
            m_ApplicationLogFileName = GetLogFileName();

            m_ts = new TraceSwitch("Tracing", "Tracing con Dorvinex");
            // Setting Level explicitly replaces whatever level the config file gives a switch
            // named "Tracing".
            m_ts.Level = System.Diagnostics.TraceLevel.Verbose;

            try
            {
                // generell wird davon ausgegangen das die Config Datei in einer normalen Applikation immer der Applikation Dateiname sein sollte (App.exe.config)
                // bzw. web.config im Falle einer Webapplication

                m_sAppConfigFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
                Trace.WriteLine("AppDomain.CurrentDomain.SetupInformation.ConfigurationFile= " + m_sAppConfigFile);
            }
            catch
            {
                // Reached only when reading the app domain setup throws; it then assumes a web
                // request and maps web.config through the current HTTP context, and with no
                // context m_sAppConfigFile stays null.
                try
                {
                    // Es ist eine ASP.Net Anwendung
                    m_sAppConfigFile = HttpContext.Current.Server.MapPath("web.config");
                    // In web mode the Read* helpers also print every node they add, so it can be
                    // entered into the file by hand.
                    m_bWebTracing = true;
                }
                catch
                {
                    // Wo kann das sonst sein ?
                }
            }
            // Default when Tracing_ConfigFile is not set: the trace settings live in the
            // application config file itself.
            m_sTraceConfigFile = m_sAppConfigFile;

            SetConfigFileName();

            GenerateFile();
        }

        #region AllgemeinePfadFunktionen
        public static string GetAppPath()
        {
            // For an entry assembly named MyApp this gives <ApplicationData>\MyApp; in an ASP.NET
            // host GetEntryAssembly returns null, so GetName throws and the catch branch is used
            // instead.
            try
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Assembly.GetEntryAssembly().GetName().Name);
            }
            catch
            {
                return AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
            }
        }

        private static string GetLogFileName()
        {
            // m_ApplicationLogFilePath must already be set, which the static constructor
            // guarantees by assigning it first.
            try
            {
                // falls die Anwendung unter C:\Program Files
                // laufen wuerde kann die Log-Datei nicht erstellt werden .. Rechteproblem !! (UAC)
                // nicht in eine tieferen Pfad schreiben den man als User unwissentlich ueber nicht ACLs bearbeiten kann
                // Daher mehr in das Applcation Data directory

                return Path.Combine(m_ApplicationLogFilePath, Assembly.GetEntryAssembly().GetName().Name + ".log");
            }
            catch
            {
                // Auf die schnelle eine Default Meldung!

                return Path.Combine(m_ApplicationLogFilePath, AppDomain.CurrentDomain.SetupInformation.ApplicationName + ".log");
            }
        }
        #endregion

        private static void SetConfigFileName()
        {
            // Loads the app config, or builds an empty document with a declaration and a
            // configuration root, then looks up Tracing_ConfigFile in appSettings.
            try
            {
                XmlNode xmlNode;
                XmlDocument xmlDoc;

                xmlDoc = new XmlDocument();


                // nur wenn unsere App config Datei bereits existierst, prüfen wir ob
                // sich die Datei für die Schalter darin befindet

                if (File.Exists(m_sAppConfigFile) == true)
                {
                    xmlDoc.Load(m_sAppConfigFile);
                }
                else
                {
                    // Generelle XML Header -Informationen
                    XmlDeclaration xmldecl = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", "yes");
                    xmlDoc.AppendChild(xmldecl);

                    // Unser Root, solange benutzen wir nur unsere Eigenen Bereiche im configuration node
                    xmlNode = xmlDoc.CreateElement("configuration");
                    xmlDoc.AppendChild(xmlNode);
                }

                // False means the key was missing or had no value attribute; a missing key has
                // just been added in memory with the current value, the app config path, and
                // saving writes that default entry into the file.
                if (ReadKeyValueString(xmlDoc, m_r_sAddPath, m_r_sConfigFileKeyname, ref m_sTraceConfigFile) == false)
                {
                    try
                    {
                        xmlDoc.Save(m_sAppConfigFile);
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine(string.Format("Error writing App-Configfile <{0}>! ErrMsg={1}", m_sAppConfigFile, e.Message));
                    }
                }

                // und wenn die Datei gar nicht existiert nehmen wir die andere Config Datei ....

                if (File.Exists(m_sTraceConfigFile) == false)
                {
                    // A relative or mistyped path ends here, so a Tracing_ConfigFile that does not
                    // resolve to an existing file never stops tracing.
                    Trace.WriteLine(String.Format("Configfile <{0}> not exist! Instead using <{1}> !", m_sTraceConfigFile, m_sAppConfigFile));
                    m_sTraceConfigFile = m_sAppConfigFile;
                }


            }
            catch (Exception e)
            {
                // A load error such as malformed XML leaves m_sTraceConfigFile as it stood before
                // the call.
                Trace.WriteLine("Error = " + e.Message);
            }
        }

        /// <summary>
        /// Creates the element at an absolute slash path, creating missing ancestors first through
        /// recursion, and returns the new leaf element.
        /// </summary>
        private static XmlNode CreateNode(XmlDocument xmlDoc, string sxpath)
        {
            sxpath.Replace("\\", "/");

            int iLastSlash; //wahrsch hat man immer mind. 3 Slashes dah.
            string sParentPath, sChildElement;
            XmlNode xmlParentNode, xmlnode;

            // For "/configuration/appSettings/add" the last slash is at index 26, giving parent
            // "/configuration/appSettings" and child "add".
            iLastSlash = sxpath.LastIndexOf("/");

            // Recursion stops here when no slash is left past index 0, and the element is appended
            // to the document itself.
            if (iLastSlash < 1)
            {
                if (iLastSlash < 0)
                    iLastSlash = 0;

                sChildElement = sxpath.Substring(iLastSlash);
                XmlNode x_node = xmlDoc.CreateElement(sChildElement);
                xmlDoc.AppendChild(x_node);
                return x_node;
            }

            sParentPath = sxpath.Substring(0, iLastSlash);
            sChildElement = sxpath.Substring(iLastSlash + 1);

            xmlParentNode = xmlDoc.SelectSingleNode(sParentPath);

            // Es gibt das gesamte Element noch nicht
            if (xmlParentNode == null)
                xmlParentNode = CreateNode(xmlDoc, sParentPath);

            if (xmlParentNode != null)
            {
                // Always a new element, even when siblings with the same name already exist;
                // callers only reach this after their keyed lookup found no match.
                xmlnode = xmlDoc.CreateElement(sChildElement);
                xmlParentNode.AppendChild(xmlnode);
                return xmlnode;
            }
            else
                return null;
        }

        /// <summary>
        /// The current int is turned into a string first, so a missing key is written with the
        /// field's current value as its default.
        /// </summary>
        private static bool ReadKeyValueInt32(XmlDocument xmlDoc, string sPath, string sKeyName, ref int iValue)
        {
            string sValue;

            sValue = iValue.ToString();
            bool b = ReadKeyValueString(xmlDoc, sPath, sKeyName, ref sValue);

            try
            {
                // A non-numeric value such as "abc" makes Convert throw; iValue then keeps its old
                // value while the method still returns true because the key was found.
                iValue = Convert.ToInt32(sValue);
            }
            catch
            {
                // Nix wirklich NIX !!
            }
            return b;
        }

        /// <summary>
        /// Looks up an add element whose key attribute equals sKeyName and returns true only when
        /// that element exists and has a value attribute, copying that value into sValue. When the
        /// key is missing, an add element with key and value is appended in memory only, and the
        /// caller decides whether to save.
        /// </summary>
        private static bool ReadKeyValueString(XmlDocument xmlDoc, string sPath, string sKeyName, ref string sValue)
        {
            XmlNode xmlNode;
            bool bResult = false;

            try
            {
                // The XPath is built by concatenation, for example
                // /configuration/appSettings/add[attribute::key='Tracing_Timestamp'].
                xmlNode = xmlDoc.SelectSingleNode(sPath + "[attribute::key='" + sKeyName + "']");
                if (xmlNode == null)
                {
                    // Dann legen wir den Node erst einmal an ...
                    xmlNode = CreateNode(xmlDoc, m_r_sAddPath);

                    if (xmlNode != null)
                    {
                        System.Xml.XmlAttribute xmlAttrib = xmlDoc.CreateAttribute("key");
                        xmlAttrib.Value = sKeyName;
                        xmlNode.Attributes.Append(xmlAttrib);

                        xmlAttrib = xmlDoc.CreateAttribute("value");
                        xmlAttrib.Value = sValue;
                        xmlNode.Attributes.Append(xmlAttrib);
                    }

                    if (m_bWebTracing == true)
                    {
                        Trace.WriteLine(string.Format("Folgender Node muss in der Datei {0} angelegt werden !", m_sTraceConfigFile));
                        Trace.WriteLine(sPath + xmlNode.OuterXml);
                    }
                }
                else
                {
                    System.Xml.XmlAttribute xmlAttrib = xmlNode.Attributes["value"];
                    if (xmlAttrib != null)
                    {
                        sValue = xmlAttrib.InnerText.ToString();
                        bResult = true;
                    }
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("Fehler beim Lesen eines KeyValue Eintrages. Err = " + e.Message);
            }

            return bResult;
        }

        /// <summary>
        /// Same pattern as ReadKeyValueInt32, but the entry is matched on a caller-chosen
        /// attribute; GetTraceSwitch uses it to find a switch by its name.
        /// </summary>
        private static bool ReadAttributeValueInt32(XmlDocument xmlDoc, string sPath, string sAttributeName, string sAttributeValue, ref int iValue)
        {
            string sValue;

            sValue = iValue.ToString();
            bool b = ReadAttributeValueString(xmlDoc, sPath, sAttributeName, sAttributeValue, ref sValue);

            try
            {
                iValue = Convert.ToInt32(sValue);
            }
            catch
            {
                // Nix wirklich NIX !!
            }
            return b;
        }

        /// <summary>
        /// Same lookup-or-add pattern as ReadKeyValueString, with the predicate and the created
        /// attribute using sAttributeName instead of key.
        /// </summary>
        private static bool ReadAttributeValueString(XmlDocument xmlDoc, string sPath, string sAttributeName, string sAttributeValue, ref string sValue)
        {
            XmlNode xmlNode;
            bool bResult = false;

            try
            {
                xmlNode = xmlDoc.SelectSingleNode(sPath + "[attribute::" + sAttributeName + "='" + sAttributeValue + "']");
                if (xmlNode == null)
                {
                    // Dann legen wir den Node erst einmal an ...
                    xmlNode = CreateNode(xmlDoc, m_r_sAddPath);

                    if (xmlNode != null)
                    {
                        System.Xml.XmlAttribute xmlAttrib = xmlDoc.CreateAttribute(sAttributeName);
                        xmlAttrib.Value = sAttributeValue;
                        xmlNode.Attributes.Append(xmlAttrib);

                        xmlAttrib = xmlDoc.CreateAttribute("value");
                        xmlAttrib.Value = sValue;
                        xmlNode.Attributes.Append(xmlAttrib);
                    }

                    if (m_bWebTracing == true)
                    {
                        Trace.WriteLine(string.Format("Folgender Node muss in der Datei {0} angelegt werden !", m_sTraceConfigFile));
                        Trace.WriteLine(sPath + xmlNode.OuterXml);
                    }
                }
                else
                {
                    System.Xml.XmlAttribute xmlAttrib = xmlNode.Attributes["value"];
                    if (xmlAttrib != null)
                    {
                        sValue = xmlAttrib.InnerText.ToString();
                        bResult = true;
                    }
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("Fehler beim Lesen eines KeyValue Eintrages. Err = " + e.Message);
            }

            return bResult;
        }

        /// <summary>
        /// Reads every formatting option into the static fields; any missing key is appended to the
        /// document in this order with the field's current value.
        /// </summary>
        private static void ReadKeys(XmlDocument xmlDoc)
        {
            ReadKeyValueInt32(xmlDoc, m_r_sAddPath, m_r_sTimeStampKeyname, ref m_iSwitchTimeStamp);
            ReadKeyValueInt32(xmlDoc, m_r_sAddPath, m_r_sFunctionNameKeyname, ref m_iSwitchMthod);
            ReadKeyValueInt32(xmlDoc, m_r_sAddPath, m_r_sParamtersKeyname, ref m_iSwitchParamters);
            ReadKeyValueInt32(xmlDoc, m_r_sAddPath, m_r_sFilenameKeyname, ref m_iSwitchFilename);
            ReadKeyValueInt32(xmlDoc, m_r_sAddPath, m_r_sLineNrKeyname, ref m_iSwitchLineNr);
            ReadKeyValueInt32(xmlDoc, m_r_sAddPath, m_r_sClassKeyname, ref m_iSwitchClassname);
            ReadKeyValueInt32(xmlDoc, m_r_sAddPath, m_r_sDateStampKeyname, ref m_iSwitchDateStamp);
            // Read as a string, so the format text is taken as is and never validated here.
            ReadKeyValueString(xmlDoc, m_r_sAddPath, m_r_sDateFormatKeyname, ref m_sDateFormat);
            ReadKeyValueInt32(xmlDoc, m_r_sAddPath, m_r_sFilePathKeyname, ref m_iSwitchFilePath);
            ReadKeyValueInt32(xmlDoc, m_r_sAddPath, m_r_sStackTraceKeyname, ref m_iSwitchStackTrace);
            ReadKeyValueInt32(xmlDoc, m_r_sAddPath, m_r_sClassnamespaceKeyname, ref m_iSwitchClassnamespace);

        }

        /// <summary>
        /// Loads the trace config or starts an empty one, reads all keys, and always saves, so the
        /// file is created if missing and gains an entry for every missing key.
        /// </summary>
        private static void GenerateFile()
        {
            try
            {
                XmlNode xmlNode;
                XmlDocument xmlDoc;

                xmlDoc = new XmlDocument();

                if (File.Exists(m_sTraceConfigFile) == true)
                {
                    xmlDoc.Load(m_sTraceConfigFile);
                }
                else
                {
                    // Generelle XML Header -Informationen
                    XmlDeclaration xmldecl = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", "yes");
                    xmlDoc.AppendChild(xmldecl);

                    // Unser Root
                    xmlNode = xmlDoc.CreateElement("configuration");
                    xmlDoc.AppendChild(xmlNode);
                }

                ReadKeys(xmlDoc);

                // sollte wenigstens ?! jetzt schon vorhanden sein !

                try
                {
                    xmlDoc.Save(m_sTraceConfigFile);
                }
                catch (Exception e)
                {
                    Trace.WriteLine(String.Format("Error writing Trace-Configfile <{0}>! ErrMsg={1}", m_sTraceConfigFile, e.Message));
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("Error = " + e.Message);
            }
        }

        /// <summary>
        /// Refreshes the level of each cached switch from its entry in the given document; switches
        /// without an entry keep their current level.
        /// </summary>
        private static void CheckSwitcher(XmlDocument xmlDoc)
        {
            foreach (TraceSwitch ts in m_TSwitches)
            {

                XmlNode xmlNode = xmlDoc.SelectSingleNode(m_r_sTSwitchAddPath + "[attribute::name='" + ts.DisplayName + "']");
                if (xmlNode != null)
                {
                    System.Xml.XmlAttribute xmlAttrib = xmlNode.Attributes["value"];
                    if (xmlAttrib != null)
                    {
                        string sValue = xmlAttrib.InnerText.ToString();
                        // Falls back to 1, TraceLevel.Error, when the value is not a number.
                        int iValue = 1;
                        try
                        {
                            iValue = Convert.ToInt32(sValue);
                        }
                        catch
                        {
                        }

                        ts.Level = (TraceLevel)iValue;
                    }
                }
            }
        }

        /// <summary>
        /// Reloads only when m_stopClock.Stop() returns more than 1, and restarts the clock after a
        /// successful reload, so an event arriving right behind the previous one is dropped. The
        /// added keys from ReadKeys stay in this in-memory document and are never saved here. A
        /// failed load, such as a file still locked by its writer, is swallowed without restarting
        /// the clock, so the next event tries again.
        /// </summary>
        private static void m_fw_Changed(object sender, FileSystemEventArgs e)
        {
            // Es wird das Changed Event 2x gefeuert
            // Da aber mehrere TraceObjekte ich nicht unbedingt zurückgeben dh. ein Warten innerhalb des Event-Handler nicht möglich ist, muss ich schauen
            // ob mindestens 1 Sekunde zwischen den Files liegt

            // das wird unser Schieber (Stopclock aus der Zeitmessung erledigen, Verbose und Benchmark können auf diese Weise getestet werden)
            if (m_stopClock.Stop() > 1)
            {
                // ein wenig warten
                System.Threading.Thread.Sleep(500);

                XmlDocument xmlDoc = new System.Xml.XmlDocument();
                try
                {
                    xmlDoc.Load(e.FullPath);

                    ReadKeys(xmlDoc);
                    CheckSwitcher(xmlDoc);
                    m_stopClock.Start();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Same as the two-argument overload with an empty description.
        /// </summary>
        public static TraceSwitch GetTraceSwitch(string sName)
        {
            return GetTraceSwitch(sName, "");
        }

        /// <summary>
        /// Returns the cached switch for sName if there is one. Otherwise it loads the trace config
        /// and reads the level from a switches/add entry with a matching name, or adds such an
        /// entry with value 1 and saves the file. Any failure, such as a missing or malformed file,
        /// returns null without caching, so the next call tries again and the WriteLine* overloads
        /// write nothing for a null switch.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public static TraceSwitch GetTraceSwitch(string sName, string sDescription)
        {
            try
            {
                // 1 maps to TraceLevel.Error, the level used for new entries and when the value
                // cannot be read.
                int iValue = 1;

                TraceSwitch ts = m_TSwitches[sName];
                if (ts != null)
                    return ts;

                XmlDocument xmlDoc;

                xmlDoc = new XmlDocument();
                xmlDoc.Load(m_sTraceConfigFile);

                XmlNode xmlNode = xmlDoc.SelectSingleNode(m_r_sTSwitchAddPath + "[attribute::name='" + sName + "']");
                if (xmlNode == null)
                {
                    xmlNode = CreateNode(xmlDoc, m_r_sTSwitchAddPath);
                    if (xmlNode != null)
                    {
                        System.Xml.XmlAttribute xmlAttrib = xmlDoc.CreateAttribute("name");
                        xmlAttrib.Value = sName;
                        xmlNode.Attributes.Append(xmlAttrib);

                        xmlAttrib = xmlDoc.CreateAttribute("value");
                        xmlAttrib.Value = "1";
                        xmlNode.Attributes.Append(xmlAttrib);
                    }

                    if (m_bWebTracing == true)
                    {
                        Trace.WriteLine(string.Format("Folgender Node muss in der Datei {0} angelegt werden !", m_sTraceConfigFile));
                        Trace.WriteLine(m_r_sTSwitchAddPath + xmlNode.OuterXml);
                    }

                    try
                    {
                        xmlDoc.Save(m_sTraceConfigFile);
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine(string.Format("Error writing Configfile <{0}>! ErrMsg={1}", m_sTraceConfigFile, e.Message));
                    }
                }
                else
                {
                    ReadAttributeValueInt32(xmlDoc, m_r_sTSwitchAddPath, m_r_sTSwitchesAttr, sName, ref iValue);
                    // Clamped to the TraceLevel range 0 (Off) to 4 (Verbose), so "7" gives Verbose
                    // and "-2" gives Off.
                    if (iValue < 0)
                        iValue = 0;

                    if (iValue > 4)
                        iValue = 4;
                }

                ts = new TraceSwitch(sName, sDescription);

                ts.Level = (TraceLevel)iValue;

                // Cached so later calls return this same instance and CheckSwitcher can update its
                // level.
                m_TSwitches.Add(ts);
                return ts;
            }
            catch (Exception e)
            {
                Trace.WriteLine("Fehler beim Lesen eines KeyValue Eintrages. Err = " + e.Message);
            }
            return null;
        }


        public static void WriteLine(string sMessage)
        {
            WriteLine(sMessage, null);
        }


        /// <summary>
        /// Builds one line: optional [date and [time] prefixes, then the message in quotes,
        /// optionally after "category: ", then the source details for the first caller frame, or
        /// for every remaining frame when Tracing_StackTrace is on. The result goes to whatever
        /// Trace listeners the application has configured.
        /// </summary>
        public static void WriteLine(string sMessage, string sCategory)
        {
            StringBuilder sb = new StringBuilder(128);
            // true asks for file and line information, which is only filled in when debug symbols
            // are available; otherwise the file name is null and the line is 0.
            StackTrace st = new StackTrace(true);

            int iFrameCount = st.FrameCount;

            if (m_iSwitchDateStamp != 0)
            {
                // With both date and time on the prefix reads "[<date>-[<time>] ", because the
                // date bracket is left open and followed by a dash.
                sb.AppendFormat("[{0}", DateTime.Now.ToString(m_sDateFormat));
                if (m_iSwitchTimeStamp != 0)
                    sb.Append("-");
                else
                    sb.Append("] ");
            }

            if (m_iSwitchTimeStamp != 0)
            {
                DateTime dt = DateTime.Now;
                sb.AppendFormat("[{0}] ", dt.ToString("yyyy-MM-dd HH:mm:ss.fff"));
                // Recorded in the shared field each time a timestamp is written.
                m_timeHolder = dt;
            }


            string sAusgabe = String.Empty;

            if (sCategory == null || sCategory.Length == 0)
            {
                sb.AppendFormat("{0}\"{1}\"", sAusgabe, sMessage);
            }
            else
            {
                sb.AppendFormat("{0}{1}: \"{2}\"", sAusgabe, sCategory, sMessage);
            }

            int i, i2;

            i2 = 0;
            string sFullname, sFilename;
            int iLineNr;

            // Walks outward from this method, skipping frames of Trace itself, types reflected as
            // TraceInternal, Application, CiTrace or DaltedorTrace, and any declaring type whose
            // name starts with "System", so the first frame that remains is the caller.
            for (i = 0; i < iFrameCount; i++)
            {
                StackFrame sf = st.GetFrame(i);

                iLineNr = sf.GetFileLineNumber();
                sFilename = sf.GetFileName();

                MethodBase mb = sf.GetMethod();
                if (mb.ReflectedType == typeof(System.Diagnostics.Trace))
                    continue;

                if (mb.ReflectedType.Name == "TraceInternal")
                    continue;

                if (mb.ReflectedType.Name == "Application")
                    continue;

                if (mb.ReflectedType.Name == "CiTrace")
                    continue;

                if (mb.ReflectedType.Name == "DaltedorTrace")
                    continue;

                if (mb.DeclaringType.ToString().StartsWith("System")) continue;
                // The indented line break is added only when class, file, method or line is on;
                // the path alone is appended to the current line.
                if ((m_iSwitchClassname | m_iSwitchFilename | m_iSwitchMthod | m_iSwitchLineNr) != 0)
                    sb.Append("\r\n   ");
                if (m_iSwitchClassname != 0)
                {
                    if (m_iSwitchClassnamespace != 0)
                    {
                        sb.AppendFormat("CLASS:{0};", mb.DeclaringType.ToString());
                    }
                    else
                    {
                        int j;
                        // For "Com.App.Worker" the last dot is at 7 and "Worker" is printed; with
                        // no dot, -1 + 1 = 0 keeps the whole name.
                        j = mb.DeclaringType.ToString().LastIndexOf(".");
                        sb.AppendFormat("CLASS:{0};", mb.DeclaringType.ToString().Substring(j + 1));
                    }
                }
                if (m_iSwitchMthod != 0)
                {
                    //kein Parameter
                    if (m_iSwitchParamters == 0)
                        sb.AppendFormat("METHOD:{0};", sf.GetMethod().Name);
                    else
                        sb.AppendFormat("METHOD:{0};", sf.GetMethod().ToString());
                }
                if (m_iSwitchLineNr != 0)
                {
                    sb.AppendFormat("LINE:{0};", iLineNr);
                }
                if (m_iSwitchFilename != 0)
                {
                    // Without debug symbols sFilename is null, which prints as an empty FILE
                    // entry.
                    sb.AppendFormat("FILE:{0};", Path.GetFileName(sFilename));
                }
                if (m_iSwitchFilePath != 0)
                {
                    sb.AppendFormat("PATH:{0};", Path.GetDirectoryName(sFilename));
                }

                // Without the stack trace option only the first non-skipped frame is described.
                if (m_iSwitchStackTrace == 0) break;
                i2++;
            }

            Trace.WriteLine(sb.ToString());
        }


        public static void WriteLineIf(bool bTrace, string sMessage)
        {
            // Goes straight to WriteLine without consulting any switch.
            if (bTrace == true)
                WriteLine(sMessage, null);
        }


        public static void WriteLineIf(bool bTrace, string sMessage, string sCategory)
        {
            if (bTrace == true)
                WriteLine(sMessage, sCategory);
        }


        /// <summary>
        /// Writes only at switch level 4 (Verbose); categories are padded to seven characters so
        /// messages line up in the output.
        /// </summary>
        public static void WriteLineVerbose(TraceSwitch ts, string sMessage)
        {
            if (ts != null)
            {
                if (ts.TraceVerbose == true)
                    WriteLine(sMessage, "VERBOSE");
            }
        }


        public static void WriteLineInfo(TraceSwitch ts, string sMessage)
        {
            // Writes only at level 3 (Info) or higher.
            if (ts != null)
            {
                if (ts.TraceInfo == true)
                    WriteLine(sMessage, "INFO   ");
            }
        }


        public static void WriteLineWarning(TraceSwitch ts, string sMessage)
        {
            if (ts != null)
            {
                // Writes only at level 2 (Warning) or higher.
                if (ts.TraceWarning == true)
                    WriteLine(sMessage, "WARNING");
            }
        }


        public static void WriteLineError(TraceSwitch ts, string sMessage)
        {
            if (ts != null)
            {
                // Writes only at level 1 (Error) or higher, and never when the switch is Off.
                if (ts.TraceError == true)
                    WriteLine(sMessage, "ERROR  ");
            }
        }

        /// <summary>
        /// Switches are per assembly: an object from assembly MyLib uses switch "MyLib", and null
        /// falls back to the switch named after this class's assembly.
        /// </summary>
        private static TraceSwitch GetTraceSwitch(object obj)
        {
            if (obj != null) return GetTraceSwitch(obj.GetType());
            return GetTraceSwitch(typeof(DaltedorTrace));
        }

        private static TraceSwitch GetTraceSwitch(Type type)
        {
            if (type != null) return GetTraceSwitch(type.Assembly.GetName().Name);
            return GetTraceSwitch(typeof(DaltedorTrace).Assembly.GetName().Name);
        }
        /// <summary>
        /// The object overloads pass the message unchanged, while the Type overloads prefix it with
        /// the type's short name.
        /// </summary>
        public static void WriteLineError(object obj, string message)
        {
            WriteLineError(GetTraceSwitch(obj), message);
        }

        public static void WriteLineError(Type type, string message)
        {
            // For type Worker the line reads ERROR  : "Worker: message".
            message = type.Name + ": " + message;
            WriteLineError(GetTraceSwitch(type), message);
        }

        public static void WriteLineInfo(object obj, string message)
        {
            WriteLineInfo(GetTraceSwitch(obj), message);
        }

        public static void WriteLineInfo(Type type, string message)
        {
            // The type name is added before the switch check, so it appears only on lines that
            // pass the Info level.
            message = type.Name + ": " + message;
            WriteLineInfo(GetTraceSwitch(type), message);
        }

        public static void WriteLineVerbose(object obj, string message)
        {
            WriteLineVerbose(GetTraceSwitch(obj), message);
        }

        public static void WriteLineVerbose(Type type, string message)
        {
            message = type.Name + ": " + message;
            // Uses the switch of the type's assembly, so one config entry controls every type in
            // that assembly.
            WriteLineVerbose(GetTraceSwitch(type), message);
        }

        public static void WriteLineWarning(object obj, string message)
        {
            WriteLineWarning(GetTraceSwitch(obj), message);
        }

        public static void WriteLineWarning(Type type, string message)
        {
            // Same prefix-then-check pattern as the other Type overloads, here at Warning level.
            message = type.Name + ": " + message;
            WriteLineWarning(GetTraceSwitch(type), message);
        }
    }
}
