/*
 * Wraps three TCEVENTCONFIGLib COM configuration objects (event, source and doc link) in .NET
 * classes that hold an inner object and forward each interface member to it through a cast to the
 * matching interface. Constructors either take an existing inner object or look it up through the
 * configuration by ids. They report failure through a public isvalid flag instead of throwing.
 * Most forwarding methods turn any exception into null, -1, false or nothing, while most property
 * accessors let exceptions through. Methods ending in NET repeat a void interface call but return
 * true on success and false on an exception.
 */
using System;

namespace TcEventConfigurator2
{
	/// <summary>
	/// Forwards every member to baseevt. When construction fails, baseevt is a fresh
	/// EvtCfgEventClass and not null, so later calls still reach an object.
	/// </summary>
	public class EvtCfgEventNET : TCEVENTCONFIGLib.IEvtCfgEvent
	{


		/// <summary>
		/// Stays null when a constructor rejects its input, because the constructor returns before
		/// assigning it.
		/// </summary>
		private TCEVENTCONFIGLib.EvtConfiguration cfg;
		public TCEVENTCONFIGLib.EvtCfgEvent baseevt;
		public bool isvalid;

		/// <summary>
		/// Id of the owning source. The first constructor reads it from the event's Parent and the
		/// second takes it as given. Later changes to Parent do not update it.
		/// </summary>
		private int sourceid;

		#region KONSTRUKTOREN

		public EvtCfgEventNET(TCEVENTCONFIGLib.EvtConfiguration cfg, TCEVENTCONFIGLib.EvtCfgEvent evt)
		{
			// The placeholder is created before any check, so baseevt is set on every return path.
			baseevt=new TCEVENTCONFIGLib.EvtCfgEventClass();
			if(evt==null || cfg==null)
			{
				isvalid=false;
				return;
			}
			else
			{
				baseevt=evt;
				this.cfg=cfg;
				try
				{
					// If Parent is null, the cast yields null and reading Id throws. The exception
					// is caught and isvalid becomes false, but baseevt and cfg keep the arguments
					// already stored.
					this.SourceId=((TCEVENTCONFIGLib.IEvtCfgSource)((TCEVENTCONFIGLib.IEvtCfgEvent)this.baseevt).Parent).Id;
				}
				catch (Exception )
				{
					isvalid=false;
					return;
				}
				isvalid=true;
			}
		}

		/// <summary>
		/// Looks the event up by source id and event id instead of taking an existing object.
		/// </summary>
		public EvtCfgEventNET(TCEVENTCONFIGLib.EvtConfiguration cfg, int EventId, int SourceId)
		{
			baseevt=new TCEVENTCONFIGLib.EvtCfgEventClass();
			if(cfg==null)
			{
				isvalid=false;
				return;
			}
			this.cfg=cfg;
			// Stored before the lookup, so SourceId holds the requested id even when the lookup
			// fails.
			this.SourceId=SourceId;
			try
			{
				// A failure in either GetSource or GetEvent leaves the placeholder in baseevt and
				// returns with isvalid false.
				baseevt=((TCEVENTCONFIGLib.IEvtCfgSource)((TCEVENTCONFIGLib.IEvtConfiguration)cfg).GetSource(SourceId)).GetEvent(EventId);
			}
			catch (Exception )
			{
				isvalid=false;
				return;
			}
			isvalid=true;
		}
		
		#endregion

		#region EIGENE

		public int SourceId
		{
			get{return sourceid;}
			set{sourceid=value;}
		}

		#endregion

		#region IEvtCfgEvent Members
		
		public string get_MsgString(int langId)
		{
			try
			{
				return ((TCEVENTCONFIGLib.IEvtCfgEvent)this.baseevt).get_MsgString(langId);
			}
			catch (Exception )
			{
				return null;
			}
		}

