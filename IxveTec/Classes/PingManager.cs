/*
 * Pings a list of computer names in parallel. Start hands the list to a new thread, and that
 * thread queues one thread-pool work item per name. Each work item pings its name and reports the
 * outcome through OnPing. OnStarted and OnStopped bracket only the queuing, and OnCanceled comes
 * from Stop. All of these events are raised on background threads, so UI handlers must marshal
 * back to their own thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace IxveTec.Classes
{
    public class PingManager
    {
        private List<string> mComputers = new List<string>();

        private Thread mThread;

        #region Events
        public event PingEventHandler OnPing;
        private void Do_OnPing(object Sender, PingEvent e)
        {
            PingEventHandler handler = OnPing;
            if (handler != null)
            {
                handler(Sender, e);
            }
        }

        public event NotificationErrorEventHandler OnError;
        private void Do_OnError(object Sender, ErrorEvent e)
        {
            NotificationErrorEventHandler handler = OnError;
            if (handler != null)
            {
                handler(Sender, e);
            }
        }

        public event EventHandler OnStarted;
        private void Do_OnStarted(object Sender)
        {
            EventHandler handler = OnStarted;
            if (handler != null)
            {
                handler(Sender, new EventArgs());
            }
        }

        public event EventHandler OnStopped;
        private void Do_OnStopped(object Sender)
        {
            EventHandler handler = OnStopped;
            if (handler != null)
            {
                handler(Sender, new EventArgs());
            }
        }

        public event EventHandler OnFinished;
        private void Do_OnFinished(object Sender)
        {
            EventHandler handler = OnFinished;
            if (handler != null)
            {
                handler(Sender, new EventArgs());
            }
        }

        public event EventHandler OnCanceled;
        private void Do_OnCanceled(object Sender)
        {
            EventHandler handler = OnCanceled;
            if (handler != null)
            {
                handler(Sender, new EventArgs());
            }
        }
        #endregion Events

        /// <summary>
        /// Keeps a reference to the caller's list rather than a copy, and creates a new sweep
        /// thread on every call.
        /// </summary>
        public void Start(List<string> ComputerList)
        {
            mComputers = ComputerList;
            mThread = new Thread(Do_PingSweep);
            mThread.Start();
        }

        /// <summary>
        /// Aborts only the queuing thread. Work items that are already queued keep running and
        /// still raise OnPing. OnCanceled is raised even when no sweep is running.
        /// </summary>
        public void Stop()
        {
            if (mThread != null)
            {
                mThread.Abort();
                mThread = null;
            }
            Do_OnCanceled(this);
        }

        /// <summary>
        /// OnStopped means every name has been queued, not that every name has answered; results
        /// arrive later through OnPing. An empty list raises OnStarted and then OnStopped, and
        /// nothing else.
        /// </summary>
        private void Do_PingSweep()
        {
            Do_OnStarted(this);

            foreach (string mName in mComputers)
            {
                ThreadPool.QueueUserWorkItem(Do_PingComputer, mName);
            }

            Do_OnStopped(this);
        }

        /// <summary>
        /// Runs on a pool thread for one name. Any exception, such as an unresolvable name or a
        /// timeout, sets Error to true and still raises OnPing, so handlers see both success and
        /// failure through the same event.
        /// </summary>
        private void Do_PingComputer(object stateInfo)
        {
            string mName = (string)stateInfo;
            Ping mPing = new Ping();
            try
            {
                mPing.PingHost(mName);
                Do_OnPing(this, new PingEvent(mName, mPing));
            }
            catch (Exception)
            {
                mPing.Error = true;
                Do_OnPing(this, new PingEvent(mName, mPing));
            }
        }
    }
}
