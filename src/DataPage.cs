using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;


namespace Dramevan.Storage
{
    // A page of data storage elements
    public class DataPage : Page
    {
        private PageHeader _header;
        private int _startIndex;

        public PageHeader Header { get { return _header; } }

        // The index at which data blocks can be found
        public int StartIndex
        {
            get { return _startIndex; }
            set { _startIndex = value; }
        }

        public DataPage(byte[] buffer, int offset) : base(buffer, offset)
        {
            // Only with a nonzero offset is a header read, from buffer position 0. With offset 0,
            // Header stays null.
            if (offset != 0)
            {
                _header = new PageHeader(buffer, 0);
            }
        }

        public int FindIndexForFirstDataBlock(bool align)
        {
            return 0;
        }

        // Start searching from this index to see which samples
        // are present on this page. Some might have been cut off.
        public int FindIndexFromTimestamp(ulong starttime)
        {
            // The result is the offset of the last non-sequence segment whose sample starts at or
            // before starttime, or -1 if there is none.
            int index = 0;
            int result = -1;
            while (index < Length)
            {
                Segment segment = new Segment(Data, index);
                // A zero-size segment ends the scan with -1, even when an earlier match was found.
                if (!segment.IsValid)
                {
                    return -1;
                }
                if (!segment.IsSequence)
                {
                    // The sample header follows the 16-byte segment header directly.
                    Sample sample = new Sample(Data, index + Segment.Length);
                    if (sample.Start <= starttime) result = index;
                }
                index += segment.Size;
            }
            return result;
        }
    }
}