		public int Id
		{
			get
			{
				return ((TCEVENTCONFIGLib.IEvtCfgEvent)this.baseevt).Id;
			}
			set
			{
				((TCEVENTCONFIGLib.IEvtCfgEvent)this.baseevt).Id=value;
			}
		}
		

		public int Priority
		{
			get
			{
				return ((TCEVENTCONFIGLib.IEvtCfgEvent)this.baseevt).Priority;
			}
			set
			{
				((TCEVENTCONFIGLib.IEvtCfgEvent)this.baseevt).Priority=value;
			}
		}

		public TCEVENTCONFIGLib.EvtCfgEvent CopyTo(int deep)
		{
			try
			{
				return ((TCEVENTCONFIGLib.IEvtCfgEvent)this.baseevt).CopyTo(deep);
			}
			catch (Exception )
			{
				return null;
			}
		}

		/// <summary>
		/// pMessage is cleared first, so when the inner call throws the caller gets null together
		/// with -1.
		/// </summary>
		public int GetFirstMessage( out string pMessage)
		{
			pMessage=null;
			try
			{
				return ((TCEVENTCONFIGLib.IEvtCfgEvent)this.baseevt).GetFirstMessage(out pMessage);
			}
			catch (Exception )
			{
				return -1;
			}
		}

		public TCEVENTCONFIGLib.EvtCfgDocLink GetFirstDocLink()
		{
			try
			{
				return ((TCEVENTCONFIGLib.IEvtCfgEvent)this.baseevt).GetFirstDocLink();
			}
			catch (Exception )
			{
				return null;
			}
		}

		public int GetNextFormatString( out string pFormat)
		{
			pFormat=null;
			try
			{
				return ((TCEVENTCONFIGLib.IEvtCfgEvent)this.baseevt).GetNextFormatString(out pFormat);
			}
			catch (Exception )
			{
				return -1;
			}
		}

		/// <summary>
		/// Failures are swallowed. The assignments in the catch change only this method's own
		/// parameter copies, so the caller sees no result.
		/// </summary>
		public void set_MsgString(int langId, string pVal)
		{
			try
			{
				((TCEVENTCONFIGLib.IEvtCfgEvent)this.baseevt).set_MsgString(langId,pVal);
			}
			catch (Exception )
			{
				langId=-1;
				pVal=null;
			}
		}

		public int GetFirstFormatString( out string pFormat)
		{
			pFormat=null;
			try
			{
				return ((TCEVENTCONFIGLib.IEvtCfgEvent)this.baseevt).GetFirstFormatString(out pFormat);
			}
			catch (Exception)
			{
				return -1;
			}
		}

		public string GetDefaultMessage()
		{
			try
			{
				return ((TCEVENTCONFIGLib.IEvtCfgEvent)this.baseevt).GetDefaultMessage();
			}
			catch (Exception)
			{
				return null;
			}
		}

		public void RemoveDocLink(TCEVENTCONFIGLib.EvtCfgDocLink pLink)
		{
			try
			{
				((TCEVENTCONFIGLib.IEvtCfgEvent)this.baseevt).RemoveDocLink(pLink);
			}
			catch (Exception )
			{
			}
		}
		/// <summary>
		/// Makes the same call as RemoveDocLink but reports whether it threw.
		/// </summary>
		public bool RemoveDocLinkNET(TCEVENTCONFIGLib.EvtCfgDocLink pLink)
		{
			try
			{
				((TCEVENTCONFIGLib.IEvtCfgEvent)this.baseevt).RemoveDocLink(pLink);
				return true;
			}
			catch (Exception )
			{
				return false;
			}
		}

		public int GetNextMessage( out string pMessage)
		{
			pMessage=null;
			try
			{
				return ((TCEVENTCONFIGLib.IEvtCfgEvent)this.baseevt).GetNextMessage(out pMessage);
			}
			catch (Exception )
			{
				return -1;
			}
		}

