using System;
using Xunit;

namespace Dramevan.Storage.Tests
{
    public class BufferTests
    {
        [Fact]
        public void RequestStateTracksRequestedPages()
        {
            RequestState state = new RequestState();
            int[] pages = Helper.CreatePageRange(3, 4);
            state.Initialize(pages, 9);

            Assert.Equal("3,4,5,6", Helper.PageRange(pages));
            Assert.Equal("3,4,5,6", Helper.PageRange(3, 4));
            Assert.Equal(6, state.LastPageNumber);
            Assert.True(state.IsPagePresent(9, 3));
            Assert.False(state.IsPagePresent(8, 3));
            Assert.False(state.IsPagePresent(9, 7));
            Assert.False(state.CanRequestMore);

            state.Dequeue();
            Assert.False(state.IsPagePresent(9, 3));
            Assert.True(state.IsPagePresent(9, 4));
            for (int i = 0; i < 4; i++)
            {
                state.Dequeue();
            }
            Assert.True(state.CanRequestMore);
        }

        [Fact]
        public void SegmentDataBufferJoinsPartsInOrder()
        {
            SegmentDataBuffer buffer = new SegmentDataBuffer();
            byte[] first = new byte[30];
            for (int i = 0; i < first.Length; i++)
            {
                first[i] = (byte)i;
            }
            buffer.Add(24, first, 2, 100);

            byte[] data = buffer.CreateSegmentData(new byte[] { 7, 8, 9, 10 }, 1, 3, 200);

            Assert.Equal(27, data.Length);
            Assert.Equal(2, data[0]);
            Assert.Equal(25, data[23]);
            Assert.Equal(new byte[] { 8, 9, 10 }, new byte[] { data[24], data[25], data[26] });
            Assert.Equal(new long[] { 100, 200 }, buffer.SampleDataOffsets);
            Assert.Equal(new int[] { 24 - Sample.Length, 3 }, buffer.SampleDataSizes);

            buffer.Clear();
            Assert.True(buffer.IsEmpty);
        }

        [Fact]
        public void ParametersFromTextAndUri()
        {
            Parameters text = new Parameters("files=a,b,c&start=5&nothing");
            Assert.Equal(new string[] { "a", "b", "c" }, text.Files("files"));
            Assert.Equal("5", text.KeyValues["start"]);
            Assert.Equal(2, text.KeyValues.Count);

            Parameters uri = new Parameters(new Uri("http://localhost/play?files=d&start=7"));
            Assert.Equal(new string[] { "d" }, uri.Files("files"));
            Assert.Equal("7", uri.KeyValues["start"]);
        }

        [Fact]
        public void SliceOutsideBufferThrows()
        {
            Assert.Equal(new byte[] { 2, 3 }, Helper.Slice(new byte[] { 1, 2, 3 }, 1, 2));
            ArgumentException e = Assert.Throws<ArgumentException>(() => Helper.Slice(new byte[4], 2, 3));
            Assert.Equal("Outside buffer range", e.Message);
        }
    }
}
