/*
 * Static byte and page-number utilities: fixed lengths, copying a sub-array out of a buffer,
 * building runs of consecutive page numbers, and turning page lists into comma-separated text such
 * as RequestState's debug output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Text;

namespace Dramevan.Storage
{
    public class Helper
    {
        public static int GuidLength { get { return 16; } }

        public static int KiloByte { get { return 1024; } }

        public static byte[] Slice(byte[] buffer, int offset, int length)
        {
            // Only the upper bound is checked, so offset 10 with length 8 on a 16-byte buffer
            // throws, because 18 exceeds 16.
            if (offset + length > buffer.Length)
            {
                throw new ArgumentException("Outside buffer range");
            }
            byte[] result = new byte[length];
            Buffer.BlockCopy(buffer, offset, result, 0, length);
            return result;
        }

        public static int[] CreatePageRange(int start, int count)
        {
            List<int> result = new List<int>();

            // For start 5 and count 3 the result is {5, 6, 7}, and a count of zero or less gives
            // an empty array.
            for (int i = start; i < count + start; i++)
            {
                result.Add(i);
            }
            return result.ToArray();
        }

        public static string PageRange(int[] pages)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < pages.Length; i++)
            {
                sb.AppendFormat("{0}", pages[i]);
                // A separator follows every element except the last, so {3, 4} becomes "3,4" and
                // an empty array gives an empty string.
                if (i < pages.Length - 1)
                {
                    sb.Append(",");
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Gives the same text as PageRange(CreatePageRange(start, count)) but never builds the
        /// array.
        /// </summary>
        public static string PageRange(int start, int count)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = start; i < start + count; i++)
            {
                sb.AppendFormat("{0}", i);
                if (i < start + count - 1)
                {
                    sb.Append(",");
                }
            }
            return sb.ToString();
        }
    }
}
