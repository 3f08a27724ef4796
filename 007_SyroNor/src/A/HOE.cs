/*
 * Provides a small caption-and-bar control and a record for one license entry. LicenseProgress
 * places a label above a progress bar. Its message constructor clamps the value into the range 0
 * to iMax before assigning it, so the bar is given a value inside its range. LicenseItem holds a
 * name with a start and end time, plus a property table that is created only on first access.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace A
{

	class LicenseProgress : UserControl
	{
		#region Create

		Label m_label;
		ProgressBar m_pBar;
		IContainer components = null;

		internal LicenseProgress()
		{
			InitializeComponent();
		}

		internal LicenseProgress(string sMsg, int iValue, int iMax)
			: this()
		{
			// Clamp into range. For example, iValue 12 with iMax 10 becomes 10, and iValue -3
			// becomes 0.
			if (iValue > iMax) {
				iValue = iMax;
			}
			if (iValue < 0) {
				iValue = 0;
			}

			this.m_label.Text = sMsg;
			// Minimum and Maximum are set before Value so the assignment falls inside the bar's
			// range.
			this.m_pBar.Minimum = 0;
			this.m_pBar.Maximum = iMax;
			this.m_pBar.Value = iValue;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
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
			this.m_label = new System.Windows.Forms.Label();
			this.m_pBar = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// m_label
			// 
			this.m_label.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_label.Location = new System.Drawing.Point(9, 10);
			this.m_label.Name = IDE.I(21742);
			this.m_label.Size = new System.Drawing.Size(179, 34);
			this.m_label.TabIndex = 0;
			this.m_label.Text = IDE.I(21763);
			this.m_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			// 
			// m_pBar
			// 
			this.m_pBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_pBar.Location = new System.Drawing.Point(9, 45);
			this.m_pBar.Name = IDE.I(21774);
			this.m_pBar.Size = new System.Drawing.Size(179, 20);
			this.m_pBar.TabIndex = 1;
			// 
			// LicenseProgress
			// 
			this.Controls.Add(this.m_pBar);
			this.Controls.Add(this.m_label);
			this.Name = IDE.I(21781);
			this.Size = new System.Drawing.Size(201, 78);
			this.ResumeLayout(false);

		}
		#endregion
	}


	class LicenseItem
	{
		#region field
		internal string m_id = null;
		internal DateTime m_startTime;
		internal DateTime m_endTime;
		internal string m_name = null;
		internal Hashtable m_properties = null;
		#endregion

		#region Create
		internal LicenseItem(string name, DateTime startTime, DateTime endTime)
		{
			this.m_name = name;
			this.m_startTime = startTime;
			this.m_endTime = endTime;
		}
		#endregion

		#region get
		public string Id
		{
			get
			{
				return m_id;
			}
		}
		public DateTime StartTime
		{
			get
			{
				return m_startTime;
			}
		}

		public DateTime EndTime
		{
			get
			{
				return m_endTime;
			}
		}

		public string Name
		{
			get
			{
				return m_name;
			}
		}

		/// <summary>
		/// Created lazily on the first read, so entries that never touch their properties never
		/// allocate a table.
		/// </summary>
		public IDictionary Properties
		{
			get
			{
				if (m_properties == null)
					m_properties = new Hashtable();
				return m_properties;
			}
		}
		                              
		internal bool HasProperties
		{
			get
			{
				// Reads the field rather than Properties, so checking for properties never creates
				// the table.
				return m_properties != null ? m_properties.Count > 0 : false;
			}
		}
		#endregion
	}
}
