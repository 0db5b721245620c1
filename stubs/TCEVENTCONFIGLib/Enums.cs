// Replacement for the event configuration library (TCEVENTCONFIGLib), written for this program:
// the error codes, the item types of the configuration tree and the copy modes.

namespace TCEVENTCONFIGLib
{
    /// <summary>
    /// Error codes of the library. They are the HRESULT of the COMException the library throws, so
    /// ErrorMessageHandler can translate them.
    /// </summary>
    public enum EVTCFG_ERRORS
    {
        /// <summary>The id is already used by another source, or by another event of the source.</summary>
        EVTCFGERR_ID_IN_USE = unchecked((int)0x80040201),
        /// <summary>A resource path could not be resolved.</summary>
        EVTCFGERR_RESOURCEPATH = unchecked((int)0x80040202),
        /// <summary>A configuration could not be read from or written to a file.</summary>
        EVTCFGERR_DOM_NOTPERSIST = unchecked((int)0x80040203),
        /// <summary>An other id is the id of another source of the configuration.</summary>
        EVTCFGERR_OTHERID = unchecked((int)0x80040204),
        /// <summary>The operation is not available outside the framework mode.</summary>
        EVTCFGERR_NOT_ALLOWED_IN_NON_FRAMEWORK_MODE = unchecked((int)0x80040205),
        /// <summary>The requested item does not exist.</summary>
        EVTCFGERR_NOT_FOUND = unchecked((int)0x80040206),
        /// <summary>Another doc link of the event already has the name.</summary>
        EVTCFGERR_NAME_IN_USE = unchecked((int)0x80040207),
        /// <summary>An enumeration has passed its last item (thrown with an empty message).</summary>
        EVTCFGERR_NO_MORE_ITEMS = unchecked((int)0x80040208),
        /// <summary>A configuration file could not be opened or handed to the event logger.</summary>
        EVTCFGERR_FILE = unchecked((int)0x80040209),
    }

    /// <summary>
    /// The kinds of node in the configuration tree control.
    /// </summary>
    public enum EVTCFGEDITOR_ITEMTYPES
    {
        ITEM_NONE = 0,
        ITEM_ALL = 1,
        ITEM_SOURCE = 2,
        ITEM_SOURCE_NAME = 3,
        ITEM_EVENT_LIST = 4,
        ITEM_EVENT = 5,
        ITEM_MSG_LIST = 6,
        ITEM_MSG = 7,
        ITEM_DOCLINK_LIST = 8,
        ITEM_DOCLINK = 9,
        ITEM_DOCLINK_URL = 10,
    }

    /// <summary>
    /// Copy modes of CopyTo. Every copy is complete (deep) in this library; the mode is accepted
    /// for the callers that pass it.
    /// </summary>
    public enum EvtCfgCopyMode
    {
        Shallow = 0,
        Deep = 1,
    }
}
