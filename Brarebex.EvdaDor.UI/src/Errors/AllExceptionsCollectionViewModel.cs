/*
 * Keeps the per-exception description groups and exposes the friendly message of the first group's
 * root description, raising a change notification for it whenever the collection changes.
 */
using System.Collections.Specialized;

using Brarebex.EvdaDor.UI.ViewModels;

#nullable enable

namespace Brarebex.EvdaDor.UI.Errors
{
    public sealed class AllExceptionsCollectionViewModel : LockedObservableCollection<ExceptionDescriptionCollectionViewModel>
    {
        public AllExceptionsCollectionViewModel()
        {
            CollectionChanged += OnCollectionChanged;
        }

        private void OnCollectionChanged(object? sender, NotifyCollectionChangedEventArgs args)
        {
            OnPropertyChanged(() => FirstErrorMessage);
        }

        /// <summary>
        /// Empty string when the collection holds no group.
        /// </summary>
        public string FirstErrorMessage => Count > 0 ? this[0].RootExceptionDescription.FriendlyErrorMessage : string.Empty;
    }
}
