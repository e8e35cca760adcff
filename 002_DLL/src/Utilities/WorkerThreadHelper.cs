using System.ComponentModel;

namespace Elsalix.VelveTia.Utilities
{
	/// <summary>
	/// Runs a method on a worker thread and tells another when it is done (on the thread that started it
	/// when that thread has a dispatcher)
	/// </summary>
	public static class WorkerThreadHelper
	{
		#region Delegates

		public delegate void BackGroundMethod(object sender, DoWorkEventArgs e);
		public delegate void BackGroundDoneNotification(object sender, RunWorkerCompletedEventArgs e);

		#endregion

		#region Public Methods

		/// <summary>
		/// An exception thrown by method reaches done as e.Error, and with done null it is lost.
		/// The argument arrives as e.Argument.
		/// </summary>
		public static void RunInBackground(BackGroundMethod method, object argument, BackGroundDoneNotification done)
		{
			BackgroundWorker worker = new BackgroundWorker();
			worker.DoWork += new DoWorkEventHandler(method);
			if (done != null)
			{
				worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(done);
			}
			worker.RunWorkerAsync(argument);
		}

		#endregion
	}
}
