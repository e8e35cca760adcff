/*
 * Mirrors the room-combine block's list of room combinations as view models and keeps a selected
 * index in two-way sync with the block's selector parameter. The constructor copies the current
 * combinations and then listens for adds, removes and resets on the model list. Index is read from
 * the parameter at start and is refreshed by a property observer.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine
{
	public class RoomCombinationSelector_VM : Controllable_VM
	{
		private RoomCombineBlock_VM _roomCombineBlockVM;
		private Parameter _parameter;
		private PropertyObserver<Parameter> _observer;

		private int _index;

		public RoomCombinationSelector_VM(RoomCombineBlock_VM roomCombineBlockVM) : base(roomCombineBlockVM.BlockRoomCombine.RoomCombinationSelectorParameter)
		{
			_roomCombineBlockVM = roomCombineBlockVM;
			_parameter = roomCombineBlockVM.BlockRoomCombine.RoomCombinationSelectorParameter;

			RoomProcessorCombinations = new ObservableCollection<RoomCombination_VM>();

			populateRoomCombinations();

			if (_parameter != null)
			{
				Index = Model_ParamConverters.Int_FromGUI(_parameter.RealValue);

				_observer = new PropertyObserver<Parameter>(_parameter)
					.RegisterHandler(n => n.RealValue, n => Index = Model_ParamConverters.Int_FromGUI(n.RealValue));
			}
		}

		public ObservableCollection<RoomCombination_VM> RoomProcessorCombinations { get; private set; }

		public int Index
		{
			get { return _index; }
			set { if (value != _index)
				{
					_index = value;
					RaisePropertyChanged("Index");

					// The write is skipped when the parameter already holds this index, so a value
					// that came from the parameter is not written back to it. An index of -1 is
					// never written to the model.
					if (_parameter != null && _index != Model_ParamConverters.Int_FromGUI(_parameter.RealValue) && value != -1)
					{
						_parameter.RealValue = Model_ParamConverters.Int_ToGUI(_index);
					}
				}
			}
		}

		/// <summary>
		/// Must run after RoomProcessorCombinations is created. The model list is cast to
		/// ObservableCollection to subscribe to its changes, so any other collection type throws
		/// InvalidCastException here.
		/// </summary>
		private void populateRoomCombinations()
		{
			foreach (RoomCombination roomCombination in _roomCombineBlockVM.BlockRoomCombine.RoomCombinations)
			{
				RoomProcessorCombinations.Add(new RoomCombination_VM(roomCombination));
			}

			((ObservableCollection<RoomCombination>) _roomCombineBlockVM.BlockRoomCombine.RoomCombinations).CollectionChanged += roomCombinations_CollectionChanged;
		}

		private void roomCombinations_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// A Reset empties the view-model list.
			if (e.Action == NotifyCollectionChangedAction.Reset)
			{
				RoomProcessorCombinations.Clear();
				return;
			}

			if (e.Action == NotifyCollectionChangedAction.Add && e.NewItems != null)
			{
				foreach (RoomCombination rc in e.NewItems)
				{
					RoomProcessorCombinations.Add(new RoomCombination_VM(rc));
				}
			}

			if (e.Action == NotifyCollectionChangedAction.Remove && e.OldItems != null)
			{
				foreach (RoomCombination rcModel in e.OldItems)
				{
					foreach (RoomCombination_VM rcVM in RoomProcessorCombinations)
					{
						// The break is needed because removing from RoomProcessorCombinations
						// while the inner foreach goes on would throw. It also means each removed
						// model takes away at most one matching view model.
						if (rcVM.IsMatch(rcModel))
						{
							RoomProcessorCombinations.Remove(rcVM);
							break;
						}
					}
				}
			}
		}
	}
}
