using System.ComponentModel;
using System.Diagnostics;
using SYSALIN.Controls.Grid.Data;
using System.IO;
using System.Windows.Forms;

namespace SYSALIN.Controls.Grid.Cells
{
    /// <summary>
    /// This class represents a directory cell, which is suited for tree cells
    /// that represent a directory.  It ships with an action that opens the
    /// directory when double clicked on.
    /// </summary>
    public class DirectoryCell : TreeListCell
    {
        #region Fields

        // holds the Directory Path
        string mDirectoryPath = null;

        #endregion
        #region Constructors

        /// <summary>
        /// The default constructor for the <see cref="DirectoryCell"/>
        /// class.
        /// </summary>
        public DirectoryCell()
            : base()
        {
        }

        /// <summary>
        /// The default constructor for the tree cell class.  The directory
        /// <paramref name="path"/> will be opened if the cell is double
        /// clicked upon, provided that the directory exists.
        /// </summary>
        public DirectoryCell(string text, string path)
            : base(text)
        {
            // save the path
            DirectoryPath = path;
        }

        #endregion
        #region Public Methods

        /// <summary>
        /// This property gets or sets the directory associated with this
        /// cell (if any).
        /// </summary>
        public string DirectoryPath
        {
            // Returned unchanged; OnDoubleClick tests it with Directory.Exists, which is false for
            // null or a missing folder, so such a cell ignores double clicks.
            get { return mDirectoryPath; }
            // No check happens on set. The path is checked only at double click, then passed to
            // Explorer in quotes so spaces keep it one argument, and a Win32Exception from the
            // launch is swallowed.
            set { mDirectoryPath = value; }
        }

        /// <summary>
        /// Called whenever the cell is double clicked on by the user, this
        /// handler will open the encapsulated directory, if any.
        /// </summary>
        public void OnDoubleClick()
        {
            // if the directory exists
            if (Directory.Exists(DirectoryPath) == true)
            {
                // catch problems here
                try
                {
                    // open it
                    using (Process.Start("explorer", "\"" + DirectoryPath + "\""))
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
