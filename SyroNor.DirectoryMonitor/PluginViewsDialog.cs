namespace SyroNor.DirectoryMonitor
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// A dialog that shows one tab for each plugin's view (the folder settings views or the options
    /// views) with OK and Cancel.
    /// </summary>
    public class PluginViewsDialog : Form
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PluginViewsDialog"/> class.
        /// </summary>
        /// <param name="title">The dialog's title.</param>
        /// <param name="views">The plugin name and user control of each view.</param>
        public PluginViewsDialog(string title, IEnumerable<KeyValuePair<string, UserControl>> views)
        {
            Text = title;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            MaximizeBox = false;

            var tabs = new TabControl { Dock = DockStyle.Fill };
            Size largest = new Size(700, 420);
            foreach (var view in views)
            {
                var page = new TabPage(view.Key);
                view.Value.Dock = DockStyle.Fill;
                page.Controls.Add(view.Value);
                tabs.TabPages.Add(page);
                largest = new Size(Math.Max(largest.Width, view.Value.Width), Math.Max(largest.Height, view.Value.Height));
            }

            if (tabs.TabPages.Count == 0)
            {
                var page = new TabPage("Plugins");
                page.Controls.Add(new Label { Text = "No plugin offers a view here.", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
                tabs.TabPages.Add(page);
            }

            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Top | AnchorStyles.Right };
            // Cancel stores nothing, so it closes without validating the views; Mono validates when any control from the
            // button up to the form causes validation, so the buttons' panel does not, and OK still does.
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Top | AnchorStyles.Right, CausesValidation = false };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 40, CausesValidation = false };
            ok.Location = new Point(buttons.Width - 170, 8);
            cancel.Location = new Point(buttons.Width - 85, 8);
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);

            Controls.Add(tabs);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new Size(largest.Width + 16, largest.Height + 40 + 40);
        }
    }
}
