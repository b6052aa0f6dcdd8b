/*
 * Pairs one exception's description with descriptions of its inner-exception chain, held as
 * selectable items while the root stays apart. ToString joins the root text and then each entry of
 * AllItems, in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Brarebex.EvdaDor.UI.ViewModels.Collections;

#nullable enable

namespace Brarebex.EvdaDor.UI.Errors
{
    public sealed class ExceptionDescriptionCollectionViewModel : SelectableCollectionViewModelBase<ExceptionDescriptionViewModel>
    {
        public ExceptionDescriptionViewModel RootExceptionDescription { get; }

        public ExceptionDescriptionCollectionViewModel(ExceptionDescriptionViewModel rootException, IEnumerable<ExceptionDescriptionViewModel> innerExceptions)
        {
            RootExceptionDescription = rootException;
            ClearItemsAndAddRange(innerExceptions);
        }

        public ExceptionDescriptionCollectionViewModel(Exception exception)
        {
            RootExceptionDescription = new ExceptionDescriptionViewModel(exception);
            // The root is not repeated among the items: the walk starts at its first inner
            // exception, so an exception without one yields an empty list.
            ClearItemsAndAddRange(GetInnerExceptions(exception.InnerException).Select(entry => new ExceptionDescriptionViewModel(entry)));
        }

        /// <summary>
        /// Lazily yields the given exception and each nested InnerException, outermost first; null
        /// input yields nothing.
        /// </summary>
        private static IEnumerable<Exception> GetInnerExceptions(Exception? exception)
        {
            while (exception is not null)
            {
                yield return exception;
                exception = exception.InnerException;
            }
        }

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(RootExceptionDescription);

            foreach (ExceptionDescriptionViewModel exceptionDescription in AllItems)
            {
                builder.Append(exceptionDescription);
            }

            return builder.ToString();
        }
    }
}
