using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using TCEVENTCONFIGLib;

namespace Privalix.TwinCAT.VS.Editors.EventConfigurationEditor
{
    /// <summary>
    /// Configuration of an event source for TwinCAT Event Logging.
    /// </summary>
    public class EvtCfgSourceNET : IComparable, INotifyPropertyChanged
    {
        #region Private Member Variables

        private EvtConfigurationNET _cfg;

        private EvtCfgSource _src;

        /// <summary>
        /// Events, which is implements the iterator function for a foreach loop.
        /// </summary>
        /// <returns>Each loop round the handle to an event source.</returns>
        public IEnumerable<EvtCfgEventNET> EnumEvents()
        {
            // The loop ends at the first null, which GetFirstEvent and GetNextEvent return when the
            // source has no further event or the call into it throws.
            for (EvtCfgEventNET evt = GetFirstEvent(); evt != null; evt = GetNextEvent())
                yield return evt;
        }
        #endregion Private Member Variables

        #region Public Members

        /// <summary>
        /// Getter of the member <i><b>_cfg</b></i>.
        /// </summary>
        public EvtConfigurationNET Config
        {
            get
            {
                return _cfg;
            }
        }

        /// <summary>
        /// Indicates whether the event source is valid.
        /// </summary>
        public bool IsValid
        {
            get
            {
                // All three checks are needed: the wrapper can exist without a configuration or
                // source, and a source can be removed from the configuration while this wrapper
                // still holds it.
                return _cfg != null &&_src!=null && _cfg.HasSource(_src.Id);
            }
        }

        /// <summary>
        /// The argument is cast with "as", so comparing with null or with another type throws a
        /// NullReferenceException instead of returning a result.
        /// </summary>
        public int CompareTo(object obj)
        {
            EvtCfgSourceNET Other = obj as EvtCfgSourceNET;
            // Sources are ordered and compared by ID alone, so two wrappers around different
            // source objects with the same ID count as equal.
            return Id.CompareTo(Other.Id);
        }
        public override bool Equals(object obj)
        {
            // The type check keeps Equals from reaching CompareTo with an object that cannot be
            // cast.
            if (!(obj is EvtCfgSourceNET))
                return false;
            return this.CompareTo(obj) == 0;
        }

        public override int GetHashCode()
        {
            // XOR of a value with itself is always zero, so every source gets hash code 0; hashed
            // collections still work, but every source lands in the same bucket.
            return this.Id.GetHashCode() ^ this.Id.GetHashCode();
        }
        /// <summary>
        /// Creates an event source with a given ID and returns it.
        /// </summary>
        /// <param name="cfg">The configuration.</param>
        /// <param name="Id">The ID of the event source.</param>
        /// <returns>The class <i><b>EvtCfgSourceNET</b></i> of the created event source.</returns>
        public static EvtCfgSourceNET Create(EvtConfigurationNET cfg, int Id)
        {
            // Create only builds a detached source with the given ID; nothing here adds it to the
            // configuration, so IsValid stays false until that happens elsewhere.
            EvtCfgSource src = new EvtCfgSourceClass();
            src.Id = Id;
            // Passing true raises the "Create" notification, but no handler can be attached yet
            // during construction, so nobody receives it.
            return new EvtCfgSourceNET(cfg,src,true);
        }

        /// <summary>
        /// Init an instance of class <i><b>EvtCfgSourceNET</b></i>.
        /// </summary>
        /// <param name="src">A handle to an event source.</param>
        public EvtCfgSourceNET(EvtCfgSource src)
        {
            // The parent of the source is cast to the configuration type; a source with no parent,
            // or a parent of another type, throws here.
            init(new EvtConfigurationNET((EvtConfiguration)src.Parent), src, false);
        }

        /// <summary>
        /// Init an instance of class <i><b>EvtCfgSourceNET</b></i>.
        /// </summary>
        /// <param name="cfg">Configuration to which th source belongs.</param>
        /// <param name="Id">Event source ID.</param>
        public EvtCfgSourceNET(EvtConfigurationNET cfg, int Id)
        {
            // With a null configuration, the new empty source object stays in place and _cfg stays
            // null, so members that use _cfg throw later.
            _src = new EvtCfgSourceClass();
            if (cfg != null)
            {
                _cfg = cfg;
                // If the configuration has no source with this ID, GetSourceBase may leave _src
                // null; the Id getter then falls back to the configuration's next free source ID.
                _src = cfg.GetSourceBase(Id);
            }
        }
        
