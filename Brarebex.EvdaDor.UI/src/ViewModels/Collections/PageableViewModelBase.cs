/*
 * Pages a selectable collection by asking the subclass's GetDataPageAsync(offset, count) for one
 * row more than a page, and uses that extra row to tell whether a next page exists. Navigation
 * methods only move a pending offset and then go through GetDataPageInternalAsync, which runs one
 * load at a time and loads again if the pending offset moved during a load. ClearItemsAndAddRange
 * trims incoming rows to the page size and labels them with the offset being loaded.
 * SearchParametersChanged blocks paging until a search or current-page reload clears
 * SearchHasChanged.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

using Brarebex.EvdaDor.UI.Commands;

namespace Brarebex.EvdaDor.UI.ViewModels.Collections
{
    public abstract class PageableViewModelBase<T> : SelectableCollectionViewModelBase<T>
        where T : class
    {
        /// <summary>
        /// Busy flag, 0 or 1, swapped with Interlocked.Exchange, which works on int rather than
        /// bool.
        /// </summary>
        private int _IsRefreshRunning;
        /// <summary>
        /// Offset asked for by the latest navigation; it can run ahead of RowOffset, which changes
        /// only when rows arrive.
        /// </summary>
        private int _InternalRowOffset;
        /// <summary>
        /// Offset of the request currently loading, used to label the rows it returns.
        /// </summary>
        private int _LoadingRowOffset;
        /// <summary>
        /// True only when the last load returned more than RowCountPerRequest rows.
        /// </summary>
        private bool _IsNextPageAllowed;

        /// <summary>
        /// One-based number of the first shown row. The Min keeps an empty result at offset 0 at 0
        /// instead of 1; offset 50 with 20 rows gives EndRowNumber 70 and StartRowNumber 51.
        /// </summary>
        public int StartRowNumber => Math.Min(RowOffset + 1, EndRowNumber);

        public int RowCountPerRequest
        {
            get => GetValue(() => RowCountPerRequest);
            private set => SetValue(value, () => RowCountPerRequest);
        }

        public int RowOffset
        {
            get => GetValue(() => RowOffset);
            set
            {
                if (SetValue(value, () => RowOffset))
                {
                    // StartRowNumber depends on both offset and end, so each setter notifies it.
                    OnPropertyChanged(() => StartRowNumber);
                }
            }
        }

        public int EndRowNumber
        {
            get => GetValue(() => EndRowNumber);
            set
            {
                if (SetValue(value, () => EndRowNumber))
                {
                    OnPropertyChanged(() => StartRowNumber);
                }
            }
        }

        public bool SearchHasChanged
        {
            get => GetValue(() => SearchHasChanged);
            private set => SetValue(value, () => SearchHasChanged);
        }

        public ICommand GetPreviousPageCommand { get; private set; }
        public ICommand GetNextPageCommand { get; private set; }
        public ICommand ResetParametersCommand { get; private set; }
        public ICommand SearchCommand { get; private set; }

        protected PageableViewModelBase(int rowCountPerRequest = 50)
        {
            RowCountPerRequest = rowCountPerRequest;
            RowOffset = 0;
            _InternalRowOffset = 0;

            GetPreviousPageCommand = new DelegateCommand(GetPreviousPageCanExecute, () => GetPreviousPageAsync());
            GetNextPageCommand = new DelegateCommand(GetNextPageCanExecute, () => GetNextPageAsync());
            SearchCommand = new DelegateCommand(SearchExecuted);
            ResetParametersCommand = new DelegateCommand(ResetParametersExecuted);
        }

        private void SearchExecuted()
        {
            GetDataPageAsync();
        }

        public async Task GetNextPageAsync()
        {
            // Paging is ignored while edited search criteria wait to be applied.
            if (SearchHasChanged)
            {
                return;
            }

            // If a load is already running, this only moves the pending offset and that load
            // fetches it next.
            _InternalRowOffset += RowCountPerRequest;

            await GetDataPageInternalAsync();
        }

        public async Task GetLastPageAsync(long totalCount)
        {
            if (SearchHasChanged)
            {
                return;
            }

            _InternalRowOffset = CalculateRowOffset(totalCount, RowCountPerRequest);

            await GetDataPageInternalAsync();
        }

        /// <summary>
        /// Offset of the last page: totalCount 120 with 50 per page gives trunc(119 / 50) = 2,
        /// times 50 = 100; totalCount 100 gives 50, which shows rows 51 to 100; totalCount 0 or 1
        /// gives 0.
        /// </summary>
        internal static int CalculateRowOffset(long totalCount, int rowCountPerRequest)
        {
            return (int)Math.Truncate((Math.Truncate((totalCount - 1.0d) / rowCountPerRequest) * rowCountPerRequest));
        }

        public bool GetNextPageCanExecute()
        {
            if (SearchHasChanged)
            {
                return false;
            }

            // Set from the extra row of the last load, not from a total count.
            return _IsNextPageAllowed;
        }

        public async Task GetPreviousPageAsync()
        {
            if (SearchHasChanged)
            {
                return;
            }

            // Clamps at the first page: offset 100 with 50 per page gives 50, offset 30 gives 0.
            _InternalRowOffset = _InternalRowOffset > RowCountPerRequest ? _InternalRowOffset - RowCountPerRequest : 0;

            await GetDataPageInternalAsync();
        }

        public bool GetPreviousPageCanExecute()
        {
            if (SearchHasChanged)
            {
                return false;
            }

            // Checks the offset of the shown page, not the pending one.
            return RowOffset > 0;
        }

        protected override void ClearItemsAndAddRange(System.Collections.Generic.IEnumerable<T> newItems)
        {
            // A null result is treated as an empty page.
            newItems = newItems ?? Array.Empty<T>();
            var newItemsList = newItems.ToList();
            // The load asked for RowCountPerRequest + 1 rows, so receiving more than a page means
            // at least one more row exists; the extra row is then dropped.
            _IsNextPageAllowed = newItemsList.Count > RowCountPerRequest;

            base.ClearItemsAndAddRange(newItemsList.Take(RowCountPerRequest));

            // Rows are labelled with the offset captured when the load started: offset 100 with 50
            // rows gives EndRowNumber 150 and RowOffset 100.
            EndRowNumber = _LoadingRowOffset + Items.Count;
            RowOffset = _LoadingRowOffset;
        }

        private async Task GetDataPageInternalAsync()
        {
            // A request that arrives while another is running is not started separately; its
            // offset change stays in _InternalRowOffset and the running request loads it next,
            // unless the search has changed meanwhile.
            if (Interlocked.Exchange(ref _IsRefreshRunning, 1) == 1)
            {
                return;
            }

            try
            {
                // The offset is copied before each load so rows are labelled with the offset
                // actually requested; the loop repeats while navigation moved the pending offset
                // during the load, and stops once search criteria changed.
                do
                {
                    _LoadingRowOffset = _InternalRowOffset;
                    await GetDataPageAsync(_LoadingRowOffset, RowCountPerRequest + 1);
                }
                while (_LoadingRowOffset != _InternalRowOffset && !SearchHasChanged);
            }
            finally
            {
                // The flag is cleared before raising GetDataCompleted so a handler can start
                // another load instead of being turned away.
                _IsRefreshRunning = 0;

                GetDataCompleted?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Meant for subclasses when criteria are edited: resets to the first row and disables
        /// paging until a search or current-page reload.
        /// </summary>
        protected void SearchParametersChanged()
        {
            _InternalRowOffset = 0;
            SearchHasChanged = true;
        }

        /// <summary>
        /// Clears the pending-search flag without loading anything.
        /// </summary>
        protected virtual void ResetParametersExecuted()
        {
            SearchHasChanged = false;
        }

        /// <summary>
        /// The count passed in is always one more than the page size.
        /// </summary>
        protected abstract Task GetDataPageAsync(int rowOffset, int rowCountPerRequest);

        /// <summary>
        /// Starts a new search from the first row.
        /// </summary>
        public Task GetDataPageAsync()
        {
            SearchHasChanged = false;
            _InternalRowOffset = 0;

            return GetDataPageInternalAsync();
        }

        /// <summary>
        /// Reloads at the pending offset, keeping the current position.
        /// </summary>
        public async Task GetCurrentPageAsync()
        {
            SearchHasChanged = false;

            await GetDataPageInternalAsync();
        }
    }
}
