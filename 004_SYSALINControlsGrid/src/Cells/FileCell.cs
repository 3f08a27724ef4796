using System.ComponentModel;
using System.Diagnostics;
using SYSALIN.Controls.Grid.Data;
using System.IO;
using System.Windows.Forms;

namespace SYSALIN.Controls.Grid.Cells
{
    /// <summary>
    /// This class represents an specialized tree cell, one that displays
    /// a filename.  It knows how to launch a file when double clicked on.
    /// </summary>
    public class FileCell : TreeListCell
    {
        #region Fields

        // holds the file path
        string mFilePath = null;
        #endregion
        #region Constructors

        /// <summary>
        /// The default constructor for the file cell type.
        /// </summary>
        public FileCell()
            : base()
        {
        }

        /// <summary>
        /// The default constructor for the file cell type, which accepts
        /// a filename, and calls the <see cref="FilePath"/> property to
        /// set the encapsulated value.  See that property for more details
        /// about how this class works.
        /// </summary>
        public FileCell(string text, string path)
            : base(text)
        {
            // save the path
            FilePath = path;
        }
        #endregion
        #region Public Methods

        /// <summary>
        /// This property gets or sets the file name for this special tree
        /// cell.
        /// </summary>
        public string FilePath
        {
            // Returned unchanged; OnDoubleClick tests it with File.Exists, which is false for null
            // or a missing file, so such a cell ignores double clicks.
            get { return mFilePath; }
            // Not checked on set. At double click the path goes to Explorer in quotes so spaces
            // keep it one argument, and a Win32Exception from the launch is swallowed.
            set { mFilePath = value; }
        }

        /// <summary>
        /// Called whenever the cell is double clicked on by the user, this
        /// handler will open the encapsulated filename, if any.
        /// </summary>
        public void OnDoubleClick()
        {
            // if the file exists
            if (File.Exists(FilePath) == true)
            {
                // catch problems here
                try
                {
                    // open it
                    using (Process.Start("explorer", "\"" + FilePath + "\""))
                    {
                    }
                }
                catch (Win32Exception)
                {
                }
            }
        }
        #endregion
    }
}
