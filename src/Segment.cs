using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Dramevan.Storage
{
    // A segment contains a stream number, data type, sequence id, 
    // size, padding and actual data. Can be index, stream description,
    // chunk list, or a chunk data
    public class Segment
    {
        private uint _stream;
        private uint _type;
        private uint _sequence;
        private uint _size;
        private uint _padding;

        public Segment(byte[] buffer, int index)
        {
            _stream   = BitConverter.ToUInt32(buffer, index);
            _type     = BitConverter.ToUInt32(buffer, index + 4);
            _sequence = BitConverter.ToUInt32(buffer, index + 8);
            // The low 20 bits hold the size and the top 12 bits the padding. For example,
            // 0x00300200 gives size 512 and padding 3.
            uint sp = BitConverter.ToUInt32(buffer, index + 12);
            _size    = sp & 0x000FFFFF;
            _padding = (sp & 0xFFF00000) >> 20;
        }

        public static int Length { get { return 16; } }
        public uint Stream { get { return _stream; } }
        public uint Type { get { return _type; } }
        public uint Sequence { get { return _sequence; } }
        
        // A segment with a sequence is actually followed
        // by chunkitems on the same page. See 2.8
        public bool IsSequence { get { return _sequence != 0; } }
        /// <summary>
        /// Twenty bits cap Size at 1,048,575.
        /// </summary>
        public int Size { get { return (int)_size; } }
        /// <summary>
        /// Size zero marks the end of the segments. The page loops stop there, since advancing by
        /// zero would never end.
        /// </summary>
        public bool IsValid { get { return _size != 0; } }
        public int DataSize
        {
            get
            {
                // Size counts the 16-byte header, the padding and 4 more bytes. Size 512 with
                // padding 3 gives 489, and very small sizes give a negative result.
                return (int)_size - Length - (int)_padding - 4;
            }
        }

        public void Debug(int id)
        {
            System.Diagnostics.Debug.WriteLine(string.Format("{0}: Stream {1} Type {2} Sequence {3} Size {4} Padding {5}",
                id, _stream, _type, _sequence, _size, _padding));
        }
    }
}
