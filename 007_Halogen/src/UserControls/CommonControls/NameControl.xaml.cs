using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.UserControls.CommonControls
{
  public partial class NameControl : UserControl
  {
    public NameControl()
    {
      InitializeComponent();
    }

    #region Event Handlers

    // A press on the name selects the list row it is in (a preset, selector or link), before the text box takes the press
    // that the row would select on; the text box still puts its caret there
    private void _textboxName_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      // Finds the ListBoxItem containing this control; null when it is not inside a ListBox row.
      ListBoxItem row = ItemsControl.ContainerFromElement(null, this) as ListBoxItem;
      if (row != null)
        row.IsSelected = true;
    }

    private void _textboxName_KeyDown(object sender, KeyEventArgs e)
    {
      Name_VM vm = _textboxName.DataContext as Name_VM;
      if (vm == null)
        return;

      switch (e.Key)
      {
        case Key.Return:
          finalizeName();
          e.Handled = true;
          break;

        case Key.Escape:
          // Escape drops the edit by restoring the committed name.
          vm.ProposedName = vm.Name;
          e.Handled = true;
          break;
      }
    }

    private void _textboxName_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
    {
      // Leaving the box commits, as Return does.
      finalizeName();
    }

    #endregion

    private void finalizeName()
    {
      Name_VM vm = _textboxName.DataContext as Name_VM;
      if (vm == null)
        return;

      // An invalid proposal is thrown away rather than committed.
      if (vm.NameValidationStatus != NAME_VALIDATION_STATUS.OK)
      {
        vm.ProposedName = vm.Name;
        return;
      }

      vm.Name = vm.ProposedName;
    }
  }
}
