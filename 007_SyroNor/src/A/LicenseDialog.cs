/*
 * Runs a license wizard whose four panels share one content area: a status panel, a text entry
 * panel for pasting or browsing, a machine identifier panel and a completion panel. ShowPanel
 * hides every panel, rebuilds the side panel of progress bars, reinitialises the chosen panel and
 * docks it to fill. Authenticating builds a fresh EWE of the same runtime type, copies settings
 * into it and feeds it the entered text. The new instance replaces m_component only when it
 * reports no NEE flags. ShowLicenseDialog decides whether to show the dialog at all, and
 * afterwards whether licensing passed.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace A
{
	class LicenseDialog : Form
	{
		#region field
		System.ComponentModel.IContainer components = null;

		Panel m_panelSide;
		Button m_buttonLoadLicense;
		Button m_buttonViewLicense;
		internal Button m_buttonNext1;
		Label m_labelTitle1;
		Label m_labelMsg1;
		Label m_labelMsg2;
		Label m_labelMsg3;
		Panel m_panelNewVersion;
		Panel m_panelAuthentication;
		Button m_buttonAuthenticate;
		Button m_buttonPaste;
		Button m_buttonBrowse;
		TextBox m_textBoxXml;
		Label m_labelAuthTitle;
		Button m_buttonBack;
		Label m_labelError;
		Panel m_panelComplete;
		Label m_labelMsg4;
		Label m_labelTitle2;
		internal Button btnOk;
		Label m_labelMsg5;
		Button m_buttonCancel1;
		Button m_buttonConfigure;
		Panel m_panelMachineID;
		Label m_labelMachineID;
		Button m_buttonNext3;
		Button m_buttonCopy;
		TextBox m_textBoxAuthUserId;

		/// <summary>
		/// Chooses the first panel in Load: VOE.I opens the status panel and any other value opens
		/// the authentication panel. Under VOE.I, ShowLicenseDialog may also skip showing the
		/// dialog.
		/// </summary>
		VOE m_mode = VOE.I;
		bool m_showConfigure = false;
		string m_licenseFile = IDE.I(21699);
		/// <summary>
		/// When true, the get_XS date and the get_OE countdown take part in panel messages, the
		/// side panel and the final result.
		/// </summary>
		internal bool m_checkExpiration = false;
		#endregion

		#region get set
		public string ApplicationName
		{
			get
			{
				return m_applicationName;
			}
			set
			{
				m_applicationName = value;
			}
		}
		public VOE Mode
		{
			get
			{
				return m_mode;
			}
			set
			{
				m_mode = value;
			}
		}
		public bool ShowConfigure
		{
			get
			{
				return m_showConfigure;
			}
			set
			{
				m_showConfigure = value;
			}
		}

		public string LicenseFile
		{
			get
			{
				return m_licenseFile;
			}
			set
			{
				m_licenseFile = value;
			}
		}
		public bool CheckExpiration
		{
			get
			{
				return m_checkExpiration;
			}
			set
			{
				m_checkExpiration = value;
			}
		}
		#endregion	

		#region Create
		/// <summary>
		/// Must be set before Load, since every panel initialiser reads it. The parameterless
		/// constructor leaves it null. Authentication may replace it with a new instance.
		/// </summary>
		internal EWE m_component;


		internal LicenseDialog()
		{
			InitializeComponent();
		}
		public LicenseDialog(EWE component)
			: this()
		{
			m_component = component;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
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
			this.m_panelSide = new Panel();
			this.m_buttonLoadLicense = new System.Windows.Forms.Button();
			this.m_buttonViewLicense = new System.Windows.Forms.Button();
			this.m_buttonNext1 = new System.Windows.Forms.Button();
			this.m_labelTitle1 = new System.Windows.Forms.Label();
			this.m_labelMsg1 = new System.Windows.Forms.Label();
			this.m_labelMsg2 = new System.Windows.Forms.Label();
			this.m_labelMsg3 = new System.Windows.Forms.Label();
			this.m_panelNewVersion = new System.Windows.Forms.Panel();
			this.m_labelMsg5 = new System.Windows.Forms.Label();
			this.m_buttonCancel1 = new System.Windows.Forms.Button();
			this.m_panelAuthentication = new System.Windows.Forms.Panel();
			this.m_buttonConfigure = new System.Windows.Forms.Button();
			this.m_labelError = new System.Windows.Forms.Label();
			this.m_buttonBack = new System.Windows.Forms.Button();
			this.m_buttonAuthenticate = new System.Windows.Forms.Button();
			this.m_buttonPaste = new System.Windows.Forms.Button();
			this.m_buttonBrowse = new System.Windows.Forms.Button();
			this.m_textBoxXml = new System.Windows.Forms.TextBox();
			this.m_labelAuthTitle = new System.Windows.Forms.Label();
			this.m_panelComplete = new System.Windows.Forms.Panel();
			this.btnOk = new System.Windows.Forms.Button();
			this.m_labelMsg4 = new System.Windows.Forms.Label();
			this.m_labelTitle2 = new System.Windows.Forms.Label();
			this.m_panelMachineID = new System.Windows.Forms.Panel();
			this.m_buttonNext3 = new System.Windows.Forms.Button();
			this.m_buttonCopy = new System.Windows.Forms.Button();
			this.m_textBoxAuthUserId = new System.Windows.Forms.TextBox();
			this.m_labelMachineID = new System.Windows.Forms.Label();
			this.m_panelNewVersion.SuspendLayout();
			this.m_panelAuthentication.SuspendLayout();
			this.m_panelComplete.SuspendLayout();
			this.m_panelMachineID.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_panelSide
			// 
			this.m_panelSide.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_panelSide.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_panelSide.Location = new System.Drawing.Point(0, 0);
			this.m_panelSide.Name = IDE.I(17500);
			this.m_panelSide.Size = new System.Drawing.Size(196, 466);
			this.m_panelSide.TabIndex = 3;
			// 
			// m_buttonLoadLicense
			// 
			this.m_buttonLoadLicense.Location = new System.Drawing.Point(19, 178);
			this.m_buttonLoadLicense.Name = IDE.I(17531);
			this.m_buttonLoadLicense.Size = new System.Drawing.Size(150, 29);
			this.m_buttonLoadLicense.TabIndex = 1;
			this.m_buttonLoadLicense.Text = IDE.I(17562);
			this.m_buttonLoadLicense.Click += new EventHandler(m_buttonLoadLicense_Click);
			// 
			// m_buttonViewLicense
			// 
			this.m_buttonViewLicense.Location = new System.Drawing.Point(19, 265);
			this.m_buttonViewLicense.Name = IDE.I(17595);
			this.m_buttonViewLicense.Size = new System.Drawing.Size(150, 29);
			this.m_buttonViewLicense.TabIndex = 2;
			this.m_buttonViewLicense.Text = IDE.I(17618);
			this.m_buttonViewLicense.Click += new EventHandler(m_buttonViewLicense_Click);
			// 
			// m_buttonNext1
			// 
			this.m_buttonNext1.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_buttonNext1.Location = new System.Drawing.Point(19, 99);
			this.m_buttonNext1.Name = IDE.I(17641);
			this.m_buttonNext1.Size = new System.Drawing.Size(150, 29);
			this.m_buttonNext1.TabIndex = 0;
			this.m_buttonNext1.Text = IDE.I(17672);
			// 
			// m_labelTitle1
			// 
			this.m_labelTitle1.Font = new System.Drawing.Font(IDE.I(17711), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_labelTitle1.Location = new System.Drawing.Point(15, 10);
			this.m_labelTitle1.Name = IDE.I(17752);
			this.m_labelTitle1.Size = new System.Drawing.Size(414, 36);
			this.m_labelTitle1.TabIndex = 2;
			this.m_labelTitle1.Text = IDE.I(17775);
			// 
			// m_labelMsg1
			// 
			this.m_labelMsg1.Location = new System.Drawing.Point(15, 133);
			this.m_labelMsg1.Name = IDE.I(17794);
			this.m_labelMsg1.Size = new System.Drawing.Size(411, 39);
			this.m_labelMsg1.TabIndex = 4;
			this.m_labelMsg1.Text = IDE.I(17825);
			this.m_labelMsg1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_labelMsg2
			// 
			this.m_labelMsg2.Location = new System.Drawing.Point(15, 220);
			this.m_labelMsg2.Name = IDE.I(17876);
			this.m_labelMsg2.Size = new System.Drawing.Size(411, 42);
			this.m_labelMsg2.TabIndex = 4;
			this.m_labelMsg2.Text = IDE.I(17825);
			this.m_labelMsg2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_labelMsg3
			// 
			this.m_labelMsg3.Location = new System.Drawing.Point(15, 55);
			this.m_labelMsg3.Name = IDE.I(17897);
			this.m_labelMsg3.Size = new System.Drawing.Size(414, 41);
			this.m_labelMsg3.TabIndex = 4;
			this.m_labelMsg3.Text = IDE.I(17928);
			this.m_labelMsg3.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_panelNewVersion
			// 
			this.m_panelNewVersion.Controls.Add(this.m_labelTitle1);
			this.m_panelNewVersion.Controls.Add(this.m_labelMsg3);
			this.m_panelNewVersion.Controls.Add(this.m_buttonLoadLicense);
			this.m_panelNewVersion.Controls.Add(this.m_labelMsg5);
			this.m_panelNewVersion.Controls.Add(this.m_labelMsg2);
			this.m_panelNewVersion.Controls.Add(this.m_buttonCancel1);
			this.m_panelNewVersion.Controls.Add(this.m_buttonViewLicense);
			this.m_panelNewVersion.Controls.Add(this.m_labelMsg1);
			this.m_panelNewVersion.Controls.Add(this.m_buttonNext1);
			this.m_panelNewVersion.Location = new System.Drawing.Point(230, 27);
			this.m_panelNewVersion.Name = IDE.I(17991);
			this.m_panelNewVersion.Size = new System.Drawing.Size(446, 390);
			this.m_panelNewVersion.TabIndex = 5;
			// 
			// m_labelMsg5
			// 
			this.m_labelMsg5.Location = new System.Drawing.Point(15, 299);
			this.m_labelMsg5.Name = IDE.I(18034);
			this.m_labelMsg5.Size = new System.Drawing.Size(411, 42);
			this.m_labelMsg5.TabIndex = 4;
			this.m_labelMsg5.Text = IDE.I(17825);
			this.m_labelMsg5.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_buttonCancel1
			// 
			this.m_buttonCancel1.Location = new System.Drawing.Point(19, 344);
			this.m_buttonCancel1.Name = IDE.I(18049);
			this.m_buttonCancel1.Size = new System.Drawing.Size(150, 29);
			this.m_buttonCancel1.TabIndex = 3;
			this.m_buttonCancel1.Text = IDE.I(18078);
			this.m_buttonCancel1.Click += new EventHandler(m_buttonCancel1_Click);
			// 
			// m_panelAuthentication
			// 
			this.m_panelAuthentication.Controls.Add(this.m_buttonConfigure);
			this.m_panelAuthentication.Controls.Add(this.m_labelError);
			this.m_panelAuthentication.Controls.Add(this.m_buttonBack);
			this.m_panelAuthentication.Controls.Add(this.m_buttonAuthenticate);
			this.m_panelAuthentication.Controls.Add(this.m_buttonPaste);
			this.m_panelAuthentication.Controls.Add(this.m_buttonBrowse);
			this.m_panelAuthentication.Controls.Add(this.m_textBoxXml);
			this.m_panelAuthentication.Controls.Add(this.m_labelAuthTitle);
			this.m_panelAuthentication.Location = new System.Drawing.Point(203, 157);
			this.m_panelAuthentication.Name = IDE.I(18103);
			this.m_panelAuthentication.Size = new System.Drawing.Size(446, 389);
			this.m_panelAuthentication.TabIndex = 7;
			// 
			// m_buttonConfigure
			// 
			this.m_buttonConfigure.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_buttonConfigure.Location = new System.Drawing.Point(273, 196);
			this.m_buttonConfigure.Name = IDE.I(18134);
			this.m_buttonConfigure.Size = new System.Drawing.Size(158, 30);
			this.m_buttonConfigure.TabIndex = 13;
			this.m_buttonConfigure.Text = IDE.I(18175);
			this.m_buttonConfigure.Click += new EventHandler(m_buttonConfigure_Click);
			// 
			// m_labelError
			// 
			this.m_labelError.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_labelError.ForeColor = System.Drawing.Color.Red;
			this.m_labelError.Location = new System.Drawing.Point(12, 229);
			this.m_labelError.Name = IDE.I(18218);
			this.m_labelError.Size = new System.Drawing.Size(423, 90);
			this.m_labelError.TabIndex = 10;
			this.m_labelError.Text = IDE.I(18267);
			// 
			// m_buttonBack
			// 
			this.m_buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_buttonBack.Location = new System.Drawing.Point(287, 350);
			this.m_buttonBack.Name = IDE.I(18280);
			this.m_buttonBack.Size = new System.Drawing.Size(148, 27);
			this.m_buttonBack.TabIndex = 5;
			this.m_buttonBack.Text = IDE.I(18323);
			this.m_buttonBack.Click += new EventHandler(m_buttonBack_Click);
			// 
			// m_buttonAuthenticate
			// 
			this.m_buttonAuthenticate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_buttonAuthenticate.Location = new System.Drawing.Point(11, 197);
			this.m_buttonAuthenticate.Name = IDE.I(18338);
			this.m_buttonAuthenticate.Size = new System.Drawing.Size(149, 29);
			this.m_buttonAuthenticate.TabIndex = 3;
			this.m_buttonAuthenticate.Text = IDE.I(18357);
			this.m_buttonAuthenticate.Click += new EventHandler(m_buttonAuthenticate_Click);
			// 
			// m_buttonPaste
			// 
			this.m_buttonPaste.Location = new System.Drawing.Point(13, 40);
			this.m_buttonPaste.Name = IDE.I(18384);
			this.m_buttonPaste.Size = new System.Drawing.Size(156, 33);
			this.m_buttonPaste.TabIndex = 1;
			this.m_buttonPaste.Text = IDE.I(18427);
			this.m_buttonPaste.Click += new EventHandler(m_buttonPaste_Click);
			// 
			// m_buttonBrowse
			// 
			this.m_buttonBrowse.Location = new System.Drawing.Point(175, 40);
			this.m_buttonBrowse.Name = IDE.I(18468);
			this.m_buttonBrowse.Size = new System.Drawing.Size(132, 33);
			this.m_buttonBrowse.TabIndex = 0;
			this.m_buttonBrowse.Text = IDE.I(18499);
			this.m_buttonBrowse.Click += new EventHandler(m_buttonBrowse_Click);
			// 
			// m_textBoxXml
			// 
			this.m_textBoxXml.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right;
			this.m_textBoxXml.Location = new System.Drawing.Point(10, 79);
			this.m_textBoxXml.Multiline = true;
			this.m_textBoxXml.Name = IDE.I(18534);
			this.m_textBoxXml.Size = new System.Drawing.Size(421, 112);
			this.m_textBoxXml.TabIndex = 2;
			// 
			// m_labelAuthTitle
			// 
			this.m_labelAuthTitle.Location = new System.Drawing.Point(12, 8);
			this.m_labelAuthTitle.Name = IDE.I(18563);
			this.m_labelAuthTitle.Size = new System.Drawing.Size(429, 29);
			this.m_labelAuthTitle.TabIndex = 4;
			this.m_labelAuthTitle.Text = IDE.I(18582);
			// 
			// m_panelComplete
			// 
			this.m_panelComplete.Controls.Add(this.btnOk);
			this.m_panelComplete.Controls.Add(this.m_labelMsg4);
			this.m_panelComplete.Controls.Add(this.m_labelTitle2);
			this.m_panelComplete.Location = new System.Drawing.Point(214, 117);
			this.m_panelComplete.Name = IDE.I(18609);
			this.m_panelComplete.Size = new System.Drawing.Size(464, 299);
			this.m_panelComplete.TabIndex = 8;
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(22, 50);
			this.btnOk.Name = IDE.I(18638);
			this.btnOk.Size = new System.Drawing.Size(150, 29);
			this.btnOk.TabIndex = 5;
			this.btnOk.Text = IDE.I(18669);
			this.btnOk.Click += new EventHandler(btnOk_Click);
			// 
			// m_labelMsg4
			// 
			this.m_labelMsg4.Location = new System.Drawing.Point(19, 90);
			this.m_labelMsg4.Name = IDE.I(18696);
			this.m_labelMsg4.Size = new System.Drawing.Size(409, 190);
			this.m_labelMsg4.TabIndex = 4;
			this.m_labelMsg4.Text = IDE.I(18723);
			// 
			// m_labelTitle2
			// 
			this.m_labelTitle2.Font = new System.Drawing.Font(IDE.I(17711), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_labelTitle2.Location = new System.Drawing.Point(19, 11);
			this.m_labelTitle2.Name = IDE.I(18736);
			this.m_labelTitle2.Size = new System.Drawing.Size(411, 36);
			this.m_labelTitle2.TabIndex = 3;
			this.m_labelTitle2.Text = IDE.I(17775);
			this.m_labelTitle2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_panelMachineID
			// 
			this.m_panelMachineID.Controls.Add(this.m_buttonNext3);
			this.m_panelMachineID.Controls.Add(this.m_buttonCopy);
			this.m_panelMachineID.Controls.Add(this.m_textBoxAuthUserId);
			this.m_panelMachineID.Controls.Add(this.m_labelMachineID);
			this.m_panelMachineID.Location = new System.Drawing.Point(295, 10);
			this.m_panelMachineID.Name = IDE.I(18789);
			this.m_panelMachineID.Size = new System.Drawing.Size(448, 379);
			this.m_panelMachineID.TabIndex = 9;
			// 
			// m_buttonNext3
			// 
			this.m_buttonNext3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_buttonNext3.Location = new System.Drawing.Point(289, 341);
			this.m_buttonNext3.Name = IDE.I(18830);
			this.m_buttonNext3.Size = new System.Drawing.Size(148, 27);
			this.m_buttonNext3.TabIndex = 6;
			this.m_buttonNext3.Text = IDE.I(18323);
			this.m_buttonNext3.Click += new EventHandler(m_buttonNext3_Click);
			// 
			// m_buttonCopy
			// 
			this.m_buttonCopy.Location = new System.Drawing.Point(8, 97);
			this.m_buttonCopy.Name = IDE.I(18887);
			this.m_buttonCopy.Size = new System.Drawing.Size(160, 28);
			this.m_buttonCopy.TabIndex = 2;
			this.m_buttonCopy.Text = IDE.I(18922);
			this.m_buttonCopy.Click += new EventHandler(m_buttonCopy_Click);
			// 
			// m_textBoxAuthUserId
			// 
			this.m_textBoxAuthUserId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_textBoxAuthUserId.Location = new System.Drawing.Point(7, 73);
			this.m_textBoxAuthUserId.Name = IDE.I(18957);
			this.m_textBoxAuthUserId.ReadOnly = true;
			this.m_textBoxAuthUserId.Size = new System.Drawing.Size(428, 21);
			this.m_textBoxAuthUserId.TabIndex = 1;
			// 
			// m_labelMachineID
			// 
			this.m_labelMachineID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_labelMachineID.Location = new System.Drawing.Point(6, 15);
			this.m_labelMachineID.Name = IDE.I(18984);
			this.m_labelMachineID.Size = new System.Drawing.Size(431, 51);
			this.m_labelMachineID.TabIndex = 0;
			this.m_labelMachineID.Text = IDE.I(19025);
			// 
			// LicenseDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(834, 466);
			this.Controls.Add(this.m_panelMachineID);
			this.Controls.Add(this.m_panelNewVersion);
			this.Controls.Add(this.m_panelAuthentication);
			this.Controls.Add(this.m_panelComplete);
			this.Controls.Add(this.m_panelSide);
			this.Font = new System.Drawing.Font(IDE.I(19269), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = IDE.I(19284);
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = IDE.I(19325);
			this.TopMost = true;
			this.Load += new EventHandler(LicenseDialog_Load);
			this.Closing += new System.ComponentModel.CancelEventHandler(LicenseDialog_Closing);
			this.m_panelNewVersion.ResumeLayout(false);
			this.m_panelAuthentication.ResumeLayout(false);
			this.m_panelAuthentication.PerformLayout();
			this.m_panelComplete.ResumeLayout(false);
			this.m_panelMachineID.ResumeLayout(false);
			this.m_panelMachineID.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Built in Load; ShowPanel loops over it, so no panel can be shown before Load has run.
		/// </summary>
		Panel[] m_panels = null;
		string m_applicationName = null;


		void LicenseDialog_Load(object sender, EventArgs e)
		{
			// Client area is the side panel plus one content panel, because ShowPanel docks the
			// chosen panel to fill. Size is copied into MinimumSize so the form cannot shrink
			// below it.
			ClientSize = new Size(m_panelSide.Width + m_panelNewVersion.Width, m_panelNewVersion.Height);
			MinimumSize = Size;

			m_panels = new Panel[] { m_panelAuthentication, m_panelNewVersion, m_panelComplete, m_panelMachineID };

			Text = m_applicationName;

			if (m_mode == VOE.I) {
				ShowPanel(m_panelNewVersion);
			}
			else {
				ShowPanel(m_panelAuthentication);
			}
		}



		#region panel button events
		/// <summary>
		/// Any close except the cancel button, including the title bar button, reports OK. Only
		/// m_cancelled yields Cancel.
		/// </summary>
		void LicenseDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (!m_cancelled) {
				this.DialogResult = DialogResult.OK;
			}
		}


		void m_buttonLoadLicense_Click(object sender, EventArgs e)
		{
			ShowPanel(m_panelAuthentication);
		}


		/// <summary>
		/// Any exception from launching the file is ignored, and the dialog stays as it was.
		/// </summary>
		void m_buttonViewLicense_Click(object sender, EventArgs e)
		{
			try {
				OpenDocument(m_licenseFile);
			}
			catch {
			}
		}


		void m_buttonBrowse_Click(object sender, EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Filter = IDE.I(21175);
			if (openFileDialog.ShowDialog(this) == DialogResult.OK) {
				// Replaces the text box contents with the whole file.
				using (StreamReader sr = File.OpenText(openFileDialog.FileName)) {
					this.m_textBoxXml.Text = sr.ReadToEnd();
				}
			}
		}


		void m_buttonPaste_Click(object sender, EventArgs e)
		{
			IDataObject objData = Clipboard.GetDataObject();
			if (objData != null) {
				// The as-cast yields null when the clipboard holds no text, and the box is then
				// left empty.
				this.m_textBoxXml.Text = objData.GetData(DataFormats.Text, true) as string;
			}
		}


		void m_buttonBack_Click(object sender, EventArgs e)
		{
			ShowPanel(m_panelNewVersion);
		}
		void m_buttonConfigure_Click(object sender, EventArgs e)
		{
			ShowPanel(m_panelMachineID);
		}
		void m_buttonCopy_Click(object sender, EventArgs e)
		{
			DataObject objData = new DataObject(DataFormats.Text, this.m_textBoxAuthUserId.Text);
			Clipboard.SetDataObject(objData);
		}
		void m_buttonNext3_Click(object sender, EventArgs e)
		{
			ShowPanel(m_panelAuthentication);
		}

		void m_buttonAuthenticate_Click(object sender, EventArgs e)
		{
			if (IsNullOrEmpty(this.m_textBoxXml.Text)) {
				this.m_labelError.Text = IDE.I(21214);
				this.m_labelError.Visible = true;
			}
			else {
				try {
					if (!IsNullOrEmpty(this.m_textBoxXml.Text)) {
						this.m_labelError.Text = IDE.I(21366);

						// Processes pending window messages so the form repaints before the work
						// below.
						Application.DoEvents();

						// Works on a fresh instance so the current component stays untouched
						// unless authentication succeeds. Settings are copied across before the
						// text is applied.
						EWE p = Activator.CreateInstance(m_component.GetType()) as EWE;
						p.set_DS(m_component.get_DS());
						p.set_NS(m_component.get_NS());
						p.set_XS(m_component.get_XS());
						p.set_DS(m_component.get_DS());
						p.set_TE(m_component.get_TE());
						p.set_VS(m_component.get_VS());
						p.set_CS(m_component.get_CS());

						IWE result = p.DS(this.m_textBoxXml.Text, string.Empty);
						// IWE.S counts as failure. The message is shown with the NEE.E exception
						// text, or a fallback string, and nothing is swapped.
						if (result == IWE.S) {
							string s = IDE.I(21415);
							Exception ex = p.DS(NEE.E);
							if (ex != null) {
								if (!IsNullOrEmpty(ex.Message)) {
									s += ex.Message;
								}
								else {
									s += IDE.I(15794);
								}
							}
							else {
								s += IDE.I(15794);
							}
							this.m_labelError.Text = s;
							this.m_labelError.Visible = true;
							return;
						}
						else if (result == IWE.E) {
							// On IWE.E the entered text is stored on the new instance.
							p.set_DS(this.m_textBoxXml.Text);
						}

						// Swap only when no NEE flags remain. S() runs on the old component before
						// the new one becomes m_component, which InitCompletePanel and
						// ShowLicenseDialog then read.
						if (p.get_A() == default(NEE)) {
							m_component.S();
							m_component = p;
						}

						// A separate test, not an else. After a swap get_A() is default, so the
						// completion panel is shown.
						if (p.get_A() != default(NEE)) {
							string s = IDE.I(21468) + p.get_A().ToString();
							Exception ex = p.DS(p.get_A());
							if (ex != null) {
								s += IDE.I(21493) + ex.Message;
							}
							this.m_labelError.Text = IDE.I(21528) + s;
							this.m_labelError.Visible = true;
						}
						else {
							ShowPanel(m_panelComplete);
						}
					}
				}
				catch (Exception ex) {
					this.m_labelError.Text = ex.GetType().ToString() + IDE.I(21692) + ex.Message;
					this.m_labelError.Visible = true;
				}
			}
		}


		void btnOk_Click(object sender, EventArgs e)
		{
			Close();
		}
		/// <summary>
		/// Set only by the cancel button and read by the Closing handler.
		/// </summary>
		bool m_cancelled = false;
		void m_buttonCancel1_Click(object sender, EventArgs e)
		{
			m_cancelled = true;
			Close();
		}
		#endregion

		#region function
		void ShowPanel(Panel panel)
		{
			// Rebuilt on every switch so the bars reflect m_component, which may just have been
			// replaced.
			UpdateSidePanel();

			foreach (Panel item in m_panels) {
				item.Visible = false;
				// Dock is cleared on hidden panels so only the shown panel fills the area.
				item.Dock = DockStyle.None;
			}

			if (panel == m_panelNewVersion) {
				InitNewVersionPanel();
			}
			else if (panel == m_panelAuthentication) {
				InitAuthenticationPanel();
			}
			else if (panel == m_panelComplete) {
				InitCompletePanel();
			}
			else if (panel == m_panelMachineID) {
				InitMachineIdPanel();
			}

			panel.Visible = true;
			panel.Dock = DockStyle.Fill;

			this.PerformLayout();
		}

		void InitMachineIdPanel()
		{
			m_textBoxAuthUserId.Text = m_component.aey();
		}

		void InitNewVersionPanel()
		{
			m_labelTitle1.Text = IDE.I(19340) + m_applicationName + IDE.I(1886);
			m_labelMsg1.Text = IDE.I(19391) + m_applicationName + IDE.I(19444);
			m_labelMsg2.Text = IDE.I(19606) + m_applicationName + IDE.I(19631);
			m_labelMsg5.Text = IDE.I(19708) + m_applicationName + IDE.I(19725);

			// Blocks the next button when GS() is false, CE() is true, or the get_XS date has
			// passed. Flags U, A and Y, and also T when expiry is checked, get a generic message.
			// Any other bit is shown by name. For example, U|T with expiry checking off shows the
			// formatted flag text.
			if (!m_component.GS() || m_component.CE() || DateTime.Now > m_component.get_XS()) {
				NEE accepted = NEE.U | NEE.A | NEE.Y;
				if (m_checkExpiration) {
					accepted |= NEE.T;
				}
				if ((m_component.get_A() & ~accepted) != 0) {
					m_labelMsg3.Text = string.Format(IDE.I(19806), m_component.get_A());
				}
				else {
					m_labelMsg3.Text = IDE.I(20180);
				}
				m_labelMsg3.ForeColor = Color.Red;
				m_buttonNext1.Enabled = false;
				return;
			}

			m_labelMsg3.Text = IDE.I(20534) + m_applicationName + IDE.I(20597);
		}

		void InitAuthenticationPanel()
		{
			m_labelAuthTitle.Text = IDE.I(20698) + m_applicationName + IDE.I(20745);
			m_labelError.Visible = false;
			// The configure button is shown only when ShowConfigure is true.
			m_buttonConfigure.Visible = m_showConfigure;
		}

		void InitCompletePanel()
		{
			m_labelTitle2.Text = IDE.I(20760) + m_applicationName + IDE.I(1886);
			// The get_US() text is shown when it is non-empty; otherwise the label is hidden.
			if (!IsNullOrEmpty(m_component.get_US())) {
				m_labelMsg4.Text = IDE.I(20811) + m_component.get_US();
				m_labelMsg4.Visible = true;
				return;
			}
			m_labelMsg4.Visible = false;
		}

		void UpdateSidePanel()
		{
			// Hides the side panel when get_DS() is null or empty, or when RE() is false and there
			// is no expiry countdown to show.
			if (m_component.get_DS() == null || m_component.get_DS() == string.Empty
				|| (!m_component.RE() && (!m_checkExpiration || !m_component.get_OE()))) {
				m_panelSide.Visible = false;
				return;
			}

			m_panelSide.Visible = true;
			// Removes the bars from the previous call before adding new ones.
			m_panelSide.Controls.Clear();

			if (m_checkExpiration) {
				if (m_component.get_OE()) {
					// Days until expiry. For example, expiry on the 20th and today the 15th gives
					// 5; after expiry it is clamped to 0. totalDays, counted from get_DS(),
					// becomes the bar maximum.
					int daysLeft = (m_component.get_XS().Date - DateTime.Now.Date).Days;
					if (daysLeft < 0) {
						daysLeft = 0;
					}
					string text = string.Format(IDE.I(20880), m_component.get_XS().ToString(IDE.I(20967)), daysLeft);
					int totalDays = (m_component.get_XS().Date - m_component.get_DS().Date).Days;
					if (totalDays < 0) {
						totalDays = 0;
					}
					LicenseProgress progress = new LicenseProgress(text, daysLeft, totalDays);
					m_panelSide.Controls.Add(progress);
					progress.Dock = DockStyle.Top;
				}
			}

			if (m_component.get_QS()) {
				// Count remaining, including the current one: get_RS() 10 minus get_CS() 3 gives
				// 7, then 8. A negative result is clamped to 0.
				int runsLeft = m_component.get_RS() - m_component.get_CS();
				if (runsLeft < 0) {
					runsLeft = 0;
				}
				else {
					runsLeft++;
				}
				string text = string.Format(IDE.I(20990), runsLeft, m_component.get_RS());
				LicenseProgress progress = new LicenseProgress(text, runsLeft, m_component.get_RS());
				m_panelSide.Controls.Add(progress);
				progress.Dock = DockStyle.Top;
			}

			if (m_component.get_RS()) {
				// Incremented only while below get_VS(). For example, get_VS() 5 and get_HS() 2
				// gives 3, then 4; get_HS() 0 stays at 5.
				int usesLeft = m_component.get_VS() - m_component.get_HS();
				if (usesLeft < 0) {
					usesLeft = 0;
				}
				else if (usesLeft < m_component.get_VS()) {
					usesLeft++;
				}
				string text = string.Format(IDE.I(21043), usesLeft, m_component.get_VS());
				LicenseProgress progress = new LicenseProgress(text, usesLeft, m_component.get_VS());
				m_panelSide.Controls.Add(progress);
				progress.Dock = DockStyle.Top;
			}

			if (m_component.get_CS()) {
				// Same rule: get_NS() 4 and get_IE() 1 gives 3, then 4. A result at get_NS() is
				// not raised further.
				int countLeft = m_component.get_NS() - m_component.get_IE();
				if (countLeft < 0) {
					countLeft = 0;
				}
				else if (countLeft < m_component.get_NS()) {
					countLeft++;
				}
				string text = string.Format(IDE.I(21122), countLeft, m_component.get_NS());
				LicenseProgress progress = new LicenseProgress(text, countLeft, m_component.get_NS());
				m_panelSide.Controls.Add(progress);
				progress.Dock = DockStyle.Top;
			}
		}
		#endregion

		#region static
		internal static bool IsNullOrEmpty(Array value)
		{
			return value == null || value.Length == 0;
		}


		internal static bool IsNullOrEmpty(string value)
		{
			return value == null || value.Length == 0;
		}


		/// <summary>
		/// Starts the path through the shell with the IDE.I(16288) verb and a maximized window. The
		/// returned process is not used further.
		/// </summary>
		internal static void OpenDocument(string path)
		{
			ProcessStartInfo objPSI = new ProcessStartInfo(path, string.Empty);
			objPSI.UseShellExecute = true;
			objPSI.Verb = IDE.I(16288);
			objPSI.WindowStyle = ProcessWindowStyle.Maximized;
			Process objP = Process.Start(objPSI);
		}
		#endregion
		/// <summary>
		/// Returns true when licensing passes. Under VOE.I, if RE() is false and there is no expiry
		/// countdown, it returns true without showing the dialog. Otherwise any result except
		/// Cancel passes when GS() is true, CE() is false and, if expiry is checked with get_OE()
		/// set, the get_XS date has not passed.
		/// </summary>
		internal bool ShowLicenseDialog()
		{
			// Holds the component present before the dialog, because authentication may replace
			// m_component with a new instance.
			EWE component = m_component;
			if (Mode == VOE.I) {
				if (!component.RE() && !(m_checkExpiration && component.get_OE())) return true;
			}

			DialogResult result = this.ShowDialog();
			if (result != DialogResult.Cancel) {
				if (m_component.GS() && !m_component.CE()
					&& (!m_checkExpiration || m_component.get_OE() == false || DateTime.Now <= m_component.get_XS())) {
					// Differing get_DS() values mean a swap happened. The new state is then copied
					// into the original with DS(m_component), followed by C().
					if (component.get_DS() != m_component.get_DS()) {
						component.DS(m_component);
						component.C();
					}

					return true;
				}
			}
			
			// Reached on every failing path: afl() runs on the original component unless CE() is
			// true.
			if (!component.CE()) {
				component.afl();
			}

			return false;
		}
	}
}
