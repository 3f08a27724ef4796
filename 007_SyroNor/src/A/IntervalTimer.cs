/*
 * Wraps a System.Threading.Timer so that each tick calls the given EventHandler with this object
 * as sender. Stop and Dispose release the timer once, and later calls do nothing.
 */
using System;
using System.Security;
using System.Threading;


namespace A
{
	[SuppressUnmanagedCodeSecurity]
	internal class IntervalTimer : IDisposable
	{

		private TimerCallback callback;

		private EventHandler handler;

		internal DateTime created;

		private Timer timer;

		void IDisposable.Dispose()
		{
			this.Stop();
		}

		internal IntervalTimer(uint ulDelayMilliseconds, uint ulPeriodMilliseconds, EventHandler handler)
		{
			this.handler = handler;

			// The delegate is kept in a field so it stays referenced for as long as this object
			// is.
			this.callback = new TimerCallback(this.OnTick);

			// The timer starts in the constructor, so a short delay can fire a tick before created
			// is set.
			this.timer = new Timer(this.callback, null, ulDelayMilliseconds, ulPeriodMilliseconds);

			this.created = DateTime.Now;
		}

		private void OnTick(object state)
		{
			if (this.handler != null)
			{

				this.handler(this, EventArgs.Empty);

			}
		}

		internal void Stop()
		{
			if (this.timer != null)
			{

				this.timer.Dispose();

				this.timer = null;
			}
		}
	}
}
