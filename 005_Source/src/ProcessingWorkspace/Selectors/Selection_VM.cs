/*
 * Pairs a node view model, fixed at construction, with a name view model that starts null and can
 * be swapped later, and lets callers test whether an object refers to that node.
 */
using System;

using GalaSoft.MvvmLight;

using Elsalix.Rooster.ViewModel.Common;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace.Selectors
{
    public class Selection_VM : ViewModelBase, IMatchable
    {
        public Selection_VM(Node_VM nodeVM)
        {
            this.NodeVM = nodeVM;
            this.NameVM = null;
        }


        #region Properties

        public Node_VM NodeVM { get; private set; }

        private Name_VM _nameVM;
        public Name_VM NameVM 
        {
            get { return this._nameVM; }
            set
            {
                if(value!=this._nameVM)
                {
                    this._nameVM = value;
                    this.RaisePropertyChanged("NameVM");
                }
            }
        }
        #endregion

        #region IMatchable Methods
        /// <summary>
        /// Because compareTo is typed Object, == here compares references, so only the very same
        /// Node_VM instance matches.
        /// </summary>
        public bool IsMatch(Object compareTo)
        {
            return compareTo == this.NodeVM;
        }
        #endregion
    }
}
