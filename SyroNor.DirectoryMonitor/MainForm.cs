namespace SyroNor.DirectoryMonitor
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition.Hosting;
    using System.Drawing;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using System.Windows.Forms;
    using SyroNor.Core.Logging;
    using SyroNor.Core.Plugin;
    using SyroNor.Core.Plugin.Contracts;
    using SyroNor.Core.Plugin.Contracts.Views;

    /// <summary>
    /// The main window: lists the watched folders, shows each plugin's view and is the plugins' host.
    /// </summary>
    public partial class MainForm : Form, IMonitoringPluginHost
    {
        /// <summary>
        /// The plugins with a user interface, in Priority order.
        /// </summary>
        private readonly List<IMonitoringPluginUI> uiPlugins = new List<IMonitoringPluginUI>();

        /// <summary>
        /// The views shown in the main window, each on its own tab.
        /// </summary>
        private readonly List<IView> views = new List<IView>();

        /// <summary>
        /// Cancelled when the window closes, so a restore of past events still running stops.
        /// </summary>
        private readonly CancellationTokenSource closingTokenSource = new CancellationTokenSource();

        private readonly ListBox folderList = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false, DisplayMember = "PathToMonitor" };
        private readonly TabControl viewTabs = new TabControl { Dock = DockStyle.Fill };
        private readonly ToolStripStatusLabel statusLabel = new ToolStripStatusLabel();

        private CompositionContainer pluginContainer;

        /// <summary>
        /// Initializes a new instance of the <see cref="MainForm"/> class.
        /// </summary>
        public MainForm()
            : this("Default")
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MainForm"/> class.
        /// </summary>
        /// <param name="settingsInstance">The settings instance the monitors and events are kept under.</param>
        public MainForm(string settingsInstance)
        {
            Text = "Directory Monitor";
            ClientSize = new Size(1000, 640);
            StartPosition = FormStartPosition.CenterScreen;

            var toolbar = new ToolStrip();
            toolbar.Items.Add("Add folder...", null, (s, e) => AddFolder());
            toolbar.Items.Add("Remove folder", null, (s, e) => RemoveSelectedFolder());
            toolbar.Items.Add("Folder settings...", null, (s, e) => ShowFolderSettings());
            toolbar.Items.Add("Options...", null, (s, e) => ShowOptions());

            var split = new SplitContainer { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel1 };
            split.Panel1.Controls.Add(folderList);
            split.Panel1.Controls.Add(new Label { Text = "Watched folders", Dock = DockStyle.Top, Height = 20 });
            split.Panel2.Controls.Add(viewTabs);
            folderList.DoubleClick += (s, e) => ShowFolderSettings();
            viewTabs.SelectedIndexChanged += (s, e) => SetActiveView();

            var status = new StatusStrip();
            status.Items.Add(statusLabel);

            Controls.Add(split);
            Controls.Add(toolbar);
            Controls.Add(status);
            split.SplitterDistance = 260;

            StartMonitoring(settingsInstance);
            LoadPlugins(PluginsDirectory);
        }

        #region IMonitoringPluginHost

        /// <summary>
        /// Gets the current user.
        /// </summary>
        public string UserName
        {
            get { return Environment.UserName; }
        }

        /// <summary>
        /// Shows a message to the user.
        /// </summary>
        /// <param name="modal">Whether the caller waits for the answer.</param>
        /// <param name="message">The message.</param>
        /// <param name="title">The title for the message box.</param>
        /// <param name="messageType">The severity of the message.</param>
        /// <returns>The user's answer; DialogResult.None when not modal.</returns>
        public DialogResult ShowMessage(bool modal, string message, string title, HostMessageType messageType)
        {
            MessageBoxButtons buttons = messageType == HostMessageType.Question ? MessageBoxButtons.YesNo : MessageBoxButtons.OK;
            MessageBoxIcon icon;
            switch (messageType)
            {
                case HostMessageType.Error:
                    icon = MessageBoxIcon.Error;
                    break;
                case HostMessageType.Warning:
                case HostMessageType.Shield:
                    icon = MessageBoxIcon.Warning;
                    break;
                case HostMessageType.Question:
                    icon = MessageBoxIcon.Question;
                    break;
                default:
                    icon = MessageBoxIcon.Information;
                    break;
            }

            if (modal)
            {
                return InvokeRequired
                    ? (DialogResult)Invoke((Func<DialogResult>)(() => MessageBox.Show(this, message, title, buttons, icon)))
                    : MessageBox.Show(this, message, title, buttons, icon);
            }

            // Not modal: shown once the caller has gone on, or once the window exists.
            Action show = () => MessageBox.Show(this, message, title, buttons, icon);
            if (IsHandleCreated)
            {
                BeginInvoke(show);
            }
            else
            {
                Load += (s, e) => BeginInvoke(show);
            }

            return DialogResult.None;
        }

        /// <summary>
        /// Shows the Unlock dialog.
        /// </summary>
        /// <param name="pluginName">The name of the plugin.</param>
        /// <param name="featureId">The feature ID to unlock.</param>
        public void ShowUnlockDialog(string pluginName, int featureId)
        {
            ShowUnlockDialog(pluginName, featureId, null);
        }

        /// <summary>
        /// Shows the Unlock dialog.
        /// </summary>
        /// <param name="pluginName">The name of the plugin.</param>
        /// <param name="featureId">The feature ID to unlock.</param>
        /// <param name="buyNowUrl">The Buy link specified by the plugin.</param>
        public void ShowUnlockDialog(string pluginName, int featureId, Uri buyNowUrl)
        {
            using (var dialog = new UnlockDialog(pluginName, buyNowUrl, (email, key) => Unlock(pluginName, featureId, email, key)))
            {
                dialog.ShowDialog(this);
            }
        }

        /// <summary>
        /// Shows the macro editor dialog.
        /// </summary>
        /// <param name="command">The command for the plugin.</param>
        /// <param name="requiresQuotesForSpaces">Whether macros go in quotes, as the command line needs them.</param>
        /// <param name="disabledMacros">Which macros are disabled for this plugin.</param>
        /// <returns>The edited command, or the given one when the user cancels.</returns>
        public string ShowMacroEditor(string command, bool requiresQuotesForSpaces, IEnumerable<string> disabledMacros)
        {
            var disabled = new HashSet<string>(disabledMacros ?? Enumerable.Empty<string>());
            using (var dialog = new MacroEditorDialog(command, requiresQuotesForSpaces, AllMacros().Where(m => !disabled.Contains(m))))
            {
                return dialog.ShowDialog(this) == DialogResult.OK ? dialog.Command : command;
            }
        }

        #endregion

        /// <summary>
        /// Gets the macros a plugin may use: the public string constants of SyroNor.Core.Plugin.Macros.
        /// </summary>
        /// <returns>The macros.</returns>
        public static IEnumerable<string> AllMacros()
        {
            return typeof(Macros).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => f.FieldType == typeof(string))
                .Select(f => (string)f.GetValue(null));
        }

        /// <summary>
        /// Imports every IMonitoringPluginUI from the plugins folder, initializes it with this host
        /// and shows its view, in Priority order.
        /// </summary>
        /// <param name="pluginsDirectory">The plugins folder.</param>
        private void LoadPlugins(string pluginsDirectory)
        {
            try
            {
                pluginContainer = new CompositionContainer(new DirectoryCatalog(pluginsDirectory, "*.dll"));
                AddPluginExports(pluginContainer);
                uiPlugins.AddRange(pluginContainer.GetExportedValues<IMonitoringPluginUI>().OrderBy(p => p.Priority));
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Could not load the plugins from {0}", pluginsDirectory);
                ShowMessage(false, "Could not load the plugins: " + ex.Message, Text, HostMessageType.Error);
            }

            foreach (var plugin in uiPlugins.ToList())
            {
                try
                {
                    if (!plugin.Initialize(this))
                    {
                        Log.Warn("Plugin {0} did not initialize", plugin.PluginName);
                        uiPlugins.Remove(plugin);
                        continue;
                    }

                    IView view = plugin.GetView(GetOptions(plugin.PluginName));
                    if (view != null)
                    {
                        AddView(view);
                    }
                }
                catch (Exception ex)
                {
                    Log.Error(ex, "Plugin {0} failed to start", plugin.PluginName);
                    uiPlugins.Remove(plugin);
                }
            }

            Log.Info("{0} plugins with a user interface loaded, {1} views", uiPlugins.Count, views.Count);
            SetActiveView();
        }

        /// <summary>
        /// Shows a view on its own tab, with its menu as the context menu.
        /// </summary>
        /// <param name="view">The view.</param>
        private void AddView(IView view)
        {
            UserControl control = view.GetUserControl();
            control.Dock = DockStyle.Fill;
            ContextMenuStrip menu = view.GetMenu();
            if (menu != null)
            {
                control.ContextMenuStrip = menu;
            }

            var page = new TabPage(view.PluginName) { Tag = view };
            page.Controls.Add(control);
            viewTabs.TabPages.Add(page);
            views.Add(view);
        }

        /// <summary>
        /// Marks the view on the selected tab as the active one.
        /// </summary>
        private void SetActiveView()
        {
            foreach (TabPage page in viewTabs.TabPages)
            {
                ((IView)page.Tag).Active = page == viewTabs.SelectedTab;
            }
        }

        /// <summary>
        /// Hands an event to every enabled view on the UI thread.
        /// </summary>
        /// <param name="eventDetail">The event.</param>
        private void ShowEvent(MonitoringEventArgs eventDetail)
        {
            // Before the window exists the views get the event with the past events, once it opens.
            if (!IsHandleCreated || IsDisposed)
            {
                return;
            }

            if (InvokeRequired)
            {
                BeginInvoke((Action<MonitoringEventArgs>)ShowEvent, eventDetail);
                return;
            }

            statusLabel.Text = string.Format("{0:T} {1} {2}", eventDetail.EventTime, eventDetail.EventType.GetDescription(), eventDetail.FullPath);
            foreach (var view in views.Where(v => v.Enabled))
            {
                view.HandleEvent(eventDetail);
            }
        }

        /// <summary>
        /// Hands the options view of every plugin to the user; on OK the options are kept and handed to
        /// the views and plugins.
        /// </summary>
        private void ShowOptions()
        {
            var optionsViews = new List<IOptionsView>();
            foreach (var plugin in uiPlugins)
            {
                IOptionsView view = FromPlugin(plugin, p => p.GetOptionsView(GetOptions(p.PluginName)));
                if (view != null)
                {
                    optionsViews.Add(view);
                }
            }

            using (var dialog = new PluginViewsDialog("Options", optionsViews.Select(v => new KeyValuePair<string, UserControl>(v.PluginName, v.GetUserControl()))))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    foreach (var view in optionsViews)
                    {
                        SetOptions(view.PluginName, view.GetSettings());
                    }
                }
            }
        }

        /// <summary>
        /// Gets a view from a plugin; when the plugin fails, the user is told and the others go on.
        /// </summary>
        /// <typeparam name="T">The kind of view.</typeparam>
        /// <param name="plugin">The plugin.</param>
        /// <param name="getView">Gets the view from the plugin.</param>
        /// <returns>The view, or null.</returns>
        private T FromPlugin<T>(IMonitoringPluginUI plugin, Func<IMonitoringPluginUI, T> getView) where T : class
        {
            try
            {
                return getView(plugin);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Plugin {0} could not give its view", plugin.PluginName);
                ShowMessage(false, plugin.PluginName + " could not show its view: " + ex.Message, Text, HostMessageType.Error);
                return null;
            }
        }

        /// <summary>
        /// Raises the Shown event; the views get the past events once their windows exist.
        /// </summary>
        /// <param name="e">The event data.</param>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            RestorePastEvents();
        }

        /// <summary>
        /// Raises the FormClosed event; a restore of past events still running stops.
        /// </summary>
        /// <param name="e">The event data.</param>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            closingTokenSource.Cancel();
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Stops the monitors and releases the views and plugins.
        /// </summary>
        /// <param name="disposing">Whether managed resources are released.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                StopMonitoring();
                foreach (var view in views)
                {
                    view.Dispose();
                }

                if (pluginContainer != null)
                {
                    pluginContainer.Dispose();
                }
            }

            base.Dispose(disposing);
        }
    }
}
