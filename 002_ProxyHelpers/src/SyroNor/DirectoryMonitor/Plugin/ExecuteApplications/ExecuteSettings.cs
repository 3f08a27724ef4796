namespace SyroNor.DirectoryMonitor.Plugin.ExecuteApplications
{
    using System;

    /// <summary>
    /// Models the configuration in the UI.
    /// </summary>
    internal sealed class ExecuteSettings
    {
        /// <summary>
        /// The application to execute.
        /// </summary>
        private string executeFile;

        /// <summary>
        /// The arguments to pass to the application.
        /// </summary>
        private string parameters;

        /// <summary>
        /// A value indicating whether the application output should
        /// be hidden.
        /// </summary>
        private bool silent;

        /// <summary>
        /// A value indicating whether the application is executed
        /// for sequences of files.
        /// </summary>
        private bool sequential;

        /// <summary>
        /// The number of milliseconds to wait before sending a request
        /// to execute the application.
        /// </summary>
        private short delay;

        /// <summary>
        /// The number of times to execute the application.
        /// </summary>
        private short count;

        /// <summary>
        /// No range check is made here; any short value, including zero or a negative one, is
        /// stored as given.
        /// </summary>
        private short timeout;
        /// <summary>
        /// Stored as given; a zero or negative span is not rejected.
        /// </summary>
        private TimeSpan inactivity;

        #region Properties

        /// <summary>
        /// Gets or sets the application to execute.
        /// </summary>
        /// <value>The application to execute.</value>
        public string ExecuteFile
        {
            // May be null or empty; this model does not check that the file exists.
            get { return executeFile; }
            set { executeFile = value; }
        }

        /// <summary>
        /// Gets or sets the arguments to pass to the
        /// application.
        /// </summary>
        /// <value>The arguments to pass to the application.</value>
        public string Parameters
        {
            // Passed on as one string, so quoting arguments that contain spaces is up to the
            // caller.
            get { return parameters; }
            set { parameters = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating the UI should be
        /// shown or hidden for the application.
        /// </summary>
        /// <value>The UI visibility state.</value>
        public bool Silent
        {
            get { return silent; }
            set { silent = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the application to
        /// execute is identifying sequences of files.
        /// </summary>
        public bool Sequential
        {
            get { return sequential; }
            set { sequential = value; }
        }

        /// <summary>
        /// Gets or sets the number of milliseconds to wait before sending
        /// a request to execute the application.
        /// </summary>
        /// <value>The amount of time, in milliseconds, to wait before
        /// sending a request to execute the application.</value>
        public short Delay
        {
            // A short limits the delay to 32767 milliseconds, which is about 33 seconds.
            get { return delay; }
            set { delay = value; }
        }

        /// <summary>
        /// Gets or sets the number of times to execute the application.
        /// </summary>
        /// <value>The number of times to execute the application.</value>
        public short Count
        {
            // A short, so at most 32767 runs; zero and negative values are not rejected here.
            get { return count; }
            set { count = value; }
        }

        /// <summary>
        /// No unit is stated and no range is checked; only the short bound of 32767 applies.
        /// </summary>
        public short Timeout
        {
            get { return timeout; }
            set { timeout = value; }
        }

        /// <summary>
        /// Kept as a TimeSpan, unlike Delay and Timeout, which are plain counts held in shorts.
        /// </summary>
        public TimeSpan Inactivity
        {
            get { return inactivity; }
            set { inactivity = value; }
        }

        #endregion Properties
    }

    // End of Class
}
