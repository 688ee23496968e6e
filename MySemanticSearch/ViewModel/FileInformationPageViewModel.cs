using System.ComponentModel;
using MySemanticSearch.Web.Model;

namespace MySemanticSearch.ViewModel
{
    /// <summary>
    /// The view model for the file information page.
    /// </summary>
    public class FileInformationPageViewModel : INotifyPropertyChanged
    {
        private Document document;

        /// <summary>
        /// Initializes a new instance of the <see cref="FileInformationPageViewModel"/> class.
        /// </summary>
        /// <param name="document">The document.</param>
        public FileInformationPageViewModel(Document document)
        {
            // No handler can be attached during construction, so this assignment raises nothing.
            Document = document;
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the document.
        /// </summary>
        /// <value>The document.</value>
        public Document Document
        {
            get
            {
                return document;
            }

            set
            {
                document = value;
                // Raised on every assignment. A null document is accepted.
                NotifyPropertyChanged("Document");
            }
        }

        private void NotifyPropertyChanged(string info)
        {
            // No event is raised while nothing is subscribed.
            if (null != PropertyChanged)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
    }
}
