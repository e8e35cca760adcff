/*
 * Backs the paging manager's property panel by wrapping the model's stations, scenarios and zones
 * in Collection_VM lists and exposing commands to add and delete scenarios. Each list is built
 * with a factory that turns a model object into its item view model, and scenario and zone items
 * also receive this property view model. Exceptions from the model calls made by the commands are
 * caught and passed to GH.Oops with OOPS.ALERT instead of escaping.
 */
using System.Windows.Input;
using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Paging;
using System;
using GalaSoft.MvvmLight.Command;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.Paging
{
	public class PagingManagerProperty_VM : BaseProperty_VM
	{
		private Collection_VM<PagingZone> _zoneCollectionVM;
		private PagingManager _pagingManager;
		private Collection_VM<PagingStation> _stationCollectionVM;
		private Collection_VM<Scenario> _scenarioCollectionVM;
		private RelayCommand _addScenarioCommand;
		private RelayCommand _removeScenarioCommand;

		public PagingManagerProperty_VM(PagingManager pagingManager)
			: base(WINDOW_OWNER.PROCESSING)
		{
			_pagingManager = pagingManager;

			// The three lists are created only here and their setters are private, so each is set
			// once per instance.
			StationCollectionVM = new Collection_VM<PagingStation>(_pagingManager.Stations, createPagingStationVM);
			ScenarioCollectionVM = new Collection_VM<Scenario>(_pagingManager.Scenarios, createScenarioVM);
			ZoneCollectionVM = new Collection_VM<PagingZone>(_pagingManager.Zones, createPagingZoneVM);

			HelpTopicID = 1294;
		}

		/// <summary>
		/// The factories cast with as, so an object of another type reaches the item constructor as
		/// null.
		/// </summary>
		IMatchable createPagingStationVM(object modelObject)
		{
			return new PagingStation_VM(modelObject as PagingStation);
		}

		IMatchable createScenarioVM(object modelObject)
		{
			return new Scenario_VM(this, modelObject as Scenario);
		}

		IMatchable createPagingZoneVM(object modelObject)
		{
			return new PagingZone_VM(this, modelObject as PagingZone);
		}

		/// <summary>
		///     The Model PagingManager
		/// </summary>
		public PagingManager PagingManager
		{
			get { return _pagingManager; }
		}

		public BaseProperty_VM PropertyVM
		{
			get { return this; }
		}

		public Collection_VM<PagingStation> StationCollectionVM
		{
			get { return _stationCollectionVM; }
			private set { _stationCollectionVM = value; }
		}

		public Collection_VM<Scenario> ScenarioCollectionVM
		{
			get { return _scenarioCollectionVM; }
			private set { _scenarioCollectionVM = value; }
		}

		public Collection_VM<PagingZone> ZoneCollectionVM
		{
			get { return _zoneCollectionVM; }
			private set { _zoneCollectionVM = value; }
		}

		#region Commands

		//-- AddScenario
		public ICommand AddScenario
		{
			get { return _addScenarioCommand ?? (_addScenarioCommand = new RelayCommand(doAddScenario, canAddScenario)); }
		}

		void doAddScenario()
		{
			try
			{
				_pagingManager.CreateScenario();
			}
			catch (Exception ex)
			{
				GH.Oops("Model", "PagingManager", "CreateScenario", "", ex, OOPS.ALERT);
			}
		}

		private bool canAddScenario()
		{
			return true;
		}

		//-- RemoveScenario
		public ICommand RemoveScenario
		{
			get { return _removeScenarioCommand ?? (_removeScenarioCommand = new RelayCommand(doRemoveScenario, canRemoveScenario)); }
		}

		void doRemoveScenario()
		{
			try
			{
				// Deletes the scenario behind the current selection. canRemoveScenario enables
				// this only for a non-null selection whose scenario reports CanDelete.
				_pagingManager.DeleteScenario(((Scenario_VM)ScenarioCollectionVM.CurrentItemVM).Scenario);
			}
			catch (Exception ex)
			{
				GH.Oops("Model", "PagingManager", "DeleteScenario", "", ex, OOPS.ALERT);
			}
		}

		bool canRemoveScenario()
		{
			Scenario_VM sceneVM = (Scenario_VM) ScenarioCollectionVM.CurrentItemVM;
			if (sceneVM != null)
				return sceneVM.Scenario.CanDelete;
			else
				return false;
		}

		#endregion

	}
}
