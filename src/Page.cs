/*
 * Holds a private copy of a buffer from a given offset to its end, with Data returning that copy
 * and Length its size.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;


namespace Dramevan.Storage
{
    // A page of storage data
    public class Page
    {
        private byte[] _data;

        public Page(byte[] buffer, int offset)
        {
            // An offset equal to the buffer length gives an empty page.
            _data = new byte[buffer.Length - offset];
            Buffer.BlockCopy(buffer, offset, _data, 0, buffer.Length - offset);
        }

        public byte[] Data
        {
            get { return _data; }
        }

        public int Length
        {
            get { return _data.Length; }
        }
    }
}
