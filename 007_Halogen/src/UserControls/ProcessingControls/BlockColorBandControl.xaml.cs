/*
 * Colors a block's band by visual state: setting BlockCategory moves the control to the visual
 * state named after the category's enum member, with transitions. Because the callback fires only
 * on change, the DEFAULT default never triggers a state switch on its own.
 */
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Enums;
using System.Windows;
using System.Windows.Controls;

namespace Elsalix.Rooster.View.UserControls.ProcessingControls
{
    /// <summary>
    /// Interaction logic for BlockColorBandControl.xaml
    /// </summary>
    public partial class BlockColorBandControl
    {
        // Block Category
        public static readonly DependencyProperty BlockCategoryProperty = DependencyProperty.Register("BlockCategory", typeof(BLOCK_CATEGORY), typeof(BlockColorBandControl), new FrameworkPropertyMetadata(BLOCK_CATEGORY.DEFAULT, OnBlockCategoryChanged));

        public BLOCK_CATEGORY BlockCategory
        {
            get { return (BLOCK_CATEGORY)GetValue(BlockCategoryProperty); }
            set { SetValue(BlockCategoryProperty, value); }
        }

        private static void OnBlockCategoryChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            VisualStateManager.GoToState(source as BlockColorBandControl, e.NewValue.ToString(), true);
        }


        #region Ctor

        public BlockColorBandControl()
        {
            InitializeComponent();
        } 
        #endregion
    }
}
