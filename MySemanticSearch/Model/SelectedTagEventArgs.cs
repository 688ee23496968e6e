using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace MySemanticSearch.Model
{
    /// <summary>
    /// The event args on a selected tag.
    /// </summary>
    public class SelectedTagEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Set only by the constructor. The private setter keeps the tag fixed once the args exist.
        /// </summary>
        private string tag;

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectedTagEventArgs"/> class.
        /// </summary>
        /// <param name="tag">The tag.</param>
        public SelectedTagEventArgs(string tag)
        {
            // A null tag is accepted and passed on unchanged.
            Tag = tag;
        }

        /// <summary>
        /// Gets the tag.
        /// </summary>
        /// <value>The tag.</value>
        public string Tag
        {
            get
            {
                return tag;
            }

            private set
            {
                tag = value;
            }
        }
    }
}
