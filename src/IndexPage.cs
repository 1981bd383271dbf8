/*
 * Parses an index page buffer into stream descriptions and a timestamp-to-page table, then answers
 * which data page covers a given time. Initialize reads the FileDescription at the offset and
 * walks the segments after it. A segment whose stream number is not yet known becomes a
 * StreamDescription. A segment for a known stream is read as a run of 16-byte IndexEntry records.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;


namespace Dramevan.Storage
{
    // An index page contains stream descriptions and 
    // page pointers for timestamps
    public class IndexPage
    {
        private List<StreamDescription> _streamDescriptions = new List<StreamDescription>();
        private List<KeyValuePair<ulong, int>> _timeStampsToPage = new List<KeyValuePair<ulong, int>>();
        private FileDescription _fileDescription;
        private ulong _firstTimeStamp;
        private ulong _lastTimeStamp;
        private int _numDataPages;

        public FileDescription FileDescription { get { return _fileDescription; } }
        public List<StreamDescription> StreamDescriptions { get { return _streamDescriptions; } }
        public ulong FirstTimeStamp { get { return _firstTimeStamp; } }
        public ulong LastTimeStamp { get { return _lastTimeStamp; } }
        public int NumberOfDataPages { get { return _numDataPages; } }

        public IndexPage(byte[] buffer, int offset)
        {
            PageHeader header = new PageHeader(buffer, 0);
            Initialize(buffer, offset);
        }

        private void Initialize(byte[] buffer, int offset)
        {
            bool firstTimestamp = false;
            _fileDescription = new FileDescription(buffer, offset);

            // Segments start after the 4096-byte file description, and bounds ends the walk once a
            // full 16-byte segment header no longer fits.
            int index = FileDescription.Length + offset;
            int bounds = buffer.Length - Segment.Length;
            while (index < bounds)
            {
                Segment segment = new Segment(buffer, index);
                if (!segment.IsValid)
                {
                    // A zero-size segment ends parsing and keeps whatever was collected so far.
                    return;
                }
                // The first segment seen for each stream number is taken as that stream's
                // description.
                if (IsStreamNumberUnknown(segment.Stream))
                {
                    // First segment is always a stream description
                    _streamDescriptions.Add(new StreamDescription(buffer, index + Segment.Length, segment));
                    index += segment.Size;
                    continue;
                }
                // Second segment is an index page
                index += Segment.Length;
                // Entries are read every 16 bytes across DataSize. The first entry sets
                // FirstTimeStamp, and each entry overwrites LastTimeStamp and NumberOfDataPages,
                // so both end with the last entry's values.
                for (int i = index; i < index + segment.DataSize; i += IndexEntry.Length)
                {
                    IndexEntry indexEntry = new IndexEntry(buffer, i);
                    if (!firstTimestamp)
                    {
                        _firstTimeStamp = indexEntry.Timestamp;
                        firstTimestamp = true;
                    }
                    _lastTimeStamp = indexEntry.Timestamp;
                    _timeStampsToPage.Add(new KeyValuePair<ulong, int>(indexEntry.Timestamp, indexEntry.PageNumber));
                    _numDataPages = indexEntry.PageNumber;
                }
                // With the header step above, this advances by the segment's full size to the next
                // segment.
                index += segment.Size - Segment.Length;
            }
        }

        private bool IsStreamNumberUnknown(uint streamNumber)
        {
            foreach (StreamDescription description in _streamDescriptions)
            {
                if (description.StreamNumber == streamNumber)
                {
                    return false;
                }
            }
            return true;
        }

        // Starttime needs to be within timespan for this index page
        public int FindPagenumberFromTimestamp(ulong starttime)
        {
            // A time outside the first-to-last range returns 0, which Position.JumpToFileAndPage
            // treats as not found.
            if (starttime < _firstTimeStamp ||
                starttime > _lastTimeStamp)
                return 0;
            int pageNumber = 0;
            // Pairs are kept in read order, so this returns the page of the last entry at or below
            // starttime. For example, entries (100,1), (200,2), (300,3) with starttime 250 give
            // page 2.
            foreach (KeyValuePair<ulong, int> kv in _timeStampsToPage)
            {
                if (kv.Key > starttime)
                {
                    break;
                }
                pageNumber = kv.Value;
            }
            return pageNumber;
        }
    }
}
