/*
 * A WinForms user control that shows directory-monitoring events in a grid, one row per event. The
 * host calls RestoreEvents for a full reload and HandleEvent for a single event. Both go through
 * Invoke and end in AppendLog, which builds each row's cells in column order. The grid layout is
 * read from gridlog.xml at construction and written back when the host's form closes. On load, a
 * license check decides whether the grid or the unlock button is visible, and the context menu
 * exports, copies or clears the rows.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SYSALIN.Controls.Grid;
using SYSALIN.Controls.Grid.Cells;
using SYSALIN.Controls.Grid.Columns;
using SYSALIN.Controls.Grid.Data;
using SYSALIN.Controls.Grid.Export;
using SYSALIN.Controls.Grid.Filter;
using SYSALIN.Controls.Grid.Render;
using SyroNor.Core.Logging;
using SyroNor.Core.Plugin;
using SyroNor.Core.Plugin.Contracts;
using SyroNor.Core.Plugin.Contracts.Host;
using SyroNor.Core.Plugin.Views;
using SyroNor.DirectoryMonitor.Common;
using SyroNor.Utility;

namespace Syronor.DirectoryMonitor.Plugin.GridLog.UI
{
    /// <summary>
    ///  GridLog 控件
    /// </summary>
    public class GridLogView : UserControl, IPlugin, IView
    {
        /// <summary>
        ///  目录监控插件宿主
        /// </summary>
        private readonly IMonitoringPluginHost _host;

        /// <summary>
        /// 插件名称
        /// </summary>
        /// <returns>插件名称</returns>
        public string GetPluginName()
        {
            // This fixed name is also passed to LicenseChecker.VerifyLicenseFile and to the host's
            // unlock dialog, so changing it changes which license entry is checked.
            return "目录监控--列表插件";
        }

        /// <summary>
        ///  GridLog 控件的构造函数
        /// </summary>
        /// <param name="host">监控插件主机接口对象</param>
        public GridLogView(IMonitoringPluginHost host)
        {
            // InitializeComponent must run first, because ResourceInitialize sets texts on cp and
            // on the columns it creates.
            InitializeComponent();
            ResourceInitialize();

            _host = host;

            // The host is treated as a Form so that the grid layout can be saved when that window
            // closes.
            var frm = host as Form;
            frm.FormClosing += delegate { SaveSettings(PathHelper.AppSettingsDirectory); };
            // Loading happens after the columns exist, so cp.LoadSettings has the columns it
            // restores into.
            LoadSettings(PathHelper.AppSettingsDirectory);
        }

        /// <summary>
        ///  返回插件对应的用户控件对象
        /// </summary>
        /// <returns>最后在宿主中输出内容的用户控件</returns>
        public UserControl GetUserControl()
        {
            // The host embeds the control itself as the view.
            return this;
        }

        /// <summary>
        ///  给定集合后绘制日志列表 
        /// </summary>
        /// <param name="events">监控事件集合</param>
        public void RestoreEvents(IEnumerable<MonitoringEventArgs> events)
        {
            // Like HandleEvent, this routes the work through Invoke so that the grid is updated on
            // the control's thread.
            this.Invoke(() => RestoreLog(events));
        }

        /// <summary>
        ///  绘制单个事件内容
        /// </summary>
        /// <param name="eventDetail">监控事件详情</param>
        public void HandleEvent(MonitoringEventArgs eventDetail)
        {
            // refresh is left at true, so every single event causes a relayout, refresh,
            // regrouping and scroll to the last row.
            this.Invoke(() => AppendLog(eventDetail));
        }

        /// <summary>
        ///  加载特定的设置值
        /// </summary>
        /// <param name="settings">设置键值对集合</param>
        public void LoadSettings(IDictionary<string, object> settings)
        {
        }

        /// <summary>
        ///  绘制日志列表
        /// </summary>
        /// <param name="events">监控事件集合</param>
        public void RestoreLog(IEnumerable<MonitoringEventArgs> events)
        {
            // 停止等待
            cp.StopBusyWait();

            // 清除列表
            cp.Rows.Clear();

            // 记录性能
            var watch = Stopwatch.StartNew();

            // Rows are added with refresh set to false so that no layout pass runs per row; one
            // refresh follows the loop. events is enumerated here and again by each Count() call
            // below.
            foreach (var eventDetail in events)
                AppendLog(eventDetail, false);

            // stop the timer
            watch.Stop();

            // Timing is logged only when there were events: a warning above 20 seconds, otherwise
            // info, e.g. 5000 events in 3.2 s logs "5000 positions loaded in 3.2 seconds".
            if (events.Count() > 0)
            {
                if (watch.Elapsed.TotalSeconds > 20)
                    Log.WarnFormat("Warning. {0} positions loaded anyway after {1} seconds", events.Count(), watch.Elapsed.TotalSeconds);
                else
                    Log.InfoFormat("{0} positions loaded in {1} seconds", events.Count(), watch.Elapsed.TotalSeconds);
            }

            // One refresh and regrouping after the bulk add, then a scroll so that the newest
            // event is in view.
            cp.Refresh();
            cp.RefreshGrouping();
            cp.StopBusyWait();
            cp.ScrollToLastRow();
        }

        /// <summary>
        ///  添加日志内容
        /// </summary>
        /// <param name="eventDetail">监控事件详情</param>
        /// <param name="refresh">是否刷新</param>
        public void AppendLog(MonitoringEventArgs eventDetail, bool refresh = true)
        {
            // Layout is resumed for every row. Only the refresh path lays the grid out at once.
            cp.SuspendLayout();
            // Every branch of the switch overwrites both defaults.
            var color = Color.Transparent;
            Image img = null;

            // The event type picks an image index into imgMonitorDirCreated, whose key names are
            // set in InitializeComponent, plus a colour for the first cell. Unmatched types get
            // index 6 and white, and no branch uses index 5.
            switch (eventDetail.EventType)
            {
                case MonitoringEventType.CreateDirectory:
                    img = imgMonitorDirCreated.Images[0];
                    color = Color.Green;
                    break;

                case MonitoringEventType.CreateFile:
                    img = imgMonitorDirCreated.Images[1];
                    color = Color.Blue;
                    break;

                case MonitoringEventType.DeleteDirectory:
                    img = imgMonitorDirCreated.Images[2];
                    color = Color.Red;
                    break;

                case MonitoringEventType.MoveFile:
                    img = imgMonitorDirCreated.Images[3];
                    color = Color.Gold;
                    break;

                case MonitoringEventType.CloseFile:
                    img = imgMonitorDirCreated.Images[4];
                    color = Color.Purple;
                    break;

                default:
                    img = imgMonitorDirCreated.Images[6];
                    color = Color.White;
                    break;
            }

            // Cells match columns by position, so this method adds exactly nine cells in both
            // branches, in the order of cp.Columns. Reordering the Add calls shifts values into
            // other columns.
            var row = new TreeListRow(cp) { Tag = eventDetail.DirectoryPath };
            row.Cells.Add(new TreeListCell { BackColor = color });
            row.Cells.Add(new DirectoryCell(eventDetail.DirectoryPath, eventDetail.DirectoryPath));

            // parent directory..
            var parentDir = Directory.GetParent(eventDetail.FullPath).FullName.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // parentDir is the parent of FullPath with exactly one trailing separator, made by
            // trimming and then appending. C:\data\a\b.txt gives C:\data\a\, and C:\b.txt gives
            // C:\, so appending FileName forms a full path for the file cell.
            row.Cells.Add(new DirectoryCell(parentDir, parentDir));
            // Milliseconds are shown so that events within the same second can be told apart.
            row.Cells.Add(new DateTimeCell(eventDetail.EventTime, "yyyy-MM-dd HH:mm:ss.fff"));

            // file
            row.Cells.Add(new FileCell(eventDetail.FileName, parentDir + eventDetail.FileName));

            // if the event type is a move also track the old file path
            if (eventDetail.EventType == MonitoringEventType.MoveFile)
            {
                // Move events also record where the file came from: the old parent directory,
                // built the same way from OldFullPath, and the old file name.
                var oldParentDir = Directory.GetParent(eventDetail.OldFullPath).FullName.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                row.Cells.Add(new DirectoryCell(oldParentDir, oldParentDir));
                row.Cells.Add(new FileCell(eventDetail.OldFileName, oldParentDir + eventDetail.OldFileName));
            }
            else
            {
                // Two empty cells keep the user and event cells under their own columns when there
                // is no old path.
                row.Cells.Add(new TreeListCell());
                row.Cells.Add(new TreeListCell());
            }

            row.Cells.Add(new TreeListCell(eventDetail.User));
            row.Cells.Add(new TreeListCell(eventDetail.EventType.GetDescription()));
            cp.Rows.Add(row);

            // Each call pairs SuspendLayout with one ResumeLayout. Only the refresh path performs
            // layout; the bulk path defers it to RestoreLog.
            if (refresh)
            {
                cp.ResumeLayout();
                cp.Refresh();
                cp.RefreshGrouping();
                cp.ScrollToLastRow();
            }
            else
                cp.ResumeLayout(false);
        }

        /// <summary>
        /// 加载设置
        /// </summary>
        internal void LoadSettings(string directoryPath)
        {
            // With no file, or an empty one, the designer layout stays. A read error propagates to
            // the constructor.
            if (File.Exists(Path.Combine(directoryPath, "gridlog.xml")))
            {
                var settings = File.ReadAllText(Path.Combine(directoryPath, "gridlog.xml"));
                if (!string.IsNullOrEmpty(settings)) cp.LoadSettings(settings);
            }
        }

        /// <summary>
        ///  保存设置
        /// </summary>
        internal void SaveSettings(string directoryPath)
        {
            // File.WriteAllText replaces any existing gridlog.xml and throws if the directory does
            // not exist.
            File.WriteAllText(Path.Combine(directoryPath, "gridlog.xml"), cp.SaveSettings());
        }

        /// <summary>
        ///  清除记录
        /// </summary>
        private void OnCleanLog(object sender, System.EventArgs e)
        {
            // The host's stored events are cleared as well as the grid rows.
            cp.Rows.Clear();
            cp.Refresh();
            _host.ClearEvents();
        }

        /// <summary>
        ///  复制单元格信息
        /// </summary>
        private void OnCopyClipboard(object sender, System.EventArgs e)
        {
            // Each selected TreeListCell's value is written on its own line; other element types
            // are skipped, and null values give empty lines.
            if (cp.SelectedElements.Count > 0)
            {
                TreeListCell rowCell;
                var sb = new System.Text.StringBuilder();
                foreach (var selectedCell in cp.SelectedElements)
                {
                    rowCell = selectedCell as TreeListCell;
                    if (rowCell != null)
                        sb.AppendLine(rowCell.Value == null ? string.Empty : rowCell.Value.ToString());
                }
                // copy set to true keeps the text on the clipboard after the process exits, with
                // up to 10 retries 200 ms apart if the clipboard is busy.
                Clipboard.SetDataObject(sb.ToString(), true, 10, 200);
            }
        }

        /// <summary>
        ///  单击单元格
        /// </summary>
        private void OnCellClick(object sender, System.EventArgs e)
        {
            // Wired to cp.DoubleClick and the Enter key. Only the first selected element is used:
            // directory and file cells run their own OnDoubleClick, and other cells do nothing.
            if (cp.SelectedElements.Count > 0)
            {
                var element = cp.SelectedElements[0];
                var cell = element as DirectoryCell;
                if(cell != null)
                    cell.OnDoubleClick();
                else
                {
                    var fileCell = element as FileCell;
                    if(fileCell != null)
                        fileCell.OnDoubleClick();
                }
            }
        }

        /// <summary>
        /// 单元格按键事件
        /// </summary>
        private void OnKeyDownCellContent(object sender, KeyEventArgs e)
        {
            // Ctrl+C goes through the menu item so that it runs the same OnCopyClipboard handler
            // as the context menu.
            if (e.Control && e.KeyCode == Keys.C)
            {
                copyToolStripMenuItem.PerformClick();
            }
            else if(e.KeyCode == Keys.Return)
            {
                OnCellClick(sender, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// 检查license按钮
        /// </summary>
        private void OnCheckLicense(object sender, System.EventArgs e)
        {
            // When the check fails, the host's unlock dialog is shown and the check runs again so
            // that visibility reflects the result.
            if (!CheckLicense())
            {
                _host.ShowUnlockDialog(10, GetPluginName());
                CheckLicense();
            }
        }

        /// <summary>
        /// 检查license
        /// </summary>
        private bool CheckLicense()
        {
            // Valid when either VerifyLicenseFile call passes, one with string.Empty and one with
            // the plugin name. Exactly one of the grid and the unlock button is then visible.
            var isValid = LicenseChecker.VerifyLicenseFile(PathHelper.UnlockKeysFile, string.Empty) || LicenseChecker.VerifyLicenseFile(PathHelper.UnlockKeysFile, GetPluginName());
            cp.Visible = isValid;
            this.btnCheckLicenseFile.Visible = !isValid;
            return isValid;
        }

        /// <summary>
        /// 资源多语言化
        /// </summary>
        private void ResourceInitialize()
        {
            // Replaces the designer's default texts with ResourceText strings, so it must run
            // after InitializeComponent.
            cp.BusyWaitText = ResourceText.LOADINGMESSAGE;

            // field text
            cp.GroupBoxText = ResourceText.DRAGCOLUMNHEADER;
            // The row number column takes TextNonDisplay instead of Text.
            this.colRowNumber.TextNonDisplay = ResourceText.VISIBLE;
            this.colFolderPath.Text = ResourceText.FOLDER;
            this.colParentFolder.Text = ResourceText.PARENTFOLDER;
        
            this.colEventTime.Text = ResourceText.EVENTTIME;
            this.colOldFileName.Text = ResourceText.OLDFILENAME;
            this.colFileName.Text = ResourceText.FILENAME;
            this.colOldFileTime.Text = ResourceText.OLDFILEEVENTTIME;
        
            this.colUserName.Text = ResourceText.USERNAME;
            this.colEvent.Text = ResourceText.RESULTEVENT;
        }

        /// <summary>
        /// Disposing components also releases the image list and context menu, which were created
        /// inside that container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GridLogView));
            SYSALIN.Controls.Grid.Render.VistaTreeListRenderer vistaTreeListRenderer1 = new SYSALIN.Controls.Grid.Render.VistaTreeListRenderer();
            this.imgMonitorDirCreated = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuCopyAction = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.exportExcel = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cleanLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportExcelDialog = new System.Windows.Forms.SaveFileDialog();
            this.btnCheckLicenseFile = new System.Windows.Forms.Button();
            this.globalTextFilterControl1 = new SYSALIN.Controls.Grid.Filter.GlobalTextFilterControl();
            this.cp = new SYSALIN.Controls.Grid.CustomTreeListView();
            this.colRowNumber = new SYSALIN.Controls.Grid.Columns.TreeListImageColumn();
            this.colFolderPath = new SYSALIN.Controls.Grid.Data.TreeListColumn();
            this.colParentFolder = new SYSALIN.Controls.Grid.Data.TreeListColumn();
            this.colEventTime = new SYSALIN.Controls.Grid.Columns.TreeListDateTimeColumn();
            this.colOldFileName = new SYSALIN.Controls.Grid.Data.TreeListColumn();
            this.colFileName = new SYSALIN.Controls.Grid.Data.TreeListColumn();
            this.colOldFileTime = new SYSALIN.Controls.Grid.Data.TreeListColumn();
            this.colUserName = new SYSALIN.Controls.Grid.Data.TreeListColumn();
            this.colEvent = new SYSALIN.Controls.Grid.Data.TreeListColumn();
            this.contextMenuCopyAction.SuspendLayout();
            this.SuspendLayout();
            // 
            // imgMonitorDirCreated
            // 
            this.imgMonitorDirCreated.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgMonitorDirCreated.ImageStream")));
            this.imgMonitorDirCreated.TransparentColor = System.Drawing.Color.Transparent;
            this.imgMonitorDirCreated.Images.SetKeyName(0, "CreateFolder.png");
            this.imgMonitorDirCreated.Images.SetKeyName(1, "CreateFile.png");
            this.imgMonitorDirCreated.Images.SetKeyName(2, "DeleteFolder.png");
            this.imgMonitorDirCreated.Images.SetKeyName(3, "MoveFile.png");
            this.imgMonitorDirCreated.Images.SetKeyName(4, "Lock.png");
            this.imgMonitorDirCreated.Images.SetKeyName(5, "Unlock.png");
            this.imgMonitorDirCreated.Images.SetKeyName(6, "NewEvent.png");
            // 
            // contextMenuCopyAction
            // 
            this.contextMenuCopyAction.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportExcel,
            this.copyToolStripMenuItem,
            this.cleanLogToolStripMenuItem});
            this.contextMenuCopyAction.Name = "contextMenuCopyAction";
            resources.ApplyResources(this.contextMenuCopyAction, "contextMenuCopyAction");
            // 
            // exportExcel
            // 
            this.exportExcel.Image = global::Syronor.DirectoryMonitor.Plugin.GridLog.Properties.Resources.export;
            this.exportExcel.Name = "exportExcel";
            resources.ApplyResources(this.exportExcel, "exportExcel");
            this.exportExcel.Click += new System.EventHandler(
            delegate(object sender, System.EventArgs e)
            {
                if (exportExcelDialog.ShowDialog() == DialogResult.OK)
                {
                    var export = new XLExport
                                     {
                                         CreateGroups = true,
                                         ShowColumnHeaders = true,
                                         OpenAfterExport = false
                                     };

                    export.ExportFile(this.cp, this.exportExcelDialog.FileName, "监控目录事件报告");
                }
            });
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Image = global::Syronor.DirectoryMonitor.Plugin.GridLog.Properties.Resources.copy;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            resources.ApplyResources(this.copyToolStripMenuItem, "copyToolStripMenuItem");
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.OnCopyClipboard);
            // 
            // cleanLogToolStripMenuItem
            // 
            this.cleanLogToolStripMenuItem.Image = global::Syronor.DirectoryMonitor.Plugin.GridLog.Properties.Resources.clean;
            this.cleanLogToolStripMenuItem.Name = "cleanLogToolStripMenuItem";
            resources.ApplyResources(this.cleanLogToolStripMenuItem, "cleanLogToolStripMenuItem");
            this.cleanLogToolStripMenuItem.Click += new System.EventHandler(this.OnCleanLog);
            // 
            // exportExcelDialog
            // 
            this.exportExcelDialog.DefaultExt = "xls";
            resources.ApplyResources(this.exportExcelDialog, "exportExcelDialog");
            // 
            // btnCheckLicenseFile
            // 
            this.btnCheckLicenseFile.Image = global::Syronor.DirectoryMonitor.Plugin.GridLog.Properties.Resources.Locked;
            resources.ApplyResources(this.btnCheckLicenseFile, "btnCheckLicenseFile");
            this.btnCheckLicenseFile.Name = "btnCheckLicenseFile";
            this.btnCheckLicenseFile.UseVisualStyleBackColor = true;
            this.btnCheckLicenseFile.Click += new System.EventHandler(this.OnCheckLicense);
            // 
            // globalTextFilterControl1
            // 
            this.globalTextFilterControl1.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(161)))), ((int)(((byte)(172)))), ((int)(((byte)(181)))));
            this.globalTextFilterControl1.BorderColorLeft = System.Drawing.Color.FromArgb(((int)(((byte)(161)))), ((int)(((byte)(172)))), ((int)(((byte)(181)))));
            this.globalTextFilterControl1.BorderColorRight = System.Drawing.Color.FromArgb(((int)(((byte)(161)))), ((int)(((byte)(172)))), ((int)(((byte)(181)))));
            this.globalTextFilterControl1.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(161)))), ((int)(((byte)(172)))), ((int)(((byte)(181)))));
            this.globalTextFilterControl1.FocusBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(190)))), ((int)(((byte)(90)))));
            resources.ApplyResources(this.globalTextFilterControl1, "globalTextFilterControl1");
            this.globalTextFilterControl1.Name = "globalTextFilterControl1";
            this.globalTextFilterControl1.TreeList = this.cp;
            // 
            // cp
            // 
            this.cp.AllowDrag = false;
            this.cp.AllowReorderColumns = true;
            this.cp.AllowResizeColumns = true;
            this.cp.AllowResizeRows = false;
            this.cp.AllowSort = true;
            this.cp.AlphaBackColor = ((byte)(255));
            this.cp.AlternatingRowColor = System.Drawing.Color.Empty;
            this.cp.BackColorContent = System.Drawing.Color.White;
            this.cp.BusyWaitImage = ((System.Drawing.Image)(resources.GetObject("cp.BusyWaitImage")));
            this.cp.BusyWaitText = "Loading...";
            this.cp.ChildRowIndent = 18;
            this.cp.ColumnAdjustMode = SYSALIN.Controls.Grid.Data.ColumnAdjustMode.AdjustFixedWidth;
            this.cp.ColumnHeadersHeight = 23;
            this.cp.Columns.Add(this.colRowNumber);
            this.cp.Columns.Add(this.colFolderPath);
            this.cp.Columns.Add(this.colParentFolder);
            this.cp.Columns.Add(this.colEventTime);
            this.cp.Columns.Add(this.colOldFileName);
            this.cp.Columns.Add(this.colFileName);
            this.cp.Columns.Add(this.colOldFileTime);
            this.cp.Columns.Add(this.colUserName);
            this.cp.Columns.Add(this.colEvent);
            this.cp.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.cp, "cp");
            this.cp.FixedColumnCount = 0;
            this.cp.FontColumnHeader = ((System.Drawing.Font)(resources.GetObject("cp.FontColumnHeader")));
            this.cp.ForeColor = System.Drawing.Color.Black;
            this.cp.GridLineColorHorizontal = System.Drawing.SystemColors.InactiveBorder;
            this.cp.GridLineColorVertical = System.Drawing.SystemColors.InactiveBorder;
            this.cp.GridLines = SYSALIN.Controls.Grid.Render.GridLines.Vertical;
            this.cp.GroupBoxHeight = 35;
            this.cp.GroupBoxText = "Drag a column header here to group by that column";
            this.cp.GroupHeight = 23;
            this.cp.HotTracking = true;
            this.cp.HoverBackColor = System.Drawing.SystemColors.HotTrack;
            this.cp.MultiSelect = true;
            this.cp.Name = "cp";
            this.cp.RangeSelect = true;
            vistaTreeListRenderer1.BackColorColumnDragFrom = System.Drawing.Color.FromArgb(((int)(((byte)(188)))), ((int)(((byte)(228)))), ((int)(((byte)(249)))));
            vistaTreeListRenderer1.BackColorColumnDragTo = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(204)))), ((int)(((byte)(255)))));
            vistaTreeListRenderer1.BackColorColumnHeaderFrom = System.Drawing.Color.White;
            vistaTreeListRenderer1.BackColorColumnHeaderTo = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(242)))), ((int)(((byte)(244)))));
            vistaTreeListRenderer1.BackColorColumnHoverFrom = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(247)))), ((int)(((byte)(255)))));
            vistaTreeListRenderer1.BackColorColumnHoverTo = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(230)))), ((int)(((byte)(253)))));
            vistaTreeListRenderer1.BackColorColumnSortedFrom = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(249)))), ((int)(((byte)(252)))));
            vistaTreeListRenderer1.BackColorColumnSortedTo = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(238)))), ((int)(((byte)(247)))));
            vistaTreeListRenderer1.BackColorElementSelectedFrom = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(248)))), ((int)(((byte)(253)))));
            vistaTreeListRenderer1.BackColorElementSelectedTo = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(239)))), ((int)(((byte)(252)))));
            vistaTreeListRenderer1.BackColorGroupBox = System.Drawing.Color.LightGray;
            vistaTreeListRenderer1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(213)))), ((int)(((byte)(213)))));
            vistaTreeListRenderer1.BorderColorDragColumn = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            vistaTreeListRenderer1.BorderColorHover = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(217)))), ((int)(((byte)(249)))));
            vistaTreeListRenderer1.ColorMoveIndicator = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(128)))));
            vistaTreeListRenderer1.ColorResizeIndicator = System.Drawing.Color.Black;
            vistaTreeListRenderer1.UseSelectionBackColor = false;
            this.cp.Renderer = vistaTreeListRenderer1;
            this.cp.RenderType = ((SYSALIN.Controls.Common.EnRenderType)(((SYSALIN.Controls.Common.EnRenderType.AdjustPerformance | SYSALIN.Controls.Common.EnRenderType.DrawColumnSeparator) 
            | SYSALIN.Controls.Common.EnRenderType.ShowImageBackground)));
            this.cp.RowContextMenu = this.contextMenuCopyAction;
            this.cp.RowHeadersWidth = 22;
            this.cp.RowHeight = 22;
            this.cp.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.cp.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            this.cp.SelectionType = SYSALIN.Controls.Grid.Data.SelectionType.Cell;
            this.cp.ShowBorder = true;
            this.cp.ShowColumnHeaders = true;
            this.cp.ShowFilterRow = false;
            this.cp.ShowGroupBox = false;
            this.cp.ShowHeaderSelection = true;
            this.cp.ShowRowHeaders = false;
            this.cp.ShowSelection = true;
            this.cp.ShowSelectionBorder = true;
            this.cp.ShowSummaryRow = false;
            this.cp.SummaryRowHeight = 45;
            this.cp.TreeColumn = this.colRowNumber;
            this.cp.TreeMode = false;
            this.cp.WheelDelta = 120;
            this.cp.DoubleClick += new System.EventHandler(this.OnCellClick);
            // 
            // colRowNumber
            // 
            this.colRowNumber.AlignCellHorizontal = System.Drawing.StringAlignment.Center;
            this.colRowNumber.AlignCellVertical = System.Drawing.StringAlignment.Center;
            this.colRowNumber.AlignHeaderHorizontal = System.Drawing.StringAlignment.Near;
            this.colRowNumber.AlignHeaderVertical = System.Drawing.StringAlignment.Near;
            this.colRowNumber.AllowEdit = false;
            this.colRowNumber.AllowResize = false;
            this.colRowNumber.ColumnImage = null;
            this.colRowNumber.DataPropertyName = null;
            this.colRowNumber.Filter = null;
            this.colRowNumber.FormatString = "";
            this.colRowNumber.Grouped = false;
            this.colRowNumber.HeaderFormatFlags = System.Drawing.StringFormatFlags.NoWrap;
            this.colRowNumber.MinWidth = 22;
            this.colRowNumber.Name = "colRowNumber";
            this.colRowNumber.ShowCellSelection = true;
            this.colRowNumber.SortDirection = System.Windows.Forms.SortOrder.None;
            this.colRowNumber.Text = null;
            this.colRowNumber.TextNonDisplay = "行号";
            this.colRowNumber.Visible = true;
            this.colRowNumber.Width = 22;
            this.colRowNumber.WordWrap = false;
            // 
            // colFolderPath
            // 
            this.colFolderPath.AlignCellHorizontal = System.Drawing.StringAlignment.Near;
            this.colFolderPath.AlignCellVertical = System.Drawing.StringAlignment.Center;
            this.colFolderPath.AlignHeaderHorizontal = System.Drawing.StringAlignment.Near;
            this.colFolderPath.AlignHeaderVertical = System.Drawing.StringAlignment.Near;
            this.colFolderPath.AllowEdit = false;
            this.colFolderPath.AllowResize = true;
            this.colFolderPath.ColumnImage = null;
            this.colFolderPath.DataPropertyName = null;
            this.colFolderPath.Filter = null;
            this.colFolderPath.FormatString = "";
            this.colFolderPath.Grouped = false;
            this.colFolderPath.HeaderFormatFlags = System.Drawing.StringFormatFlags.NoWrap;
            this.colFolderPath.MinWidth = 65;
            this.colFolderPath.Name = "colFolderPath";
            this.colFolderPath.ShowCellSelection = true;
            this.colFolderPath.SortDirection = System.Windows.Forms.SortOrder.None;
            this.colFolderPath.Text = "文件夹";
            this.colFolderPath.TextNonDisplay = null;
            this.colFolderPath.Visible = true;
            this.colFolderPath.Width = 65;
            this.colFolderPath.WordWrap = false;
            // 
            // colParentFolder
            // 
            this.colParentFolder.AlignCellHorizontal = System.Drawing.StringAlignment.Near;
            this.colParentFolder.AlignCellVertical = System.Drawing.StringAlignment.Center;
            this.colParentFolder.AlignHeaderHorizontal = System.Drawing.StringAlignment.Near;
            this.colParentFolder.AlignHeaderVertical = System.Drawing.StringAlignment.Near;
            this.colParentFolder.AllowEdit = false;
            this.colParentFolder.AllowResize = true;
            this.colParentFolder.ColumnImage = null;
            this.colParentFolder.DataPropertyName = null;
            this.colParentFolder.Filter = null;
            this.colParentFolder.FormatString = "";
            this.colParentFolder.Grouped = false;
            this.colParentFolder.HeaderFormatFlags = System.Drawing.StringFormatFlags.NoWrap;
            this.colParentFolder.MinWidth = 60;
            this.colParentFolder.Name = "colParentFolder";
            this.colParentFolder.ShowCellSelection = true;
            this.colParentFolder.SortDirection = System.Windows.Forms.SortOrder.None;
            this.colParentFolder.Text = "父文件夹";
            this.colParentFolder.TextNonDisplay = null;
            this.colParentFolder.Visible = false;
            this.colParentFolder.Width = 180;
            this.colParentFolder.WordWrap = false;
            // 
            // colEventTime
            // 
            this.colEventTime.AlignCellHorizontal = System.Drawing.StringAlignment.Near;
            this.colEventTime.AlignCellVertical = System.Drawing.StringAlignment.Center;
            this.colEventTime.AlignHeaderHorizontal = System.Drawing.StringAlignment.Near;
            this.colEventTime.AlignHeaderVertical = System.Drawing.StringAlignment.Near;
            this.colEventTime.AllowEdit = false;
            this.colEventTime.AllowResize = true;
            this.colEventTime.ColumnImage = null;
            this.colEventTime.DataPropertyName = null;
            this.colEventTime.Filter = null;
            this.colEventTime.FormatString = "";
            this.colEventTime.Grouped = false;
            this.colEventTime.HeaderFormatFlags = System.Drawing.StringFormatFlags.NoWrap;
            this.colEventTime.MinWidth = 60;
            this.colEventTime.Name = "colEventTime";
            this.colEventTime.ShowCellSelection = true;
            this.colEventTime.SortDirection = System.Windows.Forms.SortOrder.Ascending;
            this.colEventTime.Text = "事件时间";
            this.colEventTime.TextNonDisplay = null;
            this.colEventTime.Visible = true;
            this.colEventTime.Width = 180;
            this.colEventTime.WordWrap = false;
            // 
            // colOldFileName
            // 
            this.colOldFileName.AlignCellHorizontal = System.Drawing.StringAlignment.Near;
            this.colOldFileName.AlignCellVertical = System.Drawing.StringAlignment.Center;
            this.colOldFileName.AlignHeaderHorizontal = System.Drawing.StringAlignment.Near;
            this.colOldFileName.AlignHeaderVertical = System.Drawing.StringAlignment.Near;
            this.colOldFileName.AllowEdit = false;
            this.colOldFileName.AllowResize = true;
            this.colOldFileName.ColumnImage = null;
            this.colOldFileName.DataPropertyName = null;
            this.colOldFileName.Filter = null;
            this.colOldFileName.FormatString = "";
            this.colOldFileName.Grouped = false;
            this.colOldFileName.HeaderFormatFlags = System.Drawing.StringFormatFlags.NoWrap;
            this.colOldFileName.MinWidth = 60;
            this.colOldFileName.Name = "colOldFileName";
            this.colOldFileName.ShowCellSelection = true;
            this.colOldFileName.SortDirection = System.Windows.Forms.SortOrder.None;
            this.colOldFileName.Text = "文件名";
            this.colOldFileName.TextNonDisplay = null;
            this.colOldFileName.Visible = true;
            this.colOldFileName.Width = 180;
            this.colOldFileName.WordWrap = false;
            // 
            // colFileName
            // 
            this.colFileName.AlignCellHorizontal = System.Drawing.StringAlignment.Near;
            this.colFileName.AlignCellVertical = System.Drawing.StringAlignment.Center;
            this.colFileName.AlignHeaderHorizontal = System.Drawing.StringAlignment.Near;
            this.colFileName.AlignHeaderVertical = System.Drawing.StringAlignment.Near;
            this.colFileName.AllowEdit = false;
            this.colFileName.AllowResize = true;
            this.colFileName.ColumnImage = null;
            this.colFileName.DataPropertyName = null;
            this.colFileName.Filter = null;
            this.colFileName.FormatString = "";
            this.colFileName.Grouped = false;
            this.colFileName.HeaderFormatFlags = System.Drawing.StringFormatFlags.NoWrap;
            this.colFileName.MinWidth = 60;
            this.colFileName.Name = "colFileName";
            this.colFileName.ShowCellSelection = true;
            this.colFileName.SortDirection = System.Windows.Forms.SortOrder.None;
            this.colFileName.Text = "新文件名";
            this.colFileName.TextNonDisplay = null;
            this.colFileName.Visible = true;
            this.colFileName.Width = 100;
            this.colFileName.WordWrap = false;
            // 
            // colOldFileTime
            // 
            this.colOldFileTime.AlignCellHorizontal = System.Drawing.StringAlignment.Near;
            this.colOldFileTime.AlignCellVertical = System.Drawing.StringAlignment.Center;
            this.colOldFileTime.AlignHeaderHorizontal = System.Drawing.StringAlignment.Near;
            this.colOldFileTime.AlignHeaderVertical = System.Drawing.StringAlignment.Near;
            this.colOldFileTime.AllowEdit = false;
            this.colOldFileTime.AllowResize = true;
            this.colOldFileTime.ColumnImage = null;
            this.colOldFileTime.DataPropertyName = null;
            this.colOldFileTime.Filter = null;
            this.colOldFileTime.FormatString = "";
            this.colOldFileTime.Grouped = false;
            this.colOldFileTime.HeaderFormatFlags = System.Drawing.StringFormatFlags.NoWrap;
            this.colOldFileTime.MinWidth = 60;
            this.colOldFileTime.Name = "colOldFileTime";
            this.colOldFileTime.ShowCellSelection = true;
            this.colOldFileTime.SortDirection = System.Windows.Forms.SortOrder.None;
            this.colOldFileTime.Text = "文件修改时间";
            this.colOldFileTime.TextNonDisplay = "";
            this.colOldFileTime.Visible = true;
            this.colOldFileTime.Width = 180;
            this.colOldFileTime.WordWrap = false;
            // 
            // colUserName
            // 
            this.colUserName.AlignCellHorizontal = System.Drawing.StringAlignment.Near;
            this.colUserName.AlignCellVertical = System.Drawing.StringAlignment.Center;
            this.colUserName.AlignHeaderHorizontal = System.Drawing.StringAlignment.Near;
            this.colUserName.AlignHeaderVertical = System.Drawing.StringAlignment.Near;
            this.colUserName.AllowEdit = false;
            this.colUserName.AllowResize = true;
            this.colUserName.ColumnImage = null;
            this.colUserName.DataPropertyName = null;
            this.colUserName.Filter = null;
            this.colUserName.FormatString = "";
            this.colUserName.Grouped = false;
            this.colUserName.HeaderFormatFlags = System.Drawing.StringFormatFlags.NoWrap;
            this.colUserName.MinWidth = 60;
            this.colUserName.Name = "colUserName";
            this.colUserName.ShowCellSelection = true;
            this.colUserName.SortDirection = System.Windows.Forms.SortOrder.None;
            this.colUserName.Text = "操作用户名";
            this.colUserName.TextNonDisplay = null;
            this.colUserName.Visible = true;
            this.colUserName.Width = 100;
            this.colUserName.WordWrap = false;
            // 
            // colEvent
            // 
            this.colEvent.AlignCellHorizontal = System.Drawing.StringAlignment.Near;
            this.colEvent.AlignCellVertical = System.Drawing.StringAlignment.Center;
            this.colEvent.AlignHeaderHorizontal = System.Drawing.StringAlignment.Near;
            this.colEvent.AlignHeaderVertical = System.Drawing.StringAlignment.Near;
            this.colEvent.AllowEdit = false;
            this.colEvent.AllowResize = true;
            this.colEvent.ColumnImage = null;
            this.colEvent.DataPropertyName = null;
            this.colEvent.Filter = null;
            this.colEvent.FormatString = "";
            this.colEvent.Grouped = false;
            this.colEvent.HeaderFormatFlags = System.Drawing.StringFormatFlags.NoWrap;
            this.colEvent.MinWidth = 60;
            this.colEvent.Name = "colEvent";
            this.colEvent.ShowCellSelection = true;
            this.colEvent.SortDirection = System.Windows.Forms.SortOrder.None;
            this.colEvent.Text = "事件";
            this.colEvent.TextNonDisplay = null;
            this.colEvent.Visible = true;
            this.colEvent.Width = 140;
            this.colEvent.WordWrap = false;
            // 
            // GridLogView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCheckLicenseFile);
            this.Controls.Add(this.globalTextFilterControl1);
            this.Controls.Add(this.cp);
            this.Name = "GridLogView";
            this.Load += new System.EventHandler(
            delegate(object sender, System.EventArgs e)
            {
                CheckLicense();
                this.colParentFolder.Filter = new ColumnFilter(this.cp);
                this.colFolderPath.Filter = new ColumnFilter(this.cp);
                this.colFileName.Filter = new ColumnFilter(this.cp);
                this.colUserName.Filter = new ColumnFilter(this.cp);
                this.colOldFileName.Filter = new ColumnFilter(this.cp);
                this.colOldFileTime.Filter = new ColumnFilter(this.cp);
                this.globalTextFilterControl1.GetTextBox().EmptyText = ResourceText.SEARCH;
            });
            this.contextMenuCopyAction.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region Designer Control

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The grid that every method writes to. The Load handler in InitializeComponent runs
        /// CheckLicense and then attaches a ColumnFilter to six of its columns.
        /// </summary>
        private SYSALIN.Controls.Grid.CustomTreeListView cp;
        private SYSALIN.Controls.Grid.Columns.TreeListImageColumn colRowNumber;
        private SYSALIN.Controls.Grid.Columns.TreeListDateTimeColumn colEventTime;
        private SYSALIN.Controls.Grid.Data.TreeListColumn colFolderPath;
        private SYSALIN.Controls.Grid.Data.TreeListColumn colParentFolder;
		/// <summary>
		/// AppendLog picks images from this list by position, so its order has to match the indices
		/// used in the switch.
		/// </summary>
		private System.Windows.Forms.ImageList imgMonitorDirCreated;
		private SYSALIN.Controls.Grid.Data.TreeListColumn colOldFileName;
		private SYSALIN.Controls.Grid.Data.TreeListColumn colFileName;
		private SYSALIN.Controls.Grid.Data.TreeListColumn colOldFileTime;
		private SYSALIN.Controls.Grid.Data.TreeListColumn colUserName;
		/// <summary>
		/// Bound to cp in InitializeComponent; its search box placeholder text is set on load.
		/// </summary>
		private SYSALIN.Controls.Grid.Filter.GlobalTextFilterControl globalTextFilterControl1;
		private SYSALIN.Controls.Grid.Data.TreeListColumn colEvent;
        private System.Windows.Forms.ContextMenuStrip contextMenuCopyAction;
        private System.Windows.Forms.SaveFileDialog exportExcelDialog;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportExcel;
        private System.Windows.Forms.ToolStripMenuItem cleanLogToolStripMenuItem;
		/// <summary>
		/// Shown in place of the grid while the license check fails, and it starts the unlock flow.
		/// </summary>
		private System.Windows.Forms.Button btnCheckLicenseFile;

        #endregion
    }
}
