/*
 * Mirrors one row of mixer crosspoints: each ParameterGroup in the row's ParameterGroupList
 * becomes a Crosspoint_VM in Crosspoints. The collection is filled once at construction and then
 * kept in step through the list's CollectionChanged events. The parent MixerProperty_VM's block
 * type picks one MixerCrosspointPropertyIndexMap, and every crosspoint in the row shares it.
 * Layout-size changes on the parent (MatrixWidth, OutputHeight, InputWidth) are raised again from
 * this object so that bindings on a row can follow them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.VelveTia.MVVM;
using System.Collections.ObjectModel;
using Elsalix.Rooster.Model;
using System.Collections.Specialized;
using GalaSoft.MvvmLight;
using System.ComponentModel;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    public class CrosspointRow_VM : ViewModelBase
    {
        #region Constructor

        public CrosspointRow_VM(MixerProperty_VM mixerPropertyVM, ParameterGroupList crosspointRow)
        {
            _mixerPropertyVM = mixerPropertyVM;
            _mixerPropertyVM.PropertyChanged += _mixerPropertyVM_PropertyChanged;

            // An automixer gets (-1, -1, 0), a plain mixer gets (0, -1, -1), and every other block
            // type gets (0, 1, 2). The one map instance built here goes to every crosspoint
            // created for this row.
            switch(_mixerPropertyVM.BlockVM.Type)
            {
            case BLOCK_TYPE.ROOM_PROCESSOR_AUTOMIXER:
                _indexMap = new MixerCrosspointPropertyIndexMap(-1, -1, 0);
                break;
            case BLOCK_TYPE.ROOM_PROCESSOR_MIXER:
                _indexMap = new MixerCrosspointPropertyIndexMap(0, -1, -1);
                break;
            default:
                _indexMap = new MixerCrosspointPropertyIndexMap(0, 1, 2);
                break;
            }

            _crosspointRow = crosspointRow;
            this.Crosspoints = new ObservableCollection<Crosspoint_VM>();

            // Must come after _indexMap is assigned, because each Crosspoint_VM is built with the
            // map.
            populateCrosspoints();

            //  Add an event handler to monitor changes to the ParameterGroupList
            //      contained by the associated Block
            _crosspointRow.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(_crosspointRow_CollectionChanged);
        }
        #endregion

        #region Properties and Associated Member Variables

        public ObservableCollection<Crosspoint_VM> Crosspoints { get; private set; }

        #endregion

        #region Methods
        public Boolean IsMatch(ParameterGroupList crosspointRow)
        {
            if (_crosspointRow != crosspointRow)
            {
                return false;
            }

            return true;
        }
        #endregion

        #region Events and Associated Event Handers
        /// <summary>
        /// Only Reset, Add and Remove are checked. Move and Replace actions change nothing here.
        /// </summary>
        private void _crosspointRow_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            /**********************************************************
             *  A block is deleted and all crosspoints removed
             **********************************************************/
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // On Reset the existing Crosspoint_VMs are left in place; Crosspoints is not
                // cleared.
                return;
            }

            /**********************************************************
             * Add the associated Crosspoint_VM to the Crosspoints
             * property to mimic the model
             **********************************************************/
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                if (e.NewItems != null)
                {
                    // Each added model group gets a new Crosspoint_VM appended to the end of
                    // Crosspoints, whatever e.NewStartingIndex says.
                    foreach (ParameterGroup paramgroup in e.NewItems)
                    {
                        this.Crosspoints.Add(new Crosspoint_VM(this, paramgroup, _indexMap));
                    }
                }
            }

            /**********************************************************
             * Remove the associated Crosspoint_VM from the Crosspoints
             * property to mimic the model
             **********************************************************/
            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                if (e.OldItems != null)
                {
                    foreach (ParameterGroup paramgroup in e.OldItems)
                    {
                        // Finds the view model by reference match. The break right after Remove is
                        // required, because going on with the enumeration of an
                        // ObservableCollection after changing it throws InvalidOperationException.
                        foreach (Crosspoint_VM crosspointRow_VM in this.Crosspoints)
                        {
                            if (crosspointRow_VM.IsMatch(paramgroup))
                            {
                                this.Crosspoints.Remove(crosspointRow_VM);
                                break;
                            }
                        }
                    }
                }
            }
        }

        void _mixerPropertyVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Raised again under the same name so that bindings to a row see the parent's layout
            // sizes change. Any other parent property is ignored.
            if(e.PropertyName == "MatrixWidth")
            {
                this.RaisePropertyChanged("MatrixWidth");
            }
            else if(e.PropertyName == "OutputHeight")
            {
                this.RaisePropertyChanged("OutputHeight");
            }
            else if (e.PropertyName == "InputWidth")
            {
                this.RaisePropertyChanged("InputWidth");
            }
        }
        #endregion

        #region Helpers
        private void populateCrosspoints()
        {
            foreach(ParameterGroup row in _crosspointRow)
            {
                this.Crosspoints.Add(new Crosspoint_VM(this, row, _indexMap));
            }
        }
        #endregion

        #region Variables

        private MixerProperty_VM _mixerPropertyVM;
        private ParameterGroupList _crosspointRow;
        private MixerCrosspointPropertyIndexMap _indexMap;
        #endregion
    }
}