        /// <summary>
        /// Init an instance of class <i><b>EvtCfgSourceNET</b></i>.
        /// </summary>
        /// <param name="cfg">Configuration to which th source belongs.</param>
        /// <param name="src">The event source.</param>
        public EvtCfgSourceNET(EvtConfigurationNET cfg, EvtCfgSource src)
        {
            init(cfg, src, false);
        }

        /// <summary>
        /// Init an instance of class <i><b>EvtCfgSourceNET</b></i>.
        /// </summary>
        /// <param name="cfg">The configuration.</param>
        /// <param name="src">The event source.</param>
        /// <param name="created">Flag, which indicates that the event source has been added newly.</param>
        public EvtCfgSourceNET(EvtConfigurationNET cfg, EvtCfgSource src, bool created)
        {
            init(cfg, src, created);
        }
        
        /// <summary>
        /// Init an instance of class <i><b>EvtCfgSourceNET</b></i>.
        /// </summary>
        /// <param name="cfg">The configuration.</param>
        /// <param name="src">The event source.</param>
        /// <param name="created">Flag, which indicates that the event source has been added newly.</param>
        public void init(EvtConfigurationNET cfg, EvtCfgSource src, bool created)
        {
            // As in the ID constructor, a null configuration leaves an empty detached source in
            // place and ignores the source argument.
            _src = new EvtCfgSourceClass();
            if (cfg != null)
            {
                _cfg = cfg;
                _src = src;
                // The notification only fires when a configuration is given, and a handler can
                // only be attached after the constructor has returned.
                if (created)
                    NotifyPropertyChanged("Create");
            }
        }
        /// <summary>
        /// Getter/ Setter of the ID of the event source.
        /// </summary>
        public int Id
        {
            get
            {
                // A null source is treated as a source that has not been configured yet, so the ID
                // shown is the one it would get; this needs _cfg to be set.
                if (_src == null)
                    return _cfg.NextFreeSourceId; // it is a new one to configure
                return _src.Id;
            }
            set
            {
                // An ID the component rejects, for example one already in use, is shown as a
                // dialog and the old ID is kept; the caller is not told.
                try
                {
                    _src.Id = value;
                }
                catch (Exception ex)
                {
                    ErrorMessageHandler.Show(ex);
                }
            }
        }


        /// <summary>
        /// The function creates a copy (clone) of an event source with all credentials configured. 
        /// Note: There isn't a corresponding dispatch method on the server side. 
        /// The function must be used if a copy of an object is needed.
        /// </summary>
        /// <param name="deep">If <paramref name="deep"/> is 1 all belonging events are copied too.</param>
        /// <returns>The clone instance or a null reference of the configuration source as IEvtCfgSource type.</returns>
        public EvtCfgSource CopyTo(int deep)
        {
            try
            {
                return _src.CopyTo(deep);
            }
            catch (Exception ex)
            {
                ErrorMessageHandler.Show(ex);
                return null;
            }
        }
       
        /// <summary>
        /// Gets the first event configured for event source.
        /// </summary>
        /// <returns>The a handle to an event. Null indicates error.</returns>
        EvtCfgEventNET GetFirstEvent()
        {
            try
            {
                EvtCfgEvent evt = _src.GetFirstEvent();
                return evt == null ? null : new EvtCfgEventNET(this, evt);
            }
            catch (Exception ex)
            {
                ErrorMessageHandler.Show(ex);
                return null;
            }
        }

        /// <summary>
        /// Indicates whether the event source has a name a any language.
        /// </summary>
        /// <returns>True if a name has been found, otherwise false.</returns>
        public bool HasNames()
        {
            try
            {
                // A source with no names is detected by a null name, not by the returned language
                // ID.
                string pName = null;
                _src.GetFirstName(out pName);
                return pName !=null;
            }
            catch (Exception)
            {
                return false;
            }

        }
        /// <summary>
        /// Returns the first name of the event source.
        /// </summary>
        /// <param name="pName">First name of the event source. If it is null the function returns -1.</param>
        /// <returns>The language ID. If the value is -1, the event source has no name or another error occurred.</returns>
        public int GetFirstName(out string pName)
        {
            pName = null;
            try
            {
                // pName is set to null first so it has a defined value when the call throws and -1
                // is returned.
                return _src.GetFirstName(out pName);
            }
            catch (Exception ex)
            {
                ErrorMessageHandler.Show(ex);
                return -1;
            }
        }
        /// <summary>
        /// Sets a name of the event source.
        /// </summary>
        /// <param name="langId">Language ID of the message.</param>
        /// <param name="pVal">A valid message.</param>
        /// <returns>True if function succeeded, otherwise false.</returns>
        public bool set_Name(int langId, string pVal)
        {
            try
            {
                _src.set_Name(langId, pVal);
                return true;
            }
            catch (Exception ex)
            {
                ErrorMessageHandler.Show(ex);
                return false;
            }
        }

