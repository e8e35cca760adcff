/*
 * Groups palette block entries under one category. Blocks starts empty and is filled by other
 * code. Name is derived lazily from Category through the localized name format.
 */
namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace
{
    using GalaSoft.MvvmLight;
    using Elsalix.Rooster.Model;
    using Elsalix.Rooster.ViewModel.Enums;

    using Elsalix.VelveTia.MVVM;
    using Elsalix.VelveTia.Utilities;
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;

    public class ProcessingPalette_HostProcessing_Category_VM : ViewModelBase
    {
        public ProcessingPalette_HostProcessing_Category_VM()
        {
            Blocks = new ObservableCollection<ProcessingPalette_HostProcessing_Block_VM>();
        }

        public ObservableCollection<ProcessingPalette_HostProcessing_Block_VM> Blocks
        {
            get;
            private set;
        }

        BLOCK_CATEGORY _category;
        public BLOCK_CATEGORY Category
        {
            get
            {
                return _category;
            }
            set
            {
                _category = value;
                RaisePropertyChanged("Category");
            }
        }

        private string _name = string.Empty;
        public String Name
        {
            get
            {
                if (String.IsNullOrEmpty(_name))
                {
                    // Computed on first read and cached, so changing Category after Name has been
                    // read keeps the old name until Name is set to empty.
                    _name = SH.Get(SH.Format(SH.Get("String.Processing.Palette_Name_Format"), Category.ToString()));
                }
                return _name;
            }
            set
            {
                _name = value;
                RaisePropertyChanged("Name");
            }
        }
    }
}
