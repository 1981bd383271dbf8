using System;
using Xunit;

namespace Dramevan.Storage.Tests
{
    public class PositionTests
    {
        [Fact]
        public void JumpToFileAndPageAcrossFiles()
        {
            Position position = new Position(new string[] { "a", "b" });
            position.CurrentIndexPage = Bytes.Recording(1000);

            // Forward into the next file: 0 until its index page is set
            ulong start = 6500;
            Assert.Equal(0, position.JumpToFileAndPage(ref start));
            Assert.Equal("b", position.CurrentFileId);
            Assert.Null(position.CurrentIndexPage);
            position.CurrentIndexPage = Bytes.Recording(5000);
            Assert.Equal(2, position.JumpToFileAndPage(ref start));
            Assert.Equal(6500u, start);

            // Backward into an earlier file
            start = 2500;
            Assert.Equal(2, position.JumpToFileAndPage(ref start));
            Assert.Equal("a", position.CurrentFileId);

            // Into the gap before a file: forward from "a", then backward from "b"
            for (int i = 0; i < 2; i++)
            {
                start = 4000;
                Assert.Equal(1, position.JumpToFileAndPage(ref start));
                Assert.Equal("b", position.CurrentFileId);
                Assert.Equal(5000u, start);
            }

            // Before the first file
            start = 500;
            Assert.Equal(1, position.JumpToFileAndPage(ref start));
            Assert.Equal("a", position.CurrentFileId);
            Assert.Equal(1000u, start);

            // Past the last file
            start = 9000;
            Assert.Equal(0, position.JumpToFileAndPage(ref start));
            Assert.Equal("b", position.CurrentFileId);

            position.Reset();
            Assert.Equal("a", position.CurrentFileId);
        }

        [Fact]
        public void PositionNeedsFiles()
        {
            Assert.Throws<ArgumentException>(() => new Position(new string[0]));
        }
    }
}
