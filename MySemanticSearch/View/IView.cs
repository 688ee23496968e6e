using System.Collections.ObjectModel;

using MySemanticSearch.TagCloud;
using MySemanticSearch.Web.Model;

namespace MySemanticSearch.View
{
    /// <summary>
    /// Lets view models update the view without touching its controls: redrawing tags and moving
    /// document focus.
    /// </summary>
    public interface IView
    {
        /// <summary>
        /// A method for redrawing the tag cloud.
        /// </summary>
        /// <param name="tags">A list of tags.</param>
        void RedrawTagCloud(ObservableCollection<KeyPhrase> tags);

        /// <summary>
        /// A method for updating the focus of the documents
        /// list.
        /// </summary>
        /// <param name="selectedItem">Selected document.</param>
        void UpdateDocumentListFocus(Document selectedItem);
    }
}
