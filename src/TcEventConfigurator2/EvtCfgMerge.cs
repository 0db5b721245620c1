#pragma warning disable 1591

using System;
using System.Collections;
using System.Collections.Generic;

namespace TcEventConfigurator2
{
    /// <summary>
    /// Merges one configuration into another, asking the user on each id conflict unless a choice
    /// was marked to be kept for all following conflicts.
    /// </summary>
    class EvtCfgMerge
    {


        /// <summary>
        /// Shared by all Merge calls on this instance, so a remembered source-level choice carries
        /// over to later Merge calls.
        /// </summary>
        FrmMergeAction dlg = new FrmMergeAction();

        /// <summary>
        /// The default constructor.
        /// </summary>
        public EvtCfgMerge()
        {
        }




        /// <summary>
        /// Merges the event definitions from the source file into the current configuration.
        /// </summary>
        /// <param name="cfgMerge">Configuration that is to be merged with the current config.</param>
        public void Merge(TCEVENTCONFIGLib.IEvtConfiguration cfgOrg, TCEVENTCONFIGLib.IEvtConfiguration cfgMerge)
        {
            //	Enum all sources and their id's
            foreach (TCEVENTCONFIGLib.EvtCfgSource srcMerge in cfgMerge.EnumSources())
            {

                // Try to get the source with the same ID, in the original configuration
                TCEVENTCONFIGLib.IEvtCfgSource srcOrg = null;
                // A failing lookup counts as a missing source, so the source is then added.
                try
                {
                    srcOrg = cfgOrg.GetSource(srcMerge.Id);
                }
                catch (Exception)
                {
                    srcOrg = null;
                }
                if (srcOrg == null)
                {   //	The source id is new						
                    cfgOrg.AddSource(srcMerge.CopyTo(TCEVENTCONFIGLib.EvtCfgCopyMode.Shallow));
                }
                else
                {   // The source ist already there
                    // Check what user wants to do...
                    if (dlg.UseAsDefault == false)	// Only, if not always the same action
                        dlg.DoModal("Source Id " + srcMerge.Id + " already exists");
                    // With UseAsDefault set, no dialog is shown and the last choice is reused.
                    // Skip, or any value other than Merge and Overwrite, leaves the original
                    // source as it is.
                    switch (dlg.Result)
                    {   // Check if user wants to merge or to overwrite
                        case MergeAction.Merge:	// Do the merge
                            MergeSource(srcOrg, srcMerge);
                            break;
                        case MergeAction.Overwrite:	// just remove existing entry and add new one
                            // The existing source is removed first so that only the new copy holds
                            // this id afterwards.
                            cfgOrg.RemoveSource(srcMerge.Id);
                            cfgOrg.AddSource(srcMerge.CopyTo(TCEVENTCONFIGLib.EvtCfgCopyMode.Shallow));
                            break;
                        default:
                            break;
                    }
                }
            }
            //	That's it
        }
        /// <summary>
        /// Merges the events of a source.
        /// </summary>
        /// <param name="srcOrg">The orignial source that is to be merged into.</param>
        /// <param name="srcMerge">The source that has the data</param>
		/// <remarks>If an event of the same Id already exists in the original configuration a message box will be displayed. The user is prompted to select merge, overwrite or skip.
		/// For the event specific names, message etc the merge will take place on the LCID level.</remarks>
        private void MergeSource(TCEVENTCONFIGLib.IEvtCfgSource srcOrg, TCEVENTCONFIGLib.IEvtCfgSource srcMerge)
        {
            // A new dialog per source, so a remembered choice for names and events ends with this
            // source and ignores the source-level one. Names and events share it, so a name choice
            // marked as always also settles the event conflicts below.
            FrmMergeAction dlg = new FrmMergeAction();

            // collect names first
            ArrayList listNames = new ArrayList();
            ArrayList listLCIDs = new ArrayList();
            string strName;
            int	lcid;
            try
            {
                // Reading stops at the first null name. An exception ends it early, and the names
                // read so far are still merged.
                lcid = srcMerge.GetFirstName(out strName);
                while (strName != null)
                {
                    listNames.Add(strName);
                    listLCIDs.Add(lcid);
                    lcid = srcMerge.GetNextName(ref strName);
                }
            }
            catch (Exception)
            {
            }
            // now set them
            for (int i = 0; i < listNames.Count; i++)
            {
                lcid = (int)listLCIDs[i];
                strName = (string)(listNames[i]);
                string	nameOrg = null;
                try
                {
                    // A failing lookup counts as a missing name.
                    nameOrg = srcOrg.get_Name(lcid);
                }
                catch (Exception)
                {
                    ;
                }
                if (nameOrg == null)
                {   // just add name						
                    srcOrg.set_Name(lcid, strName);
                }
                else
                {   // The entry ist already there
                    // Check what user wants to do...
                    if (dlg.UseAsDefault == false)	// Only, if not always the same action
                        dlg.DoModal("Name with LCID " + Convert.ToUInt32(lcid) + " already exists",
                            MergeAction.Overwrite | MergeAction.Skip);
                    // Only Overwrite replaces the name; every other result keeps the existing one.
                    switch (dlg.Result)
                    {
                        case MergeAction.Overwrite:	// just remove existing entry and add new one
                            srcOrg.RemoveName(lcid);
                            srcOrg.set_Name(lcid, strName);
                            break;
                        default:
                            break;
                    }
                }
                // next name
            }

            // set other ids (combine regardless of overwrite or merge mode)
            try
            {
                // Merge ids come first, then the original ones. The source's own Id and repeats
                // are dropped, and first-seen order is kept. Example: with Id 10, merge ids {10,
                // 4, 7} and original {7, 2}, the array is {10, 4, 7, 7, 2} and the result is {4,
                // 7, 2}.
                int total = srcMerge.OtherIDs.Length + srcOrg.OtherIDs.Length;
                int[] iMerged = new int[total];
                System.Collections.Generic.List<int> idOther = new System.Collections.Generic.List<int>(total);

                srcMerge.OtherIDs.CopyTo(iMerged, 0);
                srcOrg.OtherIDs.CopyTo(iMerged, srcMerge.OtherIDs.Length);

                foreach (Int32 i in iMerged)
                {
                    bool alreadyPresent = false;

                    if (srcOrg.Id == i)
                    { alreadyPresent = true; }
                    else
                    {
                        foreach (int j in idOther)
                        {
                            if (i == j)
                            { alreadyPresent = true; }
                        }
                    }

                    if (!alreadyPresent)
                    { idOther.Add(i); }
                }

                // Assigned last, so any exception above leaves OtherIDs unchanged.
                srcOrg.OtherIDs = idOther.ToArray();
            }
            catch (Exception)
            { }
            // now get all events from source to be merged
            foreach (TCEVENTCONFIGLib.IEvtCfgEvent evtMerge in srcMerge.EnumEvents())
            { // Try to get the event with the same ID, in the original configuration
                TCEVENTCONFIGLib.IEvtCfgEvent evtOrg = null;
                try
                {
                    // A failing lookup counts as a missing event.
                    evtOrg = srcOrg.GetEvent(evtMerge.Id);
                }
                catch (Exception)
                {
                    evtOrg = null;
                }
                if (evtOrg == null)
                {   // We do not have such a code yet
                    srcOrg.AddEvent(evtMerge.CopyTo(TCEVENTCONFIGLib.EvtCfgCopyMode.Shallow));
                }
                else
                {   // The event ist already there
                    // Unlike the name prompt, this one also offers Merge.
                    if (dlg.UseAsDefault == false)	// always same action selected?
                        dlg.DoModal("Event Id " + evtMerge.Id +
                            " already exists in Source " + srcOrg.Id);
                    switch (dlg.Result)
                    {
                        case MergeAction.Merge:	// Do the merge
                            MergeEvent(evtOrg, evtMerge);
                            break;
                        case MergeAction.Overwrite: // remove old event and add new one
                            srcOrg.RemoveEvent(evtMerge.Id);
                            srcOrg.AddEvent(evtMerge.CopyTo(TCEVENTCONFIGLib.EvtCfgCopyMode.Shallow));
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Merges events, if event with same id already existing
        /// </summary>
        private void MergeEvent(TCEVENTCONFIGLib.IEvtCfgEvent evtOrg, TCEVENTCONFIGLib.IEvtCfgEvent evtMerge)
        {

            // A new dialog per event, so a remembered message choice applies only to this event's
            // messages.
            FrmMergeAction dlg = new FrmMergeAction();
            // Work on a temporary message map first
            ArrayList listMessages = new ArrayList();
            ArrayList listLCIDs = new ArrayList();
            string strMsg;
            // Unlike the name loop, reading the merged messages and setting them is not guarded. A
            // failure there propagates out of MergeSource and Merge, and changes made so far stay
            // in place. Only the lookup in evtOrg below treats a failure as a missing message.
            int lcid = evtMerge.GetFirstMessage(out strMsg);
            while (strMsg != null)
            {
                listMessages.Add(strMsg);
                listLCIDs.Add(lcid);
                lcid = evtMerge.GetNextMessage(ref strMsg);
            }
            for (int i = 0; i < listMessages.Count; i++)
            {
                lcid = (int)listLCIDs[i];
                strMsg = (string)(listMessages[i]);
                // does this entry already exist?
                string msgOrg = null;
                try
                {
                    // A failing lookup counts as a missing message.
                    msgOrg = evtOrg.get_MsgString(lcid);
                }
                catch (Exception)
                {
                    msgOrg = null;
                }
                // A null string means no message exists for this LCID.
                if (msgOrg == null)
                {   // just add message						
                    evtOrg.set_MsgString(lcid, strMsg);
                }
                else
                {   // The entry ist already there
                    // Check what user wants to do...
                    if (dlg.UseAsDefault == false)	// always same action selected?
                        dlg.DoModal("Message with LCID " +
                            Convert.ToUInt32(lcid) + " already exists",
                            MergeAction.Overwrite | MergeAction.Skip);
                    switch (dlg.Result)
                    {
                        case MergeAction.Overwrite:	// just remove existing entry and add new one
                            evtOrg.RemoveMessage(lcid);
                            evtOrg.set_MsgString(lcid, strMsg);
                            break;
                        default:
                            break;
                    }
                }
                // Next message 
            }

            // Links use their own dialog, so a choice remembered for messages does not decide link
            // conflicts.
            FrmMergeAction dlgLink = new FrmMergeAction();
            // Now the doc links
            foreach (TCEVENTCONFIGLib.IEvtCfgDocLink linkMerge in evtMerge.EnumDocLinks())
            {	// do we have such a link yet?
                TCEVENTCONFIGLib.IEvtCfgDocLink linkOrg = null;
                try
                {
                    // Links are matched by name, and a failing lookup counts as a missing link.
                    linkOrg = evtOrg.GetDocLink(linkMerge.Name);
                }
                catch (Exception)
                {
                    linkOrg = null;
                }
                if (linkOrg == null)
                {	// Not yet there, copy link
                    evtOrg.AddDocLink(linkMerge.CopyTo());

                }
                else
                {	// Link there, need to decide what to do: merge, overwrite or copy
                    if (dlgLink.UseAsDefault == false)	// always same action selected?
                        dlgLink.DoModal("Link " + linkMerge.Name +	" Already exists.",
                            MergeAction.Overwrite | MergeAction.Skip);
                    // Only Overwrite replaces the link; every other result keeps the existing one.
                    switch (dlgLink.Result)
                    { // Even merge is the same th overwrite for single Links
                        case MergeAction.Overwrite:
                            evtOrg.RemoveDocLink((TCEVENTCONFIGLib.EvtCfgDocLink)linkOrg);
                            evtOrg.AddDocLink(linkMerge.CopyTo());
                            break;
                        default:
                            break;
                    }
                }
            }


        }



    }
}
