// Replacement for the event configuration library (TCEVENTCONFIGLib), written for this program:
// a documentation link of an event with its URLs per language.

using System;
using System.Collections.Generic;

namespace TCEVENTCONFIGLib
{
    /// <summary>
    /// A doc link. Created detached; AddDocLink puts it into an event.
    /// </summary>
    public class EvtCfgDocLink : IEvtCfgDocLink
    {
        private string name = "";
        private object parent;
        private readonly LangTextList urls = new LangTextList(1);

        public EvtCfgDocLink()
        {
        }

        /// <summary>
        /// The name, unique among the links of the event (EVTCFGERR_NAME_IN_USE). Null counts as
        /// the empty name.
        /// </summary>
        public string Name
        {
            get { return name; }
            set
            {
                string newName = value ?? "";
                if (string.Equals(newName, name, StringComparison.Ordinal))
                    return;
                EvtCfgEvent evt = OwnerEvent;
                if (evt != null && evt.FindOtherLink(newName, this) != null)
                    throw EvtCfgError.Make(EVTCFG_ERRORS.EVTCFGERR_NAME_IN_USE, "The event already has a doc link named \"" + newName + "\".");
                name = newName;
                Edited();
            }
        }

        /// <summary>
        /// The event the link was added to, null for a new or copied link.
        /// </summary>
        public object Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        /// <summary>
        /// The URL in the language; throws when the link has none in it.
        /// </summary>
        public string get_Link(int langId)
        {
            string url;
            if (!urls.TryGet(langId, out url))
                throw EvtCfgError.Make(EVTCFG_ERRORS.EVTCFGERR_NOT_FOUND, "Doc link \"" + name + "\" has no URL for language " + langId + ".");
            return url;
        }

        /// <summary>
        /// Sets the URL in the language. A null URL leaves the language as it is.
        /// </summary>
        public void set_Link(int langId, string pVal)
        {
            if (urls.Set(langId, pVal))
                Edited();
        }

        public void RemoveLink(int langId)
        {
            if (!urls.Remove(langId))
                throw new ArgumentException("Doc link \"" + name + "\" has no URL for language " + langId + ".", "langId");
            Edited();
        }

        /// <summary>
        /// Starts the URL cursor: the language id of the first URL, -1 and null when none.
        /// </summary>
        public int GetFirstLink(ref string pLink)
        {
            return urls.First(0, out pLink);
        }

        /// <summary>
        /// Moves the URL cursor on: the language id of the next URL, -1 and null after the last.
        /// </summary>
        public int GetNextLink(ref string pLink)
        {
            return urls.Next(0, out pLink);
        }

        public int LinkCount
        {
            get { return urls.Count; }
        }

        /// <summary>
        /// A detached copy with the name and all URLs.
        /// </summary>
        public EvtCfgDocLink CopyTo()
        {
            EvtCfgDocLink copy = new EvtCfgDocLinkClass();
            copy.name = name;
            copy.urls.CopyFrom(urls);
            return copy;
        }

        /// <summary>
        /// The event that holds this link, null when none does.
        /// </summary>
        internal EvtCfgEvent OwnerEvent
        {
            get
            {
                EvtCfgEvent evt = parent as EvtCfgEvent;
                return evt != null && evt.ContainsLink(this) ? evt : null;
            }
        }

        /// <summary>
        /// The URLs in order, without moving the URL cursor.
        /// </summary>
        internal KeyValuePair<int, string>[] Urls
        {
            get { return urls.ToArray(); }
        }

        private void Edited()
        {
            EvtCfgEvent evt = OwnerEvent;
            if (evt != null)
                evt.Notify(EvtCfgChange.LinkEdit, this);
        }
    }

    /// <summary>
    /// The creatable class of the doc link.
    /// </summary>
    public class EvtCfgDocLinkClass : EvtCfgDocLink
    {
    }
}
