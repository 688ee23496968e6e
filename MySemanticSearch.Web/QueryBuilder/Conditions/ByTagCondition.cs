/*
 * Builds the SQL condition text for a tag filter. It quotes each tag, joins the tags with commas
 * and fills the SqlConditions.ByTagCondition format with the escaped table name and that list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MySemanticSearch.Web.App_Data;

namespace MySemanticSearch.Web.QueryBuilder.Conditions
{
    public class ByTagCondition : ICondition
    {
        public ByTagCondition(string fileTable, LinkedList<string> tags)
        {
            // Doubling ] is the escape for a bracketed SQL identifier. A null name becomes empty.
            FileTable = (fileTable ?? string.Empty).Replace("]", "]]");
            Tags = tags;
        }
        
        private string FileTable { get; set; }
        private LinkedList<string> Tags { get; set; } 

        public string GetCondition()
        {
            // Each tag gets single quotes and a trailing comma, with inner quotes doubled: a and
            // b'c give 'a','b''c', after the trim. An empty list gives an empty string.
            string tags = Tags.Aggregate(string.Empty, (current, tag) => current + "\'" + (tag ?? string.Empty).Replace("'", "''") + "\',");
            tags = tags.TrimEnd(',');
            return string.Format(CultureInfo.InvariantCulture, SqlConditions.ByTagCondition, FileTable, tags);
        }
    }
}
