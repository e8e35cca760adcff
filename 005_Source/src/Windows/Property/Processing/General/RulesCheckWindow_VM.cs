/*
 * Property window view model for the processing area. It adds no members or behaviour beyond
 * passing WINDOW_OWNER.PROCESSING to its base constructor.
 */
using GalaSoft.MvvmLight.Command;
using Elsalix.VelveTia;
using System.Drawing.Printing;
using System.Windows;
using PdfSharp.Pdf;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.General
{
    public class RulesCheckWindow_VM : BaseProperty_VM
    {
        public RulesCheckWindow_VM()
            : base(WINDOW_OWNER.PROCESSING)
        {
        }
    }
}
