using System;
using System.Net.NetworkInformation;

namespace IxveTec.Classes
{
    /// <summary>
    /// Pairs a machine name with the Ping object that tried it, which holds the outcome or the
    /// Error flag.
    /// </summary>
    public class PingEvent : EventArgs
    {
        private string mName = string.Empty;
        public string Name { get { return mName; } }

        private Ping mPing;
        public Ping Ping { get { return mPing; } }

        public PingEvent(string Computer, Ping PingObject)
        {
            mName = Computer;
            mPing = PingObject;
        }
    }

    public class IcmpPacket
    {
        public byte Type;
        public byte SubCode;
        public UInt16 CheckSum;
        public UInt16 Identifier;
        public UInt16 SequenceNumber;
        public byte[] Data;
        public IcmpPacket() { }
    }
}
