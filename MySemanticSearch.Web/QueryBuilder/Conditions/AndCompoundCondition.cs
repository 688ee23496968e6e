/*
 * Joins the text of two conditions with " AND " and adds no parentheses, so the grouping depends
 * on what each side returns.
 */
namespace MySemanticSearch.Web.QueryBuilder.Conditions
{
    /// <summary>
    /// Represents two conditions joined by AND.
    /// </summary>
    public class AndCompoundCondition : CompoundCondition
    {

        public AndCompoundCondition(ICondition left, ICondition right)
            : base(left, right)
        {

        }

        #region ICondition Members

        public override string GetCondition()
        {
            return this.LeftCondition.GetCondition() + " AND " + this.RightCondition.GetCondition();
        }

        #endregion
    }
}
