/*
 * Wraps a COM event configuration object so editor code can add, remove, look up and enumerate
 * event sources through .NET wrappers, and turns most COM exceptions into an error dialog plus a
 * false or null result. Sources are walked with the COM object's first/next cursor, so
 * GetFirstSource has to run before GetNextSource, and that cursor lives in the wrapped
 * configuration. The counters are local fields. GetConfigSize asks the COM object instead. Two
 * static helpers enumerate the installed parsers: one picks a parser for a file name by its
 * extension, and the other builds a file dialog filter string from all of them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Privalix.TwinCAT.VS.Editors.EventConfigurationEditor;
using Privalix.TwinCAT.VS.EvtCfgPackage.Properties;

namespace Privalix.TwinCAT.VS.Editors.EventConfigurationEditor
{
    public class EvtConfigurationNET : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Every member goes through this object. Replacing it through Base does not recompute the
        /// local counters.
        /// </summary>
        private TCEVENTCONFIGLib.EvtConfiguration _cfg;
        /// <summary>
        /// Backing delegate for PropertyChanged, which NotifyPropertyChanged invokes directly.
        /// </summary>
        private PropertyChangedEventHandler PropertyChangedEvent;
        public event PropertyChangedEventHandler PropertyChanged
        {
            // Combines value with the current delegate and publishes the result with
            // CompareExchange. If another thread swapped the field in between, it retries, so
            // concurrent subscriptions are not lost.
            add
            {
                PropertyChangedEventHandler handler = this.PropertyChangedEvent;
                PropertyChangedEventHandler previous;
                do
                {
                    previous = handler;
                    PropertyChangedEventHandler updated = (PropertyChangedEventHandler)Delegate.Combine(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.PropertyChangedEvent, updated, previous);
                }
                while (handler != previous);
            }
            // Uses the same retry loop with Delegate.Remove. Removing a handler that is not
            // subscribed leaves the delegate unchanged.
            remove
            {
                PropertyChangedEventHandler handler = this.PropertyChangedEvent;
                PropertyChangedEventHandler previous;
                do
                {
                    previous = handler;
                    PropertyChangedEventHandler updated = (PropertyChangedEventHandler)Delegate.Remove(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.PropertyChangedEvent, updated, previous);
                }
                while (handler != previous);
            }
        }

        /// <summary>
        /// These counts are kept here, not read from _cfg. They start at zero even when the wrapped
        /// configuration already holds sources, and their setters can overwrite them with any
        /// value.
        /// </summary>
        private int _sourceCount;
        public int SourceCount
        {
            get { return _sourceCount; }
            set { _sourceCount = value; }
        }
        private int _eventCount;
        public int EventCount
        {
            get { return _eventCount; }
            set { _eventCount = value; }
        }
        private int _doclinkCount;
        public int DocLinkCount
        {
            get { return _doclinkCount; }
            set { _doclinkCount = value; }
        }
        /// <summary>
        /// Any exception from GetSource counts as absent, and unlike GetSource below, no dialog is
        /// shown.
        /// </summary>
        public bool HasSource(int id)
        {
            try
            {
                return (_cfg.GetSource(id)!=null);
            }
            catch (Exception) { return false; }
        }
        public int NextFreeSourceId
        {
            get { return _cfg.NextFreeSourceId; }
        }

        public EvtConfigurationNET( TCEVENTCONFIGLib.EvtConfiguration cfg)
        {
            _cfg = cfg;
        }
        public EvtConfigurationNET()
        {
            _cfg = new TCEVENTCONFIGLib.EvtConfigurationClass();
        }

        public void Clear()
        {
            this.Base.ClearConfig();
        }

        private void NotifyPropertyChanged(String name)
        {
            if (this.PropertyChangedEvent != null)
                this.PropertyChangedEvent(this, new PropertyChangedEventArgs(name));
        }
        /// <summary>
        /// Reports the sizes held by the COM object, independently of the local counters.
        /// </summary>
        public void GetConfigSize(out int nSources, out int nEvents, out int nDocLinks)
        {
            this.Base.GetConfigSize(out nSources, out nEvents, out nDocLinks);
        }
        public TCEVENTCONFIGLib.EvtConfiguration Base
        {
            get { return _cfg; }
            set { _cfg = value; }
        }
        /// <summary>
        /// The counter only rises after the COM call returns without throwing. On failure the error
        /// is shown and the count is unchanged.
        /// </summary>
        public bool AddSource(TCEVENTCONFIGLib.EvtCfgSource src)
        {
            try
            {
                Base.AddSource(src);
                _sourceCount++;
            }
            catch (Exception e)
            {
                ErrorMessageHandler.Show(e);
                return false;
            }
            return true;
        }
        public bool RemoveSource(EvtCfgSourceNET src)
        {
            try
            {
                // Removes by the wrapper's Id. The count drops only when the COM call succeeds, so
                // a failed removal keeps counters in step.
                this.Base.RemoveSource(src.Id);
                _sourceCount--;
            }
            catch (Exception e)
            {
                ErrorMessageHandler.Show(e);
                return false;
            }
            return true;
        }
        public bool RemoveSource(int SourceId)
        {
            try
            {
                this.Base.RemoveSource(SourceId);
                _sourceCount--;
            }
            catch (Exception ex)
            {
                ErrorMessageHandler.Show(ex);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Resets the cursor inside _cfg and wraps the result with this instance as owner. A null
        /// source or a caught exception both give null.
        /// </summary>
        private EvtCfgSourceNET GetFirstSource()
        {
            try
            {
                TCEVENTCONFIGLib.EvtCfgSource src = _cfg.GetFirstSource();
                return src == null ? null : new EvtCfgSourceNET(this, src);
            }
            catch (Exception ex)
            {
                ErrorMessageHandler.Show(ex);
                return null;
            }

        }
        /// <summary>
        /// Advances the cursor that GetFirstSource started. It takes no position argument, so the
        /// place in the list is held only by _cfg.
        /// </summary>
        private EvtCfgSourceNET GetNextSource()
        {
            try
            {
                TCEVENTCONFIGLib.EvtCfgSource src = _cfg.GetNextSource();
                return src == null ? null : new EvtCfgSourceNET(this, src);
            }
            catch (Exception ex)
            {
                ErrorMessageHandler.Show(ex);
                return null;
            }
        }
        /// <summary>
        /// As an iterator, nothing runs until the caller starts iterating. Two enumerations
        /// interleaved on one instance both advance the same cursor in _cfg.
        /// </summary>
        public IEnumerable<EvtCfgSourceNET> EnumSources()
        {
            // Enumeration ends at the first error or at the end of the list (a null wrapper);
            // since each failure shows an error dialog, the end of the list may surface a message.
            EvtCfgSourceNET src = this.GetFirstSource();
            if (src != null)
            {
                yield return src;
                while ((src = this.GetNextSource()) != null) yield return src;
            }
        }
        /// <summary>
        /// Returns the raw COM source without a wrapper, or null after showing the error.
        /// </summary>
        public TCEVENTCONFIGLib.EvtCfgSource GetSourceBase(int id)
        {
            try
            {
                return _cfg.GetSource(id);
            }
            catch (Exception ex)
            {
                ErrorMessageHandler.Show(ex);
                return null;
            }
        }
        /// <summary>
        /// A wrapper is built even if GetSource returns null. Only an exception yields null here.
        /// </summary>
        public EvtCfgSourceNET GetSource(int id)
        {
            try
            {
                return new EvtCfgSourceNET(this,_cfg.GetSource(id));
            }
            catch (Exception ex)
            {
                ErrorMessageHandler.Show(ex);
                return null;
            }

        }
        public static TCEVENTCONFIGLib.EvtCfgParser getParser(string filename)
        {
            // With no dot, LastIndexOf gives -1 and pos becomes 0, so the whole name is used as
            // the extension. For "cfg.tce", pos is 4 and ext is "tce". Matching ignores case.
            int pos = filename.LastIndexOf(".");
            ++pos;
            string ext = filename.Substring(pos, filename.Length - pos);

            TCEVENTCONFIGLib.EvtCfgEnumParser enparser = new TCEVENTCONFIGLib.EvtCfgEnumParser();
            TCEVENTCONFIGLib.EvtCfgParser parser = null;
            try
            {
                // The as-cast yields null for an object that is not a parser, which ends the loop.
                parser = enparser.GetFirst() as TCEVENTCONFIGLib.EvtCfgParser;
            }
            catch (Exception) { return null; }
            // A null first parser ends here with the error below.
            while (parser != null)
            {
                // Empty entries are kept, so "tce;" also yields "". That matches a name ending in
                // a dot: for "x." pos is 2 and ext is "".
                string[] exts = parser.DefFileExt.Split(new string[] { ";" }, StringSplitOptions.None);
                //Allow for multiple file extensions for a single parser
                try
                {
                    for (int j = 0; j < exts.Length; j++)
                    {
                        if (string.Equals(exts[j], ext, StringComparison.OrdinalIgnoreCase)) return parser;
                    }
                }
                catch (Exception)
                {
                }
                try
                {
                    parser = enparser.GetNext() as TCEVENTCONFIGLib.EvtCfgParser;
                }
                catch (Exception) { break; }
            }
            // Reached when no parser matches, there is none, or enumeration failed midway; the
            // error is shown and null returned.
            ErrorMessageHandler.Show(new Exception(string.Format(Resources.ErrorNoParserFound, ext)));
            return null;
        }

        public static string getFileExt(bool save)
        {
            TCEVENTCONFIGLib.EvtCfgEnumParser enparser = new TCEVENTCONFIGLib.EvtCfgEnumParser();
            TCEVENTCONFIGLib.EvtCfgParser parser = null;
            // A failure while fetching the first parser returns null without a dialog, unlike the
            // empty result below.
            try
            {
                parser = enparser.GetFirst() as TCEVENTCONFIGLib.EvtCfgParser;
            }
            catch (Exception) { return null; }

            string allexts = "";
            string extstr = "";
            while (parser != null)
            {
                string[] exts = parser.DefFileExt.Split(new string[] { ";" }, StringSplitOptions.None);
                // Split from the same string as exts, so each entry's label is the extension
                // itself.
                string[] ext2 = parser.DefFileExt.Split(new string[] { ";" }, StringSplitOptions.None);
                try
                {         
                    for (int j = 0; j < exts.Length; j++)
                    {
                        // Separators go only between entries, so neither string starts with one.
                        if (extstr!="")
                        {
                        	extstr += "|"; allexts += ";";
                        }
                        // For DefFileExt "tce" this appends "tce (*.tce)|*.tce" and "*.tce".
                        extstr += ext2[j] + " (*." + exts[j] + ")|*." + exts[j];
                        allexts += "*." + exts[j];
                 }
                }
                catch (Exception)
                {
                }
                try
                {
                    parser = enparser.GetNext() as TCEVENTCONFIGLib.EvtCfgParser;
                }
                catch (Exception) { break; }
            }
            if (extstr.Length > 0)
            {
            	// When opening, a combined entry is put first. With extensions tce and xml it
            	// reads "All Configuration Files (*.tce;*.xml)|*.tce;*.xml|" followed by the
            	// single entries.
            	if (!save)
            	{
                    extstr = "All Configuration Files (" + allexts + ")|" + allexts + "|" + extstr;
                   
            	}
            }
            else
            {
                // Reached when no parser was enumerated, or when every parser's entries failed to
                // build.
                ErrorMessageHandler.Show(new Exception(String.Format(Resources.ErrorNoParsersFound)));
                return null;
            }
           return extstr;
        }
    }
}