		/// <summary>
		/// Like the other properties here, it has no try block, so COM errors reach the caller.
		/// </summary>
		public int Class
		{
			get
			{
				return ((TCEVENTCONFIGLib.IEvtCfgEvent)this.baseevt).Class;
			}
			set
			{
				((TCEVENTCONFIGLib.IEvtCfgEvent)this.baseevt).Class=value;
			}
		}

		public void RemoveMessage(int lcid)
		{
			try
			{
				((TCEVENTCONFIGLib.IEvtCfgEvent)this.baseevt).RemoveMessage(lcid);
			}
			catch (Exception )
			{
			}
		}
		public bool RemoveMessageNET(int lcid)
		{
			try
			{
				((TCEVENTCONFIGLib.IEvtCfgEvent)this.baseevt).RemoveMessage(lcid);
				return true;
			}
			catch (Exception )
			{
				return false;
			}
		}

		/// <summary>
		/// Exceptions are swallowed, so the caller cannot tell from this call whether the lock
		/// request succeeded.
		/// </summary>
		public void LockObj(int @lock, int wait)
		{
			try
			{
				((TCEVENTCONFIGLib.IEvtCfgEvent)this.baseevt).LockObj(@lock,wait);
			}
			catch (Exception )
			{
			}
		}

		public void AddDocLink(TCEVENTCONFIGLib.EvtCfgDocLink pLink)
		{
			try
			{
				((TCEVENTCONFIGLib.IEvtCfgEvent)this.baseevt).AddDocLink(pLink);
			}
			catch (Exception )
			{
			}
		}
		public bool AddDocLinkNET(TCEVENTCONFIGLib.EvtCfgDocLink pLink)
		{
			try
			{
				((TCEVENTCONFIGLib.IEvtCfgEvent)this.baseevt).AddDocLink(pLink);
				return true;
			}
			catch (Exception )
			{
				return false;
			}
		}

		public TCEVENTCONFIGLib.EvtCfgDocLink GetNextDocLink()
		{
			try
			{
				return ((TCEVENTCONFIGLib.IEvtCfgEvent)this.baseevt).GetNextDocLink();
			}
			catch (Exception )
			{
				return null;
			}
		}

		public TCEVENTCONFIGLib.EvtCfgDocLink GetDocLink(string Name)
		{
			try
			{
				return ((TCEVENTCONFIGLib.IEvtCfgEvent)this.baseevt).GetDocLink(Name);
			}
			catch (Exception )
			{
				return null;
			}
		}

		/// <summary>
		/// Setting Parent does not refresh SourceId, which was fixed at construction.
		/// </summary>
		public object Parent
		{
			get
			{
				return ((TCEVENTCONFIGLib.IEvtCfgEvent)this.baseevt).Parent;
			}
			set
			{
				((TCEVENTCONFIGLib.IEvtCfgEvent)this.baseevt).Parent=value;
			}
		}

		public int MustConfirm
		{
			get
			{
				return ((TCEVENTCONFIGLib.IEvtCfgEvent)this.baseevt).MustConfirm;
			}
			set
			{
				((TCEVENTCONFIGLib.IEvtCfgEvent)this.baseevt).MustConfirm=value;
			}
		}

		/// <summary>
		/// Read only, and uncaught like the other properties.
		/// </summary>
		public int DocLinkCount
		{
			get
			{
				return ((TCEVENTCONFIGLib.IEvtCfgEvent)this.baseevt).DocLinkCount;
			}
		}

		public int IsParentOnlyReference()
		{
			try
			{
				return ((TCEVENTCONFIGLib.IEvtCfgEvent)this.baseevt).IsParentOnlyReference();
			}
			catch (Exception )
			{
				return -1;
			}
		}

		TCEVENTCONFIGLib.EvtCfgEnumDocLinks TCEVENTCONFIGLib.IEvtCfgEvent.EnumDocLinks()
		{
			throw new Exception("The method or operation is not implemented.");
		}
		#endregion
	}

