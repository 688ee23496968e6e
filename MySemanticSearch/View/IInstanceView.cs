/*
 * Lets a view model ask its dialog view to close.
 */
using System;
namespace MySemanticSearch.View
{
    public interface IInstanceView
    {
        void InvokeOnClose(EventArgs e);
    }
}
