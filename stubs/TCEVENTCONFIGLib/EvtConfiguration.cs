// Replacement for the event configuration library (TCEVENTCONFIGLib), written for this program:
// the configuration, which holds the event sources and reports their changes.

using System;
using System.Collections.Generic;
using System.Threading;

namespace TCEVENTCONFIGLib
{
    /// <summary>
    /// Handler of the change events of a configuration; item is the source, event or doc link
    /// concerned.
    /// </summary>
    public delegate void EvtCfgChangeEventHandler(object item);

    /// <summary>
    /// The kinds of change a configuration reports for its items.
    /// </summary>
    internal enum EvtCfgChange
    {
        SourceNew,
        SourceEdit,
        SourceDelete,
        EventNew,
        EventEdit,
        EventDelete,
        LinkNew,
        LinkEdit,
        LinkDelete,
    }

    /// <summary>
    /// An event configuration: the event sources, ordered as they were added.
    /// </summary>
    public class EvtConfiguration : IEvtConfiguration
    {
        private readonly ItemList<EvtCfgSource> sources = new ItemList<EvtCfgSource>(1);

        /// <summary>
        /// Raised for a source added to the configuration.
        /// </summary>
        public event EvtCfgChangeEventHandler SourceNew;
        /// <summary>
        /// Raised when the id, a name or the other ids of a source of the configuration change.
        /// </summary>
        public event EvtCfgChangeEventHandler SourceEdit;
        /// <summary>
        /// Raised for a source removed from the configuration.
        /// </summary>
        public event EvtCfgChangeEventHandler SourceDelete;
        /// <summary>
        /// Raised for an event added to a source of the configuration.
        /// </summary>
        public event EvtCfgChangeEventHandler EventNew;
        /// <summary>
        /// Raised when the id, class, priority, confirmation or a message of an event changes.
        /// </summary>
        public event EvtCfgChangeEventHandler EventEdit;
        /// <summary>
        /// Raised for an event removed from its source; its Parent is still that source.
        /// </summary>
        public event EvtCfgChangeEventHandler EventDelete;
        /// <summary>
        /// Raised for a doc link added to an event of the configuration.
        /// </summary>
        public event EvtCfgChangeEventHandler LinkNew;
        /// <summary>
        /// Raised when the name or a URL of a doc link changes.
        /// </summary>
        public event EvtCfgChangeEventHandler LinkEdit;
        /// <summary>
        /// Raised for a doc link removed from its event; its Parent is still that event.
        /// </summary>
        public event EvtCfgChangeEventHandler LinkDelete;

        /// <summary>
        /// Raised at once after every change of the configuration or of anything in it, including
        /// ClearConfig and loading from a file.
        /// </summary>
        public event EventHandler Changed;

        public EvtConfiguration()
        {
        }

        /// <summary>
        /// The source with the id, null when there is none.
        /// </summary>
        public EvtCfgSource GetSource(int id)
        {
            int i = IndexOfSource(id);
            return i >= 0 ? sources[i] : null;
        }

        /// <summary>
        /// Adds a source and makes the configuration its parent. Its id must not be in use.
        /// </summary>
        public void AddSource(EvtCfgSource src)
        {
            if (src == null)
                throw new ArgumentNullException("src");
            if (src.OwnerConfiguration != null)
                throw new ArgumentException("The source already belongs to a configuration; add a copy of it.", "src");
            if (IndexOfSource(src.Id) >= 0)
                throw EvtCfgError.Make(EVTCFG_ERRORS.EVTCFGERR_ID_IN_USE, "Source id " + src.Id + " is already in use.");
            sources.Add(src);
            src.Parent = this;
            ItemChanged(EvtCfgChange.SourceNew, src);
        }

        /// <summary>
        /// Removes the source with the id. The removed source keeps this configuration as Parent.
        /// </summary>
        public void RemoveSource(int id)
        {
            int i = IndexOfSource(id);
            if (i < 0)
                throw EvtCfgError.Make(EVTCFG_ERRORS.EVTCFGERR_NOT_FOUND, "There is no source with id " + id + ".");
            EvtCfgSource src = sources[i];
            sources.RemoveAt(i);
            ItemChanged(EvtCfgChange.SourceDelete, src);
        }

        /// <summary>
        /// Removes every source. Only Changed is raised.
        /// </summary>
        public void ClearConfig()
        {
            sources.Clear();
            OnChanged();
        }