	/// <summary>
	/// Derives from the library's EvtCfgSource type, so an instance can be passed where that type
	/// is expected, while every member forwards to src.
	/// </summary>
	public class EvtCfgSourceNET : TCEVENTCONFIGLib.EvtCfgSource,TCEVENTCONFIGLib.IEvtCfgSource
	{
		 
		public bool isvalid;
		private TCEVENTCONFIGLib.EvtConfiguration cfg;
		/// <summary>
		/// The null initializer is always replaced in the constructors by a placeholder or a
		/// looked-up source.
		/// </summary>
		public TCEVENTCONFIGLib.EvtCfgSource src=null;

		#region KONSTRUKTOREN
		public EvtCfgSourceNET(TCEVENTCONFIGLib.EvtConfiguration cfg, int Id)
		{
			this.src=new TCEVENTCONFIGLib.EvtCfgSourceClass();
			if(cfg==null)
			{
				isvalid=false;
				return;
			}
			this.cfg=cfg;

			try
			{
				// isvalid becomes true only if GetSource returns without throwing. Otherwise src
				// keeps the placeholder.
				this.src=((TCEVENTCONFIGLib.IEvtConfiguration)cfg).GetSource(Id);
				isvalid=true;
			}
			catch (Exception )
			{
				isvalid=false;
			}
		}

		/// <summary>
		/// Only cfg is checked. A null src argument is stored and isvalid still becomes true.
		/// </summary>
		public EvtCfgSourceNET(TCEVENTCONFIGLib.EvtConfiguration cfg, TCEVENTCONFIGLib.EvtCfgSource src)
		{
			this.src=new TCEVENTCONFIGLib.EvtCfgSourceClass();
			if(cfg==null)
			{
				isvalid=false;
				return;
			}
			this.cfg=cfg;
			this.src=src;
			isvalid=true;
		}

		#endregion


		#region IEvtCfgSource Members


		public int Id
		{
			get
			{
				return ((TCEVENTCONFIGLib.IEvtCfgSource)this.src).Id;
			}
			set
			{
				((TCEVENTCONFIGLib.IEvtCfgSource)this.src).Id=value;
			}
		}

		public TCEVENTCONFIGLib.EvtCfgSource CopyTo(int deep)
		{
			try
			{
				return ((TCEVENTCONFIGLib.IEvtCfgSource)this.src).CopyTo(deep);
			}
			catch (Exception )
			{
				return null;
			}
		}

		public TCEVENTCONFIGLib.EvtCfgEvent GetFirstEvent()
		{
			try
			{
				return ((TCEVENTCONFIGLib.IEvtCfgSource)this.src).GetFirstEvent();
			}
			catch (Exception )
			{
				return null;
			}
		}
			
		/// <summary>
		/// Returns -1 with pName null when the inner call throws.
		/// </summary>
		public int GetFirstName(out string pName)
		{
			pName=null;
			try
			{
				return ((TCEVENTCONFIGLib.IEvtCfgSource)this.src).GetFirstName(out pName);
			}
			catch (Exception )
			{
				return -1;
			}
		}

		public void set_Name(int langId, string pVal)
		{
			try
			{
				((TCEVENTCONFIGLib.IEvtCfgSource)this.src).set_Name(langId,pVal);
			}
			catch (Exception e)
			{
				// The failure is only written to debug output. Use set_NameNET to learn whether it
				// succeeded.
				System.Diagnostics.Debug.WriteLine("set_Name)"+e.Message);
			}
		}
		public bool set_NameNET(int langId, string pVal)
		{
			try
			{
				((TCEVENTCONFIGLib.IEvtCfgSource)this.src).set_Name(langId,pVal);
				return true;
			}
			catch (Exception )
			{
				return false;
			}
		}

		public string GetDefaultName()
		{
			try
			{
				return ((TCEVENTCONFIGLib.IEvtCfgSource)this.src).GetDefaultName();
			}
			catch (Exception )
			{
				return null;
			}
		}

