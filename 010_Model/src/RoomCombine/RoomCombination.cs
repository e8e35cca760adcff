using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.VelveTia.MVVM;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// One way the rooms of a room combine processor stand combined: the room processors that run then, one per group of
    /// rooms
    /// </summary>
    public class RoomCombination : ObservableObject
    {
        private readonly ObservableCollection<BlockRoomProcessor> _roomProcessors;
        private string _name;

        internal RoomCombination(uint roomCombinationID, uint sequence, IEnumerable<BlockRoomProcessor> roomProcessors)
            : base(false)
        {
            RoomCombinationID = roomCombinationID;
            Sequence = sequence;
            _roomProcessors = new ObservableCollection<BlockRoomProcessor>(roomProcessors.OrderBy(p => (int)p.RoomID));
            _name = string.Join(" | ", _roomProcessors.Select(p => letters(p.RoomID)));
        }

        /// <summary>
        /// The combination's name, by default its groups of room letters ("AB | C")
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        public ObservableCollection<BlockRoomProcessor> RoomProcessors
        {
            get { return _roomProcessors; }
        }

        internal uint RoomCombinationID { get; private set; }

        internal uint Sequence { get; private set; }

        /// <summary>
        /// The rooms of each of the combination's room processors, in order
        /// </summary>
        internal IList<int> Groups
        {
            get { return _roomProcessors.Select(p => (int)p.RoomID).OrderBy(r => r).ToList(); }
        }

        private static string letters(ROOM_ID rooms)
        {
            string text = string.Empty;
            for (int room = 0; room < BlockRoomCombine.MAX_ROOMS; room++)
            {
                if (((int)rooms & (1 << room)) != 0)
                    text += (char)('A' + room);
            }
            return text;
        }
    }
}
