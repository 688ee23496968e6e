using System;

namespace MySemanticSearch.Model
{
    /// <summary>
    /// Carries the chosen SQL instance name to event handlers; the setter is private, so the name
    /// cannot change after construction.
    /// </summary>
    public class SqlInstanceSettingsEventArgs : EventArgs
    {
        #region Fields

        /// <summary>
        /// Backing field for the server instance name property.
        /// </summary>
        private string sqlInstanceName;

        #endregion
        /// <summary>
        /// Creates an instance object EventArgs.
        /// </summary>
        /// <param name="instanceName">Instance name.</param>
        public SqlInstanceSettingsEventArgs(string instanceName)
        {
            // Stored as given; null or empty names are not rejected.
            SqlInstanceName = instanceName;
        }

        #region Properties

        /// <summary>
        /// Gets the SQL instance name.
        /// </summary>
        public string SqlInstanceName
        {
            get
            {
                return sqlInstanceName;
            }
            private set
            {
                sqlInstanceName = value;
            }
        }

        #endregion
    }
}