		public void AddEvent(TCEVENTCONFIGLib.EvtCfgEvent pEvent)
		{
			try
			{
				((TCEVENTCONFIGLib.IEvtCfgSource)this.src).AddEvent(pEvent);
			}
			catch (Exception )
			{
			}
		}
		/// <summary>
		/// Returns false when AddEvent throws, for example when src is null.
		/// </summary>
		public bool AddEventNET(TCEVENTCONFIGLib.EvtCfgEvent pEvent)
		{
			try
			{
				((TCEVENTCONFIGLib.IEvtCfgSource)this.src).AddEvent(pEvent);
				return true;
			}
			catch (Exception )
			{
				return false;
			}
		}

		public string get_Name(int langId)
		{
			try
			{
				return ((TCEVENTCONFIGLib.IEvtCfgSource)this.src).get_Name(langId);
			}
			catch (Exception )
			{
				return null;
			}
		}

		public TCEVENTCONFIGLib.EvtCfgEvent GetNextEvent()
		{
			try
			{
				return ((TCEVENTCONFIGLib.IEvtCfgSource)this.src).GetNextEvent();
			}
			catch (Exception )
			{
				return null;
			}
		}

		public void RemoveName(int langId)
		{
			try
			{
				((TCEVENTCONFIGLib.IEvtCfgSource)this.src).RemoveName(langId);
			}
			catch (Exception )
			{
			}
		}
		public bool RemoveNameNET(int langId)
		{
			try
			{
				((TCEVENTCONFIGLib.IEvtCfgSource)this.src).RemoveName(langId);
				return true;
			}
			catch (Exception )
			{
				return false;
			}
		}

		public void LockObj(int @lock, int wait)
		{
			try
			{
				((TCEVENTCONFIGLib.IEvtCfgSource)this.src).LockObj(@lock,wait);
			}
			catch (Exception )
			{
			}
		}

		public int GetNextName(out string pName)
		{
			pName=null;
			try
			{
				return ((TCEVENTCONFIGLib.IEvtCfgSource)this.src).GetNextName(out pName);
			}
			catch (Exception )
			{
				return -1;
			}
		
		}

		#endregion
		/// <summary>
		/// Unlike the methods, this getter has no try block.
		/// </summary>
		public int EventCount
		{
			get
			{
				return ((TCEVENTCONFIGLib.IEvtCfgSource)this.src).EventCount;
			}
		}

		#region IEvtCfgSource Members


		public TCEVENTCONFIGLib.EvtCfgEvent GetEvent(int nId)
		{
			try
			{
				return ((TCEVENTCONFIGLib.IEvtCfgSource)this.src).GetEvent(nId);
			}
			catch (Exception )
			{
				return null;
			}
		}

		/// <summary>
		/// Its getter turns exceptions into null, unlike the getters of the other two wrappers. The
		/// setter still lets exceptions through.
		/// </summary>
		public object Parent
		{
			get
			{
				try
				{
					return ((TCEVENTCONFIGLib.IEvtCfgSource)this.src).Parent;
				}
				catch (Exception )
				{
					return null;
				}
			}
			set
			{
				((TCEVENTCONFIGLib.IEvtCfgSource)this.src).Parent=value;
			}
		}

		public void RemoveEvent(int nId)
		{
			try
			{
				((TCEVENTCONFIGLib.IEvtCfgSource)this.src).RemoveEvent(nId);
			}
			catch (Exception )
			{
			}
		}

		/// <summary>
		/// Makes the same call as RemoveEvent but reports whether it threw.
		/// </summary>
		public bool RemoveEventNET(int nId)
		{
			try
			{
				((TCEVENTCONFIGLib.IEvtCfgSource)this.src).RemoveEvent(nId);
				return true;
			}
			catch (Exception )
			{
				return false;
			}
		}

		public int IsParentOnlyReference()
		{
			try
			{
				return ((TCEVENTCONFIGLib.IEvtCfgSource)this.src).IsParentOnlyReference();
			}
			catch (Exception )
			{
				return -1;
			}
		
		}

