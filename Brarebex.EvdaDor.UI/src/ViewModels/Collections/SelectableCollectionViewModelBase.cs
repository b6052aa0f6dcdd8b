/*
 * Keeps a list of SelectableItem wrappers for a WPF view and exposes commands to select, reorder,
 * add, modify and remove them. The constructor hooks Items.CollectionChanged, whose handler hooks
 * PropertyChanged on each added wrapper, so any IsSelected change raises notifications for the
 * selection properties and asks WPF to requery command CanExecute. The selection properties are
 * recomputed from Items on every read rather than stored. Add, modify and remove-and-save throw
 * NotImplementedException unless a subclass overrides them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Input;

using Brarebex.EvdaDor.UI.Collections;
using Brarebex.EvdaDor.UI.Commands;
using Brarebex.EvdaDor.UI.Properties;

namespace Brarebex.EvdaDor.UI.ViewModels.Collections
{
    public abstract class SelectableCollectionViewModelBase<T> : MailGatewayViewModelBase
    {
        public ObservableCollection<SelectableItem<T>> Items { get; }

        public ICommand RemoveSelectedItemsCommand { get; }
        public ICommand AddNewItemCommand { get; }
        public ICommand ModifySelectedItemCommand { get; }
        public ICommand RemoveSelectedItemsAndSaveCommand { get; }

        public ICommand SelectAllCommand { get; }
        public ICommand SelectNoneCommand { get; }
        public ICommand MoveDownCommand { get; }
        public ICommand MoveUpCommand { get; }

        protected SelectableCollectionViewModelBase()
        {
            MoveUpCommand = new DelegateCommand(MoveUpCanExecute, MoveUpExecuted);
            MoveDownCommand = new DelegateCommand(MoveDownCanExecute, MoveDownExecuted);
            RemoveSelectedItemsCommand = new DelegateCommand(RemoveSelectedItemsCanExecute, RemoveSelectedItemsExecuted);
            RemoveSelectedItemsAndSaveCommand = new DelegateCommand(RemoveSelectedItemsAndSaveCanExecute, RemoveSelectedItemsAndSaveExecuted);
            AddNewItemCommand = new DelegateCommand(AddNewItemCanExecute, AddNewItemExecuted);
            ModifySelectedItemCommand = new DelegateCommand(ModifySelectedItemCanExecute, ModifySelectedItemExecuted);
            SelectAllCommand = new DelegateCommand(() => ToggleSelectionOfItems(true));
            SelectNoneCommand = new DelegateCommand(() => ToggleSelectionOfItems(false));

            Items = new ObservableCollection<SelectableItem<T>>();
            Items.CollectionChanged += ItemsCollectionChanged;
        }

        /// <summary>
        /// Both this and AreNoItemsSelected are true for an empty list.
        /// </summary>
        public bool AreAllItemsSelected => Items.All(item => item.IsSelected);

        public bool AreNoItemsSelected => Items.All(item => !item.IsSelected);

        public bool AreItemsSelected => SelectedItems.Any();

        public bool IsOneItemSelected => SelectedItems.Count() == 1;

        public int SelectedItemCount => Items.GetSelectedItems().Count;

        public IEnumerable<T> SelectedItems => Items.GetSelectedItems().Select(entry => entry.Value);

        public IEnumerable<T> AllItems => Items.Select(entry => entry.Value);

        public bool AreItemsAvailable => Items.Count > 0;

        /// <summary>
        /// First selected value in list order, or default(T) when nothing is selected.
        /// </summary>
        public T SelectedItem => Items.GetSelectedItems().Select(item => item.Value).FirstOrDefault();

        /// <summary>
        /// IndexOf compares wrappers through SelectableItem.Equals, which looks only at Value, so
        /// this is the index of the first entry whose value equals the selected value.
        /// </summary>
        protected int SelectedItemsIndex => Items.IndexOf(new SelectableItem<T>(SelectedItem));

        public virtual string ItemsSummaryText
        {
            get
            {
                var safeList = GetItems().ToList();

                switch (safeList.Count)
                {
                    case 0:
                        return NoItemsDisplayText();

                    case 1:
                        return GetItemText(safeList.First());

                    default:
                        // For three items this shows the first item's text followed by "(2 …)"
                        // with the localized word from resources.
                        return string.Format(CultureInfo.CurrentCulture, "{0} ({1} {2})", GetItemText(safeList.First()), safeList.Count - 1, Resources.SelectableCollectionViewModelBase_ItemsSummaryText_more);
                }
            }
        }

        protected virtual string NoItemsDisplayText()
        {
            return string.Empty;
        }

        protected virtual IEnumerable<T> GetItems()
        {
            return AllItems;
        }

        protected virtual string GetItemText(T item)
        {
            return item?.ToString();
        }

        private bool MoveUpCanExecute()
        {
            // The first item cannot move up; several or no selected items disable moving.
            return IsOneItemSelected && SelectedItemsIndex != 0;
        }

        private bool MoveDownCanExecute()
        {
            // The last item cannot move down.
            return IsOneItemSelected && (SelectedItemsIndex + 1 != Items.Count);
        }

        private void MoveDownExecuted()
        {
            // Rechecked so Move never runs past either end or with several items selected.
            if (!MoveDownCanExecute())
            {
                return;
            }

            var index = SelectedItemsIndex;

            // A Move raises CollectionChanged with the item in both OldItems and NewItems, so its
            // handler is removed and added again, leaving one subscription.
            Items.Move(index, index + 1);
        }

        private void MoveUpExecuted()
        {
            if (!MoveUpCanExecute())
            {
                return;
            }

            var index = SelectedItemsIndex;

            Items.Move(index, index - 1);
        }

        public void ToggleSelectionOfItems(bool isSelected)
        {
            // Items already in the wanted state raise no events, since the IsSelected setter
            // ignores equal values.
            foreach (var item in Items)
            {
                item.IsSelected = isSelected;
            }
        }

        protected void SelectItem(int index = 0)
        {
            for (var itemIndex = 0; itemIndex < Items.Count; itemIndex++)
            {
                // Selects only the item at index; an index outside the list leaves every item
                // unselected.
                Items[itemIndex].IsSelected = itemIndex == index;
            }
        }

        protected virtual bool RemoveSelectedItemsAndSaveCanExecute()
        {
            return AreItemsSelected;
        }

        protected virtual bool RemoveSelectedItemsCanExecute()
        {
            return AreItemsSelected;
        }

        protected virtual bool AddNewItemCanExecute()
        {
            return true;
        }

        protected virtual bool ModifySelectedItemCanExecute()
        {
            return IsOneItemSelected;
        }

        protected virtual void RemoveSelectedItemsExecuted()
        {
            RemoveSelectedItems();
        }

        protected virtual void RemoveSelectedItemsAndSaveExecuted()
        {
            throw new NotImplementedException();
        }

        protected virtual void ModifySelectedItemExecuted()
        {
            throw new NotImplementedException();
        }

        protected virtual void AddNewItemExecuted()
        {
            throw new NotImplementedException();
        }

        private void ItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Removed wrappers are unhooked and added ones hooked, so only current items report
            // selection changes.
            if (e.OldItems != null)
            {
                foreach (SelectableItem<T> item in e.OldItems)
                {
                    item.PropertyChanged -= SelectableItemPropertyChanged;
                }
            }
            if (e.NewItems != null)
            {
                foreach (SelectableItem<T> item in e.NewItems)
                {
                    item.PropertyChanged += SelectableItemPropertyChanged;
                }
            }

            OnPropertyChanged(() => AllItems);
            OnPropertyChanged(() => AreItemsAvailable);
            OnPropertyChanged(() => ItemsSummaryText);

            // Asks WPF to re-evaluate CanExecute for all commands, since most depend on the list
            // contents.
            CommandManager.InvalidateRequerySuggested();
        }

        protected void AddItem(T newItem)
        {
            Items.Add(new SelectableItem<T>(newItem));
        }

        protected void AddItems(IEnumerable<T> newItems)
        {
            Items.AddRange(newItems.Select(entry => new SelectableItem<T>(entry)), false);
        }

        protected bool TryAddItem(T newItem)
        {
            return Items.TryAdd(new SelectableItem<T>(newItem));
        }

        protected virtual void ClearItemsAndAddRange(IEnumerable<T> newItems)
        {
            // Items are added one by one, so each raises its own CollectionChanged; a null
            // sequence just leaves the list empty.
            Items.Clear();

            if (newItems == null)
            {
                return;
            }

            foreach (var item in newItems.Select(entry => new SelectableItem<T>(entry)))
            {
                Items.Add(item);
            }
        }

        private void SelectableItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changes to other properties of a wrapper are ignored.
            if (e.PropertyName == nameof(SelectableItem<T>.IsSelected))
            {
                OnSelectableItemSelectionChanged();
            }
        }

        protected virtual void OnSelectableItemSelectionChanged()
        {
            OnPropertyChanged(() => SelectedItem);
            OnPropertyChanged(() => SelectedItems);
            OnPropertyChanged(() => AreItemsSelected);
            OnPropertyChanged(() => IsOneItemSelected);
            OnPropertyChanged(() => SelectedItemCount);

            // The move, modify and remove commands depend on the selection, so their CanExecute is
            // requeried.
            CommandManager.InvalidateRequerySuggested();
        }

        protected IEnumerable<T> RemoveSelectedItems()
        {
            // Projects the wrappers returned by RemoveAll back to their values.
            return Items.RemoveAll(entry => entry.IsSelected).Select(entry => entry.Value);
        }
    }
}
