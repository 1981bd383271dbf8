/*
 * Builds a stream description from a segment's data: the segment's stream number, two 16-byte
 * GUIDs read back to back, and any remaining bytes as private data.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Dramevan.Storage
{
    // Contains the stream number, the stream type and stream specific data
    public class StreamDescription
    {
        private uint _streamNumber;
        private Guid _primary   = Guid.Empty;
        private Guid _secondary = Guid.Empty;
        private byte[] _privateData = new byte[0];  // Private data defined by secondary type

        public StreamDescription(byte[] buffer, int index, Segment segment)
        {
            _streamNumber = segment.Stream;
            _primary      = new Guid(Helper.Slice(buffer, index, Helper.GuidLength));
            _secondary    = new Guid(Helper.Slice(buffer, index + Helper.GuidLength, Helper.GuidLength));
            // The private data length is whatever DataSize leaves after the 32 bytes of GUIDs, so
            // DataSize 40 gives 8 bytes, and 32 or less keeps the empty array.
            int privateDataLength = segment.DataSize - LengthWithoutPrivateData;
            if (privateDataLength > 0)
            {
                _privateData = new byte[privateDataLength];
                // If those bytes would run past the buffer end, the array keeps its length but
                // stays zero-filled.
                if (index + LengthWithoutPrivateData + _privateData.Length <= buffer.Length)
                {
                    Buffer.BlockCopy(buffer, index + LengthWithoutPrivateData, _privateData, 0, _privateData.Length);
                }
            }
        }

        // This is the length of the two Guids
        public int LengthWithoutPrivateData { get { return 2 * Helper.GuidLength; } }

        public int Length { get { return LengthWithoutPrivateData + _privateData.Length; } }

        public uint StreamNumber { get { return _streamNumber; } }
        public Guid Primary { get { return _primary; } }
        public Guid Secondary { get { return _secondary; } }
        public byte[] PrivateData { get { return _privateData; } }
        public bool HasPrivateData { get { return _privateData.Length > 0; } }
    }
}
