/*
 * Sets the one member that each query condition exposes: its condition text.
 */
namespace MySemanticSearch.Web.QueryBuilder.Conditions
{
    public interface ICondition
    {
        string GetCondition();
    }
}