        /// <summary>
        /// Returns the default name of the event source.
        /// </summary>
        /// <returns>The name if the function succeeded, otherwise null.</returns>
        public string GetDefaultName()
        {
            try
            {
                // Errors here give back null without a dialog, so this can be used for probing.
                return _src.GetDefaultName();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Adds a given event to the event source.
        /// </summary>
        /// <param name="pEvent">The event to add.</param>
        /// <returns>True if function succeeded, otherwise false.</returns>
        public bool AddEvent(EvtCfgEventNET pEvent)
        {
            try
            {
                _src.AddEvent(pEvent.Base);
                // The configuration's event count is kept by this wrapper and only raised after
                // the component has accepted the event; adding the event past this wrapper leaves
                // the count behind.
                _cfg.EventCount = _cfg.EventCount + 1;
                return true;
            }
            catch (Exception ex)
            {
                ErrorMessageHandler.Show(ex);
                return false;
            }
        }

        /// <summary>
        /// Same as the wrapper overload, for a raw component event.
        /// </summary>
        public bool AddEvent(EvtCfgEvent pEvent)
        {
            try
            {
                _src.AddEvent(pEvent);
                _cfg.EventCount = _cfg.EventCount + 1;
                return true;
            }
            catch (Exception ex)
            {
                ErrorMessageHandler.Show(ex);
                return false;
            }
        }

        /// <summary>
        /// Returns the configured name of the event source.
        /// </summary>
        /// <param name="langId">The language ID of the name.</param>
        /// <returns>The name if any name is configured otherwise an empty string. If the function failed an empty string is returned as well.</returns>
        public string get_Name(int langId)
        {
            try
            {
                // A null name and any error both come back as an empty string, so callers cannot
                // tell a missing name from a failed lookup.
                string strRes = _src.get_Name(langId);
                if (strRes == null)
                    strRes = "";
                return strRes;
            } catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Gets the next event configured for event source.
        /// </summary>
        /// <returns>The a handle to an event. Null indicates error.</returns>
        EvtCfgEventNET GetNextEvent()
        {
            try
            {
                EvtCfgEvent evt = _src.GetNextEvent();
                return evt == null ? null : new EvtCfgEventNET(this, evt);
            }
            catch (Exception ex)
            {
                ErrorMessageHandler.Show(ex);
                return null;
            }
        }
        /// <summary>
        /// Deletes a name of the event source in the specified language.
        /// </summary>
        /// <param name="langId">Language ID of the name to delete.</param>
        /// <returns>True if function succeeded, otherwise false.</returns>
        public bool RemoveName(int langId)
        {
            try
            {
                _src.RemoveName(langId);
                return true;
            }
            catch (Exception ex)
            {
                ErrorMessageHandler.Show(ex);
                return false;
            }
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
                _src.LockObj(@lock, wait);
            }
            catch (Exception ex)
            {
                ErrorMessageHandler.Show(ex);
            }
        }

        /// <summary>
        /// Gets the next name of the event source.
        /// </summary>
        /// <param name="pName">The name at the given language ID.</param>
        /// <returns>If the value is -1 the end of names is reached otherwise the function has succeeded and the pName is valid.</returns>
        public int GetNextName(out string pName)
        {
            pName = null;
            try
            {
               // The end of the names is detected by a null name, and this is mapped to -1
               // whatever language ID the component returned.
               int LangId = _src.GetNextName(ref pName);
               if (pName == null)
                    return -1;
               return LangId;
            }
            catch (Exception ex)
            {
                ErrorMessageHandler.Show(ex);
                return -1;
            }
        }

        /// <summary>
        /// Getter of the property <i><b>EventCount</b></i>.
        /// </summary>
        /// <returns>The number of configured events.</returns>
        public int EventCount
        {
            get
            {
                return _src.EventCount;
            }
        }
        /// <summary>
        /// Gets a event configured for the given ID.
        /// </summary>
        /// <param name="nId">The ID of the event.</param>
        /// <returns>If the function has succeeded the base class of a valid event otherwise a null reference.</returns>
        public EvtCfgEvent GetEventBase(int nId)
        {
            try
            {
                return _src.GetEvent(nId);
            }
            catch (Exception ex)
            {
                ErrorMessageHandler.Show(ex);
                return null;
            }
        }
        /// <summary>
        /// Gets a event configured for the given ID.
        /// </summary>
        /// <param name="nId">The ID of the event.</param>
        /// <returns>If the function has succeeded the wrapper class of a valid event otherwise a null reference.</returns>
        public EvtCfgEventNET GetEvent(int nId)
        {
            try
            {
                // This only throws if the constructor fails; an unknown ID gives a new detached
                // event with that ID, not null.
                return new EvtCfgEventNET(this, nId);
            }
            catch (Exception ex)
            {
                ErrorMessageHandler.Show(ex);
                return null;
            }
        }

        /// <summary>
        /// Indicates whether the event source has an event with given ID.
        /// </summary>
        /// <param name="nId">The id of the event to explore.</param>
        /// <returns>True if an event with given id has been found otherwise false.</returns>
        public bool HasEvent(int nId)
        {
            try
            {
                // A missing event may come back as null or as an exception; both count as "not
                // found", and no dialog is shown.
                return _src.GetEvent(nId) != null;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Getter/ Setter of the parent object.
        /// <para><i><b>Getter</b></i></para>
        /// <returns>
        /// Gets the parent of the event source. If the parent can't be obtained a null reference is returned.
        /// </returns>
        /// <para><i><b>Setter</b></i></para>
        /// </summary>
        public Object Parent
        {
            get
            {
                try
                {
                    return _src.Parent;
                }
                catch (Exception ex)
                {
                    ErrorMessageHandler.Show(ex);
                    return null;
                }
            }
            set
            {
                // Unlike the getter, the setter is not guarded, so component errors reach the
                // caller.
                _src.Parent = value;
            }
        }

        /// <summary>
        /// Removes an event from the event source.
        /// </summary>
        /// <param name="nId">ID of the event to delete.</param>
        public void RemoveEvent(int nId)
        {
            try
            {
                _src.RemoveEvent(nId);
                // The count only goes down after the component has removed the event, so a failed
                // removal leaves the count as it was.
                _cfg.EventCount = _cfg.EventCount - 1;
            }
            catch (Exception ex)
            {
                ErrorMessageHandler.Show(ex);
            }
        }

        /// <summary>
        /// Removes an event from the event source.
        /// </summary>
        /// <param name="nId">ID of the event to delete.</param>
        /// <returns>True if function succeeded, otherwise false.</returns>
        public bool RemoveEventNET(int nId)
        {
            try
            {
                _src.RemoveEvent(nId);
                _cfg.EventCount = _cfg.EventCount - 1;
                return true;
            }
            catch (Exception ex)
            {
                ErrorMessageHandler.Show(ex);
                return false;
            }
        }

        /// <summary>
        /// Getter of the property <i><b>NextFreeEventId</b></i>.
        /// </summary>
        public int NextFreeEventId
        {
            get
            {
                return _src.NextFreeEventId;
            }
        }

        /// <summary>
        /// Getter/ Setter of the property <i><b>OtherIDs</b></i>.
        /// </summary>
        public Array OtherIDs
        {
            get
            { 
                return _src.OtherIDs;
            }
            set
            {
                // The value must really be an int[]; any other Array throws an
                // InvalidCastException here, and the notification is then not raised.
                _src.OtherIDs = (int[])value;
                NotifyPropertyChanged("OtherIDs");
            }
        }
        #endregion Public Members

        #region public Eventhandler

        /// <summary>
        /// Sends a broadcast message.
        /// </summary>
        /// <param name="name">The name of the property that changed.</param>
        void NotifyPropertyChanged(String name)
        {
            // Copying the handler to a local first is needed if handlers can be removed on another
            // thread between the check and the call.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Sent whenever the value of a property changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        /// <summary>
        /// Getter/ Setter of the property <i><b>_src</b></i>.
        /// </summary>
        public EvtCfgSource Base
        {
            get
            {
                return _src;
            }
            set
            {
                // Replacing the base object does not raise PropertyChanged and does not check that
                // it belongs to _cfg.
                _src = value;
            }
        }
    }
}
