using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using TCEVENTCONFIGLib;

namespace Privalix.TwinCAT.VS.Editors.EventConfigurationEditor
{
    /// <summary>
    /// Configuration of an event for TwinCAT Event Logging.
    /// </summary>
    public class EvtCfgEventNET : IComparable, INotifyPropertyChanged
    {
        #region Private data
        private EvtCfgSourceNET _src;
        private EvtCfgEvent _evt;
        #endregion Private data

        #region Public Members
        
        /// <summary>
        /// Indicates whether the event is valid.
        /// </summary>
        public bool IsValid
        {
            get
            {
                // A dangling wrapper is possible, since an event can be removed from its source
                // while still wrapped here.
                return _src!=null&&_evt!=null && _src.HasEvent(_evt.Id);
            }
        }

        /// <summary>
        /// Gives the the configuration of the event.
        /// </summary>
        public EvtConfigurationNET Config
        {
            get
            {
                return _src.Config;
            }
        }

        /// <summary>
        /// Gives the the source the event belong to.
        /// </summary>
        public EvtCfgSourceNET Source
        {
            get
            {
                return _src;
            }
        }

        /// <summary>
        /// The iterator function for enumeration of links belonging to an event.
        /// </summary>
        /// <returns>For each round a document link.</returns>
        public IEnumerable<EvtCfgDocLinkNET> EnumDocLinks()
        {
            for (EvtCfgDocLinkNET doc = GetFirstDocLink(); doc != null; doc = GetNextDocLink())
                yield return doc;
        }
        public int CompareTo(object obj)
        {
            EvtCfgEventNET Other = obj as EvtCfgEventNET;
            // A null or foreign argument throws here. Ordering is by source ID first and event ID
            // second: for example source 1/event 9 comes before source 2/event 1.
            if (Other.SourceId.Equals(this.SourceId))
            {
                return this.Id.CompareTo(Other.Id);
            }
            return this.SourceId.CompareTo(Other.SourceId);
        }
        public override bool Equals(object obj)
        {
            if (!(obj is EvtCfgEventNET))
                return false;
            return this.CompareTo(obj) == 0;
        }

        public override int GetHashCode()
        {
            // This is always 0 for the same reason as in the source class, which keeps hashing
            // consistent with Equals but puts everything in one bucket.
            return this.Id.GetHashCode() ^ this.Id.GetHashCode();
        }

        /// <summary>
        /// The iterator function for enumeration of messages belonging to an event.
        /// </summary>
        /// <returns>For each round a message of language of ID.</returns>
        public IEnumerable<KeyValuePair<int, string>> EnumMessages()
        {
            string msg;
            int langID = GetFirstMessage(out msg);
            // Enumeration stops at language ID -1, which also covers errors, since these show a
            // dialog and return -1.
            while (langID != -1)
            {
                yield return new KeyValuePair<int, string>(langID, msg);
                langID = GetNextMessage(out msg);
            }
        }

        /// <summary>
        /// Init an instance of class <i><b>EvtCfgEventNET</b></i>.
        /// </summary>
        /// <param name="evt">The base class of an event.</param>
        public EvtCfgEventNET(EvtCfgEvent evt)
        {
            // Passing true raises "Create" while the object is still being built, so no listener
            // can receive it.
            init(new EvtCfgSourceNET((EvtCfgSource)evt.Parent), evt, true);
        }

        /// <summary>
        /// Init an instance of class <i><b>EvtCfgEventNET</b></i>.
        /// </summary>
        /// <param name="src">The wrapper class of the event source.</param>
        /// <param name="evt">The base class of the event.</param>
        public EvtCfgEventNET(EvtCfgSourceNET src, EvtCfgEvent evt)
        {
            init(src, evt, true);
        }

