namespace SyroNor.Utility
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    internal class AspectSerializer : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button buttonLicendChecker;
        private System.Windows.Forms.Button buttonTestQuery;
        internal System.Windows.Forms.Button buttonRunAdHocQuery;
        private System.Windows.Forms.Label labelRowCount;
        private System.Windows.Forms.Label labelExecutionDuration;
        private System.Windows.Forms.Label labelDisplayName;
        private System.Windows.Forms.Label labelError;
        private System.Windows.Forms.Panel panelResults;
        private System.Windows.Forms.Panel panelQuery;
        private System.Windows.Forms.Button buttonSaveQuery;
        private System.Windows.Forms.Button buttonLoadQuery;
        private System.Windows.Forms.Button buttonCopyQuery;
        private System.Windows.Forms.TextBox txtQuery;
        private System.Windows.Forms.Label labelAdHock;
        private System.Windows.Forms.Button buttonCopyResults;
        private System.Windows.Forms.Label labelResults;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelWarmUpDuration;
        internal System.Windows.Forms.Button buttonWarmUp;
        private System.Windows.Forms.Label labelBenchmark;
        private System.Windows.Forms.Button buttonRunBenchmark;
        private System.Windows.Forms.Button buttonCopyBenchmark;
        private System.Windows.Forms.Panel panelBenchmark;
        private System.Windows.Forms.Label labelAverageComparison;
        private System.Windows.Forms.Button buttonExamples;
        private System.Windows.Forms.Button buttonCopyExamples;
        private System.Windows.Forms.TextBox txtBenchmark;
        private string productVersion;
        private QueueInvoker formMode;
        private bool holding;
        private string clipboard;
        internal bool addCancel;
        internal ControlService formEngine;
        private System.Windows.Forms.Panel[] tabPanels;
        private bool addOptions;

        /// <summary>
        /// The constructor sets the defaults: default mode, no trial masking, and no close from the
        /// benchmark button. formEngine stays null until the other constructor sets it, and the
        /// refresh methods read it.
        /// </summary>
        internal AspectSerializer()
        {
            this.components = null;
            this.formMode = QueueInvoker.Default;
            this.holding = false;
            this.clipboard = "BENCHMARKING... PLEASE WAIT";
            this.addCancel = false;
            this.addOptions = false;
            
            this.InitializeComponent();
        }

        /// <summary>
        /// The engine passed here is used by every refresh and may be replaced after a successful
        /// key check. The caller should read FormEngine or formEngine afterwards rather than keep
        /// its own reference.
        /// </summary>
        public AspectSerializer(ControlService west)
            : this()
        {
            this.formEngine = west;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonLicendChecker = new System.Windows.Forms.Button();
            this.buttonTestQuery = new System.Windows.Forms.Button();
            this.buttonRunAdHocQuery = new System.Windows.Forms.Button();
            this.labelRowCount = new System.Windows.Forms.Label();
            this.labelExecutionDuration = new System.Windows.Forms.Label();
            this.labelDisplayName = new System.Windows.Forms.Label();
            this.labelError = new System.Windows.Forms.Label();
            this.panelResults = new System.Windows.Forms.Panel();
            this.labelBenchmark = new System.Windows.Forms.Label();
            this.buttonRunBenchmark = new System.Windows.Forms.Button();
            this.panelQuery = new System.Windows.Forms.Panel();
            this.buttonCopyBenchmark = new System.Windows.Forms.Button();
            this.labelResults = new System.Windows.Forms.Label();
            this.buttonCopyResults = new System.Windows.Forms.Button();
            this.buttonSaveQuery = new System.Windows.Forms.Button();
            this.buttonLoadQuery = new System.Windows.Forms.Button();
            this.buttonCopyQuery = new System.Windows.Forms.Button();
            this.txtQuery = new System.Windows.Forms.TextBox();
            this.labelAdHock = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.buttonWarmUp = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.labelWarmUpDuration = new System.Windows.Forms.Label();
            this.panelBenchmark = new System.Windows.Forms.Panel();
            this.buttonExamples = new System.Windows.Forms.Button();
            this.buttonCopyExamples = new System.Windows.Forms.Button();
            this.txtBenchmark = new System.Windows.Forms.TextBox();
            this.labelAverageComparison = new System.Windows.Forms.Label();
            this.panelResults.SuspendLayout();
            this.panelQuery.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panelBenchmark.SuspendLayout();
            this.SuspendLayout();

            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(168, 184);
            this.panel1.TabIndex = 30;

            // 
            // buttonLicendChecker
            // 
            this.buttonLicendChecker.Location = new System.Drawing.Point(8, 148);
            this.buttonLicendChecker.Name = "buttonLicendChecker";
            this.buttonLicendChecker.Size = new System.Drawing.Size(72, 23);
            this.buttonLicendChecker.TabIndex = 5;
            this.buttonLicendChecker.Text = "";
            this.buttonLicendChecker.Click += this.buttonLicendChecker_Click;

            // 
            // buttonTestQuery
            // 
            this.buttonTestQuery.Location = new System.Drawing.Point(88, 148);
            this.buttonTestQuery.Name = "buttonTestQuery";
            this.buttonTestQuery.Size = new System.Drawing.Size(72, 23);
            this.buttonTestQuery.TabIndex = 6;
            this.buttonTestQuery.Text = "Test";
            this.buttonTestQuery.Click += this.buttonTestQuery_Click;

            // 
            // buttonRunAdHocQuery
            // 
            this.buttonRunAdHocQuery.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonRunAdHocQuery.Location = new System.Drawing.Point(168, 148);
            this.buttonRunAdHocQuery.Name = "buttonRunAdHocQuery";
            this.buttonRunAdHocQuery.Size = new System.Drawing.Size(64, 23);
            this.buttonRunAdHocQuery.TabIndex = 7;
            this.buttonRunAdHocQuery.Text = "Query";

            // 
            // labelRowCount
            // 
            this.labelRowCount.Font = new System.Drawing.Font("", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRowCount.Location = new System.Drawing.Point(8, 8);
            this.labelRowCount.Name = "labelRowCount";
            this.labelRowCount.Size = new System.Drawing.Size(304, 24);
            this.labelRowCount.TabIndex = 0;
            this.labelRowCount.Text = "Row Count: N/A";

            // 
            // labelExecutionDuration
            // 
            this.labelExecutionDuration.Location = new System.Drawing.Point(8, 36);
            this.labelExecutionDuration.Name = "labelExecutionDuration";
            this.labelExecutionDuration.Size = new System.Drawing.Size(304, 16);
            this.labelExecutionDuration.TabIndex = 1;
            this.labelExecutionDuration.Text = "Duration: N/A";
            this.labelExecutionDuration.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // 
            // labelDisplayName
            // 
            this.labelDisplayName.Location = new System.Drawing.Point(8, 56);
            this.labelDisplayName.Name = "labelDisplayName";
            this.labelDisplayName.Size = new System.Drawing.Size(304, 16);
            this.labelDisplayName.TabIndex = 2;
            this.labelDisplayName.Text = "Duration: N/A";
            this.labelDisplayName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // 
            // labelError
            // 
            this.labelError.Location = new System.Drawing.Point(8, 96);
            this.labelError.Name = "labelError";
            this.labelError.Size = new System.Drawing.Size(304, 40);
            this.labelError.TabIndex = 4;
            this.labelError.Text = "Disconnected";
            this.labelError.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // 
            // panelResults
            // 
            this.panelResults.Controls.Add(this.labelRowCount);
            this.panelResults.Controls.Add(this.labelError);
            this.panelResults.Controls.Add(this.buttonLicendChecker);
            this.panelResults.Controls.Add(this.labelBenchmark);
            this.panelResults.Controls.Add(this.labelDisplayName);
            this.panelResults.Controls.Add(this.buttonRunBenchmark);
            this.panelResults.Controls.Add(this.buttonTestQuery);
            this.panelResults.Controls.Add(this.labelExecutionDuration);
            this.panelResults.Controls.Add(this.buttonRunAdHocQuery);
            this.panelResults.Location = new System.Drawing.Point(168, 0);
            this.panelResults.Name = "panelResults";
            this.panelResults.Size = new System.Drawing.Size(320, 184);
            this.panelResults.TabIndex = 28;

            // 
            // labelBenchmark
            // 
            this.labelBenchmark.Location = new System.Drawing.Point(8, 76);
            this.labelBenchmark.Name = "labelBenchmark";
            this.labelBenchmark.Size = new System.Drawing.Size(304, 16);
            this.labelBenchmark.TabIndex = 3;
            this.labelBenchmark.Text = "Duration: N/A";
            this.labelBenchmark.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // 
            // buttonRunBenchmark
            // 
            this.buttonRunBenchmark.Location = new System.Drawing.Point(240, 148);
            this.buttonRunBenchmark.Name = "buttonRunBenchmark";
            this.buttonRunBenchmark.Size = new System.Drawing.Size(72, 23);
            this.buttonRunBenchmark.TabIndex = 8;
            this.buttonRunBenchmark.Text = "Benchmark";
            this.buttonRunBenchmark.Click += this.buttonRunBenchmark_Click;

            // 
            // panelQuery
            // 
            this.panelQuery.Controls.Add(this.buttonCopyBenchmark);
            this.panelQuery.Controls.Add(this.labelResults);
            this.panelQuery.Controls.Add(this.buttonCopyResults);
            this.panelQuery.Controls.Add(this.buttonSaveQuery);
            this.panelQuery.Controls.Add(this.buttonLoadQuery);
            this.panelQuery.Controls.Add(this.buttonCopyQuery);
            this.panelQuery.Controls.Add(this.txtQuery);
            this.panelQuery.Controls.Add(this.labelAdHock);
            this.panelQuery.Location = new System.Drawing.Point(168, 0);
            this.panelQuery.Name = "panelQuery";
            this.panelQuery.Size = new System.Drawing.Size(320, 184);
            this.panelQuery.TabIndex = 29;

            // 
            // buttonCopyBenchmark
            // 
            this.buttonCopyBenchmark.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonCopyBenchmark.Location = new System.Drawing.Point(8, 152);
            this.buttonCopyBenchmark.Name = "buttonCopyBenchmark";
            this.buttonCopyBenchmark.Size = new System.Drawing.Size(72, 23);
            this.buttonCopyBenchmark.TabIndex = 5;
            this.buttonCopyBenchmark.Text = "Copy";
            this.buttonCopyBenchmark.Click += this.buttonCopyBenchmark_Click;

            // 
            // labelResults
            // 
            this.labelResults.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelResults.ForeColor = System.Drawing.Color.DarkRed;
            this.labelResults.Location = new System.Drawing.Point(8, 130);
            this.labelResults.Name = "labelResults";
            this.labelResults.Size = new System.Drawing.Size(304, 16);
            this.labelResults.TabIndex = 4;
            this.labelResults.Text = "Query";

            // 
            // buttonCopyResults
            // 
            this.buttonCopyResults.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCopyResults.Location = new System.Drawing.Point(160, 152);
            this.buttonCopyResults.Name = "buttonCopyResults";
            this.buttonCopyResults.Size = new System.Drawing.Size(72, 23);
            this.buttonCopyResults.TabIndex = 6;
            this.buttonCopyResults.Text = "Copy";
            this.buttonCopyResults.Click += this.buttonCopyResults_Click;

            // 
            // buttonSaveQuery
            // 
            this.buttonSaveQuery.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSaveQuery.Location = new System.Drawing.Point(240, 152);
            this.buttonSaveQuery.Name = "buttonSaveQuery";
            this.buttonSaveQuery.Size = new System.Drawing.Size(72, 23);
            this.buttonSaveQuery.TabIndex = 7;
            this.buttonSaveQuery.Text = "Save Query";
            this.buttonSaveQuery.Click += this.buttonSaveQuery_Click;

            // 
            // buttonLoadQuery
            // 
            this.buttonLoadQuery.Location = new System.Drawing.Point(8, 104);
            this.buttonLoadQuery.Name = "buttonLoadQuery";
            this.buttonLoadQuery.Size = new System.Drawing.Size(72, 23);
            this.buttonLoadQuery.TabIndex = 2;
            this.buttonLoadQuery.Text = "Open Query";
            this.buttonLoadQuery.Click += this.buttonLoadQuery_Click;

            // 
            // buttonCopyQuery
            // 
            this.buttonCopyQuery.Location = new System.Drawing.Point(88, 104);
            this.buttonCopyQuery.Name = "buttonCopyQuery";
            this.buttonCopyQuery.Size = new System.Drawing.Size(72, 23);
            this.buttonCopyQuery.TabIndex = 3;
            this.buttonCopyQuery.Text = "Copy";
            this.buttonCopyQuery.Click += this.buttonCopyQuery_Click;

            // 
            // txtQuery
            // 
            this.txtQuery.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtQuery.Location = new System.Drawing.Point(8, 28);
            this.txtQuery.Multiline = true;
            this.txtQuery.Name = "txtQuery";
            this.txtQuery.Size = new System.Drawing.Size(304, 72);
            this.txtQuery.TabIndex = 1;

            // 
            // labelAdHock
            // 
            this.labelAdHock.Location = new System.Drawing.Point(8, 8);
            this.labelAdHock.Name = "labelAdHock";
            this.labelAdHock.Size = new System.Drawing.Size(304, 16);
            this.labelAdHock.TabIndex = 0;
            this.labelAdHock.Text = "Query";

            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.buttonWarmUp);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.labelWarmUpDuration);
            this.panel2.Location = new System.Drawing.Point(168, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(320, 184);
            this.panel2.TabIndex = 18;

            // 
            // buttonWarmUp
            // 
            this.buttonWarmUp.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonWarmUp.Location = new System.Drawing.Point(240, 152);
            this.buttonWarmUp.Name = "buttonWarmUp";
            this.buttonWarmUp.Size = new System.Drawing.Size(72, 23);
            this.buttonWarmUp.TabIndex = 2;
            this.buttonWarmUp.Text = "Warm Up";
            this.buttonWarmUp.Click += this.buttonWarmUp_Click;

            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(304, 40);
            this.label2.TabIndex = 1;
            this.label2.Text = "Performance Test:";

            // 
            // labelWarmUpDuration
            // 
            this.labelWarmUpDuration.Font = new System.Drawing.Font("", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelWarmUpDuration.Location = new System.Drawing.Point(8, 8);
            this.labelWarmUpDuration.Name = "labelWarmUpDuration";
            this.labelWarmUpDuration.Size = new System.Drawing.Size(304, 24);
            this.labelWarmUpDuration.TabIndex = 0;
            this.labelWarmUpDuration.Text = "Row Count: N/A";
            this.labelWarmUpDuration.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // 
            // panelBenchmark
            // 
            this.panelBenchmark.Controls.Add(this.buttonExamples);
            this.panelBenchmark.Controls.Add(this.buttonCopyExamples);
            this.panelBenchmark.Controls.Add(this.txtBenchmark);
            this.panelBenchmark.Controls.Add(this.labelAverageComparison);
            this.panelBenchmark.Location = new System.Drawing.Point(168, 0);
            this.panelBenchmark.Name = "panelBenchmark";
            this.panelBenchmark.Size = new System.Drawing.Size(320, 184);
            this.panelBenchmark.TabIndex = 22;

            // 
            // buttonExamples
            // 
            this.buttonExamples.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonExamples.Location = new System.Drawing.Point(240, 152);
            this.buttonExamples.Name = "buttonExamples";
            this.buttonExamples.Size = new System.Drawing.Size(72, 23);
            this.buttonExamples.TabIndex = 3;
            this.buttonExamples.Text = "Copy";
            this.buttonExamples.Click += this.buttonExamples_Click;

            // 
            // buttonCopyExamples
            // 
            this.buttonCopyExamples.Location = new System.Drawing.Point(8, 152);
            this.buttonCopyExamples.Name = "buttonCopyExamples";
            this.buttonCopyExamples.Size = new System.Drawing.Size(72, 23);
            this.buttonCopyExamples.TabIndex = 2;
            this.buttonCopyExamples.Text = "";
            this.buttonCopyExamples.Click += this.buttonCopyExamples_Click;

            // 
            // txtBenchmark
            // 
            this.txtBenchmark.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBenchmark.Location = new System.Drawing.Point(8, 28);
            this.txtBenchmark.Name = "txtBenchmark";
            this.txtBenchmark.ReadOnly = true;
            this.txtBenchmark.Size = new System.Drawing.Size(304, 116);
            this.txtBenchmark.TabIndex = 1;

            // 
            // labelAverageComparison
            // 
            this.labelAverageComparison.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelAverageComparison.Location = new System.Drawing.Point(8, 8);
            this.labelAverageComparison.Name = "labelAverageComparison";
            this.labelAverageComparison.Size = new System.Drawing.Size(304, 16);
            this.labelAverageComparison.TabIndex = 0;
            this.labelAverageComparison.Text = "0.0";

            // 
            // AspectSerializer
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(488, 184);
            this.Controls.Add(this.panelBenchmark);
            this.Controls.Add(this.panelResults);
            this.Controls.Add(this.panelQuery);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AspectSerializer";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "SwitchTest 3.1 IQ++";
            this.TopMost = true;
            this.Load += this.AspectSerializer_Load;
            this.Closing += this.AspectSerializer_Closing;
            this.panelResults.ResumeLayout(false);
            this.panelQuery.ResumeLayout(false);
            this.panelQuery.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panelBenchmark.ResumeLayout(false);
            this.panelBenchmark.PerformLayout();
            this.ResumeLayout(false);

        }

        public string Version
        {
            get
            {
                return this.productVersion;
            }
            set
            {
                this.productVersion = value;
            }
        }

        public QueueInvoker FormMode 
        {
            get
            {
                return this.formMode;
            }
            set
            {
                this.formMode = value;
            }
        }

        public bool ButtonStatus
        {
            get
            {
                return this.holding;
            }
            set
            {
                this.holding = value;
            }
        }

        public string Clipboard
        {
            get
            {
                return this.clipboard;
            }
            set
            {
                this.clipboard = value;
            }
        }

        public bool FindComment
        {
            get
            {
                return this.addCancel;
            }
            set
            {
                this.addCancel = value;
            }
        }

        private void buttonLicendChecker_Click(object sender, EventArgs e)
        {
            this.SelectContent(this.panelQuery);
        }

        private void SelectContent(Panel pnl)
        {
            // The limit bars are rebuilt before any panel switch, so they reflect the current
            // engine, including one swapped in by a key check.
            this.RefreshProgress();

            // Make all panels invisible
            foreach( Panel p in this.tabPanels ) {
                p.Visible = false;
                p.Dock = DockStyle.None;
            }

            if (pnl == this.panelResults) {
                this.RefreshResults();
            } else if (pnl == this.panelQuery) {
                this.RefreshQuery();
            } else if (pnl == this.panel2) {
                this.RefreshPanel2();
            } else if (pnl == this.panelBenchmark) {
                this.RefreshBenchmark();
            }

            pnl.Visible = true;
            pnl.Dock = DockStyle.Fill;
            this.PerformLayout();
        }

        private void RefreshBenchmark()
        {
            this.txtBenchmark.Text = this.formEngine.GetSummary();
        }

        private void RefreshResults()
        {
            this.labelRowCount.Text = string.Concat("", this.productVersion, "");
            this.labelExecutionDuration.Text = string.Concat("", this.productVersion, "");
            this.labelDisplayName.Text = string.Concat("", this.productVersion, "");
            this.labelBenchmark.Text = string.Concat("", this.productVersion, "");

            // The key counts as failing when it is invalid, flagged expired, or past its
            // expiration date by the local clock. Any one of these disables the Query button and
            // ends the refresh before the success text is written.
            if (!this.formEngine.IsValid() || (this.formEngine.IsExpired() || DateTime.Now > this.formEngine.ExpirationDate))
            {
                Window allowed = Window.None;
                if (this.addCancel)
                {
                    allowed |= Window.Trial;
                }

                // Status is a set of Window flags. While addCancel is set, the Trial flag is
                // masked out, so a status that holds only Trial leaves the error text empty
                // instead of showing the status.
                if ((this.formEngine.Status & ~allowed) != 0)
                {
                    this.labelError.Text = string.Format("", this.formEngine.Status);
                }
                else
                {
                    this.labelError.Text = "";
                }

                this.labelError.ForeColor = Color.DarkRed;
                this.buttonRunAdHocQuery.Enabled = false;
                return;
            }

            this.labelError.Text = string.Concat("", this.productVersion, "");
        }

        private void RefreshQuery()
        {
            this.labelAdHock.Text = string.Concat("", this.productVersion, "");
            this.labelResults.Visible = false;
            // holding decides whether the details button is offered on the key-entry panel.
            this.buttonCopyBenchmark.Visible = this.holding;
        }

        private void RefreshPanel2()
        {
            this.labelWarmUpDuration.Text = string.Concat("", this.productVersion, "");
            // The engine message panel shows the message label only when there is a message, and
            // hides it otherwise.
            if (!IsEmpty(this.formEngine.Message))
            {
                this.label2.Text = "" + this.formEngine.Message;
                this.label2.Visible = true;
                return;
            }

            this.label2.Visible = false;
        }

        private void RefreshProgress()
        {
            // The limits panel is hidden when there is no key at all (null or empty). It is also
            // hidden when the engine reports no limits and no trial bar would be drawn, because
            // addCancel is off or the key never expires.
            if (this.formEngine.LicenseKey == null || (this.formEngine.LicenseKey == string.Empty || !this.formEngine.HasLimits() && (!this.addCancel || !this.formEngine.Expires)))
            {
                this.panel1.Visible = false;
                return;
            }

            this.panel1.Visible = true;
            // Bars are rebuilt on every refresh, so the old ones are removed first and repeated
            // refreshes do not stack duplicates.
            this.panel1.Controls.Clear();

            if (this.addCancel)
            {
                if (this.formEngine.Expires)
                {
                    // Dates are compared without their time parts, so the count is whole calendar
                    // days. Expiry on the 10th seen on the 7th gives 3. Once the date has passed,
                    // the negative value is clamped to 0.
                    TimeSpan remaining = this.formEngine.ExpirationDate.Date - DateTime.Now.Date;
                    int daysLeft = remaining.Days;
                    if (daysLeft < 0)
                    {
                        daysLeft = 0;
                    }

                    string trialText = string.Format("", this.formEngine.ExpirationDate.ToString(""), daysLeft);
                    // The bar's total is the span from issue date to expiration date, raised to at
                    // least 1 so that a key issued and expiring on the same day still gives a
                    // non-zero maximum.
                    TimeSpan period = this.formEngine.ExpirationDate.Date - this.formEngine.IssueDate.Date;
                    int totalDays = period.Days;
                    if (totalDays < 1)
                    {
                        totalDays = 1;
                    }

                    EmulatorTable trialBar = new EmulatorTable(trialText, daysLeft, totalDays);
                    this.panel1.Controls.Add(trialBar);
                    trialBar.Dock = DockStyle.Top;
                }
            }

            if (this.formEngine.HasUserLimit)
            {
                // For users, any non-negative remainder is raised by one. With a limit of 5 and 5
                // counted, the bar shows 1 of 5, and with 0 counted it shows 6 of 5. Only a
                // negative remainder shows 0.
                int users = this.formEngine.UserLimit - this.formEngine.UserCount;
                if (users < 0)
                {
                    users = 0;
                }
                else
                {
                    users += 1;
                }

                string usersText = string.Format("", users, this.formEngine.UserLimit);
                EmulatorTable usersBar = new EmulatorTable(usersText, users, this.formEngine.UserLimit);
                this.panel1.Controls.Add(usersBar);
                usersBar.Dock = DockStyle.Top;
            }

            if (this.formEngine.HasServerLimit)
            {
                // For servers, the remainder is raised by one only while it is below the limit, so
                // it never exceeds the limit. With a limit of 4 and 1 counted, 3 becomes 4. With 0
                // counted, it stays at 4. Over the limit, it shows 0.
                int servers = this.formEngine.ServerLimit - this.formEngine.ServerCount;
                if (servers < 0)
                {
                    servers = 0;
                }
                else if (servers < this.formEngine.ServerLimit)
                {
                    servers += 1;
                }

                string serversText = string.Format("", servers, this.formEngine.ServerLimit);
                EmulatorTable serversBar = new EmulatorTable(serversText, servers, this.formEngine.ServerLimit);
                this.panel1.Controls.Add(serversBar);
                serversBar.Dock = DockStyle.Top;
            }

            if (this.formEngine.HasDatabaseLimit)
            {
                // Databases follow the same rule as servers. The remainder is clamped at 0 and
                // raised by one only while it is below the limit.
                int databases = this.formEngine.DatabaseLimit - this.formEngine.DatabaseCount;
                if (databases < 0)
                {
                    databases = 0;
                }
                else if (databases < this.formEngine.DatabaseLimit)
                {
                    databases += 1;
                }

                string databasesText = string.Format("", databases, this.formEngine.DatabaseLimit);
                EmulatorTable databasesBar = new EmulatorTable(databasesText, databases, this.formEngine.DatabaseLimit);
                this.panel1.Controls.Add(databasesBar);
                databasesBar.Dock = DockStyle.Top;
            }
        }

        private void AspectSerializer_Load(object sender, EventArgs e)
        {
            // The client area is the left panel beside one content panel, and that size becomes
            // the minimum. tabPanels is set here, not in the constructor, so SelectContent must
            // not run before Load.
            this.ClientSize = new Size(this.panel1.Width + this.panelResults.Width, this.panelResults.Height);
            this.MinimumSize = this.Size;
            Panel[] panels = new Panel[4];
            panels[0] = this.panelQuery;
            panels[1] = this.panelResults;
            panels[2] = this.panel2;
            panels[3] = this.panelBenchmark;
            this.tabPanels = panels;
            this.Text = this.productVersion;
            // The default mode opens on the status panel. Any other mode opens on key entry.
            if (this.formMode == default(QueueInvoker))
            {
                this.SelectContent(this.panelResults);
                return;
            }

            this.SelectContent(this.panelQuery);
        }

        /// <summary>
        /// Reads the whole chosen file into the key box. A cancelled dialog leaves the box
        /// unchanged.
        /// </summary>
        private void buttonCopyQuery_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "";
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                using (StreamReader reader = new StreamReader(dialog.FileName))
                {
                    this.txtQuery.Text = reader.ReadToEnd();
                }
            }
        }

        private void buttonLoadQuery_Click(object sender, EventArgs e)
        {
            // Pastes the clipboard's text into the key box. Non-text data is converted if
            // possible, and no text gives an empty box.
            IDataObject data = System.Windows.Forms.Clipboard.GetDataObject();
            this.txtQuery.Text = Convert.ToString(data.GetData(DataFormats.Text, true));
        }

        private void buttonSaveQuery_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty or null key is rejected before any engine is created.
                if (IsEmpty(this.txtQuery.Text))
                {
                    this.labelResults.Text = "";
                    this.labelResults.Visible = true;
                    return;
                }

                if (!IsEmpty(this.txtQuery.Text))
                {
                    this.labelResults.Text = "";
                    // Lets the cleared label repaint before the check, which may block the UI
                    // thread.
                    Application.DoEvents();
                    // The key is tried on a new engine of the same runtime type, loaded with the
                    // current engine's key, machine, dates, product and limit flags. The current
                    // engine stays untouched until the new key checks out.
                    ControlService candidate = (ControlService)Activator.CreateInstance(this.formEngine.GetType());
                    candidate.LicenseKey = this.formEngine.LicenseKey;
                    candidate.MachineId = this.formEngine.MachineId;
                    candidate.ExpirationDate = this.formEngine.ExpirationDate;
                    candidate.IssueDate = this.formEngine.IssueDate;
                    candidate.ProductCode = this.formEngine.ProductCode;
                    candidate.HasDatabaseLimit = this.formEngine.HasDatabaseLimit;
                    candidate.HasUserLimit = this.formEngine.HasUserLimit;
                    // An Invalid result stops here and shows the engine's Invalid error message
                    // when it has one. The current engine is kept.
                    MenuItemFactory result = candidate.Validate(this.txtQuery.Text, string.Empty);
                    if (result == MenuItemFactory.Invalid)
                    {
                        string invalidText = "";
                        Exception invalidError = candidate.GetError(Window.Invalid);
                        if (invalidError != null && !IsEmpty(invalidError.Message))
                        {
                            invalidText = invalidText + invalidError.Message;
                        }
                        else
                        {
                            invalidText = invalidText + "";
                        }

                        this.labelResults.Text = invalidText;
                        this.labelResults.Visible = true;
                        return;
                    }

                    if (result == MenuItemFactory.Valid)
                    {
                        candidate.LicenseKey = this.txtQuery.Text;
                    }

                    // The swap happens only on a zero status. The old engine is released before
                    // the reference is replaced, so it is not left live beside the new one.
                    if (candidate.Status == 0)
                    {
                        this.formEngine.Release();
                        this.formEngine = candidate;
                    }

                    if (candidate.Status != 0)
                    {
                        string statusText = "" + candidate.Status.ToString();
                        Exception statusError = candidate.GetError(candidate.Status);
                        if (statusError != null)
                        {
                            statusText = string.Concat(statusText, "", statusError.Message);
                        }

                        this.labelResults.Text = "" + statusText;
                        this.labelResults.Visible = true;
                    }
                    else
                    {
                        // A successful key moves the dialog straight on to the confirmation panel.
                        this.SelectContent(this.panel2);
                    }
                }
            }
            catch (Exception ex)
            {
                this.labelResults.Text = string.Concat(ex.GetType().Name, "", ex.Message);
                this.labelResults.Visible = true;
            }
        }

        private void buttonCopyResults_Click(object sender, EventArgs e)
        {
            this.SelectContent(this.panelResults);
        }

        private void buttonWarmUp_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void buttonRunBenchmark_Click(object sender, EventArgs e)
        {
            // Must be set before Close, because the Closing handler reads it.
            this.addOptions = true;
            this.Close();
        }

        /// <summary>
        /// Any failure to start the process is ignored, so this button never raises an error to the
        /// user.
        /// </summary>
        private void buttonTestQuery_Click(object sender, EventArgs e)
        {
            try
            {
                StartProcess(this.clipboard);
            }
            catch
            {
            }
        }

        private void AspectSerializer_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Every close except the one from buttonRunBenchmark reports OK to the caller. That
            // button sets addOptions first, so its close keeps whatever result the form already
            // had.
            if (!this.addOptions)
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        private void buttonCopyBenchmark_Click(object sender, EventArgs e)
        {
            this.SelectContent(this.panelBenchmark);
        }

        /// <summary>
        /// Copies the read-only details text as plain text.
        /// </summary>
        private void buttonCopyExamples_Click(object sender, EventArgs e)
        {
            DataObject copytext = new DataObject(DataFormats.Text, this.txtBenchmark.Text);
            System.Windows.Forms.Clipboard.SetDataObject(copytext);
        }

        private void buttonExamples_Click(object sender, EventArgs e)
        {
            this.SelectContent(this.panelQuery);
        }

        /// <summary>
        /// A null array counts as empty, as does a zero-length one.
        /// </summary>
        internal static bool IsEmpty(System.Array x)
        {
            if (x != null)
            {
                return x.Length == 0;
            }

            return true;
        }

        /// <summary>
        /// Null and zero-length strings both count as empty.
        /// </summary>
        internal static bool IsEmpty(string x)
        {
            if (x != null)
            {
                return x.Length == 0;
            }

            return true;
        }

        /// <summary>
        /// Shell execute is on, so x is opened as the start info's FileName by the shell.
        /// </summary>
        internal static void StartProcess(string x)
        {
            ProcessStartInfo procinfo = new ProcessStartInfo(x, string.Empty);
            procinfo.UseShellExecute = true;
            procinfo.FileName = x;
            procinfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
            Process proc = System.Diagnostics.Process.Start(procinfo);
        }
    }
}