        /// <summary>
        /// Counts the sources, their events and the doc links of those events.
        /// </summary>
        public void GetConfigSize(out int nSources, out int nEvents, out int nDocLinks)
        {
            nSources = sources.Count;
            nEvents = 0;
            nDocLinks = 0;
            foreach (EvtCfgSource src in sources.ToArray())
            {
                nEvents += src.EventCount;
                foreach (EvtCfgEvent evt in src.EnumEvents())
                    nDocLinks += evt.DocLinkCount;
            }
        }

        /// <summary>
        /// One above the highest id in use, own ids and other ids, 0 when there is no source.
        /// </summary>
        public int NextFreeSourceId
        {
            get
            {
                if (sources.Count == 0)
                    return 0;
                int max = int.MinValue;
                foreach (EvtCfgSource src in sources.ToArray())
                {
                    max = Math.Max(max, src.Id);
                    foreach (int other in src.OtherIDs)
                        max = Math.Max(max, other);
                }
                return max + 1;
            }
        }

        /// <summary>
        /// Starts the source cursor. Throws, with an empty message, when there is no source.
        /// </summary>
        public EvtCfgSource GetFirstSource()
        {
            EvtCfgSource src;
            if (!sources.First(0, out src))
                throw EvtCfgError.NoMoreItems();
            return src;
        }

        /// <summary>
        /// Moves the source cursor on. Throws, with an empty message, past the last source.
        /// </summary>
        public EvtCfgSource GetNextSource()
        {
            EvtCfgSource src;
            if (!sources.Next(0, out src))
                throw EvtCfgError.NoMoreItems();
            return src;
        }

        /// <summary>
        /// The sources as they are now; the cursor is not used.
        /// </summary>
        public IEnumerable<EvtCfgSource> EnumSources()
        {
            return sources.ToArray();
        }

        internal bool ContainsSource(EvtCfgSource src)
        {
            return sources.FindIndex(delegate(EvtCfgSource s) { return ReferenceEquals(s, src); }) >= 0;
        }

        /// <summary>
        /// Another source of the configuration with the id, null when there is none.
        /// </summary>
        internal EvtCfgSource FindOtherSource(int id, EvtCfgSource except)
        {
            foreach (EvtCfgSource src in sources.ToArray())
            {
                if (src.Id == id && !ReferenceEquals(src, except))
                    return src;
            }
            return null;
        }

        /// <summary>
        /// Replaces the content with the given detached sources (read from a file). Only Changed
        /// is raised.
        /// </summary>
        internal void ReplaceSources(IList<EvtCfgSource> loaded)
        {
            sources.Clear();
            foreach (EvtCfgSource src in loaded)
            {
                sources.Add(src);
                src.Parent = this;
            }
            OnChanged();
        }

        private int IndexOfSource(int id)
        {
            return sources.FindIndex(delegate(EvtCfgSource s) { return s.Id == id; });
        }

        /// <summary>
        /// Reports a change of an item of the configuration: Changed at once, then the item event,
        /// posted to the current SynchronizationContext when there is one. The posted delegate
        /// calls the handlers attached when it runs.
        /// </summary>
        internal void ItemChanged(EvtCfgChange change, object item)
        {
            OnChanged();
            SynchronizationContext context = SynchronizationContext.Current;
            if (context != null)
            {
                try
                {
                    context.Post(delegate(object state) { RaiseItemEvent(change, item); }, null);
                    return;
                }
                catch (InvalidOperationException)
                {
                    // The context can no longer post (its window is gone); deliver at once.
                }
            }
            RaiseItemEvent(change, item);
        }

        private void RaiseItemEvent(EvtCfgChange change, object item)
        {
            EvtCfgChangeEventHandler handler = null;
            switch (change)
            {
                case EvtCfgChange.SourceNew: handler = SourceNew; break;
                case EvtCfgChange.SourceEdit: handler = SourceEdit; break;
                case EvtCfgChange.SourceDelete: handler = SourceDelete; break;
                case EvtCfgChange.EventNew: handler = EventNew; break;
                case EvtCfgChange.EventEdit: handler = EventEdit; break;
                case EvtCfgChange.EventDelete: handler = EventDelete; break;
                case EvtCfgChange.LinkNew: handler = LinkNew; break;
                case EvtCfgChange.LinkEdit: handler = LinkEdit; break;
                case EvtCfgChange.LinkDelete: handler = LinkDelete; break;
            }
            if (handler != null)
                handler(item);
        }

        private void OnChanged()
        {
            EventHandler handler = Changed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The creatable class of the configuration.
    /// </summary>
    public class EvtConfigurationClass : EvtConfiguration
    {
    }
}
