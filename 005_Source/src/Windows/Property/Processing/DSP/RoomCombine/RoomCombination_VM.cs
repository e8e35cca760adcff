using System.Collections.ObjectModel;
using System.Collections.Specialized;
using GalaSoft.MvvmLight;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine
{
    /// <summary>
    /// This class is the view model for the object encapsulating a RoomCombination in the room combine FOH
    /// </summary>
    public class RoomCombination_VM : ViewModelBase
    {

        #region Member Variables

        /// <summary>
        /// Model object this view model mirrors. IsMatch compares against it with !=.
        /// </summary>
        private RoomCombination _roomCombination;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="roomCombination">RoomCombination object in the model that the view model represents</param>
        public RoomCombination_VM(RoomCombination roomCombination)
        {
            // Store the room combination
            _roomCombination = roomCombination;

            // creat an observableCollection and populate the observable collection
            RoomProcessorIDs = new ObservableCollection<ROOM_ID>();
            // Also subscribes to model changes and writes the derived name back to the model. The
            // name therefore agrees with the IDs before any change arrives.
            populateRoomProcessorIDs();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Determine if the given room combination is a match
        /// </summary>
        /// <param name="roomCombination">Room combination being checked for a match</param>
        /// <returns>true if there is a match; false if no match</returns>
        public bool IsMatch(RoomCombination roomCombination)
        {
            // if there's no match, return false
            if (_roomCombination != roomCombination)
            {
                return false;
            }
            return true;
        }

        #endregion

        #region Properties
        /// <summary>
        /// ObservableCollection of room processor IDs in the RoomCombination
        /// </summary>
        public ObservableCollection<ROOM_ID> RoomProcessorIDs { get; private set; }
        #endregion

        #region Private functions
        /// <summary>
        /// Creates the observable collection populates the collection, adds the collection changed handlers
        /// </summary>
        private void populateRoomProcessorIDs()
        {
            // go through each room processor is the _roomCombination and add the ID to the roomProcessorIDs observable collection
            foreach (BlockRoomProcessor roomProcessor in _roomCombination.RoomProcessors)
            {
                RoomProcessorIDs.Add(roomProcessor.RoomID);
            }

            // add a handler for if a room processor is added or removed
            _roomCombination.RoomProcessors.CollectionChanged += roomProcessors_CollectionChanged;

            _roomCombination.Name = RoomCombineUtil.GetRoomCombinationName(RoomProcessorIDs);
        }

        /// <summary>
        /// Handler for room processors being added or removed
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event arguement</param>
        private void roomProcessors_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // if the collection is being reset, then clear the list
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // Reset clears the IDs. The name at the end of this handler is then derived from
                // an empty list.
                RoomProcessorIDs.Clear();
            }
            else if (e.Action == NotifyCollectionChangedAction.Add)
            {
                // go through each added item and add it to the collection
                if (e.NewItems != null)
                {
                    foreach (BlockRoomProcessor roomProcessor in e.NewItems)
                    {
                        RoomProcessorIDs.Add(roomProcessor.RoomID);
                    }
                }
            }

            // The Add, Remove and Reset actions exclude each other, so this separate if behaves
            // like an else-if. Other actions only refresh the name.
            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                // go through each removed item and remove it from the collection
                if (e.OldItems != null)
                {
                    foreach (BlockRoomProcessor roomProcessor in e.OldItems)
                    {
                        // Only the first matching ID is removed for each removed processor. A
                        // duplicated ID therefore loses one entry per removal.
                        foreach (ROOM_ID roomID in RoomProcessorIDs)
                        {
                            if (roomID == roomProcessor.RoomID)
                            {
                                RoomProcessorIDs.Remove(roomID);
                                // Leaves the foreach right after Remove. Continuing to enumerate a
                                // collection that has just been modified would throw.
                                break;
                            }
                        }
                    }
                }
            }

            // Once the room IDs have been modified, update the name of the room combination
            _roomCombination.Name = RoomCombineUtil.GetRoomCombinationName(RoomProcessorIDs);
        }

        #endregion
    }
}
