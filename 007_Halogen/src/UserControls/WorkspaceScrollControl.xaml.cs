/*
 * Links mouse hover over the workspace scroll area to an EdgeDrag_VM's scroll timer: entering
 * starts the timer and leaving stops it. The view model is cached again on each DataContext
 * change.
 */
using Elsalix.Rooster.ViewModel.Utility;
using System.Windows;
using System.Windows.Input;

namespace Elsalix.Rooster.View.UserControls
{
	/// <summary>
	/// Interaction logic for WorkspaceScrollControl.xaml
	/// </summary>
	public partial class WorkspaceScrollControl
	{
		private EdgeDrag_VM _edgeDragVM;

		public WorkspaceScrollControl()
		{
			InitializeComponent();
			DataContextChanged += WorkspaceScrollControl_DataContextChanged;

			// Registered with handledEventsToo set to true, so the timer still starts and stops
			// when an inner element marks the mouse event handled.
			AddHandler(Mouse.MouseEnterEvent, new MouseEventHandler(WorkspaceScrollControl_MouseEnter), true);
			AddHandler(Mouse.MouseLeaveEvent, new MouseEventHandler(WorkspaceScrollControl_MouseLeave), true);
		}

		private void WorkspaceScrollControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			_edgeDragVM = DataContext as EdgeDrag_VM;
		}

		private void WorkspaceScrollControl_MouseEnter(object sender, MouseEventArgs e)
		{
			_edgeDragVM.StartScrollTimer();
		}

		private void WorkspaceScrollControl_MouseLeave(object sender, MouseEventArgs e)
		{
			_edgeDragVM.StopScrollTimer();
		}
	}
}
