using System.Text;
using Xunit;

namespace Dramevan.Storage.Tests
{
    public class PageTests
    {
        [Fact]
        public void IndexPageReadsFileDescriptionStreamsAndTimestamps()
        {
            IndexPage index = Bytes.Recording(1000);

            Assert.Equal(Bytes.Type, index.FileDescription.Type);
            Assert.Equal(16384u, index.FileDescription.PageSize);
            Assert.Equal(2, index.StreamDescriptions.Count);
            StreamDescription first = index.StreamDescriptions[0];
            Assert.Equal(1u, first.StreamNumber);
            Assert.Equal(Bytes.Primary, first.Primary);
            Assert.Equal(Bytes.Secondary, first.Secondary);
            Assert.Equal("cfg", Encoding.ASCII.GetString(first.PrivateData));
            StreamDescription second = index.StreamDescriptions[1];
            Assert.Equal(2u, second.StreamNumber);
            Assert.Equal(Bytes.Secondary, second.Primary);
            Assert.False(second.HasPrivateData);
            Assert.Equal(1000u, index.FirstTimeStamp);
            Assert.Equal(3000u, index.LastTimeStamp);
            Assert.Equal(3, index.NumberOfDataPages);

            // Segments are read up to the end of the page
            index = new IndexPage(Bytes.IndexPage(
                Bytes.Segment(1, 0, 0, Bytes.Primary, Bytes.Secondary, new byte[8192]),
                Bytes.Segment(1, 0, 0, 5000ul, 0u, 1u)), 0);
            Assert.Equal(5000u, index.LastTimeStamp);
        }

        [Fact]
        public void IndexPageStopsAtInvalidSegment()
        {
            IndexPage index = new IndexPage(Bytes.IndexPage(
                Bytes.Segment(1, 0, 0, Bytes.Primary, Bytes.Secondary),
                new byte[Segment.Length],
                Bytes.Segment(2, 0, 0, Bytes.Primary, Bytes.Secondary)), 0);

            Assert.Single(index.StreamDescriptions);
        }

        [Fact]
        public void FindPagenumberFromTimestamp()
        {
            IndexPage index = Bytes.Recording(1000);

            Assert.Equal(2, index.FindPagenumberFromTimestamp(2500));
            Assert.Equal(1, index.FindPagenumberFromTimestamp(1000));
            Assert.Equal(3, index.FindPagenumberFromTimestamp(3000));
            Assert.Equal(0, index.FindPagenumberFromTimestamp(999));
            Assert.Equal(0, index.FindPagenumberFromTimestamp(3001));
        }

        [Fact]
        public void DataPageFindsLastSampleStartingAtOrBeforeTime()
        {
            PageHeader header = new PageHeader();
            header.PageId = 5;
            byte[] segments = Bytes.Of(Bytes.Sample(100), Bytes.Segment(1, 1, 0, new byte[24]), Bytes.Sample(200), Bytes.Sample(300));
            DataPage page = new DataPage(Bytes.Of(header.GetBytes(), segments), PageHeader.Length);

            Assert.Equal(5, page.Header.PageId);
            Assert.Equal(0, page.FindIndexFromTimestamp(150));
            int index = page.FindIndexFromTimestamp(250);
            Assert.Equal(88, index);
            Sample sample = new Sample(page.Data, index + Segment.Length);
            Assert.Equal(200u, sample.Start);
            Assert.Equal(50u, sample.Duration);
            Assert.Equal(7, sample.Type);
            Assert.Equal(4, sample.Size);
            Assert.Equal(24, sample.FullSize);

            DataPage cut = new DataPage(Bytes.Of(segments, new byte[Segment.Length]), 0);
            Assert.Equal(-1, cut.FindIndexFromTimestamp(250));
        }

        [Fact]
        public void PageHeaderReadsBackItsBytes()
        {
            PageHeader header = new PageHeader();
            header.PageId = 3;
            header.SessionId = 9;
            header.Size = 4096;

            PageHeader read = new PageHeader(Bytes.Of(new byte[2], header.GetBytes()), 2);

            Assert.Equal(3, read.PageId);
            Assert.Equal(9, read.SessionId);
            Assert.Equal(4096, read.Size);
        }
    }
}
