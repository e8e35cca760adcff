/*
 * Models one wall of a room combine processor. Its attribute parameters are kept by name, and the
 * combined-rooms bitmask is read and written through the attribute named "Combined Rooms". It also
 * watches the ECM parameter named "Open". When Open's RealValue changes, or the wall is deleted,
 * the parent is told through WallOpenChanged or WallDeleted, but only when that parent is a
 * BlockRoomCombine. TakeParameter claims only parameters whose index type is
 * BlockRoomCombine.ATTRIBUTES.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.VelveTia.Utilities;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A movable wall of a room combine processor: the rooms it joins when open, its Open parameter, and its place in
    /// the room layout
    /// </summary>
    [System.Serializable]
    public class BlockWall : Block
    {
        #region Constants

        private const string COMPONENT = "Model";
        private const string CLASSNAME = "BlockWall";

        private const string COMBINED = "Combined Rooms";
        private const string OPEN = "Open";

        #endregion

        #region Private Members

        /// <summary>
        /// Keyed by parameter name, so a later attribute with the same name replaces the earlier
        /// one; Combined looks up COMBINED here.
        /// </summary>
        private readonly Dictionary<string, Parameter> _attributes = new Dictionary<string, Parameter>();

        #endregion

        internal BlockWall(ConfigManager configManager, MSG.Block message, Block parentBlock)
            : base(configManager, message, parentBlock)
        {
            // Found by name among the ECM parameters; if none is named "Open", OpenParameter stays
            // null, no handler is attached and IsOpen reads false.
            OpenParameter = BlockECMParameters.FirstOrDefault(p => p.Name == OPEN);
            if (OpenParameter != null)
                OpenParameter.PropertyChanged += open_PropertyChanged;
        }

        protected override bool HasLayoutPlace
        {
            get { return true; }
        }

        #region Public Properties

        /// <summary>
        /// The rooms the wall joins when it is open
        /// </summary>
        public ROOM_ID Combined
        {
            get
            {
                Parameter parameter;
                // The attribute holds the room bitmask as a float: rooms A and B (bits 0 and 1)
                // are stored as 3.0 and read back as ROOM_ID 3; with no such attribute the wall
                // joins NONE.
                return _attributes.TryGetValue(COMBINED, out parameter) ? (ROOM_ID)(int)parameter.FloatValue : ROOM_ID.NONE;
            }
            set
            {
                Parameter parameter;
                // Setting the value it already has, or setting it on a wall without the attribute,
                // does nothing: no log, no write and no PropertyChanged.
                if (Combined != value && _attributes.TryGetValue(COMBINED, out parameter))
                {
                    Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "Combined", Name, value.ToString());
                    // Cast through int so the bitmask is written as a whole-number float, for
                    // example 3 becomes 3.0f.
                    parameter.RealValue = (float)(int)value;
                    RaisePropertyChanged("Combined");
                }
            }
        }

        /// <summary>
        /// On while the wall is open
        /// </summary>
        public Parameter OpenParameter { get; private set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Takes the wall out of the layout; the combinations follow
        /// </summary>
        public new void Delete()
        {
            // The parent is taken before base.Delete runs, and WallDeleted is called only after
            // the delete and only when that parent is a BlockRoomCombine.
            BlockRoomCombine roomCombine = ParentBlock as BlockRoomCombine;
            base.Delete();
            if (roomCombine != null)
                roomCombine.WallDeleted(this);
        }

        #endregion

        #region Internal Members

        internal bool IsOpen
        {
            // Any non-zero value counts as open; a wall without an Open parameter is closed.
            get { return OpenParameter != null && OpenParameter.FloatValue != 0; }
        }

        #endregion

        #region Protected Methods

        protected override bool TakeParameter(Parameter parameter)
        {
            // Only attribute-type parameters are kept by the wall; it returns false for all
            // others.
            if (parameter.Message.parameterIndexTypeID != BlockRoomCombine.ATTRIBUTES)
                return false;
            _attributes[parameter.Name] = parameter;
            return true;
        }

        #endregion

        #region Private Methods

        private void open_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only RealValue changes are passed on to the parent; other property changes of the
            // Open parameter are ignored.
            if (e.PropertyName != "RealValue")
                return;
            BlockRoomCombine roomCombine = ParentBlock as BlockRoomCombine;
            if (roomCombine != null)
                roomCombine.WallOpenChanged(this);
        }

        #endregion
    }
}
