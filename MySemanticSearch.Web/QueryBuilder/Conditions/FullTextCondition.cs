using System;
using System.Globalization;
using MySemanticSearch.Web.App_Data;

namespace MySemanticSearch.Web.QueryBuilder.Conditions
{
    /// <summary>
    /// Full text condition class for SQL queries.
    /// </summary>
    public class FullTextCondition : ICondition
    {
        /// <summary>
        /// Text condition.
        /// </summary>
        private string _text;

        /// <summary>
        /// Initializes a new instance of the FullTextCondition class.
        /// </summary>
        /// <param name="text">Condition text.</param>
        public FullTextCondition(string text)
        {
            // Quotes are doubled once here, so GetCondition must not escape Text again. A null
            // argument becomes an empty search text rather than throwing.
            Text = (text ?? string.Empty).Replace("'", "''");
        }

        /// <summary>
        /// Gets or sets Text condition.
        /// </summary>
        private string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        /// <summary>
        /// Returns the text condition.
        /// </summary>
        /// <returns>String for query.</returns>
        public string GetCondition()
        {
            // The invariant culture keeps the formatted condition independent of the current
            // thread's culture.
            return String.Format(CultureInfo.InvariantCulture, SqlConditions.ByFullTextCondition, Text);
        }
    }
}
