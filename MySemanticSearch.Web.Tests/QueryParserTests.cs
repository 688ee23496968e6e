/*
 * Checks how QueryParser, given a ConditionBuilder and a FileTable name, turns the client's
 * semicolon-separated FullText, Tag and DocProp terms into one SQL condition. The tests cover the
 * escaping of quotes and of the table name, and the empty result for an empty or null query.
 */
using MySemanticSearch.Web.QueryBuilder;
using Xunit;

namespace MySemanticSearch.Web.Tests
{
    /// <summary>
    /// The client's search query becomes the SQL condition of GetSearchResults.
    /// </summary>
    public class QueryParserTests
    {
        [Fact]
        public void AQueryOfAllThreeConditionKindsBecomesTheirSqlConditionsJoinedByAnd()
        {
            var parser = new QueryParser(new ConditionBuilder(), "Files");

            string condition = parser.ParseQuery("FullText(annual report);Tag(budget,plan);DocProp(Title,Report)");

            // The terms keep their query order and are joined by AND, but the tags are expected
            // reversed: budget,plan becomes IN ('plan','budget'). Only the key phrase subquery
            // names the table, in brackets.
            Assert.Equal(
                "FREETEXT(d.file_stream, 'annual report')"
                + " AND d.stream_id IN (SELECT kp.document_key FROM SEMANTICKEYPHRASETABLE([Files], file_stream) AS kp WHERE kp.keyphrase IN ('plan','budget'))"
                + " AND CONTAINS(PROPERTY(file_stream, 'Title'), 'Report')",
                condition);
        }

        [Fact]
        public void QuotesInFullTextTagsAndPropertyValuesAreDoubled()
        {
            var parser = new QueryParser(new ConditionBuilder(), "Files");

            string condition = parser.ParseQuery("FullText(o'brien);Tag(o'brien);DocProp(Title,it's)");

            Assert.StartsWith("FREETEXT(d.file_stream, 'o''brien')", condition);
            Assert.Contains("kp.keyphrase IN ('o''brien')", condition);
            Assert.EndsWith("CONTAINS(PROPERTY(file_stream, 'Title'), 'it''s')", condition);
        }

        [Fact]
        public void AClosingBracketInTheFileTableNameIsDoubled()
        {
            // Only the closing bracket is doubled: Scans [2012] becomes [Scans [2012]]], and the
            // opening bracket stays single.
            var parser = new QueryParser(new ConditionBuilder(), "Scans [2012]");

            Assert.Contains("SEMANTICKEYPHRASETABLE([Scans [2012]]], file_stream)", parser.ParseQuery("Tag(budget)"));
        }

        [Fact]
        public void AnEmptyQueryGivesAnEmptyCondition()
        {
            var parser = new QueryParser(new ConditionBuilder(), "Files");

            Assert.Equal(string.Empty, parser.ParseQuery(string.Empty));
            // null is treated like an empty query and gives string.Empty, not null.
            Assert.Equal(string.Empty, parser.ParseQuery(null));
        }
    }
}
