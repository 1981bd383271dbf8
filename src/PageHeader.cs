/*
 * Reads and writes a 16-byte page header of four unsigned 32-bit fields: page id, session, size
 * and a reserved word. The parsing constructor reads them at offsets 0, 4, 8 and 12, and GetBytes
 * writes them back at the same offsets in the machine's byte order, so a parsed header round-trips
 * unchanged.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Dramevan.Storage
{
    // A page header defines which type of data that resides on this page
    public class PageHeader
    {
        private uint _pageId;
        private uint _session;
        private uint _size;
        private uint _reserved;

        public PageHeader()
        {
            _pageId = 0;
            _session = 0;
            _size = 0;
            _reserved = 0;
        }

        public PageHeader(byte[] buffer, int offset)
        {
            _pageId = BitConverter.ToUInt32(buffer, offset);
            _session = BitConverter.ToUInt32(buffer, offset + 4);
            _size = BitConverter.ToUInt32(buffer, offset + 8);
            _reserved = BitConverter.ToUInt32(buffer, offset + 12);
        }

        public static int Length { get { return 16; } }

        /// <summary>
        /// These properties cast between int and the stored unsigned value, so a negative
        /// assignment is kept as its two's-complement bit pattern.
        /// </summary>
        public int PageId { get { return (int)_pageId; } set { _pageId = (uint)value; } }
        public int SessionId { get { return (int)_session; } set { _session = (uint)value; } }
        public int Size { get { return (int)_size; } set { _size = (uint)value; } }

        public byte[] GetBytes()
        {
            byte[] data = new byte[PageHeader.Length];

            Buffer.BlockCopy(BitConverter.GetBytes(_pageId), 0, data, 0, 4);
            Buffer.BlockCopy(BitConverter.GetBytes(_session), 0, data, 4, 4);
            Buffer.BlockCopy(BitConverter.GetBytes(_size), 0, data, 8, 4);
            Buffer.BlockCopy(BitConverter.GetBytes(_reserved), 0, data, 12, 4);

            return data;
        }
    }
}
