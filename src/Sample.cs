using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Dramevan.Storage
{
    // Includes timestamp, duration, channle, type and size
    // as well as the sample itself
    public class Sample
    {
        private ulong _start;
        private uint _duration;
        private ushort _channel;
        private ushort _type;
        private uint _size;

        public Sample(byte[] buffer, int index)
        {
            ParseBuf(buffer, index);
        }

        /// <summary>
        /// The 20-byte header in machine byte order holds start (8 bytes) at 0, duration at 8,
        /// channel at 12, type at 14 and size at 16.
        /// </summary>
        private void ParseBuf(byte[] buffer, int index)
        {
            _start    = BitConverter.ToUInt64(buffer, index);
            _duration = BitConverter.ToUInt32(buffer, index + 8);
            _channel  = BitConverter.ToUInt16(buffer, index + 12);
            _type     = BitConverter.ToUInt16(buffer, index + 14);
            _size     = BitConverter.ToUInt32(buffer, index + 16);
        }
        
        public static int Length { get { return 20; } }
        
        // This is for scoped data size
        public int Size { get { return (int)_size; } }

        // This one will ad extra bytes needed in front of the sample
        public int FullSize { get { return Length + Size; } }

        public ulong Start { get { return _start; } }
        public ulong Duration { get { return _duration; } }
        public int Type { get { return _type; } }

        public void Debug(int id)
        {
            System.Diagnostics.Debug.WriteLine(string.Format("{0}: Start {1} Duration {2} Channel {3} Type {4} Size {5}",
                id, _start, _duration, _channel, _type, _size));
        }
    }
}
