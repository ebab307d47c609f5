/*
 * Runs BackgroundWorker's DoWork handlers while keeping a reference to the executing thread, so
 * another thread can call Abort to raise ThreadAbortException there. OnDoWork catches that
 * exception, marks the work cancelled and resets the abort so the pool thread survives.
 */
using System.ComponentModel;
using System.Threading;

namespace Analog.Generic
{
    public class AbortableBackgroundWorker : BackgroundWorker
    {
        private Thread workerThread;
        protected override void OnDoWork(DoWorkEventArgs e)
        {
            workerThread = Thread.CurrentThread;
            try
            {
                base.OnDoWork(e);
                // The pool thread goes on to other work: Abort must no longer reach it.
                lock (this) workerThread = null;
            }
            catch (ThreadAbortException)
            {
                e.Cancel = true; //We must set Cancel property to true!
                Thread.ResetAbort(); //Prevents ThreadAbortException propagation
            }
        }

        public void Abort()
        {
            // OnDoWork clears workerThread under the same lock, so Abort never reaches a pool
            // thread that has already finished this work.
            lock (this)
            {
                if (workerThread != null)
                {
                    workerThread.Abort();
                    workerThread = null;
                }
            }
        }
    }
}
