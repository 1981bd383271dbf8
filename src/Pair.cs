/*
 * A mutable two-value holder, which SegmentDataBuffer uses to pair a copied byte array with its
 * file position.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;


namespace Dramevan.Storage
{
    public class Pair<T, U>
    {
        public Pair() { }

        public Pair(T first, U second)
        {
            First = first;
            Second = second;
        }

        public T First { get; set; }
        public U Second { get; set; }
    }
}
