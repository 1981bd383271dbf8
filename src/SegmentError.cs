/*
 * An exception type carrying an optional message and no state beyond its base Exception.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Dramevan.Storage
{
    public class SegmentError : Exception
    {
        public SegmentError() { }

        public SegmentError(string message)
            : base(message) { }
    }
}