		#endregion

		#region IEvtCfgSource Members


		/// <summary>
		/// Forwarded without a try block, so a null src throws here.
		/// </summary>
		public int NextFreeEventId
		{
			get
			{
				return ((TCEVENTCONFIGLib.IEvtCfgSource)this.src).NextFreeEventId;
			}
		}

		/// <summary>
		/// Passes the System.Array through unchanged in both directions.
		/// </summary>
		public System.Array OtherIDs
		{
			get
			{
				return ((TCEVENTCONFIGLib.IEvtCfgSource)this.src).OtherIDs;
			}
			set
			{
				((TCEVENTCONFIGLib.IEvtCfgSource)this.src).OtherIDs=value;
			}
		}



		#endregion

		#region IEvtCfgSource Members


		public TCEVENTCONFIGLib.EvtCfgEnumEvents EnumEvents()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		#endregion
	}

	/// <summary>
	/// Doc-link wrapper that also records the ids of the event and source above the link.
	/// </summary>
	public class EvtCfgDoklinkNET : TCEVENTCONFIGLib.EvtCfgDocLink, TCEVENTCONFIGLib.IEvtCfgDocLink
	{
		private TCEVENTCONFIGLib.EvtConfiguration cfg;
		public TCEVENTCONFIGLib.EvtCfgDocLink dok;
		public bool isvalid;
		/// <summary>
		/// Both ids are only as current as the last constructor or setter call, and nothing here
		/// keeps them in step with the inner object.
		/// </summary>
		private int sourceid;
		private int eventid;

		#region KONSTRUKTOREN

		/// <summary>
		/// Takes an existing link and derives EventId from its parent event and SourceId from that
		/// event's parent.
		/// </summary>
		public EvtCfgDoklinkNET(TCEVENTCONFIGLib.EvtConfiguration cfg, TCEVENTCONFIGLib.EvtCfgDocLink dok)
		{
			this.dok=new TCEVENTCONFIGLib.EvtCfgDocLinkClass();

			if(dok==null || cfg==null)
			{
				isvalid=false;
				return;
			}
			this.dok=dok;
			this.cfg=cfg;
			try
			{
				// EventId is read first. If the event has no usable parent source, EventId keeps
				// its value, SourceId stays 0 and isvalid is false.
				this.EventId=((TCEVENTCONFIGLib.IEvtCfgEvent)((TCEVENTCONFIGLib.IEvtCfgDocLink)this.dok).Parent).Id;
				this.SourceId=((TCEVENTCONFIGLib.IEvtCfgSource)((TCEVENTCONFIGLib.IEvtCfgEvent)((TCEVENTCONFIGLib.IEvtCfgDocLink)this.dok).Parent).Parent).Id;
			}
			catch (Exception )
			{
				isvalid=false;
				return;
			}
			isvalid=true;
		}

		/// <summary>
		/// Resolves the link through three steps, source id, then event id, then link name, and
		/// stores both ids before trying.
		/// </summary>
		public EvtCfgDoklinkNET(TCEVENTCONFIGLib.EvtConfiguration cfg, int EventId, int SourceId, string DokLinkName)
		{
			this.dok=new TCEVENTCONFIGLib.EvtCfgDocLinkClass();
			if(cfg==null)
			{
				isvalid=false;
				return;
			}
			this.cfg=cfg;
			this.SourceId=SourceId;
			this.EventId=EventId;
			try
			{
				// Assigns the dok field directly. If any step throws, the placeholder from the
				// constructor's first line remains.
				dok=((TCEVENTCONFIGLib.IEvtCfgEvent)((TCEVENTCONFIGLib.IEvtCfgSource)((TCEVENTCONFIGLib.IEvtConfiguration)cfg).GetSource(SourceId)).GetEvent(EventId)).GetDocLink(DokLinkName);
			}
			catch (Exception )
			{
				isvalid=false;
				return;
			}
			isvalid=true;	
		}

