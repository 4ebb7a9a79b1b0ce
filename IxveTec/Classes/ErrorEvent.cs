/*
 * Wraps one exception as event data so that error events can pass it to their handlers.
 */
using System;

namespace IxveTec.Classes
{
    public class ErrorEvent : EventArgs
    {
        private Exception mException;
        public Exception Exception { get { return mException; } }

        public ErrorEvent(Exception Exception)
        {
            mException = Exception;
        }
    }
}
