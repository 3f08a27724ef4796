namespace SyroNor.DirectoryMonitor
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The macro editor: the user edits a plugin's command or format and puts macros into it from a list.
    /// </summary>
    public class MacroEditorDialog : Form
    {
        private readonly TextBox command = new TextBox { Dock = DockStyle.Top };
        private readonly ListBox macros = new ListBox { Dock = DockStyle.Fill };
        private readonly bool requiresQuotesForSpaces;

        /// <summary>
        /// Initializes a new instance of the <see cref="MacroEditorDialog"/> class.
        /// </summary>
        /// <param name="text">The command or format to edit.</param>
        /// <param name="requiresQuotesForSpaces">Whether a macro is put in quotes, because its value may hold spaces.</param>
        /// <param name="availableMacros">The macros the user may insert.</param>
        public MacroEditorDialog(string text, bool requiresQuotesForSpaces, IEnumerable<string> availableMacros)
        {
            this.requiresQuotesForSpaces = requiresQuotesForSpaces;
            Text = "Macro editor";
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(460, 300);

            command.Text = text;
            // The caret starts at the end of the text, so nothing is selected for the first macro to replace.
            command.Select(command.TextLength, 0);
            foreach (string macro in availableMacros)
            {
                macros.Items.Add(macro);
            }

            macros.DoubleClick += (s, e) => InsertSelectedMacro();

            var insert = new Button { Text = "Insert", Location = new Point(10, 8) };
            var ok = new Button { Text = "OK", Location = new Point(290, 8), DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", Location = new Point(375, 8), DialogResult = DialogResult.Cancel };
            insert.Click += (s, e) => InsertSelectedMacro();
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 40 };
            buttons.Controls.AddRange(new Control[] { insert, ok, cancel });

            Controls.Add(macros);
            Controls.Add(new Label { Text = "Double-click a macro to put it at the cursor:", Dock = DockStyle.Top, Height = 24, TextAlign = ContentAlignment.BottomLeft });
            Controls.Add(command);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// Gets the edited command.
        /// </summary>
        public string Command
        {
            get { return command.Text; }
        }

        /// <summary>
        /// Puts the selected macro at the caret, in place of the text the user selected; the caret goes after it.
        /// </summary>
        private void InsertSelectedMacro()
        {
            var macro = macros.SelectedItem as string;
            if (macro != null)
            {
                string inserted = requiresQuotesForSpaces ? "\"" + macro + "\"" : macro;
                int caret = command.SelectionStart + inserted.Length;
                command.SelectedText = inserted;
                command.Select(caret, 0);
                command.Focus();
            }
        }
    }
}
