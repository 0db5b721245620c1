// Replacement for the event configuration library (TCEVENTCONFIGLib), written for this program:
// an event source with its names, other ids and events.

using System;
using System.Collections.Generic;

namespace TCEVENTCONFIGLib
{
    /// <summary>
    /// An event source. Created detached; AddSource puts it into a configuration.
    /// </summary>
    public class EvtCfgSource : IEvtCfgSource
    {
        private int id;
        private object parent;
        private readonly LangTextList names = new LangTextList(1);
        private readonly ItemList<EvtCfgEvent> events = new ItemList<EvtCfgEvent>(1);
        private int[] otherIds = new int[0];

        public EvtCfgSource()
        {
        }

        /// <summary>
        /// The source id. Within a configuration it must be unique (EVTCFGERR_ID_IN_USE).
        /// </summary>
        public int Id
        {
            get { return id; }
            set
            {
                if (value == id)
                    return;
                EvtConfiguration cfg = OwnerConfiguration;
                if (cfg != null && cfg.FindOtherSource(value, this) != null)
                    throw EvtCfgError.Make(EVTCFG_ERRORS.EVTCFGERR_ID_IN_USE, "Source id " + value + " is already in use.");
                id = value;
                Edited();
            }
        }

        /// <summary>
        /// The configuration the source was added to, null for a new or copied source.
        /// </summary>
        public object Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        /// <summary>
        /// The name in the language; throws when the source has none in it.
        /// </summary>
        public string get_Name(int langId)
        {
            string name;
            if (!names.TryGet(langId, out name))
                throw EvtCfgError.Make(EVTCFG_ERRORS.EVTCFGERR_NOT_FOUND, "Source " + id + " has no name for language " + langId + ".");
            return name;
        }

        /// <summary>
        /// Sets the name in the language. A null name leaves the language as it is.
        /// </summary>
        public void set_Name(int langId, string pVal)
        {
            if (names.Set(langId, pVal))
                Edited();
        }

        public void RemoveName(int langId)
        {
            if (!names.Remove(langId))
                throw new ArgumentException("Source " + id + " has no name for language " + langId + ".", "langId");
            Edited();
        }

        /// <summary>
        /// Starts the name cursor: the language id of the first name, -1 and null when none.
        /// </summary>
        public int GetFirstName(out string pName)
        {
            return names.First(0, out pName);
        }

        /// <summary>
        /// Moves the name cursor on: the language id of the next name, -1 and null after the last.
        /// </summary>
        public int GetNextName(ref string pName)
        {
            return names.Next(0, out pName);
        }

        /// <summary>
        /// The first name, null when the source has none.
        /// </summary>
        public string GetDefaultName()
        {
            return names.FirstText();
        }

        /// <summary>
        /// Adds an event and makes the source its parent. Its id must be unused in the source.
        /// </summary>
        public void AddEvent(EvtCfgEvent pEvent)
        {
            if (pEvent == null)
                throw new ArgumentNullException("pEvent");
            if (pEvent.OwnerSource != null)
                throw new ArgumentException("The event already belongs to a source; add a copy of it.", "pEvent");
            if (IndexOfEvent(pEvent.Id) >= 0)
                throw EvtCfgError.Make(EVTCFG_ERRORS.EVTCFGERR_ID_IN_USE, "Event id " + pEvent.Id + " is already in use in source " + id + ".");
            events.Add(pEvent);
            pEvent.Parent = this;
            Notify(EvtCfgChange.EventNew, pEvent);
        }

        /// <summary>
        /// Removes the event with the id. The removed event keeps this source as Parent.
        /// </summary>
        public void RemoveEvent(int nId)
        {
            int i = IndexOfEvent(nId);
            if (i < 0)
                throw EvtCfgError.Make(EVTCFG_ERRORS.EVTCFGERR_NOT_FOUND, "Source " + id + " has no event with id " + nId + ".");
            EvtCfgEvent evt = events[i];
            EvtConfiguration cfg = OwnerConfiguration;
            events.RemoveAt(i);
            if (cfg != null)
                cfg.ItemChanged(EvtCfgChange.EventDelete, evt);
        }

        /// <summary>
        /// The event with the id, null when there is none.
        /// </summary>
        public EvtCfgEvent GetEvent(int nId)
        {
            int i = IndexOfEvent(nId);
            return i >= 0 ? events[i] : null;
        }

        /// <summary>
        /// Starts the event cursor. Throws, with an empty message, when there is no event.
        /// </summary>
        public EvtCfgEvent GetFirstEvent()
        {
            EvtCfgEvent evt;
            if (!events.First(0, out evt))
                throw EvtCfgError.NoMoreItems();
            return evt;
        }

