/*
 * Turns a semicolon-separated query string into one condition and returns that condition's text.
 * Each segment is tried in turn against the document-property, tag and full-text patterns, and the
 * ConditionBuilder makes the matching condition. Recursion then chains the segments with AND from
 * left to right. An empty or null input returns an empty string.
 */
using System.Text.RegularExpressions;
using MySemanticSearch.Web.App_Data;
using MySemanticSearch.Web.QueryBuilder.Conditions;

namespace MySemanticSearch.Web.QueryBuilder
{
    public class QueryParser
    {        
        public QueryParser(ConditionBuilder builder, string fileTable)
        {
            Builder = builder;
            FileTable = fileTable;            
        }

        private ConditionBuilder Builder { get; set; }
        private string FileTable { get; set; }

        public string ParseQuery(string input)
        {
            if(string.IsNullOrEmpty(input))
                return string.Empty;

            return ParseConditions(input).GetCondition();
        }

        private ICondition ParseConditions(string input)
        {
            // read condition
            string conditionString = input.Split(';')[0];
            ICondition condition = GetConditionFromString(conditionString);
                        
            // if there are other conditions apply AND operator            
            if(input.Split(';').Length > 1)
            {
                // Drops the first segment and its separators, so a;b;c recurses on b;c and gives
                // AND(a, AND(b, c)). TrimStart also removes repeated semicolons.
                input = input.Remove(0, conditionString.Length);
                input = input.TrimStart(';');
                return Builder.HandleAndCondition(condition, ParseConditions(input));
            }                                            
            
            return condition;
        }

        private ICondition GetConditionFromString(string input)
        {
            // validate doc prop
            var match = Regex.Match(input, ConditionValidation.DocPropValidation);
            if(match.Success)
            {
                return Builder.HandleDocumentPropertyCondition(match.Groups[1].Value, match.Groups[2].Value);
            }

            // validate tag
            match = Regex.Match(input, ConditionValidation.TagValidation);
            if(match.Success)
            {
                var tags = new System.Collections.Generic.LinkedList<string>();
                foreach(string tag in match.Groups[1].Value.Split(','))
                {
                    // AddFirst reverses the order, so x,y gives the list y, x.
                    tags.AddFirst(tag);
                }
                return Builder.HandleTagCondition(FileTable, tags);
            }

            // validate full text
            match = Regex.Match(input, ConditionValidation.FullTextValidation);
            if(match.Success)
            {
                return Builder.HandleFullTextCondition(match.Groups[1].Value);
            }

            // Returns null when a segment matches none of the three patterns.
            return null;
        }
    }
}
