using System;

namespace FarsiLibrary.Win
{
    /// <summary>
    /// Carries the kind of change made to a tab item.
    /// </summary>
    public class TabStripItemChangedEventArgs : EventArgs
    {
        public TabStripItemChangedEventArgs(FATabStripItemChangeTypes changeType)
        {
            ChangeType = changeType;
        }

        public FATabStripItemChangeTypes ChangeType { get; private set; }
    }
}
