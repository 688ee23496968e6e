/*
 * Creates the condition objects of a search query: full-text, tag and document-property leaves,
 * plus an AND node that joins two existing conditions. The builder only constructs these objects;
 * callers combine them into a tree and call GetCondition on the root to get the text.
 */
using System.Collections.Generic;

namespace MySemanticSearch.Web.QueryBuilder
{
    /// <summary>
    /// Builds the conditions of a search query.
    /// </summary>
    public class ConditionBuilder
    {
        #region Methods

        public Conditions.ICondition HandleAndCondition(Conditions.ICondition left, Conditions.ICondition right)
        {
            return new Conditions.AndCompoundCondition(left, right);
        }

        public Conditions.ICondition HandleFullTextCondition(string text)
        {
            return new Conditions.FullTextCondition(text);
        }

        public Conditions.ICondition HandleTagCondition(string fileTable, LinkedList<string> tags)
        {
            return new Conditions.ByTagCondition(fileTable, tags);
        }
        public Conditions.ICondition HandleDocumentPropertyCondition(string propertyName, string propertyValue)
        {
            return new Conditions.DocumentPropertyCondition(propertyName, propertyValue);
        }

        #endregion
    }
}
