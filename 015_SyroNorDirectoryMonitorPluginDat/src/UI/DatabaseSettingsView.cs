/*
 * Provides the settings page where a user turns the database plugin on, picks one of the seven
 * provider entries, fills in server or file, port, credentials, database name and SSL mode, and
 * can test the connection or create the database. The constructor fills the controls from the
 * given settings dictionary and collects enabled plugin entries from the user settings file; Load
 * turns those entries into the saved-connection list, and choosing one copies its values back into
 * the controls. ConfigureForDatabaseType shows, hides and enables controls per provider kind, and
 * the provider, Enable and saved-connection handlers all go through it. GetSettings reads the
 * controls back into a new dictionary and encrypts the password. Validation has two layers:
 * per-field Validating handlers that share one failure flag, and ValidateSettings, which checks
 * the whole form before any connection is made.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using SyroNor.Core.Logging;
using SyroNor.Core.Plugin;
using SyroNor.Core.Plugin.Contracts;
using SyroNor.Core.Plugin.Contracts.Views;
using SyroNor.DirectoryMonitor.Common;
using SyroNor.DirectoryMonitor.Common.UI;
using SyroNor.DirectoryMonitor.Plugin.Database.Properties;
using SyroNor.Utility;
using Resources=SyroNor.DirectoryMonitor.Plugin.Database.Properties.Resources;

namespace SyroNor.DirectoryMonitor.Plugin.Database.UI
{
    /// <summary>
    /// The view is both the settings page and the plugin identity: PluginName and FeatureId feed
    /// the license check, the XML element lookup and the unlock dialog, so changing either breaks
    /// the match with saved entries and unlock keys.
    /// </summary>
    public class DatabaseSettingsView : UserControl, ISettingsView, IPlugin
    {
        /// <summary>
        /// Dictionary passed at construction; read to fill the controls and handed again to a fresh
        /// view by GetUserControl. GetSettings never writes to it and builds a new dictionary
        /// instead.
        /// </summary>
        private readonly IDictionary<string, object> viewSettings;
        /// <summary>
        /// Host used for the settings file path, the user name compared in GetSettings, messages
        /// and the unlock dialog. The constructor tolerates null and then skips the
        /// saved-connection lookup.
        /// </summary>
        private readonly IMonitoringPluginHost pluginHost;
        /// <summary>
        /// XML text of each distinct enabled plugin element from the user settings file, in file
        /// order. Entry i belongs to item i + 1 of the connection combo box, because item 0 is the
        /// designer's blank-form entry; Load and ComboBoxConnectionSelectedIndexChanged both rely
        /// on that offset.
        /// </summary>
        private readonly List<string> existingSettings = new List<string>();

        /// <summary>
        /// Shared by the server, file path and database Validating handlers and read by the view's
        /// own Validating handler. Each field handler resets it to false before checking, so it
        /// reflects only the field validated last; toggling Enable also clears it.
        /// </summary>
        private bool validationFailed;

        /// <summary>
        /// Fills the controls from the settings dictionary, then, when a host is given, collects
        /// enabled saved entries of this plugin from the user settings file. Control assignments
        /// fire their change handlers, so the order of the steps below matters.
        /// </summary>
        public DatabaseSettingsView(IMonitoringPluginHost host, IDictionary<string, object> settings)
        {
            InitializeComponent();
            // Falls back to the designer's help namespace when no support URL is known; F1 later
            // opens this address.
            helpProvider.HelpNamespace = (ProductInfo.SupportUrl ?? helpProvider.HelpNamespace);

            pluginHost = host;
            viewSettings = settings;

            // With no saved server the blank-form entry is selected, whose handler clears the
            // fields and resets the provider; the assignments below then write the stored values
            // over them.
            if (string.IsNullOrEmpty(settings.GetSetting("Server", string.Empty)))
                comboBoxConnection.SelectedIndex = 0;

            // Setting Checked fires CheckBoxEnableCheckedChanged only when the value actually
            // changes.
            checkBoxEnable.Checked = settings.GetSetting("Enabled", false);

            // When the index changes, ComboBoxProviderSelectedIndexChanged applies that provider's
            // default port, user name and SSL choice; the stored values written below replace
            // them. The saved type is cast straight to an item index, so the enum order and the
            // designer items must line up.
            comboBoxProvider.SelectedIndex = (int)settings.GetSetting("DatabaseType", Providers.DatabaseType.SqlServerNamedPipe);
            // Called directly because an unchanged Enable box raises no event, yet the enabled
            // states and per-provider layout still have to be applied.
            CheckBoxEnableCheckedChanged(this, EventArgs.Empty);

            // Stored values are written after the layout so provider defaults cannot replace them.
            // The port falls back to 1 when absent.
            textBoxFilePath.Text = settings.GetSetting("FilePath", string.Empty);
            textBoxServer.Text = settings.GetSetting("Server", string.Empty);
            numericUpDownPort.Value = settings.GetSetting("Port", 1);
            checkBoxUseWindowsAuth.Checked = settings.GetSetting("UseWindowsAuth", false);
            textBoxUsername.Text = settings.GetSetting("Username", string.Empty);
            // The stored password is encrypted with SharedInfo.HashId; GetSettings encrypts it
            // back with the same id.
            textBoxPassword.Text =
                CryptoHelper.Decrypt(SharedInfo.HashId, settings.GetSetting("Password", string.Empty));
            comboBoxDatabase.Text = settings.GetSetting("DatabaseName", string.Empty);
            // comboBoxSsl is a drop-down list, so this text picks the matching entry of the list
            // bound by ConfigureForDatabaseType.
            comboBoxSsl.Text = settings.GetSetting("Ssl", string.Empty);

            if (host != null)
            {
                // The host's user settings file is searched, at any depth, for elements named
                // after PluginName.
                String path = Path.Combine(host.UserSettingsPath, SyroNor.DirectoryMonitor.Common.Properties.Resources.SETTINGS_FILE_NAME);

                if (File.Exists(path))
                {
                    // An unreadable file or malformed XML is ignored, which leaves the
                    // saved-connection list empty; a new connection can still be entered.
                    try
                    {
                        string fileContent = File.ReadAllText(path);
                        if (!String.IsNullOrEmpty(fileContent))
                        {
                            // Keeps only elements whose Enabled attribute reads as true with the
                            // invariant culture; elements without the attribute are skipped. The
                            // query is lazy and runs inside AddRange below.
                            IEnumerable<XElement> databaseSettings = XDocument.Parse(fileContent)
                                                                              .Descendants(PluginName)
                                                                              .Where(
                                                                                  elem =>
                                                                                      elem.Attribute(
                                                                                          "Enabled") !=
                                                                                      null &&
                                                                                      Convert.ToBoolean(
                                                                                          elem.Attribute(
                                                                                              "Enabled").Value,
                                                                                          CultureInfo
                                                                                              .InvariantCulture));


                            if (databaseSettings != null)
                            {
                                // Each element becomes its XML text, and duplicates as judged by
                                // XmlComparer are dropped before the list is filled.
                                existingSettings.AddRange(databaseSettings.Select(e => e.ToString()).Distinct(new XmlComparer()));
                            }
                        }
                    }
                    catch (XmlException)
                    {
                    }
                    catch (IOException)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Reads always return the caption from resources, whatever text was assigned.
        /// </summary>
        public override string Text
        {
            get { return Resources.PLUGIN_NAME; }
        }

        /// <summary>
        /// Fixed name used as the XML element name in the settings file, the key for
        /// SettingsFromXml and the license feature name; saved entries and unlock keys depend on it
        /// staying unchanged.
        /// </summary>
        public string PluginName
        {
            get { return "DatabasePlugin"; }
        }

        /// <summary>
        /// One above the shared feature base; passed to the license check and the unlock dialog.
        /// </summary>
        public int FeatureId
        {
            get { return SharedInfo.FeatureIdBase + 1; }
        }

        /// <summary>
        /// A disposed page cannot be shown again, so a new one is built from the host and the
        /// dictionary given to this constructor; changes made in the disposed page are not in it.
        /// </summary>
        public UserControl GetUserControl()
        {
            return !IsDisposed ? this : new DatabaseSettingsView(pluginHost, viewSettings);
        }

        /// <summary>
        /// Builds a fresh dictionary from the controls. Only one of FilePath and Server is kept per
        /// provider kind, credentials are blanked under Windows authentication, and the password is
        /// encrypted. It may show a warning box as a side effect.
        /// </summary>
        public IDictionary<string, object> GetSettings()
        {
            // Keys match with OrdinalIgnoreCase, so "port" and "Port" read the same entry.
            var settings = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            settings.Add("Enabled", checkBoxEnable.Checked);
            settings.Add("DatabaseType", comboBoxProvider.SelectedIndex);
            // Sqlite uses the file path in place of a server, so the unused field is stored empty
            // and a leftover server string cannot reach a Sqlite entry, nor a file path a network
            // entry.
            if (comboBoxProvider.SelectedIndex == (int)Providers.DatabaseType.Sqlite)
            {
                settings.Add("FilePath", textBoxFilePath.Text);
                settings.Add("Server", string.Empty);
            }
            else
            {
                settings.Add("FilePath", string.Empty);
                settings.Add("Server", textBoxServer.Text);
            }
            // NumericUpDown holds a decimal; it is stored as an int, so 3306m becomes 3306.
            settings.Add("Port", Convert.ToInt32(numericUpDownPort.Value, CultureInfo.InvariantCulture));
            settings.Add("UseWindowsAuth", checkBoxUseWindowsAuth.Checked);
            // Under Windows authentication no user name or password is saved; otherwise the
            // password is encrypted with the same id the constructor decrypts with.
            settings.Add("Username", checkBoxUseWindowsAuth.Checked ? string.Empty : textBoxUsername.Text);
            settings.Add("Password",
                         checkBoxUseWindowsAuth.Checked
                             ? string.Empty
                             : CryptoHelper.Encrypt(SharedInfo.HashId, textBoxPassword.Text));
            settings.Add("DatabaseName", comboBoxDatabase.Text);
            settings.Add("Ssl", comboBoxSsl.Text);

            // The check needs Windows authentication both enabled and checked, which
            // ConfigureForDatabaseType allows for the SQL Server and Oracle kinds only, plus a
            // server and a database name.
            if (!string.IsNullOrWhiteSpace(textBoxServer.Text) &&
                !string.IsNullOrWhiteSpace(comboBoxDatabase.Text) && checkBoxUseWindowsAuth.Enabled &&
                checkBoxUseWindowsAuth.Checked)
            {
                // If a service user is found for the host's user name and differs from it,
                // ignoring case, a warning shows both names; the settings are returned either way.
                string serviceUser = ServiceHelper.GetServiceUser(pluginHost.UserName);

                if (!string.IsNullOrEmpty(serviceUser) && !pluginHost.UserName.Equals(serviceUser, StringComparison.OrdinalIgnoreCase))
                    MessageBox.Show(
                        string.Format(CultureInfo.CurrentCulture, Resources.MSG_WARNING_WINDOWS_AUTH, pluginHost.UserName, serviceUser),
                        Resources.WARNING, MessageBoxButtons.OK, MessageBoxIcon.Warning,
                        MessageBoxDefaultButton.Button1, 0);
            }

            return settings;
        }

        /// <summary>
        /// F1 opens the help namespace address instead of the default help handling; LaunchUrl's
        /// result decides whether the key counts as handled.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Context sensitive help
            if (keyData == Keys.F1)
                return ExternalProcessHelper.LaunchUrl(helpProvider.HelpNamespace);

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Checks the unlock keys file for this plugin and feature. Without a valid key the unlock
        /// button appears and the Enable box is cleared and disabled; clearing it fires
        /// CheckBoxEnableCheckedChanged, which disables every other field.
        /// </summary>
        private bool LockUnlock()
        {
            bool validated = LicenseChecker.VerifyLicenseFile(PathHelper.UnlockKeysFile, PluginName, FeatureId);

            buttonUnlock.Visible = !validated;
            checkBoxEnable.Enabled = validated;
            if (!validated) checkBoxEnable.Checked = false;

            return validated;
        }

        /// <summary>
        /// Builds a provider from the current, unsaved control values. Sqlite passes the file path
        /// where the server goes, an empty database name, port 0 and no user name, but still passes
        /// the password.
        /// </summary>
        private Providers.IDatabaseProvider GetDatabaseProvider()
        {
            if (comboBoxProvider.SelectedIndex != (int)Providers.DatabaseType.Sqlite)
            {
                // The factory's last argument is the provider's tracking switch, which no setting
                // turns on; the SSL choice stays in the settings only (the providers take their SSL
                // mode from their own table).
                return DatabaseProviderFactory.GetProvider(
                    (Providers.DatabaseType)comboBoxProvider.SelectedIndex,
                    comboBoxDatabase.Text, textBoxServer.Text, (int)numericUpDownPort.Value, textBoxUsername.Text,
                    textBoxPassword.Text, false);
            }

            return DatabaseProviderFactory.GetProvider(
                (Providers.DatabaseType)comboBoxProvider.SelectedIndex,
                string.Empty, textBoxFilePath.Text, 0, string.Empty, textBoxPassword.Text, false);
        }

        /// <summary>
        /// Whole-form check run before any connection attempt. Unlike the per-field handlers it
        /// clears every error first and tests each rule, so several errors can show at once. Server
        /// and file rules apply only while their box is visible, so each kind is held to its own
        /// fields.
        /// </summary>
        private bool ValidateSettings()
        {
            bool validationSucceeded = true;
            errorProvider.Clear();

            if (textBoxServer.Visible)
            {
                if (string.IsNullOrWhiteSpace(textBoxServer.Text))
                {
                    errorProvider.SetError(textBoxServer, Resources.MSG_SERVER_REQUIRED);
                    validationSucceeded = false;
                }
            }

            if (textBoxFilePath.Visible)
            {
                if (string.IsNullOrWhiteSpace(textBoxFilePath.Text))
                {
                    errorProvider.SetError(textBoxFilePath, Resources.MSG_FILE_PATH_REQUIRED);
                    validationSucceeded = false;
                }
            }

            // For Oracle the server text must contain a '/', which matches the host-and-service
            // watermark set in ConfigureForDatabaseType.
            if (comboBoxProvider.SelectedIndex == (int)Providers.DatabaseType.OracleTcpIp)
            {
                // For example "dbhost/ORCL" passes and "dbhost" is rejected.
                if (textBoxServer.Text.Contains('/') == false)
                {
                    errorProvider.SetError(textBoxServer, Resources.MSG_ORACLE_SERVER_INVALID);
                    validationSucceeded = false;
                }
            }

            // Oracle and Sqlite need no database name. All others require one.
            if (string.IsNullOrWhiteSpace(comboBoxDatabase.Text))
                if (comboBoxProvider.SelectedIndex != (int)Providers.DatabaseType.OracleTcpIp &&
                    comboBoxProvider.SelectedIndex != (int)Providers.DatabaseType.Sqlite)
                {
                    errorProvider.SetError(comboBoxDatabase, Resources.MSG_DATABASE_REQUIRED);
                    validationSucceeded = false;
                }

            return validationSucceeded;
        }

        /// <summary>
        /// Runs once the controls exist. The license state is applied first so a locked page starts
        /// disabled. Each saved entry is then added to the connection list, and the entry equal to
        /// the values already in the form is selected.
        /// </summary>
        private void DatabaseSettingsViewLoad(object sender, EventArgs e)
        {
            LockUnlock();

            foreach (string existingSetting in existingSettings)
            {
                IDictionary<string, object> settings = XmlSerializerHelper.SettingsFromXml(PluginName, existingSetting);

                if (settings.GetSetting<bool>("Enabled"))
                {
                    // -1 marks a missing port: no ":port" part is shown, and it can never equal
                    // the port box, whose minimum is 0 or 1.
                    int port = settings.GetSetting("Port", -1);
                    var type = settings.GetSetting("DatabaseType", Providers.DatabaseType.SqlServerNamedPipe);

                    // Labels use the provider's display text, found by casting the type to an item
                    // index. A TCP SQL Server entry with server db01, port 1433, database Monitor
                    // and user sa shows as "<provider text> db01:1433 (Monitor, sa)"; with Windows
                    // authentication the current process user replaces sa.
                    if (type == Providers.DatabaseType.Sqlite)
                        comboBoxConnection.Items.Add(
                            string.Format(CultureInfo.CurrentCulture, "{0} ({1})",
                                          comboBoxProvider.Items[(int)type].ToString(),
                                          settings.GetSetting("FilePath", string.Empty)));
                    else
                        comboBoxConnection.Items.Add(
                            string.Format(CultureInfo.CurrentCulture, "{0} {1}{2} ({3}, {4})",
                                          comboBoxProvider.Items[(int)type].ToString(),
                                          settings.GetSetting("Server", string.Empty),
                                          port > 0 ? ":" + port.ToString(CultureInfo.InvariantCulture) : string.Empty,
                                          settings.GetSetting("DatabaseName", string.Empty),
                                          settings.GetSetting<bool>("UseWindowsAuth")
                                              ? Environment.UserName
                                              : settings.GetSetting("Username", "sa")));

                    // Every stored field, including the decrypted password, must equal the form;
                    // when several entries match, the last one wins. Setting SelectedIndex fires
                    // ComboBoxConnectionSelectedIndexChanged, which loads the same values into the
                    // form again.
                    if ((int)type == comboBoxProvider.SelectedIndex &&
                        settings.GetSetting("Server", string.Empty) == textBoxServer.Text &&
                        settings.GetSetting("FilePath", string.Empty) == textBoxFilePath.Text &&
                        port == numericUpDownPort.Value &&
                        settings.GetSetting("DatabaseName", string.Empty) == comboBoxDatabase.Text &&
                        settings.GetSetting("Username", string.Empty) == textBoxUsername.Text &&
                        settings.GetSetting("Ssl", string.Empty) == comboBoxSsl.Text &&
                        CryptoHelper.Decrypt(SharedInfo.HashId, settings.GetSetting("Password", string.Empty)) == textBoxPassword.Text)
                    {
                        // Count - 1 is the item added in this pass.
                        comboBoxConnection.SelectedIndex = comboBoxConnection.Items.Count - 1;
                    }
                }
            }
        }

        /// <summary>
        /// Holds focus inside the page while the last field check failed, but only when the plugin
        /// is enabled; a disabled page never blocks.
        /// </summary>
        private void DatabaseSettingsViewValidating(object sender, CancelEventArgs e)
        {
            if (checkBoxEnable.Checked)
                e.Cancel = validationFailed;
        }

        /// <summary>
        /// Clears its own error and the shared flag, then applies the server rules to this one box:
        /// required when enabled, and for Oracle a '/' in the text. On failure it cancels the focus
        /// change and puts focus back. The Oracle rule runs even when the plugin is disabled.
        /// </summary>
        private void TextBoxServerValidating(object sender, CancelEventArgs e)
        {
            validationFailed = false;
            errorProvider.SetError(textBoxServer, string.Empty);
            if (textBoxServer.Visible)
            {
                if (checkBoxEnable.Checked && string.IsNullOrWhiteSpace(textBoxServer.Text))
                {
                    errorProvider.SetError(textBoxServer, Resources.MSG_SERVER_REQUIRED);
                    e.Cancel = true;
                    validationFailed = true;
                    textBoxServer.Focus();
                    // Returning keeps the required message from being replaced by the Oracle
                    // message.
                    return;
                }

                if (comboBoxProvider.SelectedIndex == (int)Providers.DatabaseType.OracleTcpIp)
                {
                    if (textBoxServer.Text.Contains('/') == false)
                    {
                        errorProvider.SetError(textBoxServer, Resources.MSG_ORACLE_SERVER_INVALID);
                        e.Cancel = true;
                        validationFailed = true;
                        textBoxServer.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// Only the Sqlite layout shows the file box, and only an enabled plugin needs a path; in
        /// every other case the box passes.
        /// </summary>
        private void TextBoxFilePathValidating(object sender, CancelEventArgs e)
        {
            validationFailed = false;
            errorProvider.SetError(textBoxFilePath, string.Empty);
            if (textBoxFilePath.Visible)
            {
                if (checkBoxEnable.Checked)
                {
                    if (string.IsNullOrWhiteSpace(textBoxFilePath.Text))
                    {
                        errorProvider.SetError(textBoxFilePath, Resources.MSG_FILE_PATH_REQUIRED);
                        e.Cancel = true;
                        validationFailed = true;
                        textBoxFilePath.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// A database name is demanded only once a server is entered, so an empty server reports
        /// only its own error. Oracle and Sqlite are exempt as in ValidateSettings; visibility is
        /// not checked here.
        /// </summary>
        private void ComboBoxDatabaseValidating(object sender, CancelEventArgs e)
        {
            validationFailed = false;
            errorProvider.SetError(comboBoxDatabase, string.Empty);
            if (checkBoxEnable.Checked)
            {
                if (string.IsNullOrWhiteSpace(comboBoxDatabase.Text) && 
                    !string.IsNullOrWhiteSpace(textBoxServer.Text))
                {
                    if (comboBoxProvider.SelectedIndex != (int)Providers.DatabaseType.OracleTcpIp &&
                        comboBoxProvider.SelectedIndex != (int)Providers.DatabaseType.Sqlite)
                    {
                        errorProvider.SetError(comboBoxDatabase, Resources.MSG_DATABASE_REQUIRED);
                        e.Cancel = true;
                        validationFailed = true;
                        comboBoxDatabase.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// Checks the keys file first so an already unlocked feature skips the dialog; after the
        /// host's unlock dialog closes, the check runs again to pick up any key just entered.
        /// </summary>
        private void ButtonUnlockClick(object sender, EventArgs e)
        {
            if (!LockUnlock())
            {
                pluginHost.ShowUnlockDialog(PluginName, FeatureId);
                LockUnlock();
            }
        }

        /// <summary>
        /// The &amp;&amp; skips ValidateChildren once the form check has failed. The provider is
        /// built from unsaved values, so a database can be created before the settings are saved.
        /// </summary>
        private void ButtonCreateDatabaseClick(object sender, EventArgs e)
        {
            if (ValidateSettings() && this.ValidateChildren())
            {
                Providers.IDatabaseProvider provider = GetDatabaseProvider();
                Cursor = Cursors.WaitCursor;
                try
                {
                    provider.CreateDatabase();
                    // The cursor is reset before the message so it appears with the normal cursor;
                    // finally also resets it for exceptions other than DbException, which are not
                    // caught here.
                    Cursor = Cursors.Default;
                    pluginHost.ShowMessage(true,
                                           string.Format(CultureInfo.CurrentCulture,
                                                         Resources.MSG_CREATE_DATABASE_SUCCESSFUL, provider.DatabaseName),
                                           Resources.SUCCESS,
                                           HostMessageType.Information);
                    // Writes back the provider's database name, so the box shows the name the
                    // provider used.
                    comboBoxDatabase.Text = provider.DatabaseName;
                }
                catch (DbException exc)
                {
                    Cursor = Cursors.Default;
                    // The port part is ":" plus the number only when above zero: port 5432 gives
                    // ":5432", while port 0, as Sqlite passes, gives nothing.
                    var message = string.Format(CultureInfo.CurrentCulture,
                                                Resources.MSG_CREATE_DATABASE_FAILED,
                                                provider.DatabaseName,
                                                provider.Server,
                                                provider.Port > 0 ? ":" + provider.Port.ToString(CultureInfo.InvariantCulture) : "");

                    message = string.Concat(message, Environment.NewLine, Environment.NewLine, exc.Message);
                    pluginHost.ShowMessage(true, message, Resources.ERROR,
                                           HostMessageType.Error);
                }
                finally
                {
                    Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Same checks as database creation, but every exception is caught, logged as a warning,
        /// and shown with its innermost message.
        /// </summary>
        private void ButtonTestClick(object sender, EventArgs e)
        {
            if (ValidateSettings() && this.ValidateChildren())
            {
                Providers.IDatabaseProvider provider = GetDatabaseProvider();
                Cursor = Cursors.WaitCursor;
                try
                {
                    provider.TestConnection();
                    Cursor = Cursors.Default;
                    pluginHost.ShowMessage(true,
                                           Resources.MSG_CONNECTION_SUCCESSFUL,
                                           Resources.SUCCESS,
                                           HostMessageType.Information);
                }
                catch (Exception exc)
                {
                    Cursor = Cursors.Default;

                    Log.Warn(exc, "cce7a6df-2d76-4b5c-8bdb-d57a0e0aefa0");

                    // For an exception A wrapping B wrapping C, the loop ends at C and C's message
                    // is shown.
                    Exception realException = exc;
                    while (realException.InnerException != null)
                    {
                        realException = realException.InnerException;
                    }

                    var message = string.Format(CultureInfo.CurrentCulture,
                                                Resources.MSG_CONNECTION_FAILED,
                                                provider.DatabaseName,
                                                provider.Server,
                                                provider.Port > 0 ? ":" + provider.Port.ToString(CultureInfo.InvariantCulture) : "");

                    message = string.Concat(message, Environment.NewLine, Environment.NewLine, realException.Message);
                    pluginHost.ShowMessage(true, message,
                                           Resources.ERROR,
                                           HostMessageType.Error);
                }
                finally
                {
                    Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Resets to the network layout (server and port shown, file and SSL hidden and unbound),
        /// then the switch adjusts it per kind. Enabled states follow the Enable box, so a disabled
        /// plugin stays disabled. With setDefaultValues it also fills the default port, admin user
        /// and SSL choice.
        /// </summary>
        private void ConfigureForDatabaseType(bool setDefaultValues)
        {
            var type = (Providers.DatabaseType)comboBoxProvider.SelectedIndex;

            textBoxServer.WatermarkText = Resources.HOST_NAME_IP;
            labelServer.Visible = true;
            textBoxServer.Visible = true;
            labelPort.Visible = true;
            numericUpDownPort.Visible = true;

            labelFilePath.Visible = false;
            textBoxFilePath.Visible = false;
            buttonBrowse.Visible = false;

            labelSsl.Visible = false;
            comboBoxSsl.Visible = false;
            // Unbinding drops the previous kind's SSL options; only the MySQL and PostgreSQL cases
            // bind theirs again.
            comboBoxSsl.DataSource = null;

            // Credentials stay editable only without Windows authentication; the Sqlite case
            // disables them regardless.
            if (checkBoxEnable.Checked)
            {
                textBoxUsername.Enabled = !checkBoxUseWindowsAuth.Checked;
                textBoxPassword.Enabled = !checkBoxUseWindowsAuth.Checked;
            }

            switch (type)
            {
                case Providers.DatabaseType.SqlServerNamedPipe:
                    checkBoxUseWindowsAuth.Enabled = checkBoxEnable.Checked;
                    numericUpDownPort.Enabled = false;
                    // The port minimum is 0 for named pipes and Sqlite and 1 for the TCP kinds.
                    // Raising the minimum above the current value lifts the value to it, which
                    // raises ValueChanged and unbinds the database list.
                    numericUpDownPort.Minimum = 0;
                    comboBoxDatabase.Enabled = checkBoxEnable.Checked;
                    buttonCreateDatabase.Enabled = checkBoxEnable.Checked;
                    break;
                case Providers.DatabaseType.SqlServerTcpIp:
                    checkBoxUseWindowsAuth.Enabled = checkBoxEnable.Checked;
                    numericUpDownPort.Enabled = checkBoxEnable.Checked;
                    numericUpDownPort.Minimum = 1;
                    comboBoxDatabase.Enabled = checkBoxEnable.Checked;
                    buttonCreateDatabase.Enabled = checkBoxEnable.Checked;
                    break;
                case Providers.DatabaseType.MySqlNamedPipe:
                    // MySQL and PostgreSQL allow no Windows authentication in this view.
                    // Unchecking fires CheckBoxUseWindowsAuthCheckedChanged, which, on an enabled
                    // page, re-enables the credential boxes and unbinds the database list.
                    checkBoxUseWindowsAuth.Checked = false;
                    checkBoxUseWindowsAuth.Enabled = false;
                    numericUpDownPort.Enabled = false;
                    numericUpDownPort.Minimum = 0;
                    comboBoxDatabase.Enabled = checkBoxEnable.Checked;
                    buttonCreateDatabase.Enabled = checkBoxEnable.Checked;
                    labelSsl.Visible = true;
                    comboBoxSsl.Visible = true;
                    // Binding a list replaces the single designer item; the chosen string reaches
                    // the settings through comboBoxSsl.Text in GetSettings.
                    comboBoxSsl.DataSource = new List<string>(new[] { "Off", "Required", "Preferred", "Verify_CA", "Verify_CA_Check_CN" });
                    break;
                case Providers.DatabaseType.MySqlTcpIp:
                    checkBoxUseWindowsAuth.Checked = false;
                    checkBoxUseWindowsAuth.Enabled = false;
                    numericUpDownPort.Enabled = checkBoxEnable.Checked;
                    numericUpDownPort.Minimum = 1;
                    comboBoxDatabase.Enabled = checkBoxEnable.Checked;
                    buttonCreateDatabase.Enabled = checkBoxEnable.Checked;
                    labelSsl.Visible = true;
                    comboBoxSsl.Visible = true;
                    comboBoxSsl.DataSource = new List<string>(new[] { "Off", "Required", "Preferred", "Verify_CA", "Verify_CA_Check_CN" });
                    break;
                case Providers.DatabaseType.PostgreTcpIp:
                    checkBoxUseWindowsAuth.Checked = false;
                    checkBoxUseWindowsAuth.Enabled = false;
                    numericUpDownPort.Enabled = checkBoxEnable.Checked;
                    numericUpDownPort.Minimum = 1;
                    comboBoxDatabase.Enabled = checkBoxEnable.Checked;
                    buttonCreateDatabase.Enabled = checkBoxEnable.Checked;
                    labelSsl.Visible = true;
                    comboBoxSsl.Visible = true;
                    comboBoxSsl.DataSource = new List<string>(new[] { "Disable", "Allow", "Prefer", "Require" });
                    break;
                case Providers.DatabaseType.OracleTcpIp:
                    checkBoxUseWindowsAuth.Enabled = checkBoxEnable.Checked;
                    numericUpDownPort.Enabled = checkBoxEnable.Checked;
                    numericUpDownPort.Minimum = 1;
                    // Oracle takes no database name, so any leftover name is cleared and the box
                    // locked; creation is disabled too.
                    comboBoxDatabase.Text = string.Empty;
                    comboBoxDatabase.Enabled = false;
                    buttonCreateDatabase.Enabled = false;
                    textBoxServer.WatermarkText = Resources.HOST_NAME_IP_SERVICE;
                    break;
                case Providers.DatabaseType.Sqlite:
                    // Sqlite swaps the server and port fields for the file path and browse button
                    // and disables the database name, creation and credentials, while the password
                    // box's text still reaches the provider.
                    labelServer.Visible = false;
                    textBoxServer.Visible = false;
                    labelPort.Visible = false;
                    numericUpDownPort.Visible = false;
                    labelFilePath.Visible = true;
                    textBoxFilePath.Visible = true;
                    buttonBrowse.Visible = true;
                    numericUpDownPort.Minimum = 0;
                    checkBoxUseWindowsAuth.Enabled = false;
                    comboBoxDatabase.Text = string.Empty;
                    comboBoxDatabase.Enabled = false;
                    buttonCreateDatabase.Enabled = false;
                    textBoxUsername.Enabled = false;
                    textBoxPassword.Enabled = false;
                    break;
            }

            if (setDefaultValues)
            {
                // Defaults are applied only when the user changes the provider. Loading a saved
                // connection passes false so that stored values survive.
                // The default port comes from the number table; without it the box keeps its
                // minimum.
                numericUpDownPort.Value = Math.Max(numericUpDownPort.Minimum, DatabaseProviderFactory.GetDefaultPort(type));
                // Replaces the user name with the admin user name for this kind, overwriting what
                // was typed.
                textBoxUsername.Text = DatabaseProviderFactory.GetAdminUserName(type);

                if (type == Providers.DatabaseType.MySqlNamedPipe || type == Providers.DatabaseType.MySqlTcpIp)
                {
                    // Index 0 of the MySQL list is "Off"; index 1 of the PostgreSQL list below is
                    // "Allow".
                    comboBoxSsl.SelectedIndex = 0;
                }
                else if (type == Providers.DatabaseType.PostgreTcpIp)
                {
                    comboBoxSsl.SelectedIndex = 1;
                }
            }
        }

        /// <summary>
        /// Sets every field to the Enable state in one sweep, then lets ConfigureForDatabaseType
        /// switch off the fields the current kind does not use. Errors and the failure flag are
        /// cleared so a disabled page cannot keep blocking focus.
        /// </summary>
        private void CheckBoxEnableCheckedChanged(object sender, EventArgs e)
        {
            bool enabled = checkBoxEnable.Checked;

            comboBoxConnection.Enabled = enabled;
            comboBoxProvider.Enabled = enabled;
            textBoxFilePath.Enabled = enabled;
            textBoxServer.Enabled = enabled;
            numericUpDownPort.Enabled = enabled;
            checkBoxUseWindowsAuth.Enabled = enabled;
            textBoxUsername.Enabled = enabled;
            textBoxPassword.Enabled = enabled;
            comboBoxDatabase.Enabled = enabled;
            buttonCreateDatabase.Enabled = enabled;
            // ConfigureForDatabaseType never touches the test button, so this line alone decides
            // it.
            buttonTest.Enabled = enabled;

            errorProvider.Clear();
            validationFailed = false;

            ConfigureForDatabaseType(false);
        }

        /// <summary>
        /// Item 0 resets the form to a blank connection; any other item loads entry SelectedIndex -
        /// 1 of existingSettings, so item 2 reads existingSettings[1].
        /// </summary>
        private void ComboBoxConnectionSelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxConnection.SelectedIndex == 0)
            {
                textBoxFilePath.Text = string.Empty;
                textBoxServer.Text = string.Empty;
                textBoxUsername.Text = string.Empty;
                textBoxPassword.Text = string.Empty;
                comboBoxDatabase.Text = string.Empty;
                comboBoxDatabase.DataSource = null;
                numericUpDownPort.Value = numericUpDownPort.Minimum;
                checkBoxUseWindowsAuth.Checked = false;
                // If the provider index actually changes, its handler applies the defaults for
                // kind 0 after the fields above were cleared, so the port and user name may come
                // back filled.
                comboBoxProvider.SelectedIndex = 0;
                ConfigureForDatabaseType(false);
                return;
            }

            string settingsXml = existingSettings[comboBoxConnection.SelectedIndex - 1];

            IDictionary<string, object> settings = XmlSerializerHelper.SettingsFromXml(PluginName, settingsXml);

            var type = settings.GetSetting("DatabaseType", Providers.DatabaseType.SqlServerNamedPipe);

            // Assigning the kind may fire the provider handler and its defaults; the explicit call
            // below still binds the SSL list when the kind is unchanged, and the stored values
            // that follow overwrite any defaults.
            comboBoxProvider.SelectedIndex = (int)type;

            ConfigureForDatabaseType(false);

            textBoxFilePath.Text = settings.GetSetting("FilePath", string.Empty);
            textBoxServer.Text = settings.GetSetting("Server", string.Empty);
            numericUpDownPort.Value = settings.GetSetting("Port", 1);
            checkBoxUseWindowsAuth.Checked = settings.GetSetting("UseWindowsAuth", false);
            textBoxUsername.Text = settings.GetSetting("Username", string.Empty);
            textBoxPassword.Text =
                CryptoHelper.Decrypt(SharedInfo.HashId, settings.GetSetting("Password", string.Empty));
            comboBoxDatabase.Text = settings.GetSetting("DatabaseName", string.Empty);

            // A stored SSL mode is applied after the list is bound; an entry without one falls
            // back to the first option of its kind's list.
            var ssl = settings.GetSetting("Ssl", string.Empty);
            if (!string.IsNullOrEmpty(ssl))
            {
                comboBoxSsl.Text = ssl;
            }
            else
            {
                if (type == Providers.DatabaseType.MySqlNamedPipe || type == Providers.DatabaseType.MySqlTcpIp)
                {
                    comboBoxSsl.SelectedIndex = 0;
                }
                else if (type == Providers.DatabaseType.PostgreTcpIp)
                {
                    comboBoxSsl.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// A different kind makes any fetched database list meaningless, so it is unbound before
        /// the layout and defaults are applied.
        /// </summary>
        private void ComboBoxProviderSelectedIndexChanged(object sender, EventArgs e)
        {
            comboBoxDatabase.DataSource = null;
            ConfigureForDatabaseType(true);
        }

        /// <summary>
        /// Ignored on a disabled page so toggling cannot re-enable credential boxes there; a
        /// credentials change unbinds the fetched database list.
        /// </summary>
        private void CheckBoxUseWindowsAuthCheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxEnable.Checked)
            {
                textBoxUsername.Enabled = !checkBoxUseWindowsAuth.Checked;
                textBoxPassword.Enabled = !checkBoxUseWindowsAuth.Checked;
                comboBoxDatabase.DataSource = null;
            }
        }

        /// <summary>
        /// Fetches the database names lazily on first opening and after any change that unbinds the
        /// list. It needs server text and either Windows authentication or a user name. A
        /// DbException or IOException leaves the list unbound, so the next opening tries again;
        /// only the IOException is logged.
        /// </summary>
        private void ComboBoxDatabaseDropDown(object sender, EventArgs e)
        {
            if (comboBoxDatabase.DataSource == null)
            {
                if (textBoxServer.Text.Length > 0 && (checkBoxUseWindowsAuth.Checked || textBoxUsername.Text.Length > 0))
                {
                    var provider = GetDatabaseProvider();
                    Cursor = Cursors.WaitCursor;
                    try
                    {
                        if (provider != null)
                            comboBoxDatabase.DataSource = new List<string>(provider.GetDatabases());
                    }
                    catch (DbException)
                    {
                    }
                    catch (IOException ex)
                    {
                        Log.Error(ex, "f1f39cdb-8251-4506-833c-c89fe6d4c99a");
                    }
                    finally
                    {
                        Cursor = Cursors.Default;
                    }
                }
            }
        }

        /// <summary>
        /// Suggests a file name made from the product name with the ACCESS_DATABASE_SUFFIX text
        /// removed and ".mdb" appended; the path box changes only when the dialog returns OK.
        /// </summary>
        private void ButtonBrowseClick(object sender, EventArgs e)
        {
            saveFileDialog.FileName =
                string.Format(CultureInfo.CurrentCulture, "{0}.mdb",
                              ProductInfo.ProductName.Replace(Resources.ACCESS_DATABASE_SUFFIX, string.Empty));

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
                textBoxFilePath.Text = saveFileDialog.FileName;
        }

        /// <summary>
        /// Wired to TextChanged of the server, user name and password boxes and to the port's
        /// ValueChanged, so any change makes the next drop-down query the server again.
        /// </summary>
        private void InvalidateDatabaseOnChanged(object sender, EventArgs e)
        {
            comboBoxDatabase.DataSource = null;
        }

        #region Component Designer generated code

        /// <summary>
        /// Owns errorProvider, which is created with it, and is disposed in Dispose.
        /// </summary>
        private IContainer components;
        private GroupBox groupBoxSettings;
        private Button buttonUnlock;
        private CheckBox checkBoxEnable;
        private Label labelPort;
        private Label labelServer;
        private ComboBox comboBoxProvider;
        private Label labelProvider;
        private Button buttonTest;
        private ErrorProvider errorProvider;
        private HelpProvider helpProvider;
        private NumericUpDown numericUpDownPort;
        private TextBox textBoxUsername;
        private Label labelUsername;
        private TextBox textBoxPassword;
        private Label labelPassword;
        private Label labelDatabase;
        /// <summary>
        /// A watermark box so the server hint can switch between host wording and host-with-service
        /// wording per kind.
        /// </summary>
        private WatermarkTextBox textBoxServer;
        private ComboBox comboBoxDatabase;
        /// <summary>
        /// Item 0 is the blank-form entry from resources; Load appends the saved connections after
        /// it.
        /// </summary>
        private ComboBox comboBoxConnection;
        private Label labelConnection;
        private CheckBox checkBoxUseWindowsAuth;
        private Button buttonCreateDatabase;
        private Label labelFilePath;
        private Button buttonBrowse;
        private TextBox textBoxFilePath;
        private SaveFileDialog saveFileDialog;
        private Label labelSsl;
        /// <summary>
        /// Shown only for the MySQL and PostgreSQL kinds; ConfigureForDatabaseType rebinds its list
        /// each time.
        /// </summary>
        private ComboBox comboBoxSsl;

        /// <summary>
        /// Disposes the component container; the child controls are released by the base
        /// UserControl.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls, applies localized layout and help strings from resources, and
        /// wires the handlers. The Enable, Windows authentication, saved-connection and SSL boxes
        /// have CausesValidation off, so moving focus to them never runs a failing field's
        /// Validating handler. The port is capped at 65535, and the seven provider items must keep
        /// the order of the DatabaseType values.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DatabaseSettingsView));
            this.groupBoxSettings = new System.Windows.Forms.GroupBox();
            this.labelSsl = new System.Windows.Forms.Label();
            this.comboBoxSsl = new System.Windows.Forms.ComboBox();
            this.textBoxFilePath = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.labelFilePath = new System.Windows.Forms.Label();
            this.buttonCreateDatabase = new System.Windows.Forms.Button();
            this.checkBoxUseWindowsAuth = new System.Windows.Forms.CheckBox();
            this.labelConnection = new System.Windows.Forms.Label();
            this.comboBoxConnection = new System.Windows.Forms.ComboBox();
            this.comboBoxDatabase = new System.Windows.Forms.ComboBox();
            this.textBoxServer = new SyroNor.DirectoryMonitor.Common.UI.WatermarkTextBox();
            this.labelDatabase = new System.Windows.Forms.Label();
            this.textBoxUsername = new System.Windows.Forms.TextBox();
            this.labelUsername = new System.Windows.Forms.Label();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.numericUpDownPort = new System.Windows.Forms.NumericUpDown();
            this.buttonTest = new System.Windows.Forms.Button();
            this.comboBoxProvider = new System.Windows.Forms.ComboBox();
            this.labelProvider = new System.Windows.Forms.Label();
            this.labelPort = new System.Windows.Forms.Label();
            this.labelServer = new System.Windows.Forms.Label();
            this.buttonUnlock = new System.Windows.Forms.Button();
            this.checkBoxEnable = new System.Windows.Forms.CheckBox();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.groupBoxSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxSettings
            // 
            resources.ApplyResources(this.groupBoxSettings, "groupBoxSettings");
            this.groupBoxSettings.Controls.Add(this.labelSsl);
            this.groupBoxSettings.Controls.Add(this.comboBoxSsl);
            this.groupBoxSettings.Controls.Add(this.textBoxFilePath);
            this.groupBoxSettings.Controls.Add(this.buttonBrowse);
            this.groupBoxSettings.Controls.Add(this.labelFilePath);
            this.groupBoxSettings.Controls.Add(this.buttonCreateDatabase);
            this.groupBoxSettings.Controls.Add(this.checkBoxUseWindowsAuth);
            this.groupBoxSettings.Controls.Add(this.labelConnection);
            this.groupBoxSettings.Controls.Add(this.comboBoxConnection);
            this.groupBoxSettings.Controls.Add(this.comboBoxDatabase);
            this.groupBoxSettings.Controls.Add(this.textBoxServer);
            this.groupBoxSettings.Controls.Add(this.labelDatabase);
            this.groupBoxSettings.Controls.Add(this.textBoxUsername);
            this.groupBoxSettings.Controls.Add(this.labelUsername);
            this.groupBoxSettings.Controls.Add(this.textBoxPassword);
            this.groupBoxSettings.Controls.Add(this.labelPassword);
            this.groupBoxSettings.Controls.Add(this.numericUpDownPort);
            this.groupBoxSettings.Controls.Add(this.buttonTest);
            this.groupBoxSettings.Controls.Add(this.comboBoxProvider);
            this.groupBoxSettings.Controls.Add(this.labelProvider);
            this.groupBoxSettings.Controls.Add(this.labelPort);
            this.groupBoxSettings.Controls.Add(this.labelServer);
            this.groupBoxSettings.Controls.Add(this.buttonUnlock);
            this.groupBoxSettings.Controls.Add(this.checkBoxEnable);
            this.errorProvider.SetError(this.groupBoxSettings, resources.GetString("groupBoxSettings.Error"));
            this.helpProvider.SetHelpKeyword(this.groupBoxSettings, resources.GetString("groupBoxSettings.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.groupBoxSettings, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("groupBoxSettings.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.groupBoxSettings, resources.GetString("groupBoxSettings.HelpString"));
            this.errorProvider.SetIconAlignment(this.groupBoxSettings, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("groupBoxSettings.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.groupBoxSettings, ((int)(resources.GetObject("groupBoxSettings.IconPadding"))));
            this.groupBoxSettings.Name = "groupBoxSettings";
            this.helpProvider.SetShowHelp(this.groupBoxSettings, ((bool)(resources.GetObject("groupBoxSettings.ShowHelp"))));
            this.groupBoxSettings.TabStop = false;
            // 
            // labelSsl
            // 
            resources.ApplyResources(this.labelSsl, "labelSsl");
            this.errorProvider.SetError(this.labelSsl, resources.GetString("labelSsl.Error"));
            this.helpProvider.SetHelpKeyword(this.labelSsl, resources.GetString("labelSsl.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.labelSsl, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("labelSsl.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.labelSsl, resources.GetString("labelSsl.HelpString"));
            this.errorProvider.SetIconAlignment(this.labelSsl, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("labelSsl.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.labelSsl, ((int)(resources.GetObject("labelSsl.IconPadding"))));
            this.labelSsl.Name = "labelSsl";
            this.helpProvider.SetShowHelp(this.labelSsl, ((bool)(resources.GetObject("labelSsl.ShowHelp"))));
            // 
            // comboBoxSsl
            // 
            resources.ApplyResources(this.comboBoxSsl, "comboBoxSsl");
            this.comboBoxSsl.CausesValidation = false;
            this.comboBoxSsl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.errorProvider.SetError(this.comboBoxSsl, resources.GetString("comboBoxSsl.Error"));
            this.comboBoxSsl.FormattingEnabled = true;
            this.helpProvider.SetHelpKeyword(this.comboBoxSsl, resources.GetString("comboBoxSsl.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.comboBoxSsl, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("comboBoxSsl.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.comboBoxSsl, resources.GetString("comboBoxSsl.HelpString"));
            this.errorProvider.SetIconAlignment(this.comboBoxSsl, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("comboBoxSsl.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.comboBoxSsl, ((int)(resources.GetObject("comboBoxSsl.IconPadding"))));
            this.comboBoxSsl.Items.AddRange(new object[] {
            resources.GetString("comboBoxSsl.Items")});
            this.comboBoxSsl.Name = "comboBoxSsl";
            this.helpProvider.SetShowHelp(this.comboBoxSsl, ((bool)(resources.GetObject("comboBoxSsl.ShowHelp"))));
            // 
            // textBoxFilePath
            // 
            resources.ApplyResources(this.textBoxFilePath, "textBoxFilePath");
            this.textBoxFilePath.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.textBoxFilePath.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            this.errorProvider.SetError(this.textBoxFilePath, resources.GetString("textBoxFilePath.Error"));
            this.helpProvider.SetHelpKeyword(this.textBoxFilePath, resources.GetString("textBoxFilePath.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.textBoxFilePath, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("textBoxFilePath.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.textBoxFilePath, resources.GetString("textBoxFilePath.HelpString"));
            this.errorProvider.SetIconAlignment(this.textBoxFilePath, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBoxFilePath.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.textBoxFilePath, ((int)(resources.GetObject("textBoxFilePath.IconPadding"))));
            this.textBoxFilePath.Name = "textBoxFilePath";
            this.helpProvider.SetShowHelp(this.textBoxFilePath, ((bool)(resources.GetObject("textBoxFilePath.ShowHelp"))));
            this.textBoxFilePath.Validating += new System.ComponentModel.CancelEventHandler(this.TextBoxFilePathValidating);
            // 
            // buttonBrowse
            // 
            resources.ApplyResources(this.buttonBrowse, "buttonBrowse");
            this.errorProvider.SetError(this.buttonBrowse, resources.GetString("buttonBrowse.Error"));
            this.helpProvider.SetHelpKeyword(this.buttonBrowse, resources.GetString("buttonBrowse.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.buttonBrowse, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("buttonBrowse.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.buttonBrowse, resources.GetString("buttonBrowse.HelpString"));
            this.errorProvider.SetIconAlignment(this.buttonBrowse, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("buttonBrowse.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.buttonBrowse, ((int)(resources.GetObject("buttonBrowse.IconPadding"))));
            this.buttonBrowse.Name = "buttonBrowse";
            this.helpProvider.SetShowHelp(this.buttonBrowse, ((bool)(resources.GetObject("buttonBrowse.ShowHelp"))));
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.ButtonBrowseClick);
            // 
            // labelFilePath
            // 
            resources.ApplyResources(this.labelFilePath, "labelFilePath");
            this.errorProvider.SetError(this.labelFilePath, resources.GetString("labelFilePath.Error"));
            this.helpProvider.SetHelpKeyword(this.labelFilePath, resources.GetString("labelFilePath.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.labelFilePath, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("labelFilePath.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.labelFilePath, resources.GetString("labelFilePath.HelpString"));
            this.errorProvider.SetIconAlignment(this.labelFilePath, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("labelFilePath.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.labelFilePath, ((int)(resources.GetObject("labelFilePath.IconPadding"))));
            this.labelFilePath.Name = "labelFilePath";
            this.helpProvider.SetShowHelp(this.labelFilePath, ((bool)(resources.GetObject("labelFilePath.ShowHelp"))));
            // 
            // buttonCreateDatabase
            // 
            resources.ApplyResources(this.buttonCreateDatabase, "buttonCreateDatabase");
            this.errorProvider.SetError(this.buttonCreateDatabase, resources.GetString("buttonCreateDatabase.Error"));
            this.helpProvider.SetHelpKeyword(this.buttonCreateDatabase, resources.GetString("buttonCreateDatabase.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.buttonCreateDatabase, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("buttonCreateDatabase.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.buttonCreateDatabase, resources.GetString("buttonCreateDatabase.HelpString"));
            this.errorProvider.SetIconAlignment(this.buttonCreateDatabase, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("buttonCreateDatabase.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.buttonCreateDatabase, ((int)(resources.GetObject("buttonCreateDatabase.IconPadding"))));
            this.buttonCreateDatabase.Name = "buttonCreateDatabase";
            this.helpProvider.SetShowHelp(this.buttonCreateDatabase, ((bool)(resources.GetObject("buttonCreateDatabase.ShowHelp"))));
            this.buttonCreateDatabase.Click += new System.EventHandler(this.ButtonCreateDatabaseClick);
            // 
            // checkBoxUseWindowsAuth
            // 
            resources.ApplyResources(this.checkBoxUseWindowsAuth, "checkBoxUseWindowsAuth");
            this.checkBoxUseWindowsAuth.CausesValidation = false;
            this.errorProvider.SetError(this.checkBoxUseWindowsAuth, resources.GetString("checkBoxUseWindowsAuth.Error"));
            this.helpProvider.SetHelpKeyword(this.checkBoxUseWindowsAuth, resources.GetString("checkBoxUseWindowsAuth.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.checkBoxUseWindowsAuth, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("checkBoxUseWindowsAuth.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.checkBoxUseWindowsAuth, resources.GetString("checkBoxUseWindowsAuth.HelpString"));
            this.errorProvider.SetIconAlignment(this.checkBoxUseWindowsAuth, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("checkBoxUseWindowsAuth.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.checkBoxUseWindowsAuth, ((int)(resources.GetObject("checkBoxUseWindowsAuth.IconPadding"))));
            this.checkBoxUseWindowsAuth.Name = "checkBoxUseWindowsAuth";
            this.helpProvider.SetShowHelp(this.checkBoxUseWindowsAuth, ((bool)(resources.GetObject("checkBoxUseWindowsAuth.ShowHelp"))));
            this.checkBoxUseWindowsAuth.UseVisualStyleBackColor = true;
            this.checkBoxUseWindowsAuth.CheckedChanged += new System.EventHandler(this.CheckBoxUseWindowsAuthCheckedChanged);
            // 
            // labelConnection
            // 
            resources.ApplyResources(this.labelConnection, "labelConnection");
            this.errorProvider.SetError(this.labelConnection, resources.GetString("labelConnection.Error"));
            this.helpProvider.SetHelpKeyword(this.labelConnection, resources.GetString("labelConnection.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.labelConnection, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("labelConnection.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.labelConnection, resources.GetString("labelConnection.HelpString"));
            this.errorProvider.SetIconAlignment(this.labelConnection, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("labelConnection.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.labelConnection, ((int)(resources.GetObject("labelConnection.IconPadding"))));
            this.labelConnection.Name = "labelConnection";
            this.helpProvider.SetShowHelp(this.labelConnection, ((bool)(resources.GetObject("labelConnection.ShowHelp"))));
            // 
            // comboBoxConnection
            // 
            resources.ApplyResources(this.comboBoxConnection, "comboBoxConnection");
            this.comboBoxConnection.CausesValidation = false;
            this.comboBoxConnection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.errorProvider.SetError(this.comboBoxConnection, resources.GetString("comboBoxConnection.Error"));
            this.comboBoxConnection.FormattingEnabled = true;
            this.helpProvider.SetHelpKeyword(this.comboBoxConnection, resources.GetString("comboBoxConnection.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.comboBoxConnection, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("comboBoxConnection.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.comboBoxConnection, resources.GetString("comboBoxConnection.HelpString"));
            this.errorProvider.SetIconAlignment(this.comboBoxConnection, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("comboBoxConnection.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.comboBoxConnection, ((int)(resources.GetObject("comboBoxConnection.IconPadding"))));
            this.comboBoxConnection.Items.AddRange(new object[] {
            resources.GetString("comboBoxConnection.Items")});
            this.comboBoxConnection.Name = "comboBoxConnection";
            this.helpProvider.SetShowHelp(this.comboBoxConnection, ((bool)(resources.GetObject("comboBoxConnection.ShowHelp"))));
            this.comboBoxConnection.SelectedIndexChanged += new System.EventHandler(this.ComboBoxConnectionSelectedIndexChanged);
            // 
            // comboBoxDatabase
            // 
            resources.ApplyResources(this.comboBoxDatabase, "comboBoxDatabase");
            this.comboBoxDatabase.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.comboBoxDatabase.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.errorProvider.SetError(this.comboBoxDatabase, resources.GetString("comboBoxDatabase.Error"));
            this.helpProvider.SetHelpKeyword(this.comboBoxDatabase, resources.GetString("comboBoxDatabase.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.comboBoxDatabase, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("comboBoxDatabase.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.comboBoxDatabase, resources.GetString("comboBoxDatabase.HelpString"));
            this.errorProvider.SetIconAlignment(this.comboBoxDatabase, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("comboBoxDatabase.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.comboBoxDatabase, ((int)(resources.GetObject("comboBoxDatabase.IconPadding"))));
            this.comboBoxDatabase.Name = "comboBoxDatabase";
            this.helpProvider.SetShowHelp(this.comboBoxDatabase, ((bool)(resources.GetObject("comboBoxDatabase.ShowHelp"))));
            this.comboBoxDatabase.DropDown += new System.EventHandler(this.ComboBoxDatabaseDropDown);
            this.comboBoxDatabase.Validating += new System.ComponentModel.CancelEventHandler(this.ComboBoxDatabaseValidating);
            // 
            // textBoxServer
            // 
            resources.ApplyResources(this.textBoxServer, "textBoxServer");
            this.errorProvider.SetError(this.textBoxServer, resources.GetString("textBoxServer.Error"));
            this.helpProvider.SetHelpKeyword(this.textBoxServer, resources.GetString("textBoxServer.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.textBoxServer, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("textBoxServer.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.textBoxServer, resources.GetString("textBoxServer.HelpString"));
            this.errorProvider.SetIconAlignment(this.textBoxServer, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBoxServer.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.textBoxServer, ((int)(resources.GetObject("textBoxServer.IconPadding"))));
            this.textBoxServer.Name = "textBoxServer";
            this.helpProvider.SetShowHelp(this.textBoxServer, ((bool)(resources.GetObject("textBoxServer.ShowHelp"))));
            this.textBoxServer.WatermarkText = "";
            this.textBoxServer.TextChanged += new System.EventHandler(this.InvalidateDatabaseOnChanged);
            this.textBoxServer.Validating += new System.ComponentModel.CancelEventHandler(this.TextBoxServerValidating);
            // 
            // labelDatabase
            // 
            resources.ApplyResources(this.labelDatabase, "labelDatabase");
            this.errorProvider.SetError(this.labelDatabase, resources.GetString("labelDatabase.Error"));
            this.helpProvider.SetHelpKeyword(this.labelDatabase, resources.GetString("labelDatabase.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.labelDatabase, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("labelDatabase.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.labelDatabase, resources.GetString("labelDatabase.HelpString"));
            this.errorProvider.SetIconAlignment(this.labelDatabase, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("labelDatabase.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.labelDatabase, ((int)(resources.GetObject("labelDatabase.IconPadding"))));
            this.labelDatabase.Name = "labelDatabase";
            this.helpProvider.SetShowHelp(this.labelDatabase, ((bool)(resources.GetObject("labelDatabase.ShowHelp"))));
            // 
            // textBoxUsername
            // 
            resources.ApplyResources(this.textBoxUsername, "textBoxUsername");
            this.errorProvider.SetError(this.textBoxUsername, resources.GetString("textBoxUsername.Error"));
            this.helpProvider.SetHelpKeyword(this.textBoxUsername, resources.GetString("textBoxUsername.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.textBoxUsername, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("textBoxUsername.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.textBoxUsername, resources.GetString("textBoxUsername.HelpString"));
            this.errorProvider.SetIconAlignment(this.textBoxUsername, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBoxUsername.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.textBoxUsername, ((int)(resources.GetObject("textBoxUsername.IconPadding"))));
            this.textBoxUsername.Name = "textBoxUsername";
            this.helpProvider.SetShowHelp(this.textBoxUsername, ((bool)(resources.GetObject("textBoxUsername.ShowHelp"))));
            this.textBoxUsername.TextChanged += new System.EventHandler(this.InvalidateDatabaseOnChanged);
            // 
            // labelUsername
            // 
            resources.ApplyResources(this.labelUsername, "labelUsername");
            this.errorProvider.SetError(this.labelUsername, resources.GetString("labelUsername.Error"));
            this.helpProvider.SetHelpKeyword(this.labelUsername, resources.GetString("labelUsername.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.labelUsername, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("labelUsername.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.labelUsername, resources.GetString("labelUsername.HelpString"));
            this.errorProvider.SetIconAlignment(this.labelUsername, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("labelUsername.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.labelUsername, ((int)(resources.GetObject("labelUsername.IconPadding"))));
            this.labelUsername.Name = "labelUsername";
            this.helpProvider.SetShowHelp(this.labelUsername, ((bool)(resources.GetObject("labelUsername.ShowHelp"))));
            // 
            // textBoxPassword
            // 
            resources.ApplyResources(this.textBoxPassword, "textBoxPassword");
            this.errorProvider.SetError(this.textBoxPassword, resources.GetString("textBoxPassword.Error"));
            this.helpProvider.SetHelpKeyword(this.textBoxPassword, resources.GetString("textBoxPassword.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.textBoxPassword, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("textBoxPassword.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.textBoxPassword, resources.GetString("textBoxPassword.HelpString"));
            this.errorProvider.SetIconAlignment(this.textBoxPassword, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBoxPassword.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.textBoxPassword, ((int)(resources.GetObject("textBoxPassword.IconPadding"))));
            this.textBoxPassword.Name = "textBoxPassword";
            this.helpProvider.SetShowHelp(this.textBoxPassword, ((bool)(resources.GetObject("textBoxPassword.ShowHelp"))));
            this.textBoxPassword.UseSystemPasswordChar = true;
            this.textBoxPassword.TextChanged += new System.EventHandler(this.InvalidateDatabaseOnChanged);
            // 
            // labelPassword
            // 
            resources.ApplyResources(this.labelPassword, "labelPassword");
            this.errorProvider.SetError(this.labelPassword, resources.GetString("labelPassword.Error"));
            this.helpProvider.SetHelpKeyword(this.labelPassword, resources.GetString("labelPassword.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.labelPassword, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("labelPassword.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.labelPassword, resources.GetString("labelPassword.HelpString"));
            this.errorProvider.SetIconAlignment(this.labelPassword, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("labelPassword.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.labelPassword, ((int)(resources.GetObject("labelPassword.IconPadding"))));
            this.labelPassword.Name = "labelPassword";
            this.helpProvider.SetShowHelp(this.labelPassword, ((bool)(resources.GetObject("labelPassword.ShowHelp"))));
            // 
            // numericUpDownPort
            // 
            resources.ApplyResources(this.numericUpDownPort, "numericUpDownPort");
            this.errorProvider.SetError(this.numericUpDownPort, resources.GetString("numericUpDownPort.Error"));
            this.helpProvider.SetHelpKeyword(this.numericUpDownPort, resources.GetString("numericUpDownPort.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.numericUpDownPort, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("numericUpDownPort.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.numericUpDownPort, resources.GetString("numericUpDownPort.HelpString"));
            this.errorProvider.SetIconAlignment(this.numericUpDownPort, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("numericUpDownPort.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.numericUpDownPort, ((int)(resources.GetObject("numericUpDownPort.IconPadding"))));
            this.numericUpDownPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownPort.Name = "numericUpDownPort";
            this.helpProvider.SetShowHelp(this.numericUpDownPort, ((bool)(resources.GetObject("numericUpDownPort.ShowHelp"))));
            this.numericUpDownPort.ValueChanged += new System.EventHandler(this.InvalidateDatabaseOnChanged);
            // 
            // buttonTest
            // 
            resources.ApplyResources(this.buttonTest, "buttonTest");
            this.errorProvider.SetError(this.buttonTest, resources.GetString("buttonTest.Error"));
            this.helpProvider.SetHelpKeyword(this.buttonTest, resources.GetString("buttonTest.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.buttonTest, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("buttonTest.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.buttonTest, resources.GetString("buttonTest.HelpString"));
            this.errorProvider.SetIconAlignment(this.buttonTest, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("buttonTest.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.buttonTest, ((int)(resources.GetObject("buttonTest.IconPadding"))));
            this.buttonTest.Name = "buttonTest";
            this.helpProvider.SetShowHelp(this.buttonTest, ((bool)(resources.GetObject("buttonTest.ShowHelp"))));
            this.buttonTest.Click += new System.EventHandler(this.ButtonTestClick);
            // 
            // comboBoxProvider
            // 
            resources.ApplyResources(this.comboBoxProvider, "comboBoxProvider");
            this.comboBoxProvider.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.errorProvider.SetError(this.comboBoxProvider, resources.GetString("comboBoxProvider.Error"));
            this.comboBoxProvider.FormattingEnabled = true;
            this.helpProvider.SetHelpKeyword(this.comboBoxProvider, resources.GetString("comboBoxProvider.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.comboBoxProvider, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("comboBoxProvider.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.comboBoxProvider, resources.GetString("comboBoxProvider.HelpString"));
            this.errorProvider.SetIconAlignment(this.comboBoxProvider, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("comboBoxProvider.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.comboBoxProvider, ((int)(resources.GetObject("comboBoxProvider.IconPadding"))));
            this.comboBoxProvider.Items.AddRange(new object[] {
            resources.GetString("comboBoxProvider.Items"),
            resources.GetString("comboBoxProvider.Items1"),
            resources.GetString("comboBoxProvider.Items2"),
            resources.GetString("comboBoxProvider.Items3"),
            resources.GetString("comboBoxProvider.Items4"),
            resources.GetString("comboBoxProvider.Items5"),
            resources.GetString("comboBoxProvider.Items6")});
            this.comboBoxProvider.Name = "comboBoxProvider";
            this.helpProvider.SetShowHelp(this.comboBoxProvider, ((bool)(resources.GetObject("comboBoxProvider.ShowHelp"))));
            this.comboBoxProvider.SelectedIndexChanged += new System.EventHandler(this.ComboBoxProviderSelectedIndexChanged);
            // 
            // labelProvider
            // 
            resources.ApplyResources(this.labelProvider, "labelProvider");
            this.errorProvider.SetError(this.labelProvider, resources.GetString("labelProvider.Error"));
            this.helpProvider.SetHelpKeyword(this.labelProvider, resources.GetString("labelProvider.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.labelProvider, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("labelProvider.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.labelProvider, resources.GetString("labelProvider.HelpString"));
            this.errorProvider.SetIconAlignment(this.labelProvider, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("labelProvider.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.labelProvider, ((int)(resources.GetObject("labelProvider.IconPadding"))));
            this.labelProvider.Name = "labelProvider";
            this.helpProvider.SetShowHelp(this.labelProvider, ((bool)(resources.GetObject("labelProvider.ShowHelp"))));
            // 
            // labelPort
            // 
            resources.ApplyResources(this.labelPort, "labelPort");
            this.errorProvider.SetError(this.labelPort, resources.GetString("labelPort.Error"));
            this.helpProvider.SetHelpKeyword(this.labelPort, resources.GetString("labelPort.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.labelPort, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("labelPort.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.labelPort, resources.GetString("labelPort.HelpString"));
            this.errorProvider.SetIconAlignment(this.labelPort, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("labelPort.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.labelPort, ((int)(resources.GetObject("labelPort.IconPadding"))));
            this.labelPort.Name = "labelPort";
            this.helpProvider.SetShowHelp(this.labelPort, ((bool)(resources.GetObject("labelPort.ShowHelp"))));
            // 
            // labelServer
            // 
            resources.ApplyResources(this.labelServer, "labelServer");
            this.errorProvider.SetError(this.labelServer, resources.GetString("labelServer.Error"));
            this.helpProvider.SetHelpKeyword(this.labelServer, resources.GetString("labelServer.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.labelServer, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("labelServer.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.labelServer, resources.GetString("labelServer.HelpString"));
            this.errorProvider.SetIconAlignment(this.labelServer, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("labelServer.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.labelServer, ((int)(resources.GetObject("labelServer.IconPadding"))));
            this.labelServer.Name = "labelServer";
            this.helpProvider.SetShowHelp(this.labelServer, ((bool)(resources.GetObject("labelServer.ShowHelp"))));
            // 
            // buttonUnlock
            // 
            resources.ApplyResources(this.buttonUnlock, "buttonUnlock");
            this.errorProvider.SetError(this.buttonUnlock, resources.GetString("buttonUnlock.Error"));
            this.helpProvider.SetHelpKeyword(this.buttonUnlock, resources.GetString("buttonUnlock.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.buttonUnlock, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("buttonUnlock.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.buttonUnlock, resources.GetString("buttonUnlock.HelpString"));
            this.errorProvider.SetIconAlignment(this.buttonUnlock, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("buttonUnlock.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.buttonUnlock, ((int)(resources.GetObject("buttonUnlock.IconPadding"))));
            this.buttonUnlock.Image = Resources.lock_open;
            this.buttonUnlock.Name = "buttonUnlock";
            this.helpProvider.SetShowHelp(this.buttonUnlock, ((bool)(resources.GetObject("buttonUnlock.ShowHelp"))));
            this.buttonUnlock.UseVisualStyleBackColor = true;
            this.buttonUnlock.Click += new System.EventHandler(this.ButtonUnlockClick);
            // 
            // checkBoxEnable
            // 
            resources.ApplyResources(this.checkBoxEnable, "checkBoxEnable");
            this.checkBoxEnable.CausesValidation = false;
            this.errorProvider.SetError(this.checkBoxEnable, resources.GetString("checkBoxEnable.Error"));
            this.helpProvider.SetHelpKeyword(this.checkBoxEnable, resources.GetString("checkBoxEnable.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.checkBoxEnable, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("checkBoxEnable.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.checkBoxEnable, resources.GetString("checkBoxEnable.HelpString"));
            this.errorProvider.SetIconAlignment(this.checkBoxEnable, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("checkBoxEnable.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.checkBoxEnable, ((int)(resources.GetObject("checkBoxEnable.IconPadding"))));
            this.checkBoxEnable.Name = "checkBoxEnable";
            this.helpProvider.SetShowHelp(this.checkBoxEnable, ((bool)(resources.GetObject("checkBoxEnable.ShowHelp"))));
            this.checkBoxEnable.UseVisualStyleBackColor = true;
            this.checkBoxEnable.CheckedChanged += new System.EventHandler(this.CheckBoxEnableCheckedChanged);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            resources.ApplyResources(this.errorProvider, "errorProvider");
            // 
            // helpProvider
            // 
            resources.ApplyResources(this.helpProvider, "helpProvider");
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "mdb";
            resources.ApplyResources(this.saveFileDialog, "saveFileDialog");
            // 
            // DatabaseSettingsView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxSettings);
            this.errorProvider.SetError(this, resources.GetString("$this.Error"));
            this.helpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.helpProvider.SetHelpString(this, resources.GetString("$this.HelpString"));
            this.errorProvider.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
            this.errorProvider.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
            this.MinimumSize = new System.Drawing.Size(460, 330);
            this.Name = "DatabaseSettingsView";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.DatabaseSettingsViewLoad);
            this.Validating += new System.ComponentModel.CancelEventHandler(this.DatabaseSettingsViewValidating);
            this.groupBoxSettings.ResumeLayout(false);
            this.groupBoxSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
