/*
 * Event data carrying the single repository item an event refers to.
 */
using System;

namespace PELDATRA.Channels
{
    public class RepositoryEventArgs<T> :
        EventArgs
    {
        public readonly T Item;

        public RepositoryEventArgs(T item)
        {
            Item = item;
        }
    }
}
