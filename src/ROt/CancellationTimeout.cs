/*
 * Supplies a cancellation token that is cancelled once a fixed timeout passes, creating it on the
 * first read of Token. An infinite timeout yields CancellationToken.None with no timer. Otherwise
 * a timer is started whose callback cancels, disposes and clears the source. Dispose disposes the
 * source only when the timer's Stop reports true.
 */
using System;
using System.Threading;

namespace ROt
{
    internal class CancellationTimeout : IDisposable
    {
        /// <summary>
        /// One cached static delegate serves every instance; the instance itself is passed as the
        /// timer's state.
        /// </summary>
        private static readonly Action<object> timeoutCallback = OnCancel;
        private readonly TimeSpan timeout;
        private CancellationTokenSource source;
        private CancellationToken? token;
        private NOD.EO0 timer;

        public CancellationToken Token
        {
            get
            {
                // The token is built once; later reads return the cached value.
                if (!this.token.HasValue)
                {
                    if (this.timeout == Timeout.InfiniteTimeSpan)
                    {
                        this.token = CancellationToken.None;
                    }
                    else
                    {
                        this.timer = new NOD.EO0(timeoutCallback, this, true);
                        // The source must exist before Start, because the timer callback cancels
                        // it.
                        this.source = new CancellationTokenSource();
                        this.timer.Start(this.timeout);
                        this.token = this.source.Token;
                    }
                }
                return this.token.Value;
            }
        }

        public void Dispose()
        {
            // Null when Token was never read, the timeout is infinite, or Cancel already ran.
            if (this.source == null)
            {
                return;
            }
            if (this.timer.Stop())
            {
                this.source.Dispose();
                this.source = null;
            }
        }

        private static void OnCancel(object obj)
        {
            CancellationTimeout cancellationTimeout = (CancellationTimeout)obj;
            cancellationTimeout.Cancel();
        }

        /// <summary>
        /// Clearing the source after disposing it makes a later Dispose return early.
        /// </summary>
        private void Cancel()
        {
            this.source.Cancel();
            this.source.Dispose();
            this.source = null;
        }
    }
}
