using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;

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

    /// <summary>
    /// Sends one ICMP echo request over a raw socket and keeps the round-trip time of the reply.
    /// </summary>
    public class Ping
    {
        private const int Timeout = 1000;
        private static int mNextIdentifier = Process.GetCurrentProcess().Id;

        private bool mError = false;
        public bool Error { get { return mError; } set { mError = value; } }

        private long mRoundTripTime = 0;
        public long RoundTripTime { get { return mRoundTripTime; } }

        /// <summary>
        /// Throws when the name does not resolve, the socket fails or no reply comes in time. The
        /// socket sees all ICMP traffic, so only an echo reply with this ping's identifier counts.
        /// </summary>
        public void PingHost(string Computer)
        {
            IPAddress mAddress = Dns.GetHostAddresses(Computer).First(a => a.AddressFamily == AddressFamily.InterNetwork);

            IcmpPacket mPacket = new IcmpPacket();
            mPacket.Type = 8;
            mPacket.Identifier = (UInt16)Interlocked.Increment(ref mNextIdentifier);
            mPacket.SequenceNumber = 1;
            mPacket.Data = Encoding.ASCII.GetBytes("IxveTec");
            mPacket.CheckSum = CheckSum(Serialize(mPacket));

            using (Socket mSocket = new Socket(AddressFamily.InterNetwork, SocketType.Raw, ProtocolType.Icmp))
            {
                byte[] mReply = new byte[1024];
                Stopwatch mWatch = Stopwatch.StartNew();
                mSocket.SendTo(Serialize(mPacket), new IPEndPoint(mAddress, 0));
                while (mWatch.ElapsedMilliseconds < Timeout)
                {
                    mSocket.ReceiveTimeout = (int)Math.Max(1, Timeout - mWatch.ElapsedMilliseconds);
                    EndPoint mFrom = new IPEndPoint(IPAddress.Any, 0);
                    int mLength = mSocket.ReceiveFrom(mReply, ref mFrom);
                    // The reply starts with the IP header, whose length is in its first byte.
                    int mStart = (mReply[0] & 0x0F) * 4;
                    if (mLength >= mStart + 8 && mReply[mStart] == 0 && (mReply[mStart + 4] << 8 | mReply[mStart + 5]) == mPacket.Identifier)
                    {
                        mRoundTripTime = mWatch.ElapsedMilliseconds;
                        return;
                    }
                }
            }
            throw new TimeoutException("No reply from " + Computer);
        }

        /// <summary>
        /// The packet in network byte order.
        /// </summary>
        private static byte[] Serialize(IcmpPacket Packet)
        {
            byte[] mBytes = new byte[8 + Packet.Data.Length];
            mBytes[0] = Packet.Type;
            mBytes[1] = Packet.SubCode;
            mBytes[2] = (byte)(Packet.CheckSum >> 8);
            mBytes[3] = (byte)Packet.CheckSum;
            mBytes[4] = (byte)(Packet.Identifier >> 8);
            mBytes[5] = (byte)Packet.Identifier;
            mBytes[6] = (byte)(Packet.SequenceNumber >> 8);
            mBytes[7] = (byte)Packet.SequenceNumber;
            Packet.Data.CopyTo(mBytes, 8);
            return mBytes;
        }

        /// <summary>
        /// The Internet checksum: the ones' complement of the ones' complement sum of 16-bit words.
        /// </summary>
        private static UInt16 CheckSum(byte[] Bytes)
        {
            int mSum = 0;
            for (int i = 0; i < Bytes.Length; i += 2)
            {
                mSum += Bytes[i] << 8 | (i + 1 < Bytes.Length ? Bytes[i + 1] : 0);
            }
            while ((mSum >> 16) != 0)
            {
                mSum = (mSum & 0xFFFF) + (mSum >> 16);
            }
            return (UInt16)~mSum;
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
