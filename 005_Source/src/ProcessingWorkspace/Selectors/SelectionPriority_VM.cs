/*
 * Models one numbered priority slot of a selector block. The user picks which input node feeds the
 * slot, and the slot reports whether the block has currently chosen it. The choice list covers the
 * block's input nodes plus an extra entry wrapping no node, and its current index is kept in step
 * both ways with the priority channel parameter. IsActive follows the auto-selected channel
 * parameter.
 */
using System;
using System.Collections.Generic;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace.Selectors
{
    public class SelectionPriority_VM : GalaSoft.MvvmLight.ViewModelBase
    {
        private const int _channelIndexECMIndex = 0;
        private Block_VM _blockVM;
        
        private PropertyObserver<Parameter> _observer;
        private Parameter _autoSelectedChannelIndex;
        private Parameter _priorityChannelIndex;

        private PropertyObserver<Parameter> _observerParameter;
        private PropertyObserver<Collection_VM<Node_VM>> _observerCollection;

        private int _priorityNumber;
        private bool _isActive;

        public SelectionPriority_VM(int priorityNumber, Block_VM blockVM, Parameter priorityChannelIndex, Parameter autoSelectedChannelIndex)
        {
            _blockVM = blockVM;
            _priorityNumber = priorityNumber;
            _autoSelectedChannelIndex = autoSelectedChannelIndex;
            _priorityChannelIndex = priorityChannelIndex;

            List<Common.IMatchable> addNoneMatchable = new List<Common.IMatchable>();
            addNoneMatchable.Add(new PriorityChannel_VM(null));

            // Collection_VM wraps each input node through createPriorityChannelVM; the extra entry
            // passed alongside carries a null node.
            PriorityChannelVMs = new Collection_VM<Node_VM>(_blockVM.InputNodes, createPriorityChannelVM, false, addNoneMatchable);
            // The parameter stores the index as a float, and Convert.ToInt32 rounds to nearest
            // with ties to even, so both 2.0 and 2.5 give 2.
            PriorityChannelVMs.CurrentVmIndex = Convert.ToInt32(_priorityChannelIndex.RealValue);

            // A pick is written back to the parameter only when the index is zero or more, so a
            // negative index never reaches it.
            _observerCollection = new PropertyObserver<Collection_VM<Node_VM>>(PriorityChannelVMs).RegisterHandler(n => n.CurrentVmIndex, n => { if (Convert.ToSingle(n.CurrentVmIndex) >= 0) { _priorityChannelIndex.RealValue = Convert.ToSingle(n.CurrentVmIndex); } });
            // The reverse path: a change to the parameter moves the list's current item.
            _observerParameter = new PropertyObserver<Parameter>(_priorityChannelIndex).RegisterHandler(n => n.RealValue, n => { PriorityChannelVMs.CurrentVmIndex = Convert.ToInt32(n.RealValue);});

            IsActive = selectedChannelIsActive(_autoSelectedChannelIndex);
            _observer = new PropertyObserver<Parameter>(_autoSelectedChannelIndex).RegisterHandler(n => n.RealValue, n => { IsActive = selectedChannelIsActive(n); });
        }
                
        /// <summary>
        /// Casts each source item to Node_VM; any other type throws InvalidCastException.
        /// </summary>
        private Elsalix.Rooster.ViewModel.Common.IMatchable createPriorityChannelVM(object viewModelObject)
        {
            return new PriorityChannel_VM((Node_VM)viewModelObject);
        }

        public Elsalix.Rooster.ViewModel.Common.Collection_VM<Node_VM> PriorityChannelVMs { get; private set; }

        public int PriorityNumber { get { return _priorityNumber; } }

        public bool IsActive
        { 
            get 
            { 
                return _isActive; 
            } 
            set 
            {
                if (value != _isActive)
                {
                    _isActive = value; 
                    RaisePropertyChanged("IsActive");
                }
            } 
        }

        /// <summary>
        /// For example, with priority number 3 the slot is active when the auto-selected index
        /// reads 3.0 and inactive when it reads 2.0.
        /// </summary>
        private bool selectedChannelIsActive(Parameter autoSelectedChannelIndex)
        {
            return Convert.ToInt32(autoSelectedChannelIndex.RealValue) == _priorityNumber;
        }
    }  
}
