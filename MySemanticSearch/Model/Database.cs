using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace MySemanticSearch.Model
{
    /// <summary>
    /// A Database stores the name of an SQL linked SQL database
    /// </summary>
    public class Database
    {
        private string name;

        /// <summary>
        /// Name of the database
        /// </summary>
        public String Name
        {
            get { return name; }
            // Stored as given, with no check, so null or empty names are kept.
            set { name = value; }
        }

        /// <summary>
        /// String representation, simply name of the database
        /// </summary>
        /// <returns>The name of the database</returns>
        public override string ToString()
        {
            // Returns null while Name is unset.
            return Name;
        }
    }
}
