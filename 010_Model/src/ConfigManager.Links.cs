using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The control links of the configuration, and the blocks, parameters and controls they and the presets are found among
    /// </summary>
    public partial class ConfigManager
    {
        #region Private Members

        private LinkManager _linkManager;
        private readonly List<MSG.Link> _readLinks = new List<MSG.Link>();

        #endregion

        #region Public Properties

        public LinkManager LinkManager
        {
            get { return _linkManager ?? (_linkManager = new LinkManager(this)); }
        }

        #endregion

        #region Internal Members

        /// <summary>
        /// The configuration file is being read: nothing is written
        /// </summary>
        internal bool IsReading
        {
            get { return _isReading; }
        }

        /// <summary>
        /// The blocks of the workspace and their child blocks
        /// </summary>
        internal IEnumerable<Block> AllBlocks()
        {
            /* a copy of the list: the HAL's thread reads it too */
            return _blocks.ToList().SelectMany(withChildren);
        }

        internal IEnumerable<Parameter> AllParameters()
        {
            return AllBlocks().SelectMany(b => b.Parameters);
        }

        /// <summary>
        /// The controls of every device's control sets
        /// </summary>
        internal IEnumerable<Control> AllControls()
        {
            return allDevices().SelectMany(d => d.DeviceControls).SelectMany(l => l).SelectMany(dc => dc.Controls).SelectMany(c => c);
        }

        internal IEnumerable<ControlParameter> AllControlParameters()
        {
            return AllControls().SelectMany(c => c.ControlParameters);
        }

        #endregion

        #region Private Methods

        partial void readLinks(ArrayList links)
        {
            _readLinks.Clear();
            foreach (MSG.Link link in links)
                _readLinks.Add(link);
        }

        private static IEnumerable<Block> withChildren(Block block)
        {
            return new[] { block }.Concat(block.ChildBlocks.SelectMany(withChildren));
        }

        #endregion
    }
}
