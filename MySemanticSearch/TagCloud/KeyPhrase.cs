namespace MySemanticSearch.TagCloud
{
    /// <summary>
    /// An representation of a KeyPhrase.
    /// </summary>
    public class KeyPhrase
    {
        /// <summary>
        /// Plain data holder. No change notification is raised, so bindings do not see later edits
        /// to these values.
        /// </summary>
        private string name;
        private float score;
        private bool isSelected;

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                name = value;
            }
        }

        /// <summary>
        /// Gets or sets the score.
        /// </summary>
        /// <value>The score.</value>
        public float Score
        {
            get
            {
                return score;
            }

            set
            {
                score = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is selected.
        /// </summary>
        /// <value><c>true</c> if this instance is selected; otherwise, <c>false</c>.</value>
        public bool IsSelected
        {
            get
            {
                return isSelected;
            }

            set
            {
                isSelected = value;
            }
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Controls that display this object without a template show the phrase text. A null
            // Name gives a null string.
            return Name;
        }
    }
}
