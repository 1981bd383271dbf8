/*
 * Reads the file-level header at a buffer offset, which is a 16-byte GUID type followed by a
 * 32-bit page size.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;


namespace Dramevan.Storage
{
    public class FileDescription
    {
        private uint _pageSize;
        private Guid _type = Guid.Empty;

        public FileDescription(byte[] buffer, int offset)
        {
            _type = new Guid(Helper.Slice(buffer, offset, Helper.GuidLength));
            _pageSize = BitConverter.ToUInt32(buffer, offset + Helper.GuidLength);
        }

        /// <summary>
        /// The record takes 4096 bytes even though only 20 are read, and IndexPage skips this whole
        /// length before it parses segments.
        /// </summary>
        public static int Length { get { return Helper.KiloByte * 4; } }

        public Guid Type { get { return _type; } }

        public uint PageSize { get { return _pageSize; } }
    }
}
