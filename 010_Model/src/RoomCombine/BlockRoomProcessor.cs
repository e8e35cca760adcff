using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.VelveTia.Utilities;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A room processor of a room combine processor: the processing of one group of combined rooms (automixer, mixer,
    /// selector, level and paging zone), running while a combination that has it is selected, with presets of its own
    /// </summary>
    [System.Serializable]
    public class BlockRoomProcessor : Block
    {
        #region Constants

        private const string COMPONENT = "Model";
        private const string CLASSNAME = "BlockRoomProcessor";

        /// <summary>
        /// DBManager's ROOM_ID parameter type: the rooms the processor is for
        /// </summary>
        internal const uint ROOM_ID_PARAMETER = 639;

        #endregion

        #region Private Members

        private readonly List<Parameter> _attributes = new List<Parameter>();
        private bool _isActive;

        #endregion

        internal BlockRoomProcessor(ConfigManager configManager, MSG.Block message, Block parentBlock)
            : base(configManager, message, parentBlock)
        {
            PresetManager = new PresetManager(configManager, this);
            OnObjectDeleted += block_OnObjectDeleted;
        }

        #region Public Properties

        /// <summary>
        /// A combination with the processor is selected
        /// </summary>
        public bool IsActive
        {
            get { return _isActive; }
            internal set
            {
                if (_isActive != value)
                {
                    _isActive = value;
                    RaisePropertyChanged("IsActive");
                }
            }
        }

        /// <summary>
        /// The rooms the processor is for
        /// </summary>
        public ROOM_ID RoomID
        {
            get
            {
                Parameter roomID = _attributes.FirstOrDefault(p => p.Message.parameterTypeID == ROOM_ID_PARAMETER);
                if (roomID != null)
                    return (ROOM_ID)(int)roomID.FloatValue;
                MSG.RoomProcessor roomProcessor = Message.roomProcessors.FirstOrDefault();
                return roomProcessor == null ? ROOM_ID.NONE : (ROOM_ID)roomProcessor.roomId;
            }
        }

        /// <summary>
        /// The presets of the room processor
        /// </summary>
        public PresetManager PresetManager { get; private set; }

        #endregion

        #region Protected Methods

        protected override bool TakeParameter(Parameter parameter)
        {
            if (parameter.Message.parameterIndexTypeID != BlockRoomCombine.ATTRIBUTES)
                return false;
            _attributes.Add(parameter);
            return true;
        }

        #endregion

        #region Private Methods

        private void block_OnObjectDeleted(object sender)
        {
            OnObjectDeleted -= block_OnObjectDeleted;
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "Delete", Name, RoomID.ToString());
            ConfigManager.Write(db => db.DeleteRoomProcessor(BlockID));
        }

        #endregion
    }
}
