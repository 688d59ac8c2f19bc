/*
 * Holds the process-wide UI culture for the forms framework, stores it as a small XML file in the
 * application directory, and picks the best-matching culture among the resource folders next to
 * the executing assembly. LoadCultureSettings first takes the current thread's UI culture and then
 * lets the file override it. SaveCultureSettings writes the current choice back, so
 * SelectedCulture must be set before it runs. GetSelectedCultureInList chains GetLanguageDirList
 * and GetCultureList to turn folder names into cultures and rank them against SelectedCulture. The
 * static field is the shared state that all of these read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml;
using Com.MelsaTo.FormsFramework.Constants;
using Com.MelsaTo.FormsFramework.GuiConfig;
using Com.MelsaTo.FrameworkCommon.Constants;

namespace Com.MelsaTo.FormsFramework.Base
{
    public class CultureManager
    {
        /// <summary>
        /// Shared by all callers and null until LoadCultureSettings runs or the setter is used.
        /// </summary>
        private static CultureInfo _selectedCulture;

        public static CultureInfo SelectedCulture
        {
            get { return _selectedCulture; }
            // Setting the property keeps three places in step: the field, the current thread's UI
            // culture and GuiConfigHelper.CultureInfo. Only the calling thread changes; other
            // threads keep their own UI culture.
            set
            {
                _selectedCulture = value;
                Thread.CurrentThread.CurrentUICulture = _selectedCulture;
                GuiConfigHelper.CultureInfo = _selectedCulture;
            }
        }

        internal static void LoadCultureSettings()
        {
            DaltedorTrace.WriteLineVerbose(typeof(CultureManager), "Start Lesen der Culture-Settings.");
            // Fallback when no file exists or it holds no usable Culture element. Only the field
            // is set here, so the thread culture and GuiConfigHelper are left as they are.
            _selectedCulture = Thread.CurrentThread.CurrentUICulture;

            FileInfo file = new FileInfo(Path.Combine(ApplicationConstants.m_ApplicationPath, "CultureSettings.xml"));
            if (file.Exists)
            {
                XmlTextReader reader = null;
                try
                {
                    reader = new XmlTextReader(file.OpenRead());
                    // External resolution is switched off, so DTD or entity references in the file
                    // are not fetched from elsewhere.
                    reader.XmlResolver = null;
                    while (reader.Read())
                    {
                        // Every element named Culture overrides the one before it, so with several
                        // valid ones the last one wins. A name the CultureInfo constructor rejects
                        // throws before the field is assigned, so the earlier culture stays and
                        // the exception is only traced.
                        if (reader.Name == "Culture")
                        {
                            _selectedCulture = new CultureInfo(reader.ReadString());
                            Thread.CurrentThread.CurrentUICulture = SelectedCulture;
                            GuiConfigHelper.CultureInfo = SelectedCulture;
                        }
                    }
                }
                catch (Exception ex)
                {
                    DaltedorTrace.WriteLineVerbose(typeof(CultureManager), "Beim Lesen der Culture-Settings ist ein Fehler aufgetreten: " + Environment.NewLine + ex.Message);
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }
                }
            }
            DaltedorTrace.WriteLineVerbose(typeof(CultureManager), "Ende Lesen der Culture-Settings.");
        }


        internal static void SaveCultureSettings()
        {
            // FileMode.Create replaces an existing file. SelectedCulture must be non-null;
            // otherwise reading its Name throws and leaves the file without a complete Culture
            // element.
            using (FileStream myFileStream = new FileStream(Path.Combine(ApplicationConstants.m_ApplicationPath, "CultureSettings.xml"), FileMode.Create))
            {
                XmlTextWriter tw = new XmlTextWriter(myFileStream, System.Text.Encoding.UTF8) {Formatting = Formatting.Indented};

                tw.WriteStartDocument();
                tw.WriteStartElement("CultureSettings");

                tw.WriteStartElement("Culture");
                // Name is the form that LoadCultureSettings passes back to the CultureInfo
                // constructor, for example "de-DE".
                tw.WriteString(SelectedCulture.Name);
                tw.WriteEndElement();

                tw.WriteEndElement();

                // Close the file.
                tw.Flush();
                tw.Close();
                myFileStream.Close();
            }
        }

        /// <summary>
        /// Ermittelt die vorhandenen Sprachverzeichnisse
        /// </summary>
        /// <returns></returns>
        internal static List<string> GetLanguageDirList()
        {
            // The search starts at the folder of the executing assembly. This folder may differ
            // from ApplicationConstants.m_ApplicationPath, which holds the settings file.
            string executingPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            List<string> languageDirs = new List<string>();
            // The two patterns collect neutral folders such as "de" and specific ones such as
            // "de-DE". The results are full paths, not bare folder names.
            languageDirs.AddRange(Directory.GetDirectories(executingPath, "??"));
            languageDirs.AddRange(Directory.GetDirectories(executingPath, "??-??*"));
            return languageDirs;
        }
        
        /// <summary>
        /// Ermittelt die Sprachverzeichnisse in denen die Resource-Dateien liegen
        /// </summary>
        /// <returns></returns>
        internal static List<CultureInfo> GetCultureList()
        {
            List<CultureInfo> cultureList = new List<CultureInfo>();
            // A folder name that is not a culture name makes the constructor throw and is skipped.
            // The list therefore holds only parsable names, in the order the directory listings
            // returned them.
            foreach (string languageDir in GetLanguageDirList())
            {
                try
                {
                    cultureList.Add(new CultureInfo(Path.GetFileName(languageDir)));
                }
                catch { }
            }
            
            return cultureList;
        }

        /// <summary>
        /// Ermittelt nach dem aktuellen .NET-Regional Setting das passenden CultureInfo-Objekt in der Liste der vorhandenen 
        /// <see cref="GetCultureList"/> in der Liste der vorhandenen Ressource-Dateien
        /// </summary>
        /// <returns></returns>
        internal static CultureInfo GetSelectedCultureInList()
        {
            // hitCategory is the best rank seen so far and actCultureInfo the culture that reached
            // it. Null is returned when no candidate ever ranks above None.
            Constants.Enumerations.CultureMatch hitCategory = Constants.Enumerations.CultureMatch.None;
            Constants.Enumerations.CultureMatch currentCategory = Constants.Enumerations.CultureMatch.None;
            
            CultureInfo actCultureInfo = null;
            foreach (CultureInfo cultureInfo in GetCultureList())
            {
                // If SelectedCulture is null, each comparison throws and is swallowed, and the
                // method returns null.
                try
                {
                    // An exact match ranks as Region. With SelectedCulture "de-DE", a neutral
                    // folder "de" ranks as Neutral and another specific folder "de-AT" ranks as
                    // Language.
                    if (SelectedCulture.Equals(cultureInfo))
                    {
                        currentCategory = Constants.Enumerations.CultureMatch.Region;
                    }
                    else if ((cultureInfo.TwoLetterISOLanguageName == SelectedCulture.TwoLetterISOLanguageName))
                    {
                        if (cultureInfo.IsNeutralCulture)
                        {
                            currentCategory = Constants.Enumerations.CultureMatch.Neutral;
                        }
                        else
                        {
                            currentCategory = Constants.Enumerations.CultureMatch.Language;
                        }
                    }

                    // A candidate replaces the current pick only when its category compares
                    // strictly greater. Which rank wins therefore depends on the numeric order of
                    // the CultureMatch values, and among equal ranks the first in the list is
                    // kept.
                    if (currentCategory > hitCategory)
                    {
                        hitCategory = currentCategory;
                        actCultureInfo = cultureInfo;
                    }
                }
                catch { }
            }

            return actCultureInfo;
        }
    }
}
