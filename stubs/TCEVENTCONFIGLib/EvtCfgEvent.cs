// Replacement for the event configuration library (TCEVENTCONFIGLib), written for this program:
// an event of a source with its messages and doc links.

using System;
using System.Collections.Generic;

namespace TCEVENTCONFIGLib
{
    /// <summary>
    /// An event. Created detached; AddEvent puts it into a source.
    /// </summary>
    public class EvtCfgEvent : IEvtCfgEvent
    {
        // Cursors of the message list: GetFirst/NextMessage and GetFirst/NextFormatString.
        private const int MessageCursor = 0;
        private const int FormatCursor = 1;

        private int id;
        private int eventClass;
        private int priority;
        private int mustConfirm;
        private object parent;
        private readonly LangTextList messages = new LangTextList(2);
        private readonly ItemList<EvtCfgDocLink> links = new ItemList<EvtCfgDocLink>(1);

        public EvtCfgEvent()
        {
        }

        /// <summary>
        /// The event id. Within a source it must be unique (EVTCFGERR_ID_IN_USE).
        /// </summary>
        public int Id
        {
            get { return id; }
            set
            {
                if (value == id)
                    return;
                EvtCfgSource src = OwnerSource;
                if (src != null && src.FindOtherEvent(value, this) != null)
                    throw EvtCfgError.Make(EVTCFG_ERRORS.EVTCFGERR_ID_IN_USE, "Event id " + value + " is already in use in source " + src.Id + ".");
                id = value;
                Edited();
            }
        }

        public int Class
        {
            get { return eventClass; }
            set
            {
                if (value == eventClass)
                    return;
                eventClass = value;
                Edited();
            }
        }

        public int Priority
        {
            get { return priority; }
            set
            {
                if (value == priority)
                    return;
                priority = value;
                Edited();
            }
        }

        public int MustConfirm
        {
            get { return mustConfirm; }
            set
            {
                if (value == mustConfirm)
                    return;
                mustConfirm = value;
                Edited();
            }
        }

        /// <summary>
        /// The source the event was added to, null for a new or copied event.
        /// </summary>
        public object Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        /// <summary>
        /// The message in the language; throws when the event has none in it.
        /// </summary>
        public string get_MsgString(int langId)
        {
            string msg;
            if (!messages.TryGet(langId, out msg))
                throw EvtCfgError.Make(EVTCFG_ERRORS.EVTCFGERR_NOT_FOUND, "Event " + id + " has no message for language " + langId + ".");
            return msg;
        }

        /// <summary>
        /// Sets the message in the language. A null message leaves the language as it is.
        /// </summary>
        public void set_MsgString(int langId, string pVal)
        {
            if (messages.Set(langId, pVal))
                Edited();
        }

        /// <summary>
        /// Removes the message in the language; ArgumentException when there is none.
        /// </summary>
        public void RemoveMessage(int langId)
        {
            if (!messages.Remove(langId))
                throw new ArgumentException("Event " + id + " has no message for language " + langId + ".", "langId");
            Edited();
        }

        /// <summary>
        /// Starts the message cursor: the language id of the first message, -1 and null when none.
        /// </summary>
        public int GetFirstMessage(out string pMessage)
        {
            return messages.First(MessageCursor, out pMessage);
        }

        /// <summary>
        /// Moves the message cursor on: the language id of the next message, -1 and null after the
        /// last.
        /// </summary>
        public int GetNextMessage(ref string pMessage)
        {
            return messages.Next(MessageCursor, out pMessage);
        }

        /// <summary>
        /// The same as GetFirstMessage, with a cursor of its own.
        /// </summary>
        public int GetFirstFormatString(ref string pFormat)
        {
            return messages.First(FormatCursor, out pFormat);
        }

        /// <summary>
        /// The same as GetNextMessage, with a cursor of its own.
        /// </summary>
        public int GetNextFormatString(ref string pFormat)
        {
            return messages.Next(FormatCursor, out pFormat);
        }

        /// <summary>
        /// The first message, null when the event has none.
        /// </summary>
        public string GetDefaultMessage()
        {
            return messages.FirstText();
        }

        /// <summary>
        /// Adds a doc link and makes the event its parent. Its name must be unused in the event.
        /// </summary>
        public void AddDocLink(EvtCfgDocLink pLink)
        {
            if (pLink == null)
                throw new ArgumentNullException("pLink");
            if (pLink.OwnerEvent != null)
                throw new ArgumentException("The doc link already belongs to an event; add a copy of it.", "pLink");
            if (IndexOfLink(pLink.Name) >= 0)
                throw EvtCfgError.Make(EVTCFG_ERRORS.EVTCFGERR_NAME_IN_USE, "Event " + id + " already has a doc link named \"" + pLink.Name + "\".");
            links.Add(pLink);
            pLink.Parent = this;
            Notify(EvtCfgChange.LinkNew, pLink);
        }

