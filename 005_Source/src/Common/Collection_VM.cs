/*
 * Keeps an observable list of view-model items that mirrors a model `ObservableCollection<T>`,
 * optionally led by fixed items that have no model counterpart. The constructor copies the
 * prepended items, builds one view model per model item through the creation delegate, and then
 * subscribes to the model's `CollectionChanged`. Each model change is replayed as the matching
 * edit on `ItemVMs`, with model indexes shifted by the prepend count, and is then forwarded to
 * `OnCollectionChanged` subscribers. `CurrentItemVM` holds the current item and `CurrentVmIndex`
 * is derived from it, while `SelectedVmIndex` is a separate index that removal handling writes
 * when auto-selection is on.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;


namespace Elsalix.Rooster.ViewModel.Common
{
    public class Collection_VM<T> : ViewModelBase
    {
        /// <summary>
        /// Factory that wraps one model item in its view model; it is called during initial
        /// population and for every added or replaced model item.
        /// </summary>
        public delegate IMatchable CreateVmItemDelegate(object newItem);
        public delegate void OnCollectionChanedEventHandler(object sender, NotifyCollectionChangedEventArgs e);

        public event OnCollectionChanedEventHandler OnCollectionChanged;

        private CreateVmItemDelegate _createVmItem = null;
        private System.Collections.ObjectModel.ObservableCollection<T> _modelCollection = null;
        /// <summary>
        /// When true, each added view model becomes current, and removing the current item moves
        /// `SelectedVmIndex` to a neighbouring position.
        /// </summary>
        private bool _autoSelectoOnCollectionChanged = true;
        private int _selectedVmIndex = -1;
        /// <summary>
        /// Count of leading `ItemVMs` entries with no model item; a model index plus this count
        /// gives the view-model index, and a reset keeps these entries.
        /// </summary>
        private int prependCount = 0;
        private IMatchable _currentItemVM = null;
        /// <summary>
        /// The shorter constructors chain to the full one, defaulting to auto-selection on and no
        /// prepended items.
        /// </summary>
        public Collection_VM(System.Collections.ObjectModel.ObservableCollection<T> modelCollection, CreateVmItemDelegate createVmDelegate)
            : this(modelCollection, createVmDelegate, true)
        {
        }

        public Collection_VM(System.Collections.ObjectModel.ObservableCollection<T> modelCollection, CreateVmItemDelegate createVmDelegate, bool autoSelectOnCollectionChanged)
            : this(modelCollection, createVmDelegate, autoSelectOnCollectionChanged, null)
        {

        }
        public Collection_VM(System.Collections.ObjectModel.ObservableCollection<T> modelCollection, CreateVmItemDelegate createVmDelegate, bool autoSelectOnCollectionChanged,
            List<IMatchable> prependedItemVMs)
        {
            _autoSelectoOnCollectionChanged = autoSelectOnCollectionChanged;
            _createVmItem = createVmDelegate;
            _modelCollection = modelCollection;
            ItemVMs = new System.Collections.ObjectModel.ObservableCollection<IMatchable>();
            // Prepended items go in first so that `populateItemVMs` appends the model view models
            // after them, which keeps the `prependCount` offset valid.
            if (prependedItemVMs != null)
            {
                prependCount = prependedItemVMs.Count;
                foreach (IMatchable e in prependedItemVMs)
                {
                    ItemVMs.Add(e);
                }
            }
            populateItemVMs();
            _modelCollection.CollectionChanged += _modelCollection_CollectionChanged;

        }

        public System.Collections.ObjectModel.ObservableCollection<IMatchable> ItemVMs { get; private set; }

        public int CurrentVmIndex
        {
            // `IndexOf` yields -1 when there is no current item or it is no longer in the list.
            get { return ItemVMs.IndexOf(CurrentItemVM); }
            set
            {
                // Out-of-range values, including -1, are ignored and leave the current item
                // unchanged.
                if (value >= 0 && value < ItemVMs.Count)
                    CurrentItemVM = ItemVMs[value];
            }
        }
        public IMatchable CurrentItemVM
        {
            get { return _currentItemVM; }
            set
            {
                if (value != _currentItemVM)
                {
                    _currentItemVM = value;
                    // Both names are raised because `CurrentVmIndex` is computed from the current
                    // item.
                    RaisePropertyChanged("CurrentItemVM");
                    RaisePropertyChanged("CurrentVmIndex");
                }
            }
        }

        public int SelectedVmIndex
        {
            get { return _selectedVmIndex; }
            set
            {
                if (value != _selectedVmIndex)
                {
                    _selectedVmIndex = value;
                    RaisePropertyChanged("SelectedVmIndex");
                }
            }
        }


        private void _modelCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // Trims from the end down to the prepended items; for example, with 2 prepended
                // and 5 total, indexes 4, 3 and 2 are removed.
                while (ItemVMs.Count > prependCount)
                    ItemVMs.RemoveAt(ItemVMs.Count - 1);
                populateItemVMs();
                if (CurrentItemVM != null && !ItemVMs.Contains(CurrentItemVM))
                    CurrentItemVM = null;
            }
            else if (e.Action == NotifyCollectionChangedAction.Add && e.NewItems != null)
            {
                foreach (object newItem in e.NewItems)
                {
                    // The position is read from the model after the insert; for example, model
                    // index 0 with 2 prepended items gives view-model index 2. `IndexOf` returns
                    // the first equal element.
                    int index = _modelCollection.IndexOf((T)newItem) + prependCount;
                    IMatchable newVmItem = _createVmItem(newItem);
                    // With several new items, each in turn becomes current, so the last one added
                    // ends up current.
                    ItemVMs.Insert(index, newVmItem);
                    //new views become the new currentview
                    if (_autoSelectoOnCollectionChanged)
                        CurrentItemVM = newVmItem;
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove && e.OldItems != null)
            {
                foreach (object oldItem in e.OldItems)
                {
                    // Searches every view model, prepended ones included, for the first whose
                    // `IsMatch` accepts the removed model item.
                    foreach (IMatchable oldVmItem in ItemVMs)
                    {
                        if (oldVmItem.IsMatch(oldItem))
                        {
                            // `oldIndex` stays -1 unless the removed item was current, so the
                            // selection is adjusted only in that case.
                            int oldIndex = -1;
                            if (oldVmItem == CurrentItemVM)
                                oldIndex = SelectedVmIndex;
                            ItemVMs.Remove(oldVmItem);
                            if (_autoSelectoOnCollectionChanged && oldIndex >= 0 && ItemVMs.Count > 0)
                            {
                                // Clamps to the new last index; for example, `oldIndex` 4 with 4
                                // items left selects 3.
                                if(oldIndex >= ItemVMs.Count)
                                    SelectedVmIndex = ItemVMs.Count -1;
                                else
                                    SelectedVmIndex = oldIndex;
                            }
                            // Leaving the loop is needed because `ItemVMs` was just modified, and
                            // continuing the enumeration would throw.
                            break;
                        }
                    }
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Replace && e.NewItems != null)
            {
                // Replacements overwrite in place, starting at the shifted model index and
                // advancing one slot per new item.
                int index = e.NewStartingIndex + prependCount;
                foreach (object newItem in e.NewItems)
                {
                    IMatchable newVmItem = _createVmItem(newItem);
                    // The current-item status passes to the replacement, so the selection survives
                    // a replace.
                    bool wasCurrent = ItemVMs[index] == CurrentItemVM;
                    ItemVMs[index] = newVmItem;
                    if (wasCurrent)
                        CurrentItemVM = newVmItem;
                    index++;
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Move && e.NewItems != null)
            {
                // A move keeps the same object as current and only changes its position, so just
                // `CurrentVmIndex` needs notifying.
                int selectedIndex = ItemVMs.IndexOf(CurrentItemVM);
                int startNew = e.NewStartingIndex + prependCount;
                int startOld = e.OldStartingIndex + prependCount;
                foreach (object item in e.NewItems)
                {
                    ItemVMs.Move(startOld++, startNew++);
                }
                if(selectedIndex >= 0)
                    RaisePropertyChanged("CurrentVmIndex");
            }


            // Subscribers are notified only after `ItemVMs` reflects the change.
            if (OnCollectionChanged != null)
                OnCollectionChanged(sender, e);
        }

        /// <summary>
        /// Appends one view model per model item in model order; callers leave only the prepended
        /// items in `ItemVMs` beforehand.
        /// </summary>
        private void populateItemVMs()
        {
            foreach (T m in _modelCollection)
            {
                object obj = m;
                ItemVMs.Add(_createVmItem(obj));
            }
        }

    }
}
