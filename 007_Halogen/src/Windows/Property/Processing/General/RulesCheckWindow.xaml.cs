/*
 * Property window whose constructor only loads its markup; no view model is passed in or assigned
 * in this code.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.General; 

using Elsalix.BridaNix.Controls;

namespace Elsalix.Rooster.View.Windows.Property.Processing.General
{
    public partial class RulesCheckWindow : PropertyWindow
    {
        public RulesCheckWindow()
        {
            InitializeComponent();
        }
    }
}
