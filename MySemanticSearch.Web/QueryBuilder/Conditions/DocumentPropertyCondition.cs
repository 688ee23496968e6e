namespace MySemanticSearch.Web.QueryBuilder.Conditions
{
    using System.Globalization;

    /// <summary>
    /// Represents a document property condition, which matches a document property by a value given by the user.
    /// </summary>
    public class DocumentPropertyCondition : ICondition
    {
        private string propertyName;

        private string propertyValue;

        /// <summary>
        /// Default Constructor
        /// </summary>
        /// <param name="propertyName">The property name the condition will operate on.</param>
        /// <param name="propertyValue">The property value to search by.</param>
        public DocumentPropertyCondition(string propertyName, string propertyValue)
        {
            this.PropertyName = propertyName;
            // The value is stored already quoted as a string literal, and embedded single quotes
            // are doubled. For example, O'Brien becomes 'O''Brien'. A null value becomes ''. Only
            // the value is escaped; the property name is kept as given.
            this.PropertyValue = "'" + (propertyValue ?? string.Empty).Replace("'", "''") + "'";
        }

        /// <summary>
        /// Gets or sets the property name.
        /// </summary>
        /// <value>Returns the name of the property.</value>
        private string PropertyName
        {
            get { return this.propertyName; }
            set { this.propertyName = value; }
        }

        /// <summary>
        /// Gets or sets the property value.
        /// </summary>
        /// <value>Returns the property value .</value>
        private string PropertyValue
        {
            get { return this.propertyValue; }
            set { this.propertyValue = value; }
        }

        /// <summary>
        /// Gets the condition.
        /// </summary>
        /// <returns>Returns the document property condition as string.</returns>
        public string GetCondition()
        {
            // The property name fills placeholder 0 and the quoted value fills placeholder 1 of
            // the ByPropertyCondition format.
            return string.Format(CultureInfo.InvariantCulture, App_Data.SqlConditions.ByPropertyCondition, this.PropertyName, this.PropertyValue);
        }
    }
}