		#endregion
		
		#region EIGENE

		public int SourceId
		{
			get{return sourceid;}
			set{sourceid=value;}
		}
		public int EventId
		{
			get{return eventid;}
			set{eventid=value;}
		}

		#endregion

		#region IEvtCfgDocLink Members

		/// <summary>
		/// Returns -1 with pName null when the inner call throws.
		/// </summary>
		public int GetNextLink(out string pName)
		{
			pName=null;
			try
			{
				return ((TCEVENTCONFIGLib.IEvtCfgDocLink)this.dok).GetNextLink(out pName);
			}
			catch (Exception )
			{
				return -1;
			}
		}

		/// <summary>
		/// Like set_Name on the source, it only logs failures. set_LinkNET returns the outcome
		/// instead.
		/// </summary>
		public void set_Link(int langId, string pVal)
		{
			try
			{
				((TCEVENTCONFIGLib.IEvtCfgDocLink)this.dok).set_Link(langId,pVal);
			}
			catch (Exception e)
			{
				System.Diagnostics.Debug.WriteLine("set_Link)"+e.Message);
			}
		}

		public bool set_LinkNET(int langId, string pVal)
		{
			try
			{
				((TCEVENTCONFIGLib.IEvtCfgDocLink)this.dok).set_Link(langId,pVal);
				return true;
			}
			catch (Exception )
			{
				return false;
			}
		}

		/// <summary>
		/// Takes no depth argument, unlike the CopyTo methods of the event and source wrappers.
		/// Returns null on failure.
		/// </summary>
		public TCEVENTCONFIGLib.EvtCfgDocLink CopyTo()
		{
			try
			{
				return ((TCEVENTCONFIGLib.IEvtCfgDocLink)this.dok).CopyTo();
			}
			catch (Exception )
			{
				return null;
			}
		}

		/// <summary>
		/// Get and set both go straight to dok with no error handling.
		/// </summary>
		public string Name
		{
			get
			{
				return ((TCEVENTCONFIGLib.IEvtCfgDocLink)this.dok).Name;
			}
			set
			{
				((TCEVENTCONFIGLib.IEvtCfgDocLink)this.dok).Name=value;
			}
		}

		public string get_Link(int langId)
		{
			try
			{
				return ((TCEVENTCONFIGLib.IEvtCfgDocLink)this.dok).get_Link(langId);
			}
			catch (Exception )
			{
				return null;
			}
		}

		public object Parent
		{
			get
			{
				return ((TCEVENTCONFIGLib.IEvtCfgDocLink)this.dok).Parent;
			}
			set
			{
				((TCEVENTCONFIGLib.IEvtCfgDocLink)this.dok).Parent=value;
			}
		}

		public int GetFirstLink(out string pName)
		{
			pName=null;
			try
			{
				return ((TCEVENTCONFIGLib.IEvtCfgDocLink)this.dok).GetFirstLink(out pName);
			}
			catch (Exception )
			{
				return -1;
			}
		}

		/// <summary>
		/// A -1 here means the inner call threw.
		/// </summary>
		public int IsParentOnlyReference()
		{
			try
			{
				return ((TCEVENTCONFIGLib.IEvtCfgDocLink)this.dok).IsParentOnlyReference();
			}
			catch (Exception)
			{
				return -1;
			}
		}

		public void RemoveLink(int langId)
		{
			try
			{
				((TCEVENTCONFIGLib.IEvtCfgDocLink)this.dok).RemoveLink(langId);
			}
			catch (Exception )
			{
			}
		}
		/// <summary>
		/// Makes the same call as RemoveLink but returns false if it threw.
		/// </summary>
		public bool RemoveLinkNET(int langId)
		{
			try
			{
				((TCEVENTCONFIGLib.IEvtCfgDocLink)this.dok).RemoveLink(langId);
				return true;
			}
			catch (Exception )
			{
				return false;
			}
		}

		#endregion
	}
}