        /// <summary>
        /// Removes the doc link, found as the same object or else by its name. The removed link
        /// keeps this event as Parent.
        /// </summary>
        public void RemoveDocLink(EvtCfgDocLink pLink)
        {
            if (pLink == null)
                throw new ArgumentNullException("pLink");
            int i = links.FindIndex(delegate(EvtCfgDocLink l) { return ReferenceEquals(l, pLink); });
            if (i < 0)
                i = IndexOfLink(pLink.Name);
            if (i < 0)
                throw EvtCfgError.Make(EVTCFG_ERRORS.EVTCFGERR_NOT_FOUND, "Event " + id + " has no doc link named \"" + pLink.Name + "\".");
            EvtCfgDocLink removed = links[i];
            EvtConfiguration cfg = OwnerConfiguration;
            links.RemoveAt(i);
            if (cfg != null)
                cfg.ItemChanged(EvtCfgChange.LinkDelete, removed);
        }

        /// <summary>
        /// The doc link with the name; throws when there is none.
        /// </summary>
        public EvtCfgDocLink GetDocLink(string name)
        {
            int i = IndexOfLink(name);
            if (i < 0)
                throw EvtCfgError.Make(EVTCFG_ERRORS.EVTCFGERR_NOT_FOUND, "Event " + id + " has no doc link named \"" + name + "\".");
            return links[i];
        }

        /// <summary>
        /// Starts the doc link cursor. Throws, with an empty message, when there is no link.
        /// </summary>
        public EvtCfgDocLink GetFirstDocLink()
        {
            EvtCfgDocLink link;
            if (!links.First(0, out link))
                throw EvtCfgError.NoMoreItems();
            return link;
        }

        /// <summary>
        /// Moves the doc link cursor on. Throws, with an empty message, past the last link.
        /// </summary>
        public EvtCfgDocLink GetNextDocLink()
        {
            EvtCfgDocLink link;
            if (!links.Next(0, out link))
                throw EvtCfgError.NoMoreItems();
            return link;
        }

        /// <summary>
        /// The doc links as they are now; the cursor is not used.
        /// </summary>
        public IEnumerable<EvtCfgDocLink> EnumDocLinks()
        {
            return links.ToArray();
        }

        public int DocLinkCount
        {
            get { return links.Count; }
        }

        /// <summary>
        /// A detached copy with class, priority, confirmation, messages and doc links. deep is not
        /// looked at.
        /// </summary>
        public EvtCfgEvent CopyTo(int deep)
        {
            EvtCfgEvent copy = new EvtCfgEventClass();
            copy.id = id;
            copy.eventClass = eventClass;
            copy.priority = priority;
            copy.mustConfirm = mustConfirm;
            copy.messages.CopyFrom(messages);
            foreach (EvtCfgDocLink link in links.ToArray())
            {
                EvtCfgDocLink linkCopy = link.CopyTo();
                linkCopy.Parent = copy;
                copy.links.Add(linkCopy);
            }
            return copy;
        }

        /// <summary>
        /// A detached copy with class, priority, confirmation, messages and doc links.
        /// </summary>
        public EvtCfgEvent CopyTo(EvtCfgCopyMode mode)
        {
            return CopyTo((int)mode);
        }

        /// <summary>
        /// Issuing an event needs the event logger of the PLC runtime; here it has no effect.
        /// </summary>
        public void Issue()
        {
        }

        /// <summary>
        /// Locking is for multi-user use and has no effect here.
        /// </summary>
        public void LockObj(int @lock, int wait)
        {
        }

        /// <summary>
        /// The source that holds this event, null when none does.
        /// </summary>
        internal EvtCfgSource OwnerSource
        {
            get
            {
                EvtCfgSource src = parent as EvtCfgSource;
                return src != null && src.ContainsEvent(this) ? src : null;
            }
        }

        /// <summary>
        /// The configuration that holds this event through its source, null when none does.
        /// </summary>
        internal EvtConfiguration OwnerConfiguration
        {
            get
            {
                EvtCfgSource src = OwnerSource;
                return src != null ? src.OwnerConfiguration : null;
            }
        }

        internal bool ContainsLink(EvtCfgDocLink link)
        {
            return links.FindIndex(delegate(EvtCfgDocLink l) { return ReferenceEquals(l, link); }) >= 0;
        }

        /// <summary>
        /// Another doc link of the event with the name, null when there is none.
        /// </summary>
        internal EvtCfgDocLink FindOtherLink(string name, EvtCfgDocLink except)
        {
            foreach (EvtCfgDocLink link in links.ToArray())
            {
                if (string.Equals(link.Name, name, StringComparison.Ordinal) && !ReferenceEquals(link, except))
                    return link;
            }
            return null;
        }

        /// <summary>
        /// The messages in order, without moving the message cursors.
        /// </summary>
        internal KeyValuePair<int, string>[] Messages
        {
            get { return messages.ToArray(); }
        }

        /// <summary>
        /// Reports a change of something in the event to its configuration, if it has one.
        /// </summary>
        internal void Notify(EvtCfgChange change, object item)
        {
            EvtConfiguration cfg = OwnerConfiguration;
            if (cfg != null)
                cfg.ItemChanged(change, item);
        }

        private void Edited()
        {
            Notify(EvtCfgChange.EventEdit, this);
        }

        private int IndexOfLink(string name)
        {
            return links.FindIndex(delegate(EvtCfgDocLink l) { return string.Equals(l.Name, name, StringComparison.Ordinal); });
        }
    }

    /// <summary>
    /// The creatable class of the event.
    /// </summary>
    public class EvtCfgEventClass : EvtCfgEvent
    {
    }
}