        /// <summary>
        /// Init an instance of class <i><b>EvtCfgEventNET</b></i>.
        /// </summary>
        /// <param name="src">The wrapper class of the event source.</param>
        /// <param name="evt">The base class of the event.</param>
        /// <param name="created">Flag, which indicates that the event has been added newly.</param>
        public EvtCfgEventNET(EvtCfgSourceNET src, EvtCfgEvent evt, bool created)
        {
            init(src, evt, created);
        }

        /// <summary>
        /// Init an instance of class <i><b>EvtCfgEventNET</b></i>.
        /// </summary>
        /// <param name="cfg">The wrapper class of the configuration.</param>
        /// <param name="EventId">The ID of the event.</param>
        /// <param name="SourceId">The ID of the event source the event belongs to.</param>
        public EvtCfgEventNET(EvtConfigurationNET cfg, int EventId, int SourceId)
        {
            var src = new EvtCfgSourceNET(cfg,SourceId);
            // This is always true after "new"; an unknown source ID shows up instead as
            // GetEventBase failing with a dialog.
            if (src != null)
            {
                EvtCfgEvent evt = null;
                evt = src.GetEventBase(EventId);
                // A missing event is made as a detached object carrying the ID; it is not added to
                // the source here.
                if (evt == null) // we have to create the new one
                {
                    evt = new EvtCfgEventClass();
                    evt.Id = EventId;
                }
                init(src, evt, true);
            }
        }
        public static EvtCfgEventNET Create(EvtCfgSourceNET src, int EventId)
        {
            EvtCfgEvent evt = null;
            evt = new EvtCfgEventClass();
            evt.Id = EventId;
            return new EvtCfgEventNET(src, evt, true);
        }
        /// <summary>
        /// Init an instance of class <i><b>EvtCfgEventNET</b></i>.
        /// </summary>
        /// <param name="src">The wrapper class of the event source.</param>
        /// <param name="EventId">The ID of the event.</param>
        public EvtCfgEventNET(EvtCfgSourceNET src, int EventId)
        {
            EvtCfgEvent evt = null;
            if (src != null)
            {
                // With a null source, _evt stays null and every member that uses the event then
                // throws.
                evt = src.GetEventBase(EventId);
                if (evt == null) // we have to create the new one
                {
                    evt = new EvtCfgEventClass();
                    evt.Id = EventId;
                }
            }
            init(src, evt, true);
        }
        
        /// <summary>
        /// Init an instance of class <i><b>EvtCfgEventNET</b></i>.
        /// </summary>
        /// <param name="src">The wrapper class of the event source.</param>
        /// <param name="evt">The base class of the event.</param>
        /// <param name="created">Flag, which indicates that the event has been added newly.</param>
        public void init(EvtCfgSourceNET src, EvtCfgEvent evt, bool created)
        {
            _evt = evt;
            _src = src;
            if (created)
                NotifyPropertyChanged("Create");
            return;
        }
        
        /// <summary>
        /// Getter of the ID if the event source the event belongs to.
        /// </summary>
        public int SourceId
        {
            get
            {
                return _src.Id;
            }
        }

