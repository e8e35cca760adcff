using System;
using System.Collections.Generic;
using System.ComponentModel;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.VelveTia.Utilities;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A room of a room combine processor (base room block): its inputs on the processing workspace, its letter, and
    /// its place in the room layout (X, Y, Width, Height)
    /// </summary>
    [System.Serializable]
    public class BlockRoom : Block
    {
        #region Constants

        private const string COMPONENT = "Model";
        private const string CLASSNAME = "BlockRoom";

        /// <summary>
        /// The room attributes (ParameterIndexTypeID 7)
        /// </summary>
        private const string ROOM_ID = "Room ID";
        private const string IN_LAYOUT = "In Layout";

        #endregion

        #region Private Members

        private readonly Dictionary<string, Parameter> _attributes = new Dictionary<string, Parameter>();
        private ROOM_ID _roomCombinationID;

        #endregion

        internal BlockRoom(ConfigManager configManager, MSG.Block message, Block parentBlock)
            : base(configManager, message, parentBlock)
        {
            _roomCombinationID = RoomID;
            foreach (Parameter parameter in _attributes.Values)
                parameter.PropertyChanged += attribute_PropertyChanged;
        }

        protected override bool HasLayoutPlace
        {
            get { return true; }
        }

        #region Public Properties

        /// <summary>
        /// The room's letter
        /// </summary>
        public ROOM_ID RoomID
        {
            get { return (ROOM_ID)attribute(ROOM_ID); }
            internal set { setAttribute(ROOM_ID, (int)value); }
        }

        /// <summary>
        /// The rooms the room is combined with now, itself included
        /// </summary>
        public ROOM_ID RoomCombinationID
        {
            get { return _roomCombinationID; }
            internal set
            {
                if (_roomCombinationID != value)
                {
                    _roomCombinationID = value;
                    RaisePropertyChanged("RoomCombinationID");
                }
            }
        }

        /// <summary>
        /// The room is placed in the layout
        /// </summary>
        public bool IsInLayout
        {
            get { return attribute(IN_LAYOUT) != 0; }
            set
            {
                if (IsInLayout != value)
                {
                    Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "IsInLayout", Name, value.ToString());
                    setAttribute(IN_LAYOUT, value ? 1 : 0);
                }
            }
        }

        /// <summary>
        /// A room combine processor keeps at least one room
        /// </summary>
        public bool CanDeleteRoom
        {
            get
            {
                BlockRoomCombine roomCombine = ParentBlock as BlockRoomCombine;
                return roomCombine == null || roomCombine.Rooms.Count > 1;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Deletes the room with its wires; the room processors that took it go with the combinations
        /// </summary>
        public new void Delete()
        {
            if (!CanDeleteRoom)
                return;
            BlockRoomCombine roomCombine = ParentBlock as BlockRoomCombine;
            base.Delete();
            if (roomCombine != null)
                roomCombine.RoomDeleted(this);
        }

        #endregion

        #region Protected Methods

        protected override bool TakeParameter(Parameter parameter)
        {
            if (parameter.Message.parameterIndexTypeID != BlockRoomCombine.ATTRIBUTES)
                return false;
            _attributes[parameter.Name] = parameter;
            return true;
        }

        #endregion

        #region Private Methods

        private int attribute(string name)
        {
            Parameter parameter;
            return _attributes.TryGetValue(name, out parameter) ? (int)parameter.FloatValue : 0;
        }

        private void setAttribute(string name, int value)
        {
            Parameter parameter;
            if (_attributes.TryGetValue(name, out parameter))
                parameter.RealValue = (float)value;
        }

        private void attribute_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "RealValue")
                return;
            Parameter parameter = (Parameter)sender;
            if (parameter.Name == ROOM_ID)
                RaisePropertyChanged("RoomID");
            else if (parameter.Name == IN_LAYOUT)
                RaisePropertyChanged("IsInLayout");
        }

        #endregion
    }
}
