/*
 * Wraps one COM document-link object, which holds a name plus strings stored per language ID,
 * together with the .NET wrapper of the event that owns it. Most calls are passed to the COM
 * object. When that object throws, the error is shown with ErrorMessageHandler and the call
 * returns null, false or -1; HasLinks and HasLink instead return false without a message. Items
 * order and compare equal by name and then by event Id, and IsValid checks that the event still
 * holds this very object under this name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;


namespace Privalix.TwinCAT.VS.Editors.EventConfigurationEditor
{
    public class EvtCfgDocLinkNET : IComparable, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// This event is fired when the Event is changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private TCEVENTCONFIGLib.EvtCfgDocLink _doc;
        private EvtCfgEventNET _evt;
        public bool IsValid
        {
            get
            {
                // False when either field is null, when the event no longer has a link of this
                // name, or when the link it holds under that name is not equal to this wrapper's
                // COM object, for example after a rename or a replacement.
                return _evt != null && _doc != null && _evt.HasDocLink(_doc.Name) && _evt.GetDocLink(_doc.Name).Base.Equals(_doc);
            }
        }

        public EvtConfigurationNET Config
        {
            get
            {
                return _evt.Config;
            }
        }

        // sorted DocLink - Name
        public int CompareTo(object obj)
        {
            // Sorts by name; for equal names the event Ids decide, so links named alike on events
            // 5 and 3 give 5 - 3 = 2, and the one on event 3 sorts first.
            EvtCfgDocLinkNET item = obj as EvtCfgDocLinkNET;
            // sort sub nodes by name and not its actual id
            if (item.Name.Equals(Name))
            {
                return _evt.Id - item._evt.Id;
            }
            return Name.CompareTo(item.Name);
        }

        /// <summary>
        /// Equality means the same name and the same event Id, not the same COM object. Null or
        /// another type is not equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            // The type test has to come first, because CompareTo reads item.Name without checking
            // for null.
            if (!(obj is EvtCfgDocLinkNET))
                return false;
            return CompareTo(obj) == 0;
        }

        public override int GetHashCode()
        {
            return (_evt.Id.ToString() + Name).GetHashCode() ^ (_evt.Id.ToString() + Name).GetHashCode();
        }

        public static EvtCfgDocLinkNET Create(EvtCfgEventNET evt, string name)
        {
            // Builds a new COM link that carries only the name and wraps it with created set, so
            // init raises the "Create" change.
            TCEVENTCONFIGLib.EvtCfgDocLink doc = new TCEVENTCONFIGLib.EvtCfgDocLinkClass();
            doc.Name = name;
            return new EvtCfgDocLinkNET( evt, doc, true );
        }

        public IEnumerable<KeyValuePair<int, string>> EnumLinks()
        {
            string name;
            // Nothing is read until the caller enumerates; pairs come from GetFirstLink and then
            // GetNextLink until either returns -1, which also happens after a COM error, so an
            // error ends the sequence after its message.
            int langID = GetFirstLink(out name);
            while (langID != -1)
            {
                yield return new KeyValuePair<int, string>(langID, name);
                langID = GetNextLink(out name);
            }
        }
        // constructors
        public EvtCfgDocLinkNET(TCEVENTCONFIGLib.EvtCfgDocLink doc)
        {
            // The owning event comes from doc.Parent, so doc must belong to an event; each call
            // makes a new event wrapper.
            init(new EvtCfgEventNET((TCEVENTCONFIGLib.EvtCfgEvent)doc.Parent), doc, false);
        }

        public EvtCfgDocLinkNET(EvtCfgEventNET evt, TCEVENTCONFIGLib.EvtCfgDocLink doc, bool create)
        {
            init(evt, doc, create);
        }

        public EvtCfgDocLinkNET(EvtCfgEventNET evt, string DocLinkName)
        {
            // With a null event both fields stay null and IsValid reads false.
            if (evt != null)
            {
                TCEVENTCONFIGLib.EvtCfgDocLink doc;
                if (!evt.HasDocLink(DocLinkName))
                {// createions of empty items have to be handled by the container Evt
                    // The new COM object only carries the name; it is not added to evt here.
                    doc = new TCEVENTCONFIGLib.EvtCfgDocLinkClass();
                    doc.Name = DocLinkName;
                }
                else
                {
                    doc = evt.GetDocLink(DocLinkName).Base;
                }
                init(evt, doc, false);
            }
        }

        public void init(EvtCfgEventNET evt, TCEVENTCONFIGLib.EvtCfgDocLink doc, bool created)
        {// constructor helper
            _doc = doc;
            _evt = evt;
            // Only a created item raises a "Create" change; the doc-only and name-based
            // constructors pass false.
            if (created)
            {
                NotifyPropertyChanged("Create");
            }
        }


        // property access
        private int GetNextLink(out string pName)
        {
            // pName is cleared first so that it is null whenever the call fails.
            pName = null;
            try
            {
                return _doc.GetNextLink(ref pName);
            }
            catch (Exception ex)
            {
                ErrorMessageHandler.Show(ex);
                return -1;
            }
        }
        //
        public bool set_Link(int langId, string pVal)
        {
            try
            {
                _doc.set_Link(langId, pVal);
                return true;
            }
            catch (Exception ex)
            {
                ErrorMessageHandler.Show(ex);
                return false;
            }
        }
        public TCEVENTCONFIGLib.EvtCfgDocLink CopyTo()
        {
            try
            {
                return _doc.CopyTo();
            }
            catch (Exception ex)
            {
                ErrorMessageHandler.Show(ex);
                return null;
            }
        }
        public string Name
        {
            get
            {
                return _doc.Name;
            }
            set
            {
                try
                {
                    _doc.Name = value;// throws exception if there is already a DocLink
                }
                catch (Exception ex)
                {
                    // The setter only shows the error and returns normally, so the caller gets no
                    // sign of it.
                    ErrorMessageHandler.Show(ex);
                }
            }
        }
        public string get_Link(int langId)
        {
            try
            {
                return _doc.get_Link(langId);
            }
            catch (Exception ex)
            {
                ErrorMessageHandler.Show(ex);
                return null;
            }
        }

        public bool HasLinks()
        {
            try
            {
                // Checks only whether a first link exists: a null name means there is none, and an
                // error also counts as none, without a message.
                string name = null;
                _doc.GetFirstLink(ref name);
                return name != null;
            }
            catch (Exception)
            {
                return false;
            }
        }
        private int GetFirstLink(out string pName)
        {
            pName = null;
            try
            {
                return _doc.GetFirstLink(ref pName);
            }
            catch (Exception ex)
            {
                ErrorMessageHandler.Show(ex);
                return -1;
            }
        }
        public bool RemoveLink(int langId)
        {
            try
            {
                _doc.RemoveLink(langId);
                return true;
            }
            catch (Exception ex)
            {
                ErrorMessageHandler.Show(ex);
                return false;
            }
        }
        public int LinkCount
        {
            get
            {
                return _doc.LinkCount;
            }
        }
        public EvtCfgEventNET Parent
        {
            get
            {
                return _evt;
            }
        }
        public TCEVENTCONFIGLib.EvtCfgDocLink Base
        {
            get
            {
                return _doc;
            }
        }
        private void NotifyPropertyChanged(string name)
        {
            // The event is null while nobody has subscribed.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        internal static string GetFreeName(EvtCfgEventNET evt)
        {
            // Tries DocLinkCount + 1 numbered names from the resource pattern, and at most
            // DocLinkCount of them can be taken; if the pattern gives a distinct name for each
            // number, one is free, e.g. with two links using numbers 0 and 1, the name for 2 is
            // returned.
            for (int i = 0; i < evt.DocLinkCount + 1; i++)
            {
                string name = string.Format(EvtCfgPackage.Properties.Resources.NameNewDocLink, i);
                if (!evt.HasDocLink(name))
                {
                    return name;
                }
            }
            return null;
        }
        public bool HasLink(int LangID)
        {
            try
            {
                // A language counts as present when get_Link returns a non-null string; a COM
                // error counts as absent and shows nothing.
                return _doc.get_Link(LangID) != null;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
