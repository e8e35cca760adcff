/*
 * Picks the WPF data template for a node-group item: the cascade-input template when the item is a
 * NodeGroup_VM whose NodeGroupType is CASCADE_INPUT_AUDIO_CPU, and the empty template for every
 * other item, including null or non-NodeGroup_VM items.
 */
using System.Windows;
using System.Windows.Controls;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.View.UserControls.ProcessingControls
{
    #region Cascade InputTemplate Selector

    public class CascadeInputTemplateSelector : DataTemplateSelector
    {

        private DataTemplate _cascadeInputTemplate;
        private DataTemplate _emptyTemplate;

        public DataTemplate CascadeInputTemplate
        {
            get { return _cascadeInputTemplate; }
            set { _cascadeInputTemplate = value; }
        }

        public DataTemplate EmptyTemplate
        {
            get { return _emptyTemplate; }
            set { _emptyTemplate = value; }
        }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Starts from the empty template so null items, other types and other node-group types
            // all fall through to it; either template may itself be null if never assigned.
            DataTemplate returnTemplate = _emptyTemplate;

            NodeGroup_VM targetNodeGroupVM = item as NodeGroup_VM;
            if(targetNodeGroupVM != null &&  targetNodeGroupVM.NodeGroupType == NODE_GROUP_TYPE.CASCADE_INPUT_AUDIO_CPU)
            {
                returnTemplate = _cascadeInputTemplate;
            }
            
            return returnTemplate;
        }
    }

    #endregion
}
