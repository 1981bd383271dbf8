using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Dramevan.Storage
{
    // Keeps track of page requests that have been sent
    public class RequestState
    {
        /// <summary>
        /// Every member guards _pages with _locking. Count and CanRequestMore return a snapshot
        /// that can be stale by the time the caller acts.
        /// </summary>
        private Queue<int> _pages = new Queue<int>();
        private object _locking = new object();
        private int _lastPageNumber;
        private int _sessionId;

        // We will send a couple of page requests at the time
        public static int Capacity { get { return 6; } }
        public int Count
        {
            get
            {
                int count;
                lock (_locking)
                {
                    count = _pages.Count;
                }
                return count;
            }
        }

        // Only send new requests if we have enough room to read it all in
        // Server last sent will not be set, because when we have enough room
        // in the queue and we are waiting for the response in the file. Then
        // the limit is exceeded
        public bool CanRequestMore
        {
            get
            {
                int count;
                lock (_locking)
                {
                    count = _pages.Count;
                }
                // New requests are allowed only once the whole previous batch is dequeued, not
                // when the count drops below Capacity.
                return count == 0;
            }
        }

        public int LastPageNumber { get { return _lastPageNumber; } }

        /// <summary>
        /// Replaces the whole batch and the session. LastPageNumber becomes the last element, and
        /// with an empty array it keeps its previous value.
        /// </summary>
        public void Initialize(int[] pages, int sessionId)
        {
            lock (_locking)
            {
                _sessionId = sessionId;
                _pages.Clear();
                foreach (int page in pages)
                {
                    _pages.Enqueue(page);
                    _lastPageNumber = page;
                }
            }
        }

        /// <summary>
        /// Removes the oldest request whatever its page number. An empty queue is left unchanged.
        /// </summary>
        public void Dequeue()
        {
            lock (_locking)
            {
                if (_pages.Count > 0)
                {
                    _pages.Dequeue();
                }
            }
        }

        // Return true if we have requested this page, otherwise false
        public bool IsPagePresent(int sessionId, int pageId)
        {
            lock (_locking)
            {
                // A response from another session never matches, even when the page number is
                // queued.
                if (sessionId != _sessionId)
                {
                    return false;
                }
                foreach (int page in _pages)
                {
                    if (page == pageId)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public void Debug()
        {
            lock (_locking)
            {
                System.Diagnostics.Debug.WriteLine(string.Format("SessionId {0} Pages {1}",
                    _sessionId, Helper.PageRange(_pages.ToArray())));
            }
        }
    }
}
