/*
 * Satisfies IView with two methods that ignore their arguments and do nothing, so code calling the
 * view runs without a window.
 */
using MySemanticSearch.View;
using MySemanticSearch.TagCloud;
using MySemanticSearch.Web.Model;
using System.Collections.ObjectModel;

namespace MySemanticSearch.Tests
{
    public class MockView : IView
    {
        public void RedrawTagCloud(ObservableCollection<KeyPhrase> tags)
        {
            //Testcode. Do nothing
        }

        public void UpdateDocumentListFocus(Document selectedItem)
        {
            
        }
    }
}
