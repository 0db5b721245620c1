// Replacement for the event configuration library (TCEVENTCONFIGLib), written for this program:
// the interfaces of the configuration, its sources, events and doc links.

using System.Collections.Generic;

namespace TCEVENTCONFIGLib
{
    /// <summary>
    /// An event configuration: a list of event sources.
    /// </summary>
    public interface IEvtConfiguration
    {
        EvtCfgSource GetSource(int id);
        void AddSource(EvtCfgSource src);
        void RemoveSource(int id);
        void ClearConfig();
        void GetConfigSize(out int nSources, out int nEvents, out int nDocLinks);
        int NextFreeSourceId { get; }
        EvtCfgSource GetFirstSource();
        EvtCfgSource GetNextSource();
        IEnumerable<EvtCfgSource> EnumSources();
    }

    /// <summary>
    /// An event source: an id, names per language, other ids and a list of events.
    /// </summary>
    public interface IEvtCfgSource
    {
        int Id { get; set; }
        object Parent { get; set; }
        string get_Name(int langId);
        void set_Name(int langId, string pVal);
        void RemoveName(int langId);
        int GetFirstName(out string pName);
        int GetNextName(ref string pName);
        string GetDefaultName();
        void AddEvent(EvtCfgEvent pEvent);
        void RemoveEvent(int nId);
        EvtCfgEvent GetEvent(int nId);
        EvtCfgEvent GetFirstEvent();
        EvtCfgEvent GetNextEvent();
        IEnumerable<EvtCfgEvent> EnumEvents();
        int EventCount { get; }
        int NextFreeEventId { get; }
        int[] OtherIDs { get; set; }
        EvtCfgSource CopyTo(int deep);
        EvtCfgSource CopyTo(EvtCfgCopyMode mode);
        void LockObj(int @lock, int wait);
    }

    /// <summary>
    /// An event of a source: id, class, priority, confirmation, messages per language and doc
    /// links.
    /// </summary>
    public interface IEvtCfgEvent
    {
        int Id { get; set; }
        int Class { get; set; }
        int Priority { get; set; }
        int MustConfirm { get; set; }
        object Parent { get; set; }
        string get_MsgString(int langId);
        void set_MsgString(int langId, string pVal);
        void RemoveMessage(int langId);
        int GetFirstMessage(out string pMessage);
        int GetNextMessage(ref string pMessage);
        int GetFirstFormatString(ref string pFormat);
        int GetNextFormatString(ref string pFormat);
        string GetDefaultMessage();
        void AddDocLink(EvtCfgDocLink pLink);
        void RemoveDocLink(EvtCfgDocLink pLink);
        EvtCfgDocLink GetDocLink(string name);
        EvtCfgDocLink GetFirstDocLink();
        EvtCfgDocLink GetNextDocLink();
        IEnumerable<EvtCfgDocLink> EnumDocLinks();
        int DocLinkCount { get; }
        EvtCfgEvent CopyTo(int deep);
        EvtCfgEvent CopyTo(EvtCfgCopyMode mode);
        void Issue();
        void LockObj(int @lock, int wait);
    }

    /// <summary>
    /// A documentation link of an event: a name and URLs per language.
    /// </summary>
    public interface IEvtCfgDocLink
    {
        string Name { get; set; }
        object Parent { get; set; }
        string get_Link(int langId);
        void set_Link(int langId, string pVal);
        void RemoveLink(int langId);
        int GetFirstLink(ref string pLink);
        int GetNextLink(ref string pLink);
        int LinkCount { get; }
        EvtCfgDocLink CopyTo();
    }
}
