namespace SyroNor.DirectoryMonitor
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using SyroNor.Utility;

    /// <summary>
    /// The Unlock dialog: the user enters the e-mail and key bought for a plugin's feature, and the
    /// check decides whether it unlocks.
    /// </summary>
    public class UnlockDialog : Form
    {
        private readonly TextBox email = new TextBox { Location = new Point(90, 42), Width = 300 };
        private readonly TextBox key = new TextBox { Location = new Point(90, 72), Width = 300 };
        private readonly Func<string, string, string> unlock;

        /// <summary>
        /// Initializes a new instance of the <see cref="UnlockDialog"/> class.
        /// </summary>
        /// <param name="pluginName">The plugin whose feature is to be unlocked.</param>
        /// <param name="buyNowUrl">The Buy link, or null.</param>
        /// <param name="unlock">Checks an e-mail and key; returns null when the feature is unlocked, else why not.</param>
        public UnlockDialog(string pluginName, Uri buyNowUrl, Func<string, string, string> unlock)
        {
            this.unlock = unlock;
            Text = "Unlock " + pluginName;
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ShowInTaskbar = false;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(410, 150);

            Controls.Add(new Label { Text = "Enter the e-mail and key you received to unlock " + pluginName + ".", Location = new Point(10, 12), Size = new Size(390, 30) });
            Controls.Add(new Label { Text = "E-mail:", Location = new Point(10, 45), AutoSize = true });
            Controls.Add(new Label { Text = "Key:", Location = new Point(10, 75), AutoSize = true });
            Controls.Add(email);
            Controls.Add(key);

            if (buyNowUrl != null)
            {
                var buy = new LinkLabel { Text = "Buy now", Location = new Point(10, 115), AutoSize = true };
                buy.LinkClicked += (s, e) =>
                    {
                        if (!ExternalProcessHelper.LaunchUrl(buyNowUrl.ToString()))
                        {
                            MessageBox.Show(this, "Could not open " + buyNowUrl + ".", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    };
                Controls.Add(buy);
            }

            var ok = new Button { Text = "Unlock", Location = new Point(230, 110) };
            var cancel = new Button { Text = "Cancel", Location = new Point(315, 110), DialogResult = DialogResult.Cancel };
            ok.Click += (s, e) => TryUnlock();
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// Checks what the user entered; the dialog closes with OK only when the feature is unlocked,
        /// otherwise it says why and stays open.
        /// </summary>
        private void TryUnlock()
        {
            string refusal = unlock(email.Text.Trim(), key.Text.Trim());
            if (refusal == null)
            {
                MessageBox.Show(this, "The feature is unlocked.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show(this, refusal, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
