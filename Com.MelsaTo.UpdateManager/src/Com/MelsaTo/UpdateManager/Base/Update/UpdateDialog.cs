/*
 * Shows one row per assembly (a name label, a progress bar and a status label) and, once the form
 * is on screen, works through the list on a background worker. For each item the worker asks the
 * update server for a newer version, checks write permission and downloads it, then installs it
 * for every type except the application itself, first dealing with a file still held by another
 * process. Steps are sent through ReportProgress to the UI handler, which writes into the row
 * controls that the worker picked for the current item through shared fields. Failures become
 * message boxes, and every item that ends its pass without the error flag is added to
 * AssemblyToLoadList. The dialog closes itself when the worker completes, so callers read
 * AssemblyToLoadList and ErrorUpdateButContinue after it has closed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using Com.MelsaTo.FrameworkCommon.Exceptions;
using Com.MelsaTo.FrameworkCommon.Utility;
using Com.MelsaTo.FrameworkCommon.Controls.Progress;
using Com.MelsaTo.WebService.UpdateService;
using MultiLang;

namespace Com.MelsaTo.UpdateManager.Base.Update
{
    public class UpdateDialog : Form
    {
        #region Felder

        /// <summary>
        /// Milliseconds passed to Thread.Sleep between the check, download and install steps of one
        /// item.
        /// </summary>
        private readonly int m_sleepTime;
        /// <summary>
        /// Error flag for the item in progress. DoWork resets it at the start of each pass and
        /// reads it at the end to decide whether the item is loaded. ProgressChanged reads it to
        /// turn the status text red.
        /// </summary>
        private bool m_errorUpdate;
        /// <summary>
        /// Set to true when the user answers Yes to starting despite missing write permission.
        /// Nothing resets it, so one such answer keeps it true for the whole run.
        /// </summary>
        private bool m_errorUpdateButContinue;

        /// <summary>
        /// Suffixes appended to AssemblyPath + AssemblyFileName to form control names. Shown and
        /// DoWork must build identical keys, or the Controls lookup in DoWork finds no control.
        /// </summary>
        private readonly string m_progressBarNameExtension = "_progressBar";
        private readonly string m_labelAssemblyNameExtension = "_labelAssemblyName";
        private readonly string m_labelProgressNameExtension = "_labelProgress";

        /// <summary>
        /// Row controls of the item the worker is on. DoWork sets them and ProgressChanged writes
        /// to them, because a report carries only a number and a text, not the row it belongs to.
        /// </summary>
        private DaltedorProgressBar m_currentProgressBar;
        private Label m_currentLabelAssemblyName;
        private Label m_currentLabelProgress;

        /// <summary>
        /// Starts empty and is only appended to in DoWork, so AssemblyToLoadList never returns
        /// null, only an empty list.
        /// </summary>
        private List<AssemblyInfo> m_assemblyToLoadList = new List<AssemblyInfo>();

        /// <summary>
        /// The list passed to the constructor. Both the layout loop and the update loop walk it in
        /// the same order.
        /// </summary>
        private List<AssemblyInfo> m_assemblyList;
        private string m_startupPath;

        private readonly string _checkServerVersion = LocalizedText.ml_string(13, "Prüfe, ob neue Version auf Server zur Verfügung steht.");
        private readonly string _currentVersion = LocalizedText.ml_string(33, "Aktuelle Version <");
        private readonly string _availableOnServer = LocalizedText.ml_string(15, "> steht auf dem Server zur Verfügung");
        private readonly string _downloadFromServer = LocalizedText.ml_string(16, "> wird vom Server heruntergeladen");
        private readonly string _noUpdate = LocalizedText.ml_string(17, "Keine Aktualisierung notwendig.");
        private readonly string _installVersion = LocalizedText.ml_string(18, "Installiere neue Version.");
        private readonly string _fileUsedByProcess = LocalizedText.ml_string(19, "Datei wird von einem anderen Prozess verwendet");
        private readonly string _updateSuccess = LocalizedText.ml_string(20, "Aktualisierung erfolgreich.");
        private readonly string _forPlugin = LocalizedText.ml_string(22, "> für das Plugin <");
        private readonly string _couldNotInstall = LocalizedText.ml_string(23, "> konnte nicht installiert werden.");
        private readonly string _noPermission = LocalizedText.ml_string(24, " Sie haben keine Berechtigung dieses Plugin zu installieren.");
        private readonly string _pluginDeactivate = LocalizedText.ml_string(25, "Das Plugin wird deaktiviert. Bitte wenden Sie sich an Ihren Administrator.");
        private readonly string _error = LocalizedText.ml_string(26, "Fehler: ");
        private readonly string _warning = LocalizedText.ml_string(27, "Warnung");
        private readonly string _errorUpdate = LocalizedText.ml_string(28, "Fehler bei der Aktualisierung. Plugin wird deaktiviert.");
        private readonly string _versionOf = LocalizedText.ml_string(29, "Die neueste Version von <");
        private readonly string _noPermissionApplication = LocalizedText.ml_string(30, " Sie haben keine Berechtigung die Anwendung zu aktualisieren.");
        private readonly string _applicationClosing = LocalizedText.ml_string(31, "Die Anwendung wird geschlossen. Bitte wenden Sie sich an Ihren Administrator.");
        private readonly string _errorUpdateApplication = LocalizedText.ml_string(32, "Fehler bei der Aktualisierung der Anwendung. Anwendung wird geschlossen.");
        private readonly string _errorUpdateButContinue = "Wenn Sie das Plugin trotzdem starten, kann dies zu Fehlern in der Anwendung führen. Bitte wenden Sie sich dringend an Ihren Administrator." + System.Environment.NewLine + System.Environment.NewLine + "Plugin trotzdem starten?";
        private readonly string _errorUpdateApplicationButContinue = "Wenn Sie die Anwendung trotzdem starten, kann dies zu Fehlern führen. Bitte wenden Sie sich dringend an Ihren Administrator." + System.Environment.NewLine + System.Environment.NewLine + "Anwendung trotzdem starten?";
        private readonly string _updateNotPossible = "Aktualisierung nicht möglich.";
        #endregion

        #region Eigenschaften
        /// <summary>
        /// True when at least one write-permission dialog was answered Yes. It only has its final
        /// value after the worker has finished.
        /// </summary>
        public bool ErrorUpdateButContinue
        {
            get { return this.m_errorUpdateButContinue; }
        }

        /// <summary>
        /// Items whose pass ended without the error flag: updated items, items with no update,
        /// types the worker neither checks nor installs, and write-permission failures the user
        /// chose to start anyway.
        /// </summary>
        public List<AssemblyInfo> AssemblyToLoadList
        {
            get 
            {
                return this.m_assemblyToLoadList;
            }
        }
        #endregion
        /// <summary>
        /// Initialisiert eine neue Instanz der UpdateDialog-Klasse.
        /// </summary>
        /// <param name="pluginList">Liste mit den Plugin-Informationen.</param>
        /// <param name="startupPath">Der Pfad des Startprozess.</param>
        /// <param name="icon">Das Icon für den UpdateDialog.</param>
        public UpdateDialog(List<AssemblyInfo> pluginList, string startupPath, Icon icon)
        {
            this.InitializeComponent();
            this.Icon = icon;
            this.m_assemblyList = pluginList;
            // Passed unchanged to every UpdateClient call and to the write-permission check.
            this.m_startupPath = startupPath;
            //Verarbeitung nach dem das Fenster angezeigt wurde
            this.Shown += new EventHandler(UpdateDialog_Shown);
        }

        private void UpdateDialog_Shown(object sender, EventArgs e)
        {

            // The total and the running counter let the loop recognise the last item, which gets
            // no separator and no spacer after it.
            int iAssemblys = m_assemblyList.Count;
            int iAssemblyCount = 0;
            int iHeight = 0;
            //layout erstellen
            foreach (AssemblyInfo info in this.m_assemblyList)
            {
                iAssemblyCount++;

                #region Labels und ProgressBar erstellen
                /***Plugin-Label***/
                Label pluginLabel = new Label();
                pluginLabel.AutoSize = true;
                pluginLabel.Text = info.AssemblyName;
                pluginLabel.Font = new Font(pluginLabel.Font, FontStyle.Bold);
                pluginLabel.Margin = new System.Windows.Forms.Padding(3);
                
                /***ProgressBar***/
                DaltedorProgressBar progressBar = new DaltedorProgressBar();
                progressBar.Height = 16;
                // The bar, separator and spacer all take the panel width minus 20, so each fills
                // one line of the flow panel and the next control wraps below it.
                progressBar.Width = flowLayoutPanel1.Width - 20;
                // Maximum 50 matches the report values 10 to 50 used in DoWork, so a report of 50
                // fills the bar.
                progressBar.Maximum = 50;
                progressBar.Step = 1;
                progressBar.Continous = false;
                progressBar.Visible = true;
                progressBar.Margin = new System.Windows.Forms.Padding(3);

                /***Status-Label***/
                Label statusLabel = new Label();
                statusLabel.AutoSize = true;
                statusLabel.Margin = new System.Windows.Forms.Padding(3);
                // Shown until the worker's first report for this row replaces it.
                statusLabel.Text = LocalizedText.ml_string(12, "Warte auf Prüfung....");
                
                /***Platzhalter-Label***/
                Label seperatorLabel = new Label();
                seperatorLabel.Height = 1;
                seperatorLabel.BackColor = System.Drawing.SystemColors.ControlDark;
                seperatorLabel.Width = flowLayoutPanel1.Width - 20;

                /***Platzhalter-Label***/
                Label dockLabel = new Label();
                dockLabel.Height = 10;
                dockLabel.Width = flowLayoutPanel1.Width - 20;
                #endregion

                #region Name vergeben
                // These names make the row findable by key from DoWork. Lookup by key returns the
                // first match, so two items with the same path and file name would share one row.
                progressBar.Name = info.AssemblyPath + info.AssemblyFileName + this.m_progressBarNameExtension;
                pluginLabel.Name = info.AssemblyPath + info.AssemblyFileName + this.m_labelAssemblyNameExtension;
                statusLabel.Name = info.AssemblyPath + info.AssemblyFileName + this.m_labelProgressNameExtension;
                #endregion

                #region Steuelemente hinzufügen

                // Adding order sets the top-to-bottom order in the flow panel: name, bar, status.
                this.flowLayoutPanel1.Controls.Add(pluginLabel);
                this.flowLayoutPanel1.Controls.Add(progressBar);
                this.flowLayoutPanel1.Controls.Add(statusLabel);

                // Sums the heights for sizing the form. If each label reports 13, an item adds 13
                // + 16 + 13 = 42 here.
                iHeight += (pluginLabel.Height + progressBar.Height + statusLabel.Height);


                // Example with two items: the first pass has counter 1 of 2 and gets a separator
                // and spacer (1 + 10 = 11). The second pass has 2 of 2 and gets neither.
                if ( iAssemblyCount != iAssemblys)
                {
                    this.flowLayoutPanel1.Controls.Add(seperatorLabel);
                    this.flowLayoutPanel1.Controls.Add(dockLabel);
                        iHeight += seperatorLabel.Height + dockLabel.Height;
                }
                    // Added for every item, the last one included. Two items at 42 each give 42 +
                    // 11 + 20 + 42 + 20 = 135, and the form height becomes 175 with the extra 40.
                    iHeight += 20;
            #endregion
            }

            //Höhe des Forms setzen
            this.Height = iHeight + 40;

            // The busy cursor stays until RunWorkerCompleted resets it, or is reset at once when
            // the worker is already running.
            this.Cursor = Cursors.AppStarting;

            #region BackgroundWorker ausführen
            // RunWorkerAsync throws when the worker is busy, so a second Shown while it runs only
            // restores the cursor.
            if (!this.backgroundWorker1.IsBusy)
            {
                this.backgroundWorker1.RunWorkerAsync();
            }
            else
            {
                this.Cursor = Cursors.Default;
            }
            #endregion

            // Centres the form after the height has been set, so the final size is used.
            this.CenterToScreen();
        }

        #region Verarbeitung im Hintergrund
        /// <summary>
        /// Runs on the worker thread and handles one item per pass. Every exception is caught
        /// inside the pass, so one failing item does not stop the following ones.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            //Objekt des absendenden BackgroundWorkers
            BackgroundWorker bw = sender as BackgroundWorker;

            //Alle Assemblies nacheinander aktualisieren
            foreach (Com.MelsaTo.FrameworkCommon.Utility.AssemblyInfo info in m_assemblyList)
            {
                // Reset per item, so an earlier failure does not keep later items out of the load
                // list.
                this.m_errorUpdate = false;
                // Looked up with the same keys that Shown built. These fields must be set before
                // the item's first ReportProgress, because ProgressChanged writes to whatever they
                // hold.
                this.m_currentProgressBar = (DaltedorProgressBar)this.flowLayoutPanel1.Controls[info.AssemblyPath + info.AssemblyFileName + this.m_progressBarNameExtension];
                this.m_currentLabelAssemblyName = (Label)this.flowLayoutPanel1.Controls[info.AssemblyPath + info.AssemblyFileName + this.m_labelAssemblyNameExtension];
                this.m_currentLabelProgress = (Label)this.flowLayoutPanel1.Controls[info.AssemblyPath + info.AssemblyFileName + this.m_labelProgressNameExtension];

                // Starts with clientUpdate false. For a type that is neither checked nor
                // SameAsApplication it stays false, nothing is installed, and the item is loaded.
                UpdateInfo updateInfo = new UpdateInfo();
                updateInfo.clientUpdate = false;

                try
                {
                    //Assemblies, die mit der Anwendung aktualisiert werden, gelten als aktualisierbar
                    if (info.AssemblyUpdateType.Equals(AssemblyUpdateType.SameAsApplication))
                    {
                        updateInfo.clientUpdate = true;
                    }

                    //Aktualisierung für alle Arten von Plugins und die Anwendung selbst
                    if (info.AssemblyUpdateType.Equals(AssemblyUpdateType.Application) ||
                        info.AssemblyUpdateType.Equals(AssemblyUpdateType.Server) ||
                        info.AssemblyUpdateType.Equals(AssemblyUpdateType.Client))
                    {
                        DaltedorTrace.WriteLineVerbose(this, "Prüfe, ob neue Version für <" + info.AssemblyFileName + "> auf Server zur Verfügung steht.");
                        // Report values are steps on the 0–50 bar: 10 checking, 20 found, 30
                        // downloading, 40 installing, 50 finished or failed.
                        bw.ReportProgress(10, _checkServerVersion);

                        //Prüfe ob Update für Plugin vorhanden ist
                        updateInfo = UpdateClient.CheckServerVersion(info.AssemblyPath, info.AssemblyFileName, m_startupPath);
                        if (updateInfo != null && updateInfo.clientUpdate)
                        {
                            Thread.Sleep(m_sleepTime);
                            DaltedorTrace.WriteLineVerbose(this, "Aktuelle Version <" + updateInfo.version + "> für <" + info.AssemblyFileName + "> steht auf dem Server zur Verfügung");
                            bw.ReportProgress(20, _currentVersion + updateInfo.version + _availableOnServer);

                            //Prüfe ob Client Beschreibbar ist
                            FileSystemUtil.CheckWritePermission(info.AssemblyPath, m_startupPath);

                            Thread.Sleep(m_sleepTime);
                            DaltedorTrace.WriteLineVerbose(this, "Aktuelle Version <" + updateInfo.version + "> für <" + info.AssemblyFileName + "> wird vom Server heruntergeladen");
                            bw.ReportProgress(30, _currentVersion + updateInfo.version + _downloadFromServer);
                            //Lade im Verzeichnis der Assembly die aktuelle Version herunter
                            UpdateClient.DownloadServerVersion(info.AssemblyPath, info.AssemblyFileName, m_startupPath);
                            Thread.Sleep(m_sleepTime);
                        }
                        else
                        {
                            bw.ReportProgress(50, _noUpdate);
                        }
                    }
                    //Ausführung nur falls Aktualisierung wirklich verfügbar ist und es sich um ein Plugindll handelt
                    //Updates für die Anwendung selbst sollen im Form nicht aktualisiert werden
                    if (updateInfo != null && updateInfo.clientUpdate)
                    {
                        if (!info.AssemblyUpdateType.Equals(AssemblyUpdateType.Application))
                        {
                            bw.ReportProgress(40, _installVersion);
                            //Überprüfe, ob die Datei von einem anderen Prozess verwendet wird.
                            if (UpdateClient.CheckFileInUse(info.AssemblyPath, info.AssemblyFileName, m_startupPath))
                            {
                                //Prüfe ob man für den Procces ein Update stattfinden kann und noch nicht von der Anwendung benutzt wird
                                if(info.AssemblyUpdateType.Equals(AssemblyUpdateType.SameAsApplication))
                                {
                                    //nachfrage ob process beendet werden soll
                                    if(MessageBox.Show(LocalizedText.ml_string(34, "Die Datei <") + info.AssemblyFileName + LocalizedText.ml_string(35, "> wird von einem anderen Prozess verwendet. Soll versucht werden den Prozess zu beenden?"), LocalizedText.ml_string(36, "Update"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                                    {
                                        //Prozess Abschließen und überpüfen ob alles abgeschlossen ist
                                        foreach(Process proc in Process.GetProcessesByName("AusfuhrPortal"))
                                        {
                                            // CloseMainWindow only asks each process with this
                                            // hard-coded name to close. The one-second wait gives
                                            // them time to exit before the recount.
                                            proc.CloseMainWindow();
                                        }
                                                
                                        Thread.Sleep(1000);
                                        
                                        // The OR short-circuits. Answering No throws without
                                        // checking the file again. Answering Yes checks the file
                                        // again and throws only if it is still in use. If no such
                                        // process remains after the wait, the file is installed
                                        // without a second check.
                                        if(Process.GetProcessesByName("AusfuhrPortal").Length != 0)
                                        {
                                            if(MessageBox.Show(LocalizedText.ml_string(37, "Der Prozess <AusfuhrPortal> konnte nicht beendet werden. Sie können versuchen den Prozess über den Taskmanager manuell zu beenden und dann fortfahren.") + System.Environment.NewLine + System.Environment.NewLine + LocalizedText.ml_string(38, "Wollen Sie fortfahren?"), LocalizedText.ml_string(36, "Update"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No ||
                                                    UpdateClient.CheckFileInUse(info.AssemblyPath, info.AssemblyFileName, m_startupPath))
                                            {
                                                throw new DaltedorFileInUseException(_fileUsedByProcess);
                                            }
                                        }
                                    }
                                    else
                                    {//bei nein fehler ausgeben
                                        throw new DaltedorFileInUseException(_fileUsedByProcess);
                                    }
                                }
                                else
                                {
                                    throw new DaltedorFileInUseException(_fileUsedByProcess);
                                }                                
                            }
                            //kopiere im Dateisystem
                            UpdateClient.InstallAvailableUpdate(info.AssemblyPath, info.AssemblyFileName, m_startupPath);
                            bw.ReportProgress(50, _updateSuccess);
                        }
                    }
                }
                //DaltedorWritePermissionDeniedException wird gesondert behandelt
                catch (DaltedorWritePermissionDeniedException exc)
                {
                    // The handler's return value becomes the error flag. Answering Yes returns
                    // false, so the item still goes into the load list.
                    this.m_errorUpdate = ShowPermissionDeniedError(bw, info, updateInfo, exc);
                }
                catch (Exception exc)
                {
                    // Any other exception, including file-in-use, marks the item as failed, so it
                    // is not added to the load list.
                    this.m_errorUpdate = true;

                    ShowError(bw, info, updateInfo, exc);

                    this.m_errorUpdate = true;
                }

                //prüfe, ob ein Fehler beim Update aufgedreten ist. Falls Fehler auftrat, danach nicht laden
                if (!this.m_errorUpdate)
                {
                    // Filled on the worker thread. Callers read the list after RunWorkerCompleted
                    // has closed the dialog.
                    this.m_assemblyToLoadList.Add(info);
                }

                // One-second pause after every item, whatever its result.
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Aktualisiert den UpdateDialog.
        /// </summary>
        /// <param name="sender">Absender des Events.</param>
        /// <param name="e">Event-Argumente.</param>
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // ProgressPercentage is on the 0–50 scale set by Maximum, not 0–100.
            this.m_currentProgressBar.Value = e.ProgressPercentage;

            // Red is only set, never reset. Each item has its own status label, so the colour
            // stays on the failed row.
            if (this.m_errorUpdate)
            {
                this.m_currentLabelProgress.ForeColor = Color.Red;
            }

            // Every report in this class passes a string as UserState.
            this.m_currentLabelProgress.Text = e.UserState.ToString();
            // Repaints the panel at once, so each step is visible before the worker's next pause.
            this.flowLayoutPanel1.Refresh();
        }

        /// <summary>
        /// Verarbeitet den Hintergrund-Thread.
        /// </summary>
        /// <param name="sender">Absender des Events.</param>
        /// <param name="e">Event-Argumente.</param>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // With no control box on the form, closing here after the last item is how the dialog
            // normally ends and returns to its caller.
            this.Cursor = Cursors.Default;
            this.Close(); 
        }
        #endregion

        #region Handle Errors

        /// <summary>
        /// Ermitelt den anzuzeigenden Fehler.
        /// </summary>
        /// <param name="bw">Absender des auslösenden Events.</param>
        /// <param name="info">Zugehörige AssemblyInfo-Klasse.</param>
        /// <param name="updateInfo">Informationen über den zuletztdurchgeführenten Verarbeitungsschritt.</param>
        /// <param name="ex">Aufgetretene Exception.</param>
        private void ShowError(BackgroundWorker bw, AssemblyInfo info, UpdateInfo updateInfo, Exception ex)
        {
            // Only Client gets the plugin wording. Every other type, including Server and
            // SameAsApplication, gets the application-closing text.
            if (info.AssemblyUpdateType.Equals(AssemblyUpdateType.Client))
            {
                DaltedorTrace.WriteLineWarning(this, "Fehler beim Aktualisieren des Plugins <" + info.AssemblyFileName + ">. Plugin wird deaktiviert. Fehler: " + ex.Message);
                // Example: with version X and plugin name P, this gives "Aktuelle Version <X> für
                // das Plugin <P> konnte nicht installiert werden.", followed by the deactivation
                // sentence and "Fehler: " with the exception message.
                string strError = this._currentVersion + updateInfo.version + this._forPlugin + info.AssemblyName + this._couldNotInstall;
                if (ex is DaltedorWritePermissionDeniedException)
                {
                    strError += this._noPermission + System.Environment.NewLine;
                }
                strError += this._pluginDeactivate + System.Environment.NewLine + System.Environment.NewLine;
                strError += this._error + ex.Message;
                MessageBox.Show(strError, this._warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                // DoWork has already set the error flag, so this report turns the row's status
                // red.
                bw.ReportProgress(50, this._errorUpdate);
            } 
            else
            {
                DaltedorTrace.WriteLineWarning(this, "Fehler beim Aktualisieren von <" + info.AssemblyFileName + ">. Die Anwendung wird geschlossen. Fehler: " + ex.Message);
                string strError = this._versionOf + info.AssemblyName + this._couldNotInstall;
                if (ex is DaltedorWritePermissionDeniedException)
                {
                    strError += this._noPermissionApplication + System.Environment.NewLine;
                }
                strError += this._applicationClosing + System.Environment.NewLine + System.Environment.NewLine;
                strError += this._error + ex.Message;
                MessageBox.Show(strError, this._warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                bw.ReportProgress(50, this._errorUpdateApplication);
                // The extra two-second pause applies only to non-client types.
                Thread.Sleep(2000);
            }
        }

        /// <summary>
        /// Ermittelt den anzuzeigenden Fehler für eine fehlende Schreibberechtigung.
        /// </summary>
        /// <param name="bw">Absender des auslösenden Events.</param>
        /// <param name="info">Zugehörige AssemblyInfo-Klasse.</param>
        /// <param name="updateInfo">Informationen über den zuletztdurchgeführenten Verarbeitungsschritt.</param>
        /// <param name="ex">Aufgetretene Exception.</param>
        private bool ShowPermissionDeniedError(BackgroundWorker bw, AssemblyInfo info, UpdateInfo updateInfo, Exception ex)
        {
            // DoWork uses the returned value as the error flag: true keeps the item out of the
            // load list, and false lets it load.
            bool blnContinue = true;

            // Same split as ShowError: Client gets the plugin wording, every other type gets the
            // application wording.
            if (info.AssemblyUpdateType.Equals(AssemblyUpdateType.Client))
            {
                DaltedorTrace.WriteLineWarning(this, "Fehler beim Aktualisieren des Plugins <" + info.AssemblyFileName + ">. Fehler: " + ex.Message);
                string strError = this._currentVersion + updateInfo.version + this._forPlugin + info.AssemblyName + this._couldNotInstall;
                // Only called from the write-permission catch, so this test always holds and the
                // permission sentence is always added.
                if (ex is DaltedorWritePermissionDeniedException)
                {
                    strError += this._noPermission + System.Environment.NewLine;
                }
                strError += this._error + ex.Message + System.Environment.NewLine + System.Environment.NewLine;
                strError += this._errorUpdateButContinue;

                // Yes reports "not possible", returns false so the item loads, and sets
                // ErrorUpdateButContinue. No reports the deactivation text and returns true.
                if (MessageBox.Show(strError, this._warning, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    bw.ReportProgress(50, this._updateNotPossible);
                    blnContinue = false;
                    this.m_errorUpdateButContinue = true;
                    DaltedorTrace.WriteLineWarning(this, "Plugin <" + info.AssemblyFileName + "> wird trotz Fehler geladen.");
                }
                else
                {
                    bw.ReportProgress(50, this._errorUpdate);
                }
            }
            else
            {
                DaltedorTrace.WriteLineWarning(this, "Fehler beim Aktualisieren von <" + info.AssemblyFileName + ">. Fehler: " + ex.Message);
                string strError = this._versionOf + info.AssemblyName + this._couldNotInstall;
                if (ex is DaltedorWritePermissionDeniedException)
                {
                    strError += this._noPermissionApplication + System.Environment.NewLine;
                }
                strError += this._error + ex.Message + System.Environment.NewLine + System.Environment.NewLine;
                strError += this._errorUpdateApplicationButContinue;

                // Same Yes/No handling as the Client branch, with the application texts.
                if (MessageBox.Show(strError, this._warning, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    bw.ReportProgress(50, this._updateNotPossible);
                    blnContinue = false;
                    this.m_errorUpdateButContinue = true;
                    DaltedorTrace.WriteLineWarning(this, "Anwendung <" + info.AssemblyFileName + "> wird trotz Fehler geladen.");
                }
                else
                {
                    bw.ReportProgress(50, this._errorUpdateApplication);
                }
                // Pause for non-client types, taken after either answer.
                Thread.Sleep(2000);
            }
            
            return blnContinue;
        }
        #endregion

        /// <summary>
        /// Disposes the designer's component container before the base form releases its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Designer generierter Code

        #region Fields & Componments
        /// <summary>
        /// Set up in InitializeComponent. WorkerReportsProgress is true, which ReportProgress
        /// requires, and DoWork, ProgressChanged and RunWorkerCompleted are wired there.
        /// </summary>
        private BackgroundWorker backgroundWorker1;
        /// <summary>
        /// Holds every row control. DoWork finds a row by name in its Controls collection.
        /// </summary>
        private FlowLayoutPanel flowLayoutPanel1;
        private System.ComponentModel.IContainer components;
        #endregion
        
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdateDialog));
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // UpdateDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ControlBox = false;
            this.Controls.Add(this.flowLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.ResumeLayout(false);

        }
       #endregion
    }
}
