/*
 * Parses query-style text of key=value pairs joined by ampersands into a dictionary, and splits
 * one value on commas into a list of file names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Dramevan.Storage
{
    public class Parameters
    {
        private Dictionary<string, string> _keyValues = new Dictionary<string, string>();

        public Dictionary<string, string> KeyValues { get { return _keyValues; } }
        
        public Parameters(string text)
        {
            _Build(text);
        }

        public Parameters(Uri uri)
        {
            string q = uri.Query;
            // Uri.Query includes the leading question mark, which is dropped before parsing.
            _Build(q.Length > 0 ? q.Substring(1) : q);
        }

        private void _Build(string text)
        {
            string[] pars = text.Split(new char[] { '&' });
            foreach (string s in pars)
            {
                // Only the first equals sign splits, so "a=b=c" gives key "a" with value "b=c".
                // Parts without an equals sign are ignored, and a repeated key makes
                // Dictionary.Add throw.
                int i = s.IndexOf('=');
                if (i != -1)
                {
                    _keyValues.Add(s.Substring(0, i), s.Substring(i + 1));
                }
            }
        }

        public string[] Files(string name)
        {
            List<string> l = new List<string>();
            string v = _keyValues[name];
            foreach (string s in v.Split(new char[] {','}))
            {
                l.Add(s);
            }
            return l.ToArray();
        }
    }
}
