/*
 * A content control that turns left-button presses into click, double-click, drag and
 * drag-completed events. A press captures the mouse and records a small box around the press
 * point. While the mouse is captured, a move outside that box marks the gesture as a drag and
 * raises Moved. Release frees capture and raises MoveCompleted after a drag, or Clicked otherwise,
 * while the cursor switches between open and closed hand.
 */
using Elsalix.VelveTia.Utilities;
using Elsalix.BridaNix.Utilities;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Elsalix.Rooster.View.UserControls.CommonControls
{
	public class DragHandleControl : ContentControl
	{
		#region events

		public delegate void ClickHandler();
		public event ClickHandler Clicked;

		public delegate void DoubleClickedHandler();
		public event DoubleClickedHandler DoubleClicked;

		public delegate void MovedHandler(MouseEventArgs mouseEventArgs);
		public event MovedHandler Moved;

		public delegate void MoveCompletedHandler(MouseButtonEventArgs mouseButtonEventArgs);
		public event MoveCompletedHandler MoveCompleted;

		#endregion

		#region ivars

		/// <summary>
		/// Half-width of the no-drag box. With 1, a press at (10,10) gives a box from (9,9) to
		/// (11,11), so a move to (11,10) is still a click and a move to (11.5,10) starts a drag.
		/// </summary>
		private const int _hitSize = 1;

		private Point _startPosition = new Point();
		private Rect _startHitRect = new Rect();

		private bool _handleMoved;

		#endregion

		public DragHandleControl()
		{
			Style = (Style) RH.Get("Style.DragHandle.Empty");
			CursorHelper.SetOnElement(ElsalixCursorType.OpenHand, this);

			MouseLeftButtonDown += DragHandleControl_MouseLeftButtonDown;
			MouseLeftButtonUp += DragHandleControl_MouseLeftButtonUp;
			MouseMove += DragHandleControl_MouseMove;
		}

		private void DragHandleControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// single click
			if (e.ClickCount == 1)
			{
				_handleMoved = false;

				_startPosition = e.GetPosition(this);

				_startHitRect = new Rect(
					_startPosition.X - _hitSize,
					_startPosition.Y - _hitSize,
					_hitSize * 2,
					_hitSize * 2);

				((FrameworkElement) sender).CaptureMouse();
			}
			else if (!_handleMoved && e.ClickCount == 2 && DoubleClicked != null)
			{
				DoubleClicked();
			}

			CursorHelper.SetOnElement(ElsalixCursorType.ClosedHand, this);
		}

		private void DragHandleControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			((FrameworkElement) sender).ReleaseMouseCapture();

			CursorHelper.SetOnElement(ElsalixCursorType.OpenHand, this);

			if (_handleMoved)
			{
				if (MoveCompleted != null)
					MoveCompleted(e);
			}
			else
			{
				if (Clicked != null)
					Clicked();
			}
		}

		private void DragHandleControl_MouseMove(object sender, MouseEventArgs e)
		{
			if (!IsMouseCaptured)
				return;

			// With no Moved subscriber, _handleMoved stays false, so a release after any amount of
			// movement raises Clicked.
			if (Moved == null)
				return;

			var curMousePos = e.GetPosition(this);

			if (!_startHitRect.Contains(curMousePos))
			{
				_handleMoved = true;
				Moved(e);
			}
		}
	}
}
