/*
 * Builds the property view model for a selector block, exposing one node selector bound to an ECM
 * parameter chosen by channel index.
 */
using System.Windows;
using System.Windows.Controls;

using GalaSoft.MvvmLight.Command;

using Elsalix.Rooster.Model;

using Elsalix.VelveTia.MVVM;

using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Selectors;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Windows.Property;

using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    /// <summary>
    /// Names which entry of the block's ECM parameter group drives the selector; for example, new
    /// SelectorPropertyIndexMap(2) binds to _paramGroupECM[2].
    /// </summary>
    public struct SelectorPropertyIndexMap
    {
        public int ChannelIndex;

        public SelectorPropertyIndexMap(int channelIndex)
        {
            ChannelIndex = channelIndex;
        }
    }

    class SelectorProperty_VM : BaseDSPBlockProperty_VM
    {

        #region Properties

        #endregion
        /// <summary>
        /// Defaults to channel index 0, the first ECM parameter.
        /// </summary>
        public SelectorProperty_VM(Block_VM blockVM)
            :this(blockVM, new SelectorPropertyIndexMap(0))
        {
        }

        public SelectorProperty_VM(Block_VM blockVM, SelectorPropertyIndexMap indexMap)
            : base(blockVM)
        {
            // Passes true to the NodeSelector_VM constructor, where the router panel passes false.
            this.InputSelector = new NodeSelector_VM(blockVM, this._paramGroupECM[indexMap.ChannelIndex], true);
        }
        public NodeSelector_VM InputSelector { get; private set; }
    }
}
