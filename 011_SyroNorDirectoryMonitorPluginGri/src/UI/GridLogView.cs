/*
 * Shows file-system monitoring events as rows in a sortable, filterable and groupable grid inside
 * a plugin view. Events arrive by two paths. HandleEvent puts each live event on a concurrent
 * queue, and a 500 ms UI timer drains that queue into rows through AppendLog. RestoreEvents
 * replays a saved history through RestoreLog. Both paths end in RefreshGrid, which trims the
 * oldest rows, reapplies grouping, filters, summaries and sort, and scrolls to the end. LockUnlock
 * runs a license check that decides whether the grid and its menu are usable. Grid layout is read
 * from an XML file at construction and written back while the host form is closing.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

using Alphaleonis.Win32.Filesystem;

using SYSALIN.Controls.Grid.Cells;
using SYSALIN.Controls.Grid.Columns;
using SYSALIN.Controls.Grid.Data;
using SYSALIN.Controls.Grid.Export;
using SYSALIN.Controls.Grid.Filter;
using SYSALIN.Controls.Grid.Render;

using SyroNor.Core.Logging;
using SyroNor.Core.Plugin;
using SyroNor.Core.Plugin.Contracts;
using SyroNor.Core.Plugin.Contracts.Views;
using SyroNor.DirectoryMonitor.Common;
using SyroNor.DirectoryMonitor.Plugin.GridLog.Properties;
using SyroNor.Utility;

using Directory = Alphaleonis.Win32.Filesystem.Directory;
using DirectoryInfo = Alphaleonis.Win32.Filesystem.DirectoryInfo;
using File = Alphaleonis.Win32.Filesystem.File;
using FileSystemInfo = Alphaleonis.Win32.Filesystem.FileSystemInfo;
using Path = Alphaleonis.Win32.Filesystem.Path;


namespace SyroNor.DirectoryMonitor.Plugin.GridLog.UI
{
    /// <summary>
    /// Grid UI to show the changes.
    /// </summary>
    public class GridLogView : UserControl, IView
    {
        #region Constructors

        /// <summary>Initializes a new instance of the <see cref="GridLogView" /> class.</summary>
        public GridLogView(IMonitoringPluginHost host)
        {
            // The designer controls must exist before LocalizeGrid overwrites their texts, and
            // before anything below touches gridEvents.
            InitializeComponent();
            LocalizeGrid();

            // The token is taken once from the private source. Cancelling that source on
            // FormClosed makes AppendLog, TrimGridLog and the timer's drain loop stop touching the
            // grid while the form goes away.
            internalCancelToken = this.cancelTokenSource.Token;

            pluginHost = host;
            // Enabled comes from the stored setting and gates both HandleEvent and RestoreEvents.
            // While it is false, live events are dropped rather than queued.
            Enabled = Settings.Default.Enabled;
            RestoreLogSize = Settings.Default.RestoreLogSize;

            // The host serves both as the source of the close events and as the grid's parent
            // form.
            var mainForm = host as Form;
            // The layout is saved during FormClosing, while the grid still exists for
            // gridEvents.SaveSettings to read.
            mainForm.FormClosing += (s, e) => { SaveSettings(PathHelper.AppSettingsDirectory); };
            mainForm.FormClosed += (s, e) =>
                {
                    // After this, AppendLog returns at once, and the timer's drain loop exits
                    // without restarting the timer.
                    this.cancelTokenSource.Cancel();
                };

            //Restore saved settings.
            LoadSettings(PathHelper.AppSettingsDirectory);

            gridEvents.ParentForm = mainForm;
            // The count summarizer on the file column feeds the summary row, whose visibility
            // comes from settings.
            gridEvents.AddSummarizer(gridColumnFile, new CountSummarizer());
            gridEvents.ShowSummaryRow = Settings.Default.ShowSummaryRow;
            gridEvents.BeforeGrouping += (s, e) =>
                {
                    // The busy indicator is shown only when more than 200 rows are grouped, and
                    // AfterGrouping hides it again.
                    if (gridEvents.Rows.Count > 200)
                    {
                        gridEvents.StartBusyWait();
                    }
                };
            gridEvents.AfterGrouping += (s, e) =>
                {
                    gridEvents.StopBusyWait();
                };
        }

        #endregion

        #region Public methods and operators

        /// <summary>Gets the name of the View.</summary>
        public override string Text
        {
            get
            {
                // The tab caption comes from resources rather than from the control's own Text.
                return Resources.PLUGIN_NAME;
            }
        }

        /// <summary>Gets the name of the plugin.</summary>
        public string PluginName
        {
            get
            {
                // LockUnlock and the unlock dialog use this name, together with FeatureId, to
                // identify the plugin's license.
                return typeof(IGridLog).Name;
            }
        }

        /// <summary>Gets the feature identifier of the plugin.</summary>
        public int FeatureId
        {
            get
            {
                // This value is passed with PluginName to LicenseChecker and to ShowUnlockDialog.
                return 12;
            }
        }

        /// <summary>Gets or sets a value indicating whether the plugin is active.</summary>
        public bool Active { get; set; }

        /// <summary>
        /// Sets how many of the newest events RestoreLog replays. A value of zero or less is
        /// replaced by the default when a restore runs.
        /// </summary>
        private int RestoreLogSize { get; set; }

        #endregion

        #region Implemented Interfaces

        #region IView

        /// <summary>Gets the User control.</summary>
        /// <returns>The user control.</returns>
        public UserControl GetUserControl()
        {
            //If it was closed and you want to use again, it has to create a new instance.
            if (IsDisposed)
            {
                // A disposed control cannot be shown again, so the host gets a fresh view bound to
                // the same plugin host. Its constructor reloads layout and settings.
                return new GridLogView(this.pluginHost);
            }

            return this;
        }

        /// <summary>Gets the Context menu.</summary>
        /// <returns>The context menu.</returns>
        public ContextMenuStrip GetMenu()
        {
            // The view offers no host-level menu; its actions live in the grid's own row context
            // menu.
            return null;
        }

        /// <summary>Restores the events.</summary>
        /// <param name="events">The events.</param>
        /// <param name="cancelToken">The cancel token.</param>
        public void RestoreEvents(IEnumerable<MonitoringEventArgs> events, CancellationToken cancelToken)
        {
            if (Enabled)
            {
                // Restoring builds many rows, so RestoreLog runs through the control's Invoke.
                // Nothing happens while the view is disabled.
                this.Invoke(() => RestoreLog(events, cancelToken));
            }
        }

        /// <summary>Handles the event.</summary>
        /// <param name="eventDetail">The event detail.</param>
        public void HandleEvent(MonitoringEventArgs eventDetail)
        {
            if (Enabled)
            {
                // Any thread may call this, because the event only goes into the concurrent queue.
                // TimerUpdateTick later turns it into a row on the UI thread.
                eventQueue.Enqueue(eventDetail);
            }
        }

        /// <summary>Loads the settings.</summary>
        /// <param name="settings">The settings.</param>
        public void LoadSettings(IDictionary<string, object> settings)
        {
            // Only the restore size is read from the dictionary; grid layout comes from the XML
            // file instead.
            this.RestoreLogSize = settings.GetSetting("RestoreLogSize", Settings.Default.RestoreLogSize);
        }

        /// <summary>The number of rows checked when trimming the grid.</summary>
        private const int RecordsToTrim = 1000;

        /// <summary>The number of dequeued events after which the grid is refreshed.</summary>
        private const int RefreshQueuedEventsAfter = 100;

        /// <summary>The number of dequeued events after which pending UI messages are processed.</summary>
        private const int GridRowsPerUiTick = 100;

        /// <summary>The _event queue.</summary>

        private readonly ConcurrentQueue<MonitoringEventArgs> eventQueue = new ConcurrentQueue<MonitoringEventArgs>();

        /// <summary>The cancel token source.</summary>
        private readonly CancellationTokenSource cancelTokenSource = new CancellationTokenSource();

        /// <summary>The _plugin host.</summary>
        private readonly IMonitoringPluginHost pluginHost;

        /// <summary>The _cancel token.</summary>
        private CancellationToken internalCancelToken;

        /// <summary>Loads the settings.</summary>
        /// <param name="settingsdirectory">The settings file.</param>
        internal void LoadSettings(string settingsdirectory)
        {
            // The layout file name from settings is joined to the given directory. For example, a
            // directory of C:\Settings and a name of Grid.xml give C:\Settings\Grid.xml.
            string file =
                Path.Combine(settingsdirectory, Settings.Default.GridLayoutFile);
            if (System.IO.File.Exists(file))
            {
                string xml = File.ReadAllText(Path.Combine(settingsdirectory, Settings.Default.GridLayoutFile));
                // An empty file is treated like a missing one and falls through to the default
                // sort.
                if (!string.IsNullOrEmpty(xml))
                {
                    try
                    {
                        gridEvents.LoadSettings(xml);
                        // Returning here keeps the saved sort column. The default sort below
                        // applies only when no layout was loaded.
                        return;
                    }
                    catch (ArgumentException argumentException)
                    {
                        // A layout the grid rejects with these errors is logged rather than
                        // thrown, so the view still opens.
                        Log.Warn(argumentException, Resources.LOG_GRID_LAYOUT_ERROR);
                    }
                    catch (XmlException xmlException)
                    {
                        Log.Warn(xmlException, Resources.LOG_GRID_LAYOUT_ERROR);
                    }
                }
            }
            // Default order is the time column descending, which puts the newest events first.
            this.gridDateTimeColumnTime.SortDirection = SortOrder.Descending;
            this.gridEvents.SortColumn = this.gridDateTimeColumnTime;
        }

        /// <summary>Saves the settings.</summary>
        /// <param name="settingsdirectory">The settings directory.</param>
        internal void SaveSettings(string settingsdirectory)
        {
            try
            {
                if (!System.IO.Directory.Exists(System.IO.Path.GetFileName(settingsdirectory)))
                {
                    System.IO.Directory.CreateDirectory(settingsdirectory);
                }
                // The grid serializes its whole layout, which replaces any earlier file.
                System.IO.File.WriteAllText(Path.Combine(settingsdirectory, Settings.Default.GridLayoutFile), this.gridEvents.SaveSettings());
            }
            catch (IOException ex)
            {
                // Write failures are only logged, so these exceptions do not escape the
                // FormClosing handler.
                Log.Error(ex, Resources.ERROR_WRITING_FILE, Path.Combine(settingsdirectory, Settings.Default.GridLayoutFile));
            }
            catch (UnauthorizedAccessException ex)
            {
                Log.Error(ex, Resources.ERROR_WRITING_FILE, Path.Combine(settingsdirectory, Settings.Default.GridLayoutFile));
            }
        }


        #endregion

        #endregion

        #region Instance Methods

        /// <summary>Function to show the explorer with the selected item.</summary>
        /// <param name="path">Path to show in explorer.</param>
        private static void LaunchExplorer(string path)
        {
            // Declared outside the try so that finally can release the Process object whether or
            // not the start succeeded.
            Process proc = null;

            try
            {
                string getPath = path;
                // Walks up from the given path until it names an existing file or directory. For
                // C:\a\b\gone.txt where only C:\a exists, it tries gone.txt, then C:\a\b, then
                // stops at C:\a.
                while (!string.IsNullOrEmpty(getPath))
                {
                    if (File.Exists(getPath))
                    {
                        break;
                    }
                    if (System.IO.File.Exists(getPath) || Directory.Exists(getPath)
                        || System.IO.Directory.Exists(getPath))
                    {
                        break;
                    }
                    else
                    {
                        // The trailing separator is trimmed first so that GetDirectoryName moves
                        // up one real level. When nothing is left, the empty or null result ends
                        // the loop.
                        getPath =
                            Path.GetDirectoryName(
                                getPath.TrimEnd(
                                    Path.DirectorySeparatorChar));
                    }
                }

                // If the walk found nothing, the original path is passed. The argument is quoted
                // so a path with spaces reaches the explorer app as one argument.
                proc = Process.Start(Settings.Default.EXPLORER_APP,
                                            "\"" + (string.IsNullOrEmpty(getPath) ? path : getPath) +
                                            "\"");
            }
            catch (Win32Exception)
            {
                // A failure to start the configured explorer app is logged instead of raised, so
                // it does not escape the double-click or Enter handler.
                Log.Error(Resources.UNABLE_TO_START_PROCESS, Settings.Default.EXPLORER_APP);
            }
            finally
            {
                if (proc != null)
                {
                    // Disposing releases only the Process object; the started app keeps running.
                    proc.Dispose();
                }
            }
        }

        /// <summary>Restores the log.</summary>
        /// <param name="events">The events.</param>
        /// <param name="cancelToken">The cancel token.</param>
        private void RestoreLog(IEnumerable<MonitoringEventArgs> events, CancellationToken cancelToken)
        {
            // Rows are cleared before the license check, so a locked view ends up empty.
            this.gridEvents.Rows.Clear();

            if (!LockUnlock())
            {
                return;
            }

            // With nothing to replay, the grid is still refreshed so that sort, filters and
            // summaries match the empty rows.
            if (events != null && events.Any())
            {
                this.gridEvents.StartBusyWait();
                Stopwatch sw = Stopwatch.StartNew();
                int totalCount = events.Count();
                // A restore size of zero or less is replaced by, and stored as, the default.
                if(this.RestoreLogSize <= 0)
                {
                    this.RestoreLogSize = Settings.Default.DefaultRestoreLogSize;
                }
                if (this.RestoreLogSize < totalCount)
                {
                    // The first entries are skipped so only the last RestoreLogSize remain. With
                    // 5000 events and a restore size of 1000, the first 4000 are skipped.
                    events = events.Skip(totalCount - this.RestoreLogSize);
                }

                int counterTarget = 0;
                foreach (var eventDetail in events)
                {
                    // Cancelling stops adding rows. The refresh after the loop still runs, so rows
                    // already added get sorted and the busy indicator is cleared.
                    if (cancelToken.IsCancellationRequested)
                    {
                        break;
                    }
                    // Pending UI messages are pumped once every 101 rows. Checks of 0 through 99
                    // do not fire, the check fires when counterTarget reaches 100, and the counter
                    // then resets to 0.
                    if (counterTarget++ > 99)
                    {
                        counterTarget = 0;
                        Application.DoEvents();
                    }

                    this.AppendLog(eventDetail);
                }
                // One refresh for the whole batch, instead of one per row, sorts, groups and
                // filters all restored rows. It also ends the busy wait started above.
                this.RefreshGrid();
                sw.Stop();
                if (events.Any())
                {
                    // Restores slower than one second are logged as warnings that note whether
                    // grouping was active; faster ones go to the debug log.
                    if (sw.Elapsed.TotalSeconds > 1)
                    {
                        Log.Warn(Resources.RESTORE_LOG_SUCCESS_TIME_GROUPED, events.Count(), sw.Elapsed.TotalSeconds, this.gridEvents.IsGrouped ? Resources.GROUPED : string.Empty);
                    }
                    else
                    {
                        Log.Debug(Resources.RESTORE_LOG_SUCCESS_TIME, events.Count(), sw.Elapsed.TotalSeconds);
                    }
                }
            }
            else
            {
                this.RefreshGrid();
            }
        }

        /// <summary>Appends the log.</summary>
        /// <param name="eventDetail">The event detail.</param>
        private void AppendLog(MonitoringEventArgs eventDetail)
        {
            // Returns without adding a row when the form has closed, the event is null or the grid
            // is gone.
            if (this.internalCancelToken.IsCancellationRequested || eventDetail == null || this.gridEvents == null)
            {
                return;
            }

            Color color;

            // Each listed event type maps to a fixed RGB triple that becomes the first cell's
            // background. Any type not listed gets white.
            switch (eventDetail.EventType)
            {
                case MonitoringEventTypes.FileAddedEvent:
                    color = Color.FromArgb(RgbColors.FileAdd.Red, RgbColors.FileAdd.Green, RgbColors.FileAdd.Blue);
                    break;
                case MonitoringEventTypes.FileModifiedEvent:
                    color = Color.FromArgb(RgbColors.FileMod.Red, RgbColors.FileMod.Green, RgbColors.FileMod.Blue);
                    break;
                case MonitoringEventTypes.FileDeletedEvent:
                    color = Color.FromArgb(RgbColors.FileDel.Red, RgbColors.FileDel.Green, RgbColors.FileDel.Blue);
                    break;
                case MonitoringEventTypes.FileRenamedEvent:
                    color = Color.FromArgb(RgbColors.FileRen.Red, RgbColors.FileRen.Green, RgbColors.FileRen.Blue);
                    break;
                case MonitoringEventTypes.DirectoryAddedEvent:
                    color = Color.FromArgb(RgbColors.DirAdd.Red, RgbColors.DirAdd.Green, RgbColors.DirAdd.Blue);
                    break;
                case MonitoringEventTypes.DirectoryDeletedEvent:
                    color = Color.FromArgb(RgbColors.DirDel.Red, RgbColors.DirDel.Green, RgbColors.DirDel.Blue);
                    break;
                case MonitoringEventTypes.DirectoryRenamedEvent:
                    color = Color.FromArgb(RgbColors.DirRen.Red, RgbColors.DirRen.Green, RgbColors.DirRen.Blue);
                    break;
                default:
                    color = Color.White;
                    break;
            }

            // Cells are added in the same order as gridEvents.Columns: color, event, directory,
            // time, path, file, size, old path, old file, user, process, machine, IP address.
            // Every branch below adds exactly thirteen cells, so values stay in their columns.
            TreeListRow row = new TreeListRow(this.gridEvents);
            // The tag holds the event's monitored directory.
            row.Tag = eventDetail.DirectoryPath;

            var colorCell = new TreeListCell()
                                 {
                                     BackColor = color
                                 };

            row.Cells.Add(colorCell);
            row.Cells.Add(new TreeListCell(eventDetail.EventType.GetDescription()));
            row.Cells.Add(new DirectoryCell(eventDetail.DirectoryPath, eventDetail.DirectoryPath));
            // This time cell is the column TrimGridLog reads to order rows by age.
            row.Cells.Add(new DateTimeCell(eventDetail.EventTime, Resources.OLE_GGGG_MM_DD_HH_MM_SS));

            string path = string.Empty;
            try
            {
                // The path column shows the parent folder with one trailing separator, so
                // C:\data\report.txt gives C:\data\. When there is no parent, the full path is
                // shown unchanged.
                DirectoryInfo directoryInfo = Directory.GetParent(eventDetail.FullPath);
                if (directoryInfo != null && !string.IsNullOrEmpty(directoryInfo.FullName))
                {
                    path = directoryInfo.FullName.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                }
                else
                {
                    path = eventDetail.FullPath;
                }
            }
            catch(ArgumentException argEx)
            {
                Log.Warn(argEx, Resources.GRIDVIEW_ERROR_CONVERTING_FILE_TO_DIRECTORYPATH_PLUGINHOST, eventDetail.FullPath);
                // If the parent lookup throws, the folder is cut from the string at the last
                // separator, so C:\data\report.txt still becomes C:\data\.
                path = eventDetail.FullPath.Substring(0, eventDetail.FullPath.LastIndexOf(Path.DirectorySeparatorChar)) + Path.DirectorySeparatorChar;
            }
            catch (IOException argEx)
            {
                Log.Warn(argEx, Resources.GRIDVIEW_ERROR_CONVERTING_FILE_TO_DIRECTORYPATH_PLUGINHOST, eventDetail.FullPath);
                path = eventDetail.FullPath.Substring(0, eventDetail.FullPath.LastIndexOf(Path.DirectorySeparatorChar)) + Path.DirectorySeparatorChar;
            }
            catch (NotSupportedException argEx)
            {
                Log.Warn(argEx, Resources.GRIDVIEW_ERROR_CONVERTING_FILE_TO_DIRECTORYPATH_PLUGINHOST, eventDetail.FullPath);
                path = eventDetail.FullPath.Substring(0, eventDetail.FullPath.LastIndexOf(Path.DirectorySeparatorChar)) + Path.DirectorySeparatorChar;
            }

            // The file cell's target is the path plus the file name, which double-click, Enter and
            // drag all use.
            row.Cells.Add(new DirectoryCell(path, path));
            row.Cells.Add(new FileCell(eventDetail.FileName, path + eventDetail.FileName));
            row.Cells.Add(new TreeListCell(eventDetail.FileSize));

            // Old path and old name are filled only for file renames. Directory renames and other
            // events get two blank cells to keep the column count.
            if (eventDetail.EventType == MonitoringEventTypes.FileRenamedEvent)
            {
                string oldPath = string.Empty;
                try
                {
                    // Applies the same parent-folder derivation as above to the path from before
                    // the rename.
                    DirectoryInfo oldDir = Directory.GetParent(eventDetail.OldFullPath);
                    if (oldDir != null && !string.IsNullOrEmpty(oldDir.FullName))
                    {
                        oldPath = oldDir.FullName.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                    }
                    else
                    {
                        oldPath = eventDetail.OldFullPath;
                    }
                }
                catch (ArgumentException argEx)
                {
                    Log.Warn(argEx, Resources.GRIDVIEW_ERROR_CONVERTING_FILE_TO_DIRECTORYPATH_PLUGINHOST, eventDetail.OldFullPath);
                    oldPath = eventDetail.OldFullPath.Substring(0, eventDetail.OldFullPath.LastIndexOf(Path.DirectorySeparatorChar)) + Path.DirectorySeparatorChar;
                }
                catch (IOException argEx)
                {
                    Log.Warn(argEx, Resources.GRIDVIEW_ERROR_CONVERTING_FILE_TO_DIRECTORYPATH_PLUGINHOST, eventDetail.OldFullPath);
                    oldPath = eventDetail.OldFullPath.Substring(0, eventDetail.OldFullPath.LastIndexOf(Path.DirectorySeparatorChar)) + Path.DirectorySeparatorChar;
                }
                catch (NotSupportedException argEx)
                {
                    Log.Warn(argEx, Resources.GRIDVIEW_ERROR_CONVERTING_FILE_TO_DIRECTORYPATH_PLUGINHOST, eventDetail.OldFullPath);
                    oldPath = eventDetail.OldFullPath.Substring(0, eventDetail.OldFullPath.LastIndexOf(Path.DirectorySeparatorChar)) + Path.DirectorySeparatorChar;
                }
                row.Cells.Add(new DirectoryCell(oldPath, oldPath));
                row.Cells.Add(new FileCell(eventDetail.OldFileName, oldPath + eventDetail.OldFileName));
            }
            else
            {
                row.Cells.Add(new TreeListCell());
                row.Cells.Add(new TreeListCell());
            }

            // Without user details, all four user-related columns get blank cells.
            if (eventDetail.User == null)
            {
                row.Cells.Add(new TreeListCell());
                row.Cells.Add(new TreeListCell());
                row.Cells.Add(new TreeListCell());
                row.Cells.Add(new TreeListCell());
            }
            else
            {
                row.Cells.Add(new TreeListCell(eventDetail.User.UserName));
                row.Cells.Add(new TreeListCell(eventDetail.User.ProcessName));
                row.Cells.Add(new TreeListCell(eventDetail.User.MachineName));
                row.Cells.Add(new TreeListCell(eventDetail.User.IpAddress));
            }

            // The row is added without sorting, because the grid does not sort on add. The
            // caller's RefreshGrid sorts and filters it afterwards.
            this.gridEvents.Rows.Add(row);
        }

        /// <summary>Trims the grid log.</summary>
        private void TrimGridLog()
        {
            // Trimming only starts once the row count is above the default restore size, and it
            // removes the RecordsToTrim rows with the earliest event times, whatever order the
            // grid's sort has put the rows in.
            if (this.gridEvents.Rows.Count > Settings.Default.DefaultRestoreLogSize && !this.internalCancelToken.IsCancellationRequested)
            {
                // ToList collects the chosen rows first, so the row collection is not changed
                // while it is being enumerated. A cell whose value is not a DateTime becomes null
                // and sorts ahead of every time, so such rows are removed first.
                var oldestRows = this.gridEvents.Rows
                    .OrderBy(row => row.GetCell(this.gridDateTimeColumnTime).Value as DateTime?)
                    .Take(RecordsToTrim).ToList();
                foreach (var row in oldestRows)
                {
                    this.gridEvents.Rows.Remove(row);
                }
                // A full collection is forced after up to RecordsToTrim rows have been removed.
                GC.Collect();
            }
        }

        /// <summary>
        /// Brings the grid up to date after rows were added. It trims first so that grouping,
        /// filters and summaries are computed over the rows that remain. It then sorts explicitly,
        /// because the grid is set not to sort on row add.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void RefreshGrid()
        {
            this.TrimGridLog();
            this.gridEvents.SuspendLayout();
            this.gridEvents.RefreshGrouping();
            this.gridEvents.ApplyColumnFilters(this.gridEvents.Rows);
            this.gridEvents.ApplyColumnSummarizers();
            this.gridEvents.DoSort();
            this.gridEvents.ResumeLayout();
            // Ends the busy indicator that RestoreLog or the grouping handler may have started.
            this.gridEvents.StopBusyWait();
            // Auto-scroll to the newest row is skipped while the user is working in the grid, so
            // their position is not moved.
            if (!this.gridEvents.ContainsFocus)
            {
                this.gridEvents.ScrollToLastRow();
            }
        }

        /// <summary>Handles the Load event of the GridLogView control.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void GridLogViewLoad(object sender, EventArgs e)
        {
            // Applies the license state to the grid, the unlock button and the menu as soon as the
            // view loads.
            bool licenceValid = LockUnlock();

            // Every text column gets a per-column filter. The color image column and the time
            // column get none.
            this.gridColumnDirectory.Filter = new ColumnFilter(this.gridEvents);
            this.gridColumnEvent.Filter = new ColumnFilter(this.gridEvents);
            this.gridColumnFile.Filter = new ColumnFilter(this.gridEvents);
            this.gridColumnOldFile.Filter = new ColumnFilter(this.gridEvents);
            this.gridColumnPath.Filter = new ColumnFilter(this.gridEvents);
            this.gridColumnOldPath.Filter = new ColumnFilter(this.gridEvents);
            this.gridColumnUser.Filter = new ColumnFilter(this.gridEvents);
            this.gridColumnProcess.Filter = new ColumnFilter(this.gridEvents);
            this.gridColumnMachine.Filter = new ColumnFilter(this.gridEvents);
            this.gridColumnIpAddress.Filter = new ColumnFilter(this.gridEvents);
            this.gridColumnSize.Filter = new ColumnFilter(this.gridEvents);
            // Sets the placeholder text shown in the empty global filter box.
            this.globalTextFilterControl.GetTextBox().EmptyText = Resources.FILTER;
            this.gridEvents.ScrollToLastRow();
        }

        /// <summary>Handles the Opening event of the ContextMenuStripGrid control.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs" /> instance containing the event data.</param>
        private void ContextMenuStripGridOpening(object sender, CancelEventArgs e)
        {
            // Expand and collapse only act on grouped rows, so they are hidden otherwise.
            this.expandAllToolStripMenuItem.Visible = this.gridEvents.IsGrouped;
            this.collapseAllToolStripMenuItem.Visible = this.gridEvents.IsGrouped;
        }

        /// <summary>Handles the Click event of the ClearToolStripMenuItem control.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void ClearToolStripMenuItemClick(object sender, EventArgs e)
        {
            // Clears the visible rows, then also calls the host's ClearEvents.
            this.gridEvents.Rows.Clear();
            this.gridEvents.Refresh();

            this.pluginHost.ClearEvents();
        }

        /// <summary>Handles the Click event of the CopyToolStripMenuItem control.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void CopyToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (this.gridEvents.SelectedElements.Count > 0)
            {
                StringBuilder text = new StringBuilder();
                // Each selected cell with a non-empty value becomes one line, in selection order;
                // empty cells add nothing.
                foreach (var element in this.gridEvents.SelectedElements)
                {
                    TreeListCell cell = element as TreeListCell;
                    if (cell != null)
                    {
                        if (!string.IsNullOrEmpty(Convert.ToString(cell.Value)))
                        {
                            text.AppendLine(Convert.ToString(cell.Value));
                        }
                    }
                }
                try
                {
                    // copy is true, so the text stays on the clipboard after the app exits. If the
                    // clipboard is busy, the call retries up to 10 times, 100 ms apart, and an
                    // ExternalException after that is only logged.
                    Clipboard.SetDataObject(text.ToString(), true, 10, 100);
                }
                catch (ExternalException exception)
                {
                    Log.Warn(exception, Resources.GRID_VIEW_COPY_ERROR, exception.Message);
                }
            }
        }

        /// <summary>Handles the Click event of the ExportToExcelToolStripMenuItem control.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void ExportToExcelToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (this.saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // The export creates grouped output with column headers and opens the file
                // afterwards.
                XLExport exporter = new XLExport();
                exporter.CreateGroups = true;
                exporter.ShowColumnHeaders = true;
                exporter.OpenAfterExport = true;

                try
                {
                    this.gridEvents.ResetVisibleIndexes();
                    // The third argument is the product name with "DM " and all spaces removed,
                    // plus ".xls". For example, "DM Foo Bar" becomes "FooBar.xls".
                    exporter.ExportFile(this.gridEvents, this.saveFileDialog.FileName, ProductInfo.ProductName.Replace("DM ", string.Empty).Replace(" ", string.Empty) + ".xls");
                }
                catch (IOException exception)
                {
                    // An IOException from the export is logged, and its message is shown to the
                    // user through the host.
                    Log.Error(exception, Resources.GRIDVIEW_ERROR_EXCEL_FILE_NAME_ALREADY_EXISTS, exception.Message);
                    this.pluginHost.ShowMessage(true, exception.Message, Resources.ERROR, HostMessageType.SystemError);
                }
            }
        }

        /// <summary>Handles the Click event of the ExpandAllToolStripMenuItem control.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void ExpandAllToolStripMenuItemClick(object sender, EventArgs e)
        {
            this.ExpandOrCollapseGroups(this.gridEvents.Groups, true);
        }

        /// <summary>Handles the Click event of the CollapseAllToolStripMenuItem control.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void CollapseAllToolStripMenuItemClick(object sender, EventArgs e)
        {
            this.ExpandOrCollapseGroups(this.gridEvents.Groups, false);
        }

        /// <summary>Handles the double click event of the gridEvents control.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">
        ///   The <see cref="System.EventArgs" /> instance containing the event data.
        /// </param>
        private void GridEventsDoubleClick(object sender, EventArgs e)
        {
            if (this.gridEvents.SelectedElements.Count > 0)
            {
                // Only the first selected element is used. Directory cells open their folder and
                // file cells open their file; for a deleted item LaunchExplorer opens the nearest
                // folder that still exists.
                var selectedDirectory = this.gridEvents.SelectedElements[0] as DirectoryCell;
                if (selectedDirectory != null)
                {
                    LaunchExplorer(selectedDirectory.DirectoryPath);
                }
                else
                {
                    var selectedFile = this.gridEvents.SelectedElements[0] as FileCell;
                    if (selectedFile != null)
                    {
                        LaunchExplorer(selectedFile.FilePath);
                    }
                }
            }
        }

        /// <summary>Handles the KeyUp event of the gridEvents control.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs" /> instance containing the event data.</param>
        private void GridEventsKeyUp(object sender, KeyEventArgs e)
        {
            // Ctrl+C triggers the copy menu item's click, which reuses its clipboard logic.
            if (e.Control)
            {
                if (e.KeyCode == Keys.C)
                {
                    this.copyToolStripMenuItem.PerformClick();
                    return;
                }
            }

            // Enter opens the selected item exactly as a double-click does.
            if (e.KeyCode == Keys.Enter)
            {
                this.GridEventsDoubleClick(sender, EventArgs.Empty);
                return;
            }

            // PageUp and PageDown jump to the first and last row rather than scrolling one page.
            if (e.KeyCode == Keys.PageUp)
            {
                this.gridEvents.ScrollToFirstRow();
                return;
            }

            if (e.KeyCode == Keys.PageDown)
            {
                this.gridEvents.ScrollToLastRow();
            }
        }

        /// <summary>Gridviews the item drag.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.ItemDragEventArgs" /> instance containing the event data.</param>
        private void GridEventsItemDrag(object sender, ItemDragEventArgs e)
        {
            // The drag carries only file cells; directory and other cells in the selection are
            // ignored.
            IList<TreeListElement> elements = e.Item as IList<TreeListElement>;
            var files = new StringCollection();

            foreach (var element in
                elements.Where(element => element is FileCell))
            {
                // to avoid folder item, as if it were a file when we drag it.
                var file = element as FileCell;
                if (file != null)
                {
                    // A path that starts with two separators, a UNC path, is accepted without an
                    // existence check. Local paths are added only if the file still exists, so
                    // deleted files are left out.
                    if ((file.FilePath.StartsWith(Path.DirectorySeparatorChar + Path.DirectorySeparatorChar.ToString(),
                                                  StringComparison.Ordinal)) 
                        || File.Exists(file.FilePath) || System.IO.File.Exists(file.FilePath))
                    {
                        // A file selected in several rows is added once.
                        if (!files.Contains(file.FilePath))
                        {
                            files.Add(file.FilePath);
                        }
                    }
                }
            }
            if (files.Count > 0)
            {
                var data = new DataObject();
                data.SetFileDropList(files);
                // Files are offered as a file drop list with copy as the only effect. With no
                // usable file, no drag starts.
                this.DoDragDrop(data, DragDropEffects.Copy);
            }
        }

        /// <summary>Handles the Click event of the ButtonUnlock.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void ButtonUnlockClick(object sender, EventArgs e)
        {
            // When locked, the unlock dialog is shown and the license is checked again, so the
            // grid appears at once if unlocking succeeded.
            if (!LockUnlock())
            {
                pluginHost.ShowUnlockDialog(PluginName, FeatureId);
                LockUnlock();
            }
        }

        /// <summary>Handles the Tick event of the TimerUpdate.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void TimerUpdateTick(object sender, EventArgs e)
        {
            // An idle tick costs only this count check.
            if (this.eventQueue.Count > 0)
            {
                if (this.timerUpdate != null)
                {
                    // The timer is stopped while draining, because Application.DoEvents below
                    // would otherwise let further ticks run this handler again inside itself.
                    this.timerUpdate.Stop();
                }
                MonitoringEventArgs eventDetail;
                int buildingCounter = 0;
                // Events enqueued during draining are picked up by the same loop, so a burst is
                // handled in one pass. Cancellation ends the loop.
                while (!this.internalCancelToken.IsCancellationRequested && this.eventQueue.Count > 0)
                {
                    if (this.eventQueue.TryDequeue(out eventDetail))
                    {
                        buildingCounter++;
                        this.AppendLog(eventDetail);
                        // Refreshes when the queue runs dry or after more than
                        // RefreshQueuedEventsAfter rows. With 250 queued events and none arriving,
                        // the grid refreshes at row 101, again at row 202 after the counter reset,
                        // and at row 250.
                        if (this.eventQueue.Count == 0 || buildingCounter > RefreshQueuedEventsAfter)
                        {
                            this.RefreshGrid();
                        }
                    }

                    // Both thresholds are 100, so the counter resets right after each mid-batch
                    // refresh, and queued UI messages are processed before continuing.
                    if (buildingCounter > GridRowsPerUiTick)
                    {
                        buildingCounter = 0;
                        Application.DoEvents();
                    }
                }
                // The timer is restarted only while the form is still open.
                if (this.timerUpdate != null && !this.internalCancelToken.IsCancellationRequested)
                {
                    this.timerUpdate.Start();
                }
            }
        }

        /// <summary>Handles the lock state.</summary>
        /// <returns>If it's unlocked</returns>
        private bool LockUnlock()
        {
            // The license is checked against the unlock keys file with PluginName and FeatureId on
            // every call; the result is not cached.
            bool isUnLocked = LicenseChecker.VerifyLicenseFile(PathHelper.UnlockKeysFile, PluginName, FeatureId);

            // When locked, the grid is hidden, the unlock button is shown, and every context menu
            // item is disabled.
            this.gridEvents.Visible = isUnLocked;
            this.buttonUnlock.Visible = isUnLocked ? false : true;

            foreach (ToolStripItem item in this.contextMenuStripGrid.Items)
            {
                item.Enabled = isUnLocked;
            }

            return isUnLocked;
        }

        /// <summary>Locales the grid.</summary>
        private void LocalizeGrid()
        {
            // Runs after InitializeComponent so that these resource strings replace the designer's
            // fixed texts.
            this.gridEvents.ChooseGridColumnsMenuItemText = Resources.CHOOSE_GRID_COLUMNS;
            this.gridEvents.HideGroupBoxMenuItemText = Resources.HIDE_GROUP_BOX;
            this.gridEvents.ShowGroupBoxMenuItemText = Resources.SHOW_GROUP_BOX;
            this.gridEvents.BusyWaitText = Resources.LOADING;
            this.gridEvents.GroupBoxText = Resources.GROUP_BOX;
            this.gridImageColumnEvent.TextNonDisplay = Resources.COLOR;
            this.gridColumnEvent.Text = Resources.EVENT;
            this.gridColumnDirectory.Text = Resources.DIRECTORY;
            this.gridDateTimeColumnTime.Text = Resources.TIME;
            this.gridColumnPath.Text = Resources.PATH;
            this.gridColumnFile.Text = Resources.FILE_NAME;
            this.gridColumnOldPath.Text = Resources.OLD_PATH;
            this.gridColumnOldFile.Text = Resources.OLD_FILE_NAME;
            this.gridColumnUser.Text = Resources.USER;
            this.gridColumnProcess.Text = Resources.PROCESS;
            this.gridColumnMachine.Text = Resources.MACHINE_NAME;
            this.gridColumnIpAddress.Text = Resources.IP_ADDRESS;
            this.gridColumnSize.Text = Resources.FILE_SIZE;
        }

        /// <summary>Expands the or collapse groups.</summary>
        /// <param name="groups">The groups.</param>
        /// <param name="expand">if set to <c>true</c> [expand].</param>
        private void ExpandOrCollapseGroups(TreeListGroupCollection groups, bool expand)
        {
            // Recurses through nested groups and sets every group at each level. Nothing changes
            // when the grid is not grouped.
            if (this.gridEvents.IsGrouped)
            {
                foreach (TreeListGroup group in groups)
                {
                    group.IsExpanded = expand;
                    if (group.Children.Count > 0)
                    {
                        this.ExpandOrCollapseGroups(group.Children, expand);
                    }
                }
            }
        }

        #endregion


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// True if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Disposing the container releases the components registered with it, such as the
            // timer, the image list and the context menu.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GridLogView));
            SYSALIN.Controls.Grid.Render.VistaTreeListRenderer vistaTreeListRenderer = new SYSALIN.Controls.Grid.Render.VistaTreeListRenderer();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStripGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.exportToExcelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.expandAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.collapseAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.buttonUnlock = new System.Windows.Forms.Button();
            this.timerUpdate = new System.Windows.Forms.Timer(this.components);
            this.globalTextFilterControl = new SYSALIN.Controls.Grid.Filter.GlobalTextFilterControl();
            this.gridEvents = new SYSALIN.Controls.Grid.TreeListView();
            this.gridImageColumnEvent = new SYSALIN.Controls.Grid.Columns.TreeListImageColumn();
            this.gridColumnEvent = new SYSALIN.Controls.Grid.Data.TreeListColumn();
            this.gridColumnDirectory = new SYSALIN.Controls.Grid.Data.TreeListColumn();
            this.gridDateTimeColumnTime = new SYSALIN.Controls.Grid.Columns.TreeListDateTimeColumn();
            this.gridColumnPath = new SYSALIN.Controls.Grid.Data.TreeListColumn();
            this.gridColumnFile = new SYSALIN.Controls.Grid.Data.TreeListColumn();
            this.gridColumnSize = new SYSALIN.Controls.Grid.Data.TreeListColumn();
            this.gridColumnOldPath = new SYSALIN.Controls.Grid.Data.TreeListColumn();
            this.gridColumnOldFile = new SYSALIN.Controls.Grid.Data.TreeListColumn();
            this.gridColumnUser = new SYSALIN.Controls.Grid.Data.TreeListColumn();
            this.gridColumnProcess = new SYSALIN.Controls.Grid.Data.TreeListColumn();
            this.gridColumnMachine = new SYSALIN.Controls.Grid.Data.TreeListColumn();
            this.gridColumnIpAddress = new SYSALIN.Controls.Grid.Data.TreeListColumn();
            this.contextMenuStripGrid.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "directory-add");
            this.imageList.Images.SetKeyName(1, "directory-delete");
            this.imageList.Images.SetKeyName(2, "directory-edit");
            this.imageList.Images.SetKeyName(3, "file-add");
            this.imageList.Images.SetKeyName(4, "file-delete");
            this.imageList.Images.SetKeyName(5, "file-edit");
            this.imageList.Images.SetKeyName(6, "file-rename");
            // 
            // contextMenuStripGrid
            // 
            resources.ApplyResources(this.contextMenuStripGrid, "contextMenuStripGrid");
            this.contextMenuStripGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportToExcelToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.clearToolStripMenuItem,
            this.expandAllToolStripMenuItem,
            this.collapseAllToolStripMenuItem});
            this.contextMenuStripGrid.Name = "contextMenuStripGrid";
            this.contextMenuStripGrid.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.contextMenuStripGrid.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuStripGridOpening);
            // 
            // exportToExcelToolStripMenuItem
            // 
            resources.ApplyResources(this.exportToExcelToolStripMenuItem, "exportToExcelToolStripMenuItem");
            this.exportToExcelToolStripMenuItem.Image = global::SyroNor.DirectoryMonitor.Plugin.GridLog.Properties.Resources.row;
            this.exportToExcelToolStripMenuItem.Name = "exportToExcelToolStripMenuItem";
            this.exportToExcelToolStripMenuItem.Click += new System.EventHandler(this.ExportToExcelToolStripMenuItemClick);
            // 
            // copyToolStripMenuItem
            // 
            resources.ApplyResources(this.copyToolStripMenuItem, "copyToolStripMenuItem");
            this.copyToolStripMenuItem.Image = global::SyroNor.DirectoryMonitor.Plugin.GridLog.Properties.Resources.copy;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.CopyToolStripMenuItemClick);
            // 
            // clearToolStripMenuItem
            // 
            resources.ApplyResources(this.clearToolStripMenuItem, "clearToolStripMenuItem");
            this.clearToolStripMenuItem.Image = global::SyroNor.DirectoryMonitor.Plugin.GridLog.Properties.Resources.cut;
            this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
            this.clearToolStripMenuItem.Click += new System.EventHandler(this.ClearToolStripMenuItemClick);
            // 
            // expandAllToolStripMenuItem
            // 
            resources.ApplyResources(this.expandAllToolStripMenuItem, "expandAllToolStripMenuItem");
            this.expandAllToolStripMenuItem.Image = global::SyroNor.DirectoryMonitor.Plugin.GridLog.Properties.Resources.expand;
            this.expandAllToolStripMenuItem.Name = "expandAllToolStripMenuItem";
            this.expandAllToolStripMenuItem.Click += new System.EventHandler(this.ExpandAllToolStripMenuItemClick);
            // 
            // collapseAllToolStripMenuItem
            // 
            resources.ApplyResources(this.collapseAllToolStripMenuItem, "collapseAllToolStripMenuItem");
            this.collapseAllToolStripMenuItem.Image = global::SyroNor.DirectoryMonitor.Plugin.GridLog.Properties.Resources.collapse;
            this.collapseAllToolStripMenuItem.Name = "collapseAllToolStripMenuItem";
            this.collapseAllToolStripMenuItem.Click += new System.EventHandler(this.CollapseAllToolStripMenuItemClick);
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "xls";
            resources.ApplyResources(this.saveFileDialog, "saveFileDialog");
            // 
            // buttonUnlock
            // 
            resources.ApplyResources(this.buttonUnlock, "buttonUnlock");
            this.buttonUnlock.Image = global::SyroNor.DirectoryMonitor.Plugin.GridLog.Properties.Resources.lock_open;
            this.buttonUnlock.Name = "buttonUnlock";
            this.buttonUnlock.UseVisualStyleBackColor = true;
            this.buttonUnlock.Click += new System.EventHandler(this.ButtonUnlockClick);
            // 
            // timerUpdate
            // 
            this.timerUpdate.Enabled = true;
            this.timerUpdate.Interval = 500;
            this.timerUpdate.Tick += new System.EventHandler(this.TimerUpdateTick);
            // 
            // globalTextFilterControl
            // 
            resources.ApplyResources(this.globalTextFilterControl, "globalTextFilterControl");
            this.globalTextFilterControl.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(185)))));
            this.globalTextFilterControl.BorderColorLeft = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(185)))));
            this.globalTextFilterControl.BorderColorRight = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(185)))));
            this.globalTextFilterControl.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(185)))));
            this.globalTextFilterControl.FocusBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.globalTextFilterControl.Name = "globalTextFilterControl";
            this.globalTextFilterControl.TreeList = this.gridEvents;
            // 
            // gridEvents
            // 
            resources.ApplyResources(this.gridEvents, "gridEvents");
            this.gridEvents.AllowDrag = false;
            this.gridEvents.AllowReorderColumns = false;
            this.gridEvents.AllowResizeColumns = true;
            this.gridEvents.AllowResizeRows = true;
            this.gridEvents.AllowSort = true;
            this.gridEvents.AlphaBackColor = 0;
            this.gridEvents.AlternatingRowColor = System.Drawing.Color.Empty;
            this.gridEvents.AutoSortWhenRowsAdded = false;
            this.gridEvents.BackColorContent = System.Drawing.Color.White;
            this.gridEvents.BusyWaitImage = ((System.Drawing.Image)(resources.GetObject("gridEvents.BusyWaitImage")));
            this.gridEvents.BusyWaitText = "Loading...";
            this.gridEvents.ChildRowIndent = 25;
            this.gridEvents.ColumnAdjustMode = SYSALIN.Controls.Grid.Data.ColumnAdjustMode.AdjustVisible;
            this.gridEvents.ColumnHeadersHeight = 22;
            this.gridEvents.Columns.Add(this.gridImageColumnEvent);
            this.gridEvents.Columns.Add(this.gridColumnEvent);
            this.gridEvents.Columns.Add(this.gridColumnDirectory);
            this.gridEvents.Columns.Add(this.gridDateTimeColumnTime);
            this.gridEvents.Columns.Add(this.gridColumnPath);
            this.gridEvents.Columns.Add(this.gridColumnFile);
            this.gridEvents.Columns.Add(this.gridColumnSize);
            this.gridEvents.Columns.Add(this.gridColumnOldPath);
            this.gridEvents.Columns.Add(this.gridColumnOldFile);
            this.gridEvents.Columns.Add(this.gridColumnUser);
            this.gridEvents.Columns.Add(this.gridColumnProcess);
            this.gridEvents.Columns.Add(this.gridColumnMachine);
            this.gridEvents.Columns.Add(this.gridColumnIpAddress);
            this.gridEvents.Cursor = System.Windows.Forms.Cursors.Default;
            this.gridEvents.FixedColumnCount = 0;
            this.gridEvents.FontColumnHeader = new System.Drawing.Font("Tahoma", 11.25F);
            this.gridEvents.ForeColor = System.Drawing.Color.Black;
            this.gridEvents.GridLineColorHorizontal = System.Drawing.SystemColors.InactiveBorder;
            this.gridEvents.GridLineColorVertical = System.Drawing.SystemColors.InactiveBorder;
            this.gridEvents.GridLines = SYSALIN.Controls.Grid.Render.GridLines.Both;
            this.gridEvents.GroupBoxHeight = 50;
            this.gridEvents.GroupBoxText = "Drag a column header here to group by that column";
            this.gridEvents.GroupHeight = 26;
            this.gridEvents.HoverBackColor = System.Drawing.SystemColors.HotTrack;
            this.gridEvents.MultiSelect = true;
            this.gridEvents.Name = "gridEvents";
            this.gridEvents.ParentForm = null;
            this.gridEvents.RangeSelect = true;
            vistaTreeListRenderer.BackColorColumnDragFrom = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            vistaTreeListRenderer.BackColorColumnDragTo = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            vistaTreeListRenderer.BackColorColumnHeaderFrom = System.Drawing.Color.White;
            vistaTreeListRenderer.BackColorColumnHeaderTo = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            vistaTreeListRenderer.BackColorColumnHoverFrom = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(246)))), ((int)(((byte)(254)))));
            vistaTreeListRenderer.BackColorColumnHoverTo = System.Drawing.Color.FromArgb(((int)(((byte)(193)))), ((int)(((byte)(228)))), ((int)(((byte)(252)))));
            vistaTreeListRenderer.BackColorColumnSortedFrom = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(246)))), ((int)(((byte)(189)))));
            vistaTreeListRenderer.BackColorColumnSortedTo = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(242)))), ((int)(((byte)(160)))));
            vistaTreeListRenderer.BackColorElementSelectedFrom = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            vistaTreeListRenderer.BackColorElementSelectedTo = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            vistaTreeListRenderer.BackColorGroupBox = System.Drawing.Color.LightGray;
            vistaTreeListRenderer.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            vistaTreeListRenderer.BorderColorDragColumn = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(205)))), ((int)(((byte)(205)))));
            vistaTreeListRenderer.BorderColorHover = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(228)))), ((int)(((byte)(252)))));
            vistaTreeListRenderer.ColorMoveIndicator = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            vistaTreeListRenderer.ColorResizeIndicator = System.Drawing.Color.Black;
            vistaTreeListRenderer.UseSelectionBackColor = true;
            this.gridEvents.Renderer = vistaTreeListRenderer;
            this.gridEvents.RenderType = SYSALIN.Controls.Common.EnRenderType.Vista;
            this.gridEvents.RowContextMenu = this.contextMenuStripGrid;
            this.gridEvents.RowHeadersWidth = 20;
            this.gridEvents.RowHeight = 22;
            this.gridEvents.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.gridEvents.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            this.gridEvents.SelectionType = SYSALIN.Controls.Grid.Data.SelectionType.Cell;
            this.gridEvents.ShowBorder = true;
            this.gridEvents.ShowColumnHeaders = true;
            this.gridEvents.ShowFilterRow = true;
            this.gridEvents.ShowGroupBox = true;
            this.gridEvents.ShowHeaderSelection = true;
            this.gridEvents.ShowRowCountInGroupHeaders = true;
            this.gridEvents.ShowRowHeaders = true;
            this.gridEvents.ShowSelection = true;
            this.gridEvents.ShowSelectionBorder = true;
            this.gridEvents.ShowSummaryRow = true;
            this.gridEvents.SummaryRowHeight = 22;
            this.gridEvents.TreeColumn = this.gridImageColumnEvent;
            this.gridEvents.TreeMode = false;
            this.gridEvents.WheelDelta = 120;
            this.gridEvents.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.GridEventsItemDrag);
            this.gridEvents.DoubleClick += new System.EventHandler(this.GridEventsDoubleClick);
            this.gridEvents.KeyUp += new System.Windows.Forms.KeyEventHandler(this.GridEventsKeyUp);
            // 
            // gridImageColumnEvent
            // 
            this.gridImageColumnEvent.AlignCellHorizontal = System.Drawing.StringAlignment.Near;
            this.gridImageColumnEvent.AlignCellVertical = System.Drawing.StringAlignment.Center;
            this.gridImageColumnEvent.AlignHeaderHorizontal = System.Drawing.StringAlignment.Near;
            this.gridImageColumnEvent.AlignHeaderVertical = System.Drawing.StringAlignment.Center;
            this.gridImageColumnEvent.AllowEdit = false;
            this.gridImageColumnEvent.AllowResize = true;
            this.gridImageColumnEvent.ColumnImage = null;
            this.gridImageColumnEvent.DataPropertyName = null;
            this.gridImageColumnEvent.Filter = null;
            this.gridImageColumnEvent.FormatString = "";
            this.gridImageColumnEvent.Grouped = false;
            this.gridImageColumnEvent.GroupLevel = 0;
            this.gridImageColumnEvent.HeaderFormatFlags = System.Drawing.StringFormatFlags.NoClip;
            this.gridImageColumnEvent.MinWidth = 23;
            this.gridImageColumnEvent.Name = "gridImageColumnEvent";
            this.gridImageColumnEvent.ShowCellSelection = false;
            this.gridImageColumnEvent.SortDirection = System.Windows.Forms.SortOrder.None;
            this.gridImageColumnEvent.Text = null;
            this.gridImageColumnEvent.TextNonDisplay = "Color";
            this.gridImageColumnEvent.Visible = true;
            this.gridImageColumnEvent.Width = 23;
            this.gridImageColumnEvent.WordWrap = false;
            // 
            // gridColumnEvent
            // 
            this.gridColumnEvent.AlignCellHorizontal = System.Drawing.StringAlignment.Near;
            this.gridColumnEvent.AlignCellVertical = System.Drawing.StringAlignment.Center;
            this.gridColumnEvent.AlignHeaderHorizontal = System.Drawing.StringAlignment.Near;
            this.gridColumnEvent.AlignHeaderVertical = System.Drawing.StringAlignment.Center;
            this.gridColumnEvent.AllowEdit = false;
            this.gridColumnEvent.AllowResize = true;
            this.gridColumnEvent.ColumnImage = null;
            this.gridColumnEvent.DataPropertyName = null;
            this.gridColumnEvent.Filter = null;
            this.gridColumnEvent.FormatString = "";
            this.gridColumnEvent.Grouped = false;
            this.gridColumnEvent.GroupLevel = 0;
            this.gridColumnEvent.HeaderFormatFlags = System.Drawing.StringFormatFlags.NoClip;
            this.gridColumnEvent.MinWidth = 23;
            this.gridColumnEvent.Name = "gridColumnEvent";
            this.gridColumnEvent.ShowCellSelection = false;
            this.gridColumnEvent.SortDirection = System.Windows.Forms.SortOrder.None;
            this.gridColumnEvent.Text = "Event";
            this.gridColumnEvent.TextNonDisplay = null;
            this.gridColumnEvent.Visible = true;
            this.gridColumnEvent.Width = 120;
            this.gridColumnEvent.WordWrap = false;
            // 
            // gridColumnDirectory
            // 
            this.gridColumnDirectory.AlignCellHorizontal = System.Drawing.StringAlignment.Near;
            this.gridColumnDirectory.AlignCellVertical = System.Drawing.StringAlignment.Center;
            this.gridColumnDirectory.AlignHeaderHorizontal = System.Drawing.StringAlignment.Near;
            this.gridColumnDirectory.AlignHeaderVertical = System.Drawing.StringAlignment.Center;
            this.gridColumnDirectory.AllowEdit = false;
            this.gridColumnDirectory.AllowResize = true;
            this.gridColumnDirectory.ColumnImage = null;
            this.gridColumnDirectory.DataPropertyName = null;
            this.gridColumnDirectory.Filter = null;
            this.gridColumnDirectory.FormatString = "";
            this.gridColumnDirectory.Grouped = false;
            this.gridColumnDirectory.GroupLevel = 0;
            this.gridColumnDirectory.HeaderFormatFlags = System.Drawing.StringFormatFlags.NoClip;
            this.gridColumnDirectory.MinWidth = 23;
            this.gridColumnDirectory.Name = "gridColumnDirectory";
            this.gridColumnDirectory.ShowCellSelection = false;
            this.gridColumnDirectory.SortDirection = System.Windows.Forms.SortOrder.None;
            this.gridColumnDirectory.Text = "Directory";
            this.gridColumnDirectory.TextNonDisplay = null;
            this.gridColumnDirectory.Visible = true;
            this.gridColumnDirectory.Width = 250;
            this.gridColumnDirectory.WordWrap = false;
            // 
            // gridDateTimeColumnTime
            // 
            this.gridDateTimeColumnTime.AlignCellHorizontal = System.Drawing.StringAlignment.Near;
            this.gridDateTimeColumnTime.AlignCellVertical = System.Drawing.StringAlignment.Center;
            this.gridDateTimeColumnTime.AlignHeaderHorizontal = System.Drawing.StringAlignment.Near;
            this.gridDateTimeColumnTime.AlignHeaderVertical = System.Drawing.StringAlignment.Center;
            this.gridDateTimeColumnTime.AllowEdit = false;
            this.gridDateTimeColumnTime.AllowResize = true;
            this.gridDateTimeColumnTime.ColumnImage = null;
            this.gridDateTimeColumnTime.DataPropertyName = null;
            this.gridDateTimeColumnTime.Filter = null;
            this.gridDateTimeColumnTime.FormatString = "";
            this.gridDateTimeColumnTime.Grouped = false;
            this.gridDateTimeColumnTime.GroupLevel = 0;
            this.gridDateTimeColumnTime.HeaderFormatFlags = System.Drawing.StringFormatFlags.NoClip;
            this.gridDateTimeColumnTime.MinWidth = 23;
            this.gridDateTimeColumnTime.Name = "gridDateTimeColumnTime";
            this.gridDateTimeColumnTime.ShowCellSelection = false;
            this.gridDateTimeColumnTime.SortDirection = System.Windows.Forms.SortOrder.None;
            this.gridDateTimeColumnTime.Text = "Time";
            this.gridDateTimeColumnTime.TextNonDisplay = null;
            this.gridDateTimeColumnTime.Visible = true;
            this.gridDateTimeColumnTime.Width = 200;
            this.gridDateTimeColumnTime.WordWrap = false;
            // 
            // gridColumnPath
            // 
            this.gridColumnPath.AlignCellHorizontal = System.Drawing.StringAlignment.Near;
            this.gridColumnPath.AlignCellVertical = System.Drawing.StringAlignment.Center;
            this.gridColumnPath.AlignHeaderHorizontal = System.Drawing.StringAlignment.Near;
            this.gridColumnPath.AlignHeaderVertical = System.Drawing.StringAlignment.Center;
            this.gridColumnPath.AllowEdit = false;
            this.gridColumnPath.AllowResize = true;
            this.gridColumnPath.ColumnImage = null;
            this.gridColumnPath.DataPropertyName = null;
            this.gridColumnPath.Filter = null;
            this.gridColumnPath.FormatString = "";
            this.gridColumnPath.Grouped = false;
            this.gridColumnPath.GroupLevel = 0;
            this.gridColumnPath.HeaderFormatFlags = System.Drawing.StringFormatFlags.NoClip;
            this.gridColumnPath.MinWidth = 23;
            this.gridColumnPath.Name = "gridColumnPath";
            this.gridColumnPath.ShowCellSelection = false;
            this.gridColumnPath.SortDirection = System.Windows.Forms.SortOrder.None;
            this.gridColumnPath.Text = "Path";
            this.gridColumnPath.TextNonDisplay = null;
            this.gridColumnPath.Visible = true;
            this.gridColumnPath.Width = 150;
            this.gridColumnPath.WordWrap = false;
            // 
            // gridColumnFile
            // 
            this.gridColumnFile.AlignCellHorizontal = System.Drawing.StringAlignment.Near;
            this.gridColumnFile.AlignCellVertical = System.Drawing.StringAlignment.Center;
            this.gridColumnFile.AlignHeaderHorizontal = System.Drawing.StringAlignment.Near;
            this.gridColumnFile.AlignHeaderVertical = System.Drawing.StringAlignment.Center;
            this.gridColumnFile.AllowEdit = false;
            this.gridColumnFile.AllowResize = true;
            this.gridColumnFile.ColumnImage = null;
            this.gridColumnFile.DataPropertyName = null;
            this.gridColumnFile.Filter = null;
            this.gridColumnFile.FormatString = "";
            this.gridColumnFile.Grouped = false;
            this.gridColumnFile.GroupLevel = 0;
            this.gridColumnFile.HeaderFormatFlags = System.Drawing.StringFormatFlags.NoClip;
            this.gridColumnFile.MinWidth = 23;
            this.gridColumnFile.Name = "gridColumnFile";
            this.gridColumnFile.ShowCellSelection = false;
            this.gridColumnFile.SortDirection = System.Windows.Forms.SortOrder.None;
            this.gridColumnFile.Text = "File Name";
            this.gridColumnFile.TextNonDisplay = null;
            this.gridColumnFile.Visible = true;
            this.gridColumnFile.Width = 150;
            this.gridColumnFile.WordWrap = false;
            // 
            // gridColumnSize
            // 
            this.gridColumnSize.AlignCellHorizontal = System.Drawing.StringAlignment.Near;
            this.gridColumnSize.AlignCellVertical = System.Drawing.StringAlignment.Center;
            this.gridColumnSize.AlignHeaderHorizontal = System.Drawing.StringAlignment.Near;
            this.gridColumnSize.AlignHeaderVertical = System.Drawing.StringAlignment.Center;
            this.gridColumnSize.AllowEdit = false;
            this.gridColumnSize.AllowResize = true;
            this.gridColumnSize.ColumnImage = null;
            this.gridColumnSize.DataPropertyName = null;
            this.gridColumnSize.Filter = null;
            this.gridColumnSize.FormatString = "";
            this.gridColumnSize.Grouped = false;
            this.gridColumnSize.GroupLevel = 0;
            this.gridColumnSize.HeaderFormatFlags = System.Drawing.StringFormatFlags.NoClip;
            this.gridColumnSize.MinWidth = 23;
            this.gridColumnSize.Name = "gridColumnSize";
            this.gridColumnSize.ShowCellSelection = false;
            this.gridColumnSize.SortDirection = System.Windows.Forms.SortOrder.None;
            this.gridColumnSize.Text = "Size";
            this.gridColumnSize.TextNonDisplay = null;
            this.gridColumnSize.Visible = true;
            this.gridColumnSize.Width = 75;
            this.gridColumnSize.WordWrap = false;
            // 
            // gridColumnOldPath
            // 
            this.gridColumnOldPath.AlignCellHorizontal = System.Drawing.StringAlignment.Near;
            this.gridColumnOldPath.AlignCellVertical = System.Drawing.StringAlignment.Center;
            this.gridColumnOldPath.AlignHeaderHorizontal = System.Drawing.StringAlignment.Near;
            this.gridColumnOldPath.AlignHeaderVertical = System.Drawing.StringAlignment.Center;
            this.gridColumnOldPath.AllowEdit = false;
            this.gridColumnOldPath.AllowResize = true;
            this.gridColumnOldPath.ColumnImage = null;
            this.gridColumnOldPath.DataPropertyName = null;
            this.gridColumnOldPath.Filter = null;
            this.gridColumnOldPath.FormatString = "";
            this.gridColumnOldPath.Grouped = false;
            this.gridColumnOldPath.GroupLevel = 0;
            this.gridColumnOldPath.HeaderFormatFlags = System.Drawing.StringFormatFlags.NoClip;
            this.gridColumnOldPath.MinWidth = 23;
            this.gridColumnOldPath.Name = "gridColumnOldPath";
            this.gridColumnOldPath.ShowCellSelection = false;
            this.gridColumnOldPath.SortDirection = System.Windows.Forms.SortOrder.None;
            this.gridColumnOldPath.Text = "Old Path";
            this.gridColumnOldPath.TextNonDisplay = "";
            this.gridColumnOldPath.Visible = true;
            this.gridColumnOldPath.Width = 150;
            this.gridColumnOldPath.WordWrap = false;
            // 
            // gridColumnOldFile
            // 
            this.gridColumnOldFile.AlignCellHorizontal = System.Drawing.StringAlignment.Near;
            this.gridColumnOldFile.AlignCellVertical = System.Drawing.StringAlignment.Center;
            this.gridColumnOldFile.AlignHeaderHorizontal = System.Drawing.StringAlignment.Near;
            this.gridColumnOldFile.AlignHeaderVertical = System.Drawing.StringAlignment.Center;
            this.gridColumnOldFile.AllowEdit = false;
            this.gridColumnOldFile.AllowResize = true;
            this.gridColumnOldFile.ColumnImage = null;
            this.gridColumnOldFile.DataPropertyName = null;
            this.gridColumnOldFile.Filter = null;
            this.gridColumnOldFile.FormatString = "";
            this.gridColumnOldFile.Grouped = false;
            this.gridColumnOldFile.GroupLevel = 0;
            this.gridColumnOldFile.HeaderFormatFlags = System.Drawing.StringFormatFlags.NoClip;
            this.gridColumnOldFile.MinWidth = 23;
            this.gridColumnOldFile.Name = "gridColumnOldFile";
            this.gridColumnOldFile.ShowCellSelection = false;
            this.gridColumnOldFile.SortDirection = System.Windows.Forms.SortOrder.None;
            this.gridColumnOldFile.Text = "Old File Name";
            this.gridColumnOldFile.TextNonDisplay = null;
            this.gridColumnOldFile.Visible = true;
            this.gridColumnOldFile.Width = 150;
            this.gridColumnOldFile.WordWrap = false;
            // 
            // gridColumnUser
            // 
            this.gridColumnUser.AlignCellHorizontal = System.Drawing.StringAlignment.Near;
            this.gridColumnUser.AlignCellVertical = System.Drawing.StringAlignment.Center;
            this.gridColumnUser.AlignHeaderHorizontal = System.Drawing.StringAlignment.Near;
            this.gridColumnUser.AlignHeaderVertical = System.Drawing.StringAlignment.Center;
            this.gridColumnUser.AllowEdit = false;
            this.gridColumnUser.AllowResize = true;
            this.gridColumnUser.ColumnImage = null;
            this.gridColumnUser.DataPropertyName = null;
            this.gridColumnUser.Filter = null;
            this.gridColumnUser.FormatString = "";
            this.gridColumnUser.Grouped = false;
            this.gridColumnUser.GroupLevel = 0;
            this.gridColumnUser.HeaderFormatFlags = System.Drawing.StringFormatFlags.NoClip;
            this.gridColumnUser.MinWidth = 23;
            this.gridColumnUser.Name = "gridColumnUser";
            this.gridColumnUser.ShowCellSelection = false;
            this.gridColumnUser.SortDirection = System.Windows.Forms.SortOrder.None;
            this.gridColumnUser.Text = "User";
            this.gridColumnUser.TextNonDisplay = null;
            this.gridColumnUser.Visible = true;
            this.gridColumnUser.Width = 100;
            this.gridColumnUser.WordWrap = false;
            // 
            // gridColumnProcess
            // 
            this.gridColumnProcess.AlignCellHorizontal = System.Drawing.StringAlignment.Near;
            this.gridColumnProcess.AlignCellVertical = System.Drawing.StringAlignment.Center;
            this.gridColumnProcess.AlignHeaderHorizontal = System.Drawing.StringAlignment.Near;
            this.gridColumnProcess.AlignHeaderVertical = System.Drawing.StringAlignment.Center;
            this.gridColumnProcess.AllowEdit = false;
            this.gridColumnProcess.AllowResize = true;
            this.gridColumnProcess.ColumnImage = null;
            this.gridColumnProcess.DataPropertyName = null;
            this.gridColumnProcess.Filter = null;
            this.gridColumnProcess.FormatString = "";
            this.gridColumnProcess.Grouped = false;
            this.gridColumnProcess.GroupLevel = 0;
            this.gridColumnProcess.HeaderFormatFlags = System.Drawing.StringFormatFlags.NoClip;
            this.gridColumnProcess.MinWidth = 23;
            this.gridColumnProcess.Name = "gridColumnProcess";
            this.gridColumnProcess.ShowCellSelection = false;
            this.gridColumnProcess.SortDirection = System.Windows.Forms.SortOrder.None;
            this.gridColumnProcess.Text = "Process";
            this.gridColumnProcess.TextNonDisplay = null;
            this.gridColumnProcess.Visible = true;
            this.gridColumnProcess.Width = 100;
            this.gridColumnProcess.WordWrap = false;
            // 
            // gridColumnMachine
            // 
            this.gridColumnMachine.AlignCellHorizontal = System.Drawing.StringAlignment.Near;
            this.gridColumnMachine.AlignCellVertical = System.Drawing.StringAlignment.Center;
            this.gridColumnMachine.AlignHeaderHorizontal = System.Drawing.StringAlignment.Near;
            this.gridColumnMachine.AlignHeaderVertical = System.Drawing.StringAlignment.Center;
            this.gridColumnMachine.AllowEdit = false;
            this.gridColumnMachine.AllowResize = true;
            this.gridColumnMachine.ColumnImage = null;
            this.gridColumnMachine.DataPropertyName = null;
            this.gridColumnMachine.Filter = null;
            this.gridColumnMachine.FormatString = "";
            this.gridColumnMachine.Grouped = false;
            this.gridColumnMachine.GroupLevel = 0;
            this.gridColumnMachine.HeaderFormatFlags = System.Drawing.StringFormatFlags.NoClip;
            this.gridColumnMachine.MinWidth = 23;
            this.gridColumnMachine.Name = "gridColumnMachine";
            this.gridColumnMachine.ShowCellSelection = false;
            this.gridColumnMachine.SortDirection = System.Windows.Forms.SortOrder.None;
            this.gridColumnMachine.Text = "Machine Name";
            this.gridColumnMachine.TextNonDisplay = null;
            this.gridColumnMachine.Visible = true;
            this.gridColumnMachine.Width = 100;
            this.gridColumnMachine.WordWrap = false;
            // 
            // gridColumnIpAddress
            // 
            this.gridColumnIpAddress.AlignCellHorizontal = System.Drawing.StringAlignment.Near;
            this.gridColumnIpAddress.AlignCellVertical = System.Drawing.StringAlignment.Center;
            this.gridColumnIpAddress.AlignHeaderHorizontal = System.Drawing.StringAlignment.Near;
            this.gridColumnIpAddress.AlignHeaderVertical = System.Drawing.StringAlignment.Center;
            this.gridColumnIpAddress.AllowEdit = false;
            this.gridColumnIpAddress.AllowResize = true;
            this.gridColumnIpAddress.ColumnImage = null;
            this.gridColumnIpAddress.DataPropertyName = null;
            this.gridColumnIpAddress.Filter = null;
            this.gridColumnIpAddress.FormatString = "";
            this.gridColumnIpAddress.Grouped = false;
            this.gridColumnIpAddress.GroupLevel = 0;
            this.gridColumnIpAddress.HeaderFormatFlags = System.Drawing.StringFormatFlags.NoClip;
            this.gridColumnIpAddress.MinWidth = 23;
            this.gridColumnIpAddress.Name = "gridColumnIpAddress";
            this.gridColumnIpAddress.ShowCellSelection = false;
            this.gridColumnIpAddress.SortDirection = System.Windows.Forms.SortOrder.None;
            this.gridColumnIpAddress.Text = "IP Address";
            this.gridColumnIpAddress.TextNonDisplay = null;
            this.gridColumnIpAddress.Visible = true;
            this.gridColumnIpAddress.Width = 100;
            this.gridColumnIpAddress.WordWrap = false;
            // 
            // GridLogView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonUnlock);
            this.Controls.Add(this.globalTextFilterControl);
            this.Controls.Add(this.gridEvents);
            this.Name = "GridLogView";
            this.Load += new System.EventHandler(this.GridLogViewLoad);
            this.contextMenuStripGrid.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The event grid. AppendLog builds each row with one cell per column, in the order set in
        /// InitializeComponent.
        /// </summary>
        private SYSALIN.Controls.Grid.TreeListView gridEvents;
        private SYSALIN.Controls.Grid.Columns.TreeListImageColumn gridImageColumnEvent;
        /// <summary>
        /// Sort key for the default newest-first order, and the value TrimGridLog uses to find the
        /// oldest rows.
        /// </summary>
        private SYSALIN.Controls.Grid.Columns.TreeListDateTimeColumn gridDateTimeColumnTime;
        private SYSALIN.Controls.Grid.Data.TreeListColumn gridColumnEvent;
        private SYSALIN.Controls.Grid.Data.TreeListColumn gridColumnUser;
        private System.Windows.Forms.ImageList imageList;
        private SYSALIN.Controls.Grid.Data.TreeListColumn gridColumnOldFile;
        private SYSALIN.Controls.Grid.Data.TreeListColumn gridColumnFile;
        private SYSALIN.Controls.Grid.Filter.GlobalTextFilterControl globalTextFilterControl;
        private SYSALIN.Controls.Grid.Data.TreeListColumn gridColumnPath;
        private SYSALIN.Controls.Grid.Data.TreeListColumn gridColumnOldPath;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripGrid;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.ToolStripMenuItem exportToExcelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearToolStripMenuItem;
        private SYSALIN.Controls.Grid.Data.TreeListColumn gridColumnDirectory;
        /// <summary>
        /// Shown in place of the grid while the plugin is locked.
        /// </summary>
        private System.Windows.Forms.Button buttonUnlock;
        /// <summary>
        /// Windows Forms timer that drains the event queue on the UI thread every 500 ms.
        /// </summary>
        private System.Windows.Forms.Timer timerUpdate;
        private SYSALIN.Controls.Grid.Data.TreeListColumn gridColumnProcess;
        private System.Windows.Forms.ToolStripMenuItem expandAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem collapseAllToolStripMenuItem;
        private SYSALIN.Controls.Grid.Data.TreeListColumn gridColumnMachine;
        private SYSALIN.Controls.Grid.Data.TreeListColumn gridColumnIpAddress;
        private SYSALIN.Controls.Grid.Data.TreeListColumn gridColumnSize;

        #region implemented abstracts
        #region IView
        /// <summary>
        /// Explicit interface member that forwards to the control's Enabled, which also gates
        /// HandleEvent and RestoreEvents.
        /// </summary>
        bool IView.Enabled
        {
            get
            {
                return Enabled;
            }
            set
            {
                Enabled = value;
            }
        }
        #endregion
        #endregion
    }
}
