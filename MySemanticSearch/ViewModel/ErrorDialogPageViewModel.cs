using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;
using MySemanticSearch.Commands;

namespace MySemanticSearch.ViewModel
{
    /// <summary>
    /// Contains the logics for the Error dialog page.
    /// </summary>
    public class ErrorDialogPageViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Kept so the close command can set DialogResult on the window that owns this view model.
        /// </summary>
        private readonly ChildWindow errorDialogView;
        private string informationMessage;

        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorDialogPageViewModel"/> class.
        /// </summary>
        /// <param name="view">The view.</param>
        public ErrorDialogPageViewModel(ChildWindow view)
        {
            errorDialogView = view;
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the information message.
        /// </summary>
        /// <value>The information message.</value>
        public string InformationMessage
        {
            get
            {
                return informationMessage;
            }

            set
            {
                informationMessage = value;
                // Raised on every set, even when the value is unchanged.
                NotifyPropertyChanged("InformationMessage");
            }
        }

        /// <summary>
        /// Gets the close dialog command.
        /// </summary>
        /// <value>The close dialog command.</value>
        public ICommand CloseDialogCommand
        {
            get
            {
                // A new command is created on each get. Every instance invokes the same close
                // method.
                return new RelayCommand(CloseInformationDialog);
            }
        }

        /// <summary>
        /// Closes the information dialog.
        /// </summary>
        public void CloseInformationDialog()
        {
            // Always reports true, whereas the view's Escape key reports false.
            errorDialogView.DialogResult = true;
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
