/*
 * Tracks an ordered list of file ids, each paired with an IndexPage that stays null until a caller
 * sets CurrentIndexPage, and a pointer to the current file. Each move steps the pointer, and
 * UpdatePos then either records the new file id or clamps the pointer back into range, returning
 * whether a file was there. JumpToFileAndPage combines these moves with each file's timestamp
 * lookup to find the file and data page for a start time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace Dramevan.Storage
{
    // Keeps track of the file to read and for LiveView a position to continue reading from
    public class Position
    {
        private List<KeyValuePair<string, IndexPage>> _files = new List<KeyValuePair<string, IndexPage>>();
        private string _currentFileId = "";
        private int _filePointer = 0;
        /// <summary>
        /// Defaults to 512 KB, that is 524288 bytes, and is only stored and returned here.
        /// </summary>
        private uint _pageSize = 512 * 1024;

        public ulong LastStartTime { get; set; }

        public Position(string[] fileIds)
        {
            if (fileIds == null || fileIds.Length == 0)
            {
                throw new ArgumentException("No files specified");
            }
            for (int i = 0; i < fileIds.Length; i++)
            {
                _files.Add(new KeyValuePair<string, IndexPage>(fileIds[i], null));
            }
            _currentFileId = fileIds[_filePointer];
        }

        public string CurrentFileId
        {
            get
            {
                if (!HasFiles)
                {
                    throw new ArgumentException(string.Format(
                        "No current fileId for index {0} ( {1} )",
                            _filePointer, _currentFileId));
                }
                return _currentFileId;
            }
        }
        public bool IsFirstFile { get { return _filePointer == 0; } }

        public IndexPage CurrentIndexPage
        {
            get
            {
                if (!HasFiles)
                {
                    throw new ArgumentException(string.Format(
                        "No current fileId for index {0} ( {1} )",
                            _filePointer, _currentFileId));
                }
                return _files[_filePointer].Value;
            }
            set
            {
                _files[_filePointer] = new KeyValuePair<string, IndexPage>(_currentFileId, value);
            }
        }

        /// <summary>
        /// A failed move clamps the pointer back into range, and the constructor rejects an empty
        /// list, so this stays true between calls.
        /// </summary>
        public bool HasFiles { get { return _filePointer >= 0 && _filePointer < _files.Count; } }

        public uint PageSize
        {
            get { return _pageSize; }
            set { _pageSize = value; }
        }

        // This one will move forward and backward until it reaches the end
        // or finds the corresponding page for this timestamp. Returns pagenumber
        // and updates the newStartTimeStamp
        public int JumpToFileAndPage(ref ulong newStartTimeStamp)
        {
            bool stopLooping = false;
            // The direction is fixed once, from the current page's range on entry. A time inside
            // that range sets neither flag, so the loop body runs once.
            bool jumpForward  = newStartTimeStamp > CurrentIndexPage.LastTimeStamp;
            bool jumpBackward = newStartTimeStamp < CurrentIndexPage.FirstTimeStamp;
            int pageNumber = 0;
            do
            {
                if (jumpForward)
                {
                    // Moving past the last file ends the search with the page number found so far,
                    // which is 0 on the first pass.
                    stopLooping = MoveForward();
                    if (!stopLooping)
                        break;
                }
                else if (jumpBackward)
                {
                    // A failed move back is clamped to file 0, and the start time becomes that
                    // file's first timestamp, so a request that is too early lands at the start of
                    // the earliest file.
                    stopLooping = MoveBackward();
                    if (!stopLooping)
                    {
                        if (CurrentIndexPage != null)
                            newStartTimeStamp = CurrentIndexPage.FirstTimeStamp;
                    }
                }
                // A file whose IndexPage has not been assigned stops the search.
                if (CurrentIndexPage == null)
                {
                    break;
                }
                pageNumber = CurrentIndexPage.FindPagenumberFromTimestamp(newStartTimeStamp);
                if (pageNumber == 0)
                {
                    // When jumping forward into a gap before this file, the time moves up to its
                    // first timestamp. For example, a request for 500 when the file covers 600 to
                    // 900 becomes 600.
                    if (jumpForward && newStartTimeStamp < CurrentIndexPage.FirstTimeStamp)
                    {
                        newStartTimeStamp = CurrentIndexPage.FirstTimeStamp;
                        pageNumber = CurrentIndexPage.FindPagenumberFromTimestamp(newStartTimeStamp);
                    }
                    else if (jumpBackward && newStartTimeStamp > CurrentIndexPage.LastTimeStamp)
                    {
                        // When jumping backward into a gap after this file, the search steps
                        // forward again and starts at the next file's first timestamp.
                        stopLooping = MoveForward();
                        newStartTimeStamp = CurrentIndexPage.FirstTimeStamp;
                        pageNumber = CurrentIndexPage.FindPagenumberFromTimestamp(newStartTimeStamp);
                    }
                }
            } while (pageNumber == 0 && (jumpForward || jumpBackward));
            return pageNumber;
        }

        public bool MoveBackward()
        {
            _filePointer--;
            return UpdatePos();
        }

        public bool MoveForward()
        {
            _filePointer++;
            return UpdatePos();
        }

        public bool MoveToNextFile()
        {
            _filePointer++;
            return UpdatePos();
        }

        public void Reset()
        {
            _filePointer = 0;
            UpdatePos();
        }

        // Will return false if there is no file at the new position
        private bool UpdatePos()
        {
            bool hasFiles = HasFiles;
            if (hasFiles)
            {
                _currentFileId = _files[_filePointer].Key;
            }
            else if (_filePointer < 0)
            {
                _filePointer = 0;
            }
            else if (_filePointer >= _files.Count)
            {
                _filePointer = _files.Count - 1;
            }
            return hasFiles;
        }
    }
}
