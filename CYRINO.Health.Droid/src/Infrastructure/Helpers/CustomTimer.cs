/*
 * Adapts System.Timers.Timer to the core ITimer interface. The base Elapsed event is raised again
 * as the core ElapsedEventArgs, with the same signal time. Interface members forward to the base
 * timer, and Reset restarts the interval by stopping and then starting.
 */
using System;
using System.Timers;
namespace CYRINO.Health.Droid.Infrastructure.Helpers
{
    using Core = CYRINO.Health.Core.Interfaces;
    
    public sealed class CustomTimer : Timer, Core.ITimer
    {
		/// <summary>
		/// Guards Dispose, so unsubscribing and base disposal happen only once.
		/// </summary>
		bool m_disposed;

		public event EventHandler<CYRINO.Health.Core.Interfaces.ElapsedEventArgs> Elapsed;

        public CustomTimer() : base()
        {
            base.Elapsed += new ElapsedEventHandler(Base_Elapsed);
        }

        public void Reset()
        {
            Stop();
            Start();
        }

		protected override void Dispose(bool disposing)
		{
			if (m_disposed)
			{
				return;
			}
			// A new delegate works for removal because delegates to the same instance method
			// compare equal.
			base.Elapsed -= new ElapsedEventHandler(Base_Elapsed);
			m_disposed = true;

			base.Dispose(disposing);
		}

        private void Base_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Runs on whatever thread the base timer raises Elapsed on, a thread-pool thread
            // unless a SynchronizingObject is set, so handlers are not on the UI thread.
            Elapsed?.Invoke(this, new CYRINO.Health.Core.Interfaces.ElapsedEventArgs(e.SignalTime));
        }

		#region Interface

		bool Core.ITimer.AutoReset
		{
			get { return base.AutoReset; }
			set { base.AutoReset = value; }
		}

		bool Core.ITimer.Enabled
		{
			get { return base.Enabled; }
			set { base.Enabled = value; }
		}

		double Core.ITimer.Interval
		{
			get { return base.Interval; }
			set { base.Interval = value; }
		}

		void Core.ITimer.Start()
		{
			base.Start();
		}

		void Core.ITimer.Stop()
		{
			base.Stop();
		}

		#endregion
    }

}
