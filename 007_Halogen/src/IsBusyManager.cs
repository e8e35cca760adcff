using System.Windows;
using System.Windows.Input;

namespace Elsalix.Rooster.View
{
    /// <summary>
    /// Puts a window in the busy state while work it started runs: a wait cursor over the
    /// application and no mouse input to the window. Starts and stops nest.
    /// </summary>
    public class IsBusyManager
    {
        #region Members

        private readonly Window _window;
        private int _busyCount = 0;

        #endregion

        #region Construction

        public IsBusyManager(Window window)
        {
            _window = window;
        }

        #endregion

        #region Public Methods

        public void StartBusy()
        {
            // Starts and stops nest: only the first start changes the window. For example, two
            // starts need two stops.
            _busyCount++;
            if (_busyCount == 1)
            {
                showBusy(true);
            }
        }

        public void StopBusy()
        {
            // Extra stops are ignored, so the count never goes below zero.
            if (_busyCount == 0)
            {
                return;
            }
            _busyCount--;
            if (_busyCount == 0)
            {
                showBusy(false);
            }
        }

        // Ends the busy state however many starts are open
        public void ResetBusy()
        {
            _busyCount = 0;
            // The busy state is cleared even when nothing was started.
            showBusy(false);
        }

        #endregion

        #region Private Methods

        private void showBusy(bool isBusy)
        {
            // OverrideCursor is application-wide, so stopping also clears a cursor set by other
            // code.
            Mouse.OverrideCursor = isBusy ? Cursors.Wait : null;
            // This blocks mouse input to the window only; keyboard input still reaches it.
            _window.IsHitTestVisible = !isBusy;
        }

        #endregion
    }
}
