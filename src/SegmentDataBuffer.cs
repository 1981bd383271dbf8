/*
 * Collects copies of byte ranges, each tagged with a file position, and joins them into one array.
 * Add copies one piece, CreateSegmentData adds a final piece and returns all pieces concatenated
 * in order, and the pieces remain until Clear is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Dramevan.Storage
{
    // This buffers needs to be cleared after every segment
    public class SegmentDataBuffer
    {
        private List<Pair<byte[], long>> _buffers = new List<Pair<byte[], long>>();

        public int Count { get { return _buffers.Count;} }
        public int Size
        {
            get
            {
                // Recomputed on each call as the sum of the piece lengths.
                int size = 0;
                foreach (Pair<byte[], long> pair in _buffers)
                {
                    size += pair.First.Length;
                }
                return size;
            }
        }

        public bool IsEmpty
        {
            get { return 0 == _buffers.Count; }
        }

        public bool HasData
        {
            get { return _buffers.Count > 0; }
        }

        public void Add(int size, byte[] buffer, int index, long filePosition = -1)
        {
            // Remember position in file, so we can jump back when we need
            // to read this sample in again ( wew! )
            byte[] data = new byte[size];
            Buffer.BlockCopy(buffer, index, data, 0, size);
            _buffers.Add(new Pair<byte[], long>(data, filePosition));
        }

        public byte[] CreateSegmentData(byte[] buffer, int index, int segmentDataSize, long filePosition = -1)
        {
            Add(segmentDataSize, buffer, index, filePosition);

            // For pieces of 100 and 40 bytes the result is 140 bytes, with the first piece at 0
            // and the second at 100.
            byte[] data = new byte[Size];
            int pos = 0;
            foreach (Pair<byte[], long> pair in _buffers)
            {
                Buffer.BlockCopy(pair.First, 0, data, pos, pair.First.Length);
                pos += pair.First.Length;
            }
            return data;
        }

        public void Clear()
        {
            _buffers.Clear();
        }

        public List<long> SampleDataOffsets
        {
            get
            {
                List<long> offsets = new List<long>();
                // A position is -1 when Add was called without one.
                foreach (Pair<byte[], long> pair in _buffers)
                    offsets.Add(pair.Second);
                return offsets;
            }
        }

        public List<int> SampleDataSizes
        {
            get
            {
                List<int> sizes = new List<int>();
                foreach (Pair<byte[], long> pair in _buffers)
                    sizes.Add(pair.First.Length);
                // The first size leaves out the 20-byte sample header at the front of the first
                // piece, so pieces of 120 and 50 bytes report 100 and 50. With no pieces this
                // indexing throws ArgumentOutOfRangeException.
                sizes[0] -= Sample.Length;
                return sizes;
            }
        }
    }
}
