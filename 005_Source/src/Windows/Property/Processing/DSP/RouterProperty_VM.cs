/*
 * Backs the property panel of a router block with one node selector bound to ECM parameter 0, the
 * channel index parameter.
 */
using System.Windows;
using System.Windows.Controls;

using GalaSoft.MvvmLight.Command;

using Elsalix.Rooster.Model;

using Elsalix.VelveTia.MVVM;

using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Selectors;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Windows.Property;

using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    class RouterProperty_VM : BaseDSPBlockProperty_VM
    {
        #region Member Variables
        /// <summary>
        /// This panel uses only one ECM parameter.
        /// </summary>
        private const int _channelIndexECMIndex = 0;


        #endregion

        #region Propertes
        public NodeSelector_VM OutputSelector { get; private set; }
        #endregion

        public RouterProperty_VM(Block_VM blockVM)
            :base(blockVM)
        {
            //Only pass in the recepticle nodes, not the source (otherwise it'll show the wrong selection)
            this.OutputSelector = new NodeSelector_VM(blockVM, this._paramGroupECM[_channelIndexECMIndex], false);
        }
    }
}