        /// <summary>
        /// Moves the event cursor on. Throws, with an empty message, past the last event.
        /// </summary>
        public EvtCfgEvent GetNextEvent()
        {
            EvtCfgEvent evt;
            if (!events.Next(0, out evt))
                throw EvtCfgError.NoMoreItems();
            return evt;
        }

        /// <summary>
        /// The events as they are now; the cursor is not used.
        /// </summary>
        public IEnumerable<EvtCfgEvent> EnumEvents()
        {
            return events.ToArray();
        }

        public int EventCount
        {
            get { return events.Count; }
        }

        /// <summary>
        /// One above the highest event id in use, 0 when the source has no event.
        /// </summary>
        public int NextFreeEventId
        {
            get
            {
                if (events.Count == 0)
                    return 0;
                int max = int.MinValue;
                foreach (EvtCfgEvent evt in events.ToArray())
                    max = Math.Max(max, evt.Id);
                return max + 1;
            }
        }

        /// <summary>
        /// Further ids of the source. None of them may be the id of another source of the
        /// configuration (EVTCFGERR_OTHERID). Get and set work on copies.
        /// </summary>
        public int[] OtherIDs
        {
            get { return (int[])otherIds.Clone(); }
            set
            {
                int[] ids = value == null ? new int[0] : (int[])value.Clone();
                EvtConfiguration cfg = OwnerConfiguration;
                if (cfg != null)
                {
                    foreach (int other in ids)
                    {
                        if (cfg.FindOtherSource(other, this) != null)
                            throw EvtCfgError.Make(EVTCFG_ERRORS.EVTCFGERR_OTHERID, "Id " + other + " is the id of another source.");
                    }
                }
                if (SameIds(ids, otherIds))
                    return;
                otherIds = ids;
                Edited();
            }
        }

        /// <summary>
        /// A detached copy with the names, other ids and all events. deep is not looked at.
        /// </summary>
        public EvtCfgSource CopyTo(int deep)
        {
            EvtCfgSource copy = new EvtCfgSourceClass();
            copy.id = id;
            copy.names.CopyFrom(names);
            copy.otherIds = (int[])otherIds.Clone();
            foreach (EvtCfgEvent evt in events.ToArray())
            {
                EvtCfgEvent evtCopy = evt.CopyTo(deep);
                evtCopy.Parent = copy;
                copy.events.Add(evtCopy);
            }
            return copy;
        }

        /// <summary>
        /// A detached copy with the names, other ids and all events.
        /// </summary>
        public EvtCfgSource CopyTo(EvtCfgCopyMode mode)
        {
            return CopyTo((int)mode);
        }

        /// <summary>
        /// Locking is for multi-user use and has no effect here.
        /// </summary>
        public void LockObj(int @lock, int wait)
        {
        }

        /// <summary>
        /// The configuration that holds this source, null when none does.
        /// </summary>
        internal EvtConfiguration OwnerConfiguration
        {
            get
            {
                EvtConfiguration cfg = parent as EvtConfiguration;
                return cfg != null && cfg.ContainsSource(this) ? cfg : null;
            }
        }

        internal bool ContainsEvent(EvtCfgEvent evt)
        {
            return events.FindIndex(delegate(EvtCfgEvent e) { return ReferenceEquals(e, evt); }) >= 0;
        }

        /// <summary>
        /// Another event of the source with the id, null when there is none.
        /// </summary>
        internal EvtCfgEvent FindOtherEvent(int nId, EvtCfgEvent except)
        {
            foreach (EvtCfgEvent evt in events.ToArray())
            {
                if (evt.Id == nId && !ReferenceEquals(evt, except))
                    return evt;
            }
            return null;
        }

        /// <summary>
        /// The names in order, without moving the name cursor.
        /// </summary>
        internal KeyValuePair<int, string>[] Names
        {
            get { return names.ToArray(); }
        }

        /// <summary>
        /// Reports a change of something in the source to its configuration, if it has one.
        /// </summary>
        internal void Notify(EvtCfgChange change, object item)
        {
            EvtConfiguration cfg = OwnerConfiguration;
            if (cfg != null)
                cfg.ItemChanged(change, item);
        }

        private void Edited()
        {
            Notify(EvtCfgChange.SourceEdit, this);
        }

        private int IndexOfEvent(int nId)
        {
            return events.FindIndex(delegate(EvtCfgEvent e) { return e.Id == nId; });
        }

        private static bool SameIds(int[] a, int[] b)
        {
            if (a.Length != b.Length)
                return false;
            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] != b[i])
                    return false;
            }
            return true;
        }
    }

    /// <summary>
    /// The creatable class of the source.
    /// </summary>
    public class EvtCfgSourceClass : EvtCfgSource
    {
    }
}
