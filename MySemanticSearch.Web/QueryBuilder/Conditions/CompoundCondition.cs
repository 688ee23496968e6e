namespace MySemanticSearch.Web.QueryBuilder.Conditions
{
    /// <summary>
    /// Compound condition for SQL queries.
    /// </summary>
    public abstract class CompoundCondition : ICondition
    {
        /// <summary>
        /// Left condition.
        /// </summary>
        private ICondition _leftCondition;

        /// <summary>
        /// Right condition.
        /// </summary>
        private ICondition _rightCondition;

        /// <summary>
        /// Initializes a new instance of the CompoundCondition class.
        /// </summary>
        /// <param name="left">Left condition.</param>
        /// <param name="right">Right condition.</param>
        protected CompoundCondition(ICondition left, ICondition right)
        {
            // Operands are stored as given with no null check, so a null left or right condition
            // reaches the subclass's GetCondition unchanged.
            LeftCondition = left;
            RightCondition = right;
        }

        /// <summary>
        /// Gets or sets Left condition.
        /// </summary>
        protected ICondition LeftCondition
        {
            get { return _leftCondition; }
            // Only subclasses can replace an operand after construction; this class keeps no built
            // SQL text, so nothing here goes stale on reassignment.
            set { _leftCondition = value; }
        }

        /// <summary>
        /// Gets or sets Right condition.
        /// </summary>
        protected ICondition RightCondition
        {
            get { return _rightCondition; }
            set { _rightCondition = value; }
        }

        /// <summary>
        /// Returns the SQLtext for query.
        /// </summary>
        /// <returns>SQL text for query.</returns>
        public abstract string GetCondition();
    }
}
