using System;
using System.IO;

namespace Dramevan.Storage.Example
{
    // Finds the sample at a time in a set of recording files, read from disk
    // in place of the server that the pages came from.
    // Usage: Example "files=FIRST,SECOND&start=TIME"
    public class Program
    {
        public static void Main(string[] args)
        {
            try
            {
                Parameters parameters = new Parameters(args[0]);
                ulong start = ulong.Parse(parameters.KeyValues["start"]);
                Position position = new Position(parameters.Files("files"));
                int pageNumber;
                do
                {
                    if (position.CurrentIndexPage == null)
                    {
                        position.CurrentIndexPage = ReadIndexPage(position);
                    }
                    pageNumber = position.JumpToFileAndPage(ref start);
                } while (pageNumber == 0 && position.CurrentIndexPage == null);

                if (pageNumber == 0)
                {
                    Console.WriteLine("No data found at or after {0}", start);
                    return;
                }
                byte[] buffer = Read(position.CurrentFileId, pageNumber * position.PageSize, position.PageSize);
                DataPage page = new DataPage(buffer, 0);
                int index = page.FindIndexFromTimestamp(start);
                Console.WriteLine("{0}: page {1}, start {2}, segment index {3}", position.CurrentFileId, pageNumber, start, index);
                if (index >= 0)
                {
                    Sample sample = new Sample(page.Data, index + Segment.Length);
                    Console.WriteLine("Sample: start {0}, duration {1}, type {2}, size {3}",
                        sample.Start, sample.Duration, sample.Type, sample.Size);
                }
            }
            catch (ArgumentException e)
            {
                Console.WriteLine(e.Message);
            }
        }

        private static IndexPage ReadIndexPage(Position position)
        {
            string file = position.CurrentFileId;
            FileDescription description = new FileDescription(Read(file, 0, FileDescription.Length), 0);
            position.PageSize = description.PageSize;
            IndexPage index = new IndexPage(Read(file, 0, description.PageSize), 0);
            Console.WriteLine("{0}: type {1}, page size {2}, timestamps {3} to {4}, {5} data pages",
                file, description.Type, description.PageSize, index.FirstTimeStamp, index.LastTimeStamp, index.NumberOfDataPages);
            foreach (StreamDescription stream in index.StreamDescriptions)
            {
                Console.WriteLine("  stream {0}: primary {1}, secondary {2}, {3} bytes private data",
                    stream.StreamNumber, stream.Primary, stream.Secondary, stream.PrivateData.Length);
            }
            return index;
        }

        // Reads count bytes at offset, fewer where the file ends
        private static byte[] Read(string file, long offset, long count)
        {
            using (FileStream stream = File.OpenRead(file))
            {
                byte[] buffer = new byte[Math.Max(0, Math.Min(count, stream.Length - offset))];
                stream.Position = offset;
                stream.ReadExactly(buffer);
                return buffer;
            }
        }
    }
}
