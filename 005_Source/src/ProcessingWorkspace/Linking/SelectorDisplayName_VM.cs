/*
 * Wraps a renamable model object for display in a selector: its name goes through a Name_VM, and
 * IsMatch finds the entry for a given object by reference.
 */
using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.Model;


namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace.Linking
{
    public class SelectorDisplayName_VM : ViewModelBase, IMatchable
    {
        #region Fields

        protected ObservableRenamable _renamable;

        #endregion


        #region Ctor

        public SelectorDisplayName_VM(ObservableRenamable renamable)
        {
            _renamable = renamable;
            // The same renamable is kept for matching and passed to Name_VM for display.
            NameVM = new Name_VM(renamable);
        }

        #endregion

        #region Proproeties

        public Name_VM NameVM { get; set; }

        #endregion

        #region Interface

        public bool IsMatch(Object compareTo)
        {
            if (_renamable != compareTo) return false;
            else return true;
        }

        #endregion
    }
}