        /// <summary>
        /// Gets the format string message for a certain language ID.
        /// </summary>
        /// <param name="langId">Language ID of the message.</param>
        /// <returns>If successful the associated message, otherwise null.</returns>
        public string get_MsgString(int langId)
        {
            try
            {
                return _evt.get_MsgString(langId);
            }
            catch (Exception ex)
            {
                ErrorMessageHandler.Show(ex);
                return null;
            }
        }
        /// <summary>
        /// Indicates whether the configured event has a message for a given language.
        /// </summary>
        /// <param name="langId">The language ID to search for.</param>
        /// <returns>True if the message for given language has been found else false.</returns>
        public bool HasMessage(int langId)
        {
            try
            {
                // Only whether the call throws is checked, so a message that comes back null still
                // counts as present.
                _evt.get_MsgString(langId);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// This method issues the configured event to the event log.
        /// </summary>
        public void Issue()
        {
            try
            {
                _evt.Issue();
            }
            catch (Exception ex)
            {
                ErrorMessageHandler.Show(ex);
            }
        }

        /// <summary>
        /// Getter/ Setter of the property <i><b>Id</b></i>.
        ///<para><i><b>Getter</b></i></para>
        /// <returns>Gets the event id for an event for the containing source.</returns>
        ///<para><i><b>Setter</b></i></para>
        /// <param name="value">Sets the event id for an event for the containing source.</param>
        /// </summary>
        public int Id
        {
            get
            {
                return _evt.Id;
            }
            set
            {
                _evt.Id = value;
                NotifyPropertyChanged("Id");
            }
        }

        /// <summary>
        /// Getter/ Setter of the property <i><b>Priority</b></i>.
        ///<para><i><b>Getter</b></i></para>
        /// <returns>The priority of the event.</returns>
        ///<para><i><b>Setter</b></i></para>
        /// <param name="value">The priority number to assign to the event.</param>
        /// </summary>
        public int Priority
        {
            get
            {
                return _evt.Priority;
            }
            set
            {
                _evt.Priority = value;
                NotifyPropertyChanged("Priority");
            }
        }

        /// <summary>
        /// The function creates a copy (clone) of an event with all credentials configured.
        /// Note: There isn't a corresponding dispatch method on the server side. 
        /// The function must be used if a copy of an object is needed.
        /// </summary>
        /// <param name="deep">If deep is 1 all belonging values are copied too.</param>
        /// <returns>The clone instance or a null reference.</returns>
        public EvtCfgEvent CopyTo(int deep)
        {
            try
            {
                return _evt.CopyTo(deep);
            }
            catch (Exception ex)
            {
                ErrorMessageHandler.Show(ex);
                return null;
            }
        }

        internal bool HasMessages()
        {
            try
            {
                string pMessage = null;
                _evt.GetFirstMessage(out pMessage);
                return pMessage != null;
            }
            catch (Exception)
            {
                return false;
            }
        }
/// <summary>
        /// Finds the first document link configured for the current event.
        /// </summary>
        /// <returns>If the function succeeded and a link has been found returns the link otherwise a null reference.</returns>
        EvtCfgDocLinkNET GetFirstDocLink()
        {
            try
            {
                EvtCfgDocLink doc = _evt.GetFirstDocLink();
                return doc == null ? null : new EvtCfgDocLinkNET(this, doc, false);
            }
            catch (Exception ex)
            {
                ErrorMessageHandler.Show(ex);
                return null;
            }
        }

        /// <summary>
        /// Gets the next format string of the event.
        /// </summary>
        /// <param name="pFormat">The name of the next format string if found, otherwise null.</param>
        /// <returns>The language ID of pFormat. If the value is -1, the event has no name.</returns>
        public int GetNextFormatString(out string pFormat)
        {
            pFormat = null;
            try
            {
                return _evt.GetNextFormatString(ref pFormat);
            }
            catch (Exception ex)
            {
                ErrorMessageHandler.Show(ex);
                return -1;
            }
        }

        /// <summary>
        /// Sets a message of the event in the specified language.
        /// </summary>
        /// <param name="langId">Language ID of the message.</param>
        /// <param name="pVal">A valid message.</param>
        public void set_MsgString(int langId, string pVal)
        {
            try
            {
                _evt.set_MsgString(langId, pVal);
            }
            catch (Exception ex)
            {
                // These assignments only change the local parameters and have no effect on the
                // caller.
                langId = -1;
                pVal = null;
                ErrorMessageHandler.Show(ex);
            }
        }

        /// <summary>
        /// Returns the first format string of the event.
        /// </summary>
        /// <param name="pFormat">The name of the first format string if found, otherwise null.</param>
        /// <returns>The language ID of pFormat. If the value is -1, the event has no name.</returns>
        public int GetFirstFormatString(out string pFormat)
        {
            pFormat = null;
            try
            {
                return _evt.GetFirstFormatString(ref pFormat);
            }
            catch (Exception ex)
            {
                ErrorMessageHandler.Show(ex);
                return -1;
            }
        }

        /// <summary>
        /// Getter of the default message of an event.
        /// <returns>the default message otherwise a null reference, if the message is messing.</returns>
        /// </summary>
        public string GetDefaultMessage()
        {
            try
            {
                return _evt.GetDefaultMessage();
            }
            catch (Exception ex)
            {
                ErrorMessageHandler.Show(ex);
                return null;
            }
        }

        /// <summary>
        /// Removes a documentation link from an event.
        /// </summary>
        /// <param name="pLink">The link to remove.</param>
        /// <returns>True if function succeeded, otherwise false.</returns>
        public bool RemoveDocLink(EvtCfgDocLinkNET pLink)
        {
            try
            {
                _evt.RemoveDocLink(pLink.Base);
                // The configuration's link count is only lowered after the component has accepted
                // the removal.
                _src.Config.DocLinkCount--;
                return true;
            }
            catch (Exception ex)
            {
                ErrorMessageHandler.Show(ex);
                return false;
            }
        }

        /// <summary>
        /// Finds the first message of the event.
        /// </summary>
        /// <param name="pMessage">The message. Null indicates error, typically no more messages.</param>
        /// <returns>The language ID of pMessage. If -1 is returned, pMessage is null or empty.</returns>
        int GetFirstMessage(out string pMessage)
        {
            pMessage = null;
            try
            {
                // The message is set to null first so it has a defined value on the error path
                // that returns -1.
                return _evt.GetFirstMessage(out pMessage);
            }
            catch (Exception ex)
            {
                ErrorMessageHandler.Show(ex);
                return -1;
            }
        }

        /// <summary>
        /// Finds the next message of the event.
        /// </summary>
        /// <param name="pMessage">The message.  Null indicates error, typically no more messages.</param>
        /// <returns>The language ID of pMessage. If -1 is returned, pMessage is null or empty.</returns>
        int GetNextMessage(out string pMessage)
        {
            pMessage = null;
            try
            {
                // The language ID is returned without checking for a null message, unlike
                // GetNextName for sources.
                return _evt.GetNextMessage(ref pMessage);
            }
            catch (Exception ex)
            {
                ErrorMessageHandler.Show(ex);
                return -1;
            }
        }
        /// <summary>
        /// Getter/ Setter of the property <i><b>Class</b></i>.
        ///<para><i><b>Getter</b></i></para>
        /// <returns>The event class for the specified event.</returns>
        ///<para><i><b>Setter</b></i></para>
        /// <param name="value">Configure the event class for the event.</param>
        /// </summary>
        public int Class
        {
            get
            {
                return _evt.Class;
            }
            set
            {
                _evt.Class = value;
                NotifyPropertyChanged("Class");
            }
        }
        /// <summary>
        /// Removes a message from an event with the given language ID.
        /// </summary>
        /// <param name="lcid">Language ID of the message to remove.</param>
        /// <returns>True if function succeeded, otherwise false.</returns>
        public bool RemoveMessage(int lcid)
        {
            try
            {
                _evt.RemoveMessage(lcid);
                return true;
            }
            catch (ArgumentException ex)
            {
                ErrorMessageHandler.Show(ex);
            }
            return false;
        }

        /// <summary>
        /// Locks the object in a multi-user environment. 
        /// It is reserved for internal use.
        /// </summary>
        /// <param name="lock">Lock status to set (1=locked, 0=free, 2=purge lock).</param>
        /// <param name="wait">Determines if this function call is blocking or not.</param>
        public void LockObj(int @lock, int wait)
        {
            try
            {
                _evt.LockObj(@lock, wait);
            }
            catch (Exception ex)
            {
                ErrorMessageHandler.Show(ex);
            }
        }
        /// <summary>
        /// Adds a doc link to an event.
        /// </summary>
        /// <param name="pLink">The new DOC_LINK to add.</param>
        /// <returns>True if function succeeded, otherwise false.</returns>
        public bool AddDocLink(EvtCfgDocLinkNET pLink)
        {
            try
            {
                _evt.AddDocLink(pLink.Base);
                _src.Config.DocLinkCount++;
                return true;
            }
            catch (Exception ex)
            {
                ErrorMessageHandler.Show(ex);
                return false;
            }
        }
        
        /// <summary>
        /// Moves the iterator to the next document link.
        /// </summary>
        /// <returns>If the function succeeded and a DocLink has been found, returns a valid DocLinkNET.</returns>
        EvtCfgDocLinkNET GetNextDocLink()
        {
            try
            {
                EvtCfgDocLink doc = _evt.GetNextDocLink();
                return doc == null ? null : new EvtCfgDocLinkNET(this, doc, false);
            }
            catch (Exception ex)
            {
                ErrorMessageHandler.Show(ex);
                return null;
            }
        }

        /// <summary>
        /// Gets the specified document link for the event.
        /// </summary>
        /// <param name="Name">The tip for certain document link (i.e.:doc\Manual.ppt).</param>
        /// <returns>If the function succeeded and a DockLink has been found returns a wrapper class for the link, otherwise a null reference.</returns>
        public EvtCfgDocLinkNET GetDocLink(string Name)
        {
            try
            {
                // A link that is not found may still give back a wrapper whose base is null,
                // unless the component throws.
                return new EvtCfgDocLinkNET(this, _evt.GetDocLink(Name), false);
            }
            catch (Exception ex)
            {
                ErrorMessageHandler.Show(ex);
                return null;
            }
        }
/// <summary>
        /// Indicates whether the event -configured for the event log- has a document link with given name.
        /// </summary>
        /// <param name="Name">The name of the link to search for in form of a tip for certain document link. 
        /// That means typical entries look like: doc\Manual.ppt.</param>
        /// <returns>True if the document link with given name has been found, otherwise false.</returns>
        public bool HasDocLink(string Name)
        {
            try
            {
                // As with HasMessage, only the absence of an exception decides the result.
                _evt.GetDocLink(Name);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Getter/ Setter of the property <i><b>MustConfirm</b></i>.
        ///<para><i><b>Getter</b></i></para>
        /// <returns>The confirmation setting of the event.</returns>
        ///<para><i><b>Setter</b></i></para>
        /// <param name="value">The confirmation setting to configure for the event.</param>
        /// </summary>
        public int MustConfirm
        {
            get
            {
                return _evt.MustConfirm;
            }
            set
            {
                _evt.MustConfirm = value;
                NotifyPropertyChanged("MustConfirm");
            }
        }

        /// <summary>
        /// Getter of the property <i><b>DocLinkCount</b></i>.
        /// <returns>The number of document  links configured for an event.</returns>
        /// </summary>
        public int DocLinkCount
        {
            get
            {
                return _evt.DocLinkCount;
            }
        }

        /// <summary>
        /// Getter of the property <i><b>_src</b></i>.
        /// <returns>The wrapper class of the event source the event belongs to.</returns>
        /// </summary>
        public EvtCfgSourceNET Parent
        {
            get
            {
                return _src;
            }
        }

        /// <summary>
        /// Getter of the property <i><b>_evt</b></i>.
        /// <returns>The base event.</returns>
        /// </summary>
        public EvtCfgEvent Base
        {
            get
            {
                return _evt;
            }
        }

        #endregion Public Members

        #region public Event handler
        /// <summary>
        /// Send's a broadcast message.
        /// </summary>
        /// <param name="name">The name of the property that changed.</param>
        void NotifyPropertyChanged(String name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Sent whenever the value of a property changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion public Event handler
    }
}
