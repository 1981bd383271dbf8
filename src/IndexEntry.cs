/*
 * Parses one 16-byte index record with BitConverter in the machine's byte order: a 64-bit
 * timestamp at offset 0, a 32-bit sample number at 8 and a 32-bit page number at 12.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Diagnostics;

namespace Dramevan.Storage
{
    // An entry points to one of the indexes DataPages
    public class IndexEntry
    {
        private ulong _timestamp;
        private uint _sampleNumber;
        private uint _pageNumber;

        public static int Length { get { return 16; } }

        public ulong Timestamp { get { return _timestamp; } }
        /// <summary>
        /// The page number is stored unsigned and cast to int, so a value above int.MaxValue comes
        /// out negative.
        /// </summary>
        public int PageNumber { get { return (int)_pageNumber; } }

        public IndexEntry(byte[] buffer, int index)
        {
            _timestamp    = BitConverter.ToUInt64(buffer, index);
            _sampleNumber = BitConverter.ToUInt32(buffer, index + 8);
            _pageNumber   = BitConverter.ToUInt32(buffer, index + 8 + 4);
        }

        public void Debug()
        {
            System.Diagnostics.Debug.WriteLine(string.Format("Timestamp {0} SampleNumber {1} PageNumber {2}",
                _timestamp, _sampleNumber, _pageNumber));
        }
    }
}
