/*
 * Edits an event configuration whose tree is held by an ActiveX editor control (axEvtCfgEditor1),
 * with cfg wrapping that control's configuration. A selection change in the tree picks the detail
 * panel: source names, event fields with messages, document links or the event table. It also
 * refills the NameList grids and the list view from cfg. Grid edits, buttons, menus and the list
 * view write back into cfg, whose change events refresh the views and mark the document changed.
 * Handlers on cfg, the tree and the grids are detached around programmatic writes, so those writes
 * do not feed back into the views. Open, merge and save run through a parser that disables the
 * window and finishes in loadComplete or mergeLoadComplete, which also replays any action deferred
 * behind a save prompt.
 */
using System;
using System.Drawing;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using System.Text;
using System.Diagnostics;
using System.Threading;
using System.Globalization;
using System.Runtime.InteropServices;
using Privalix.TwinCAT.VS.Editors.EventConfigurationEditor;

namespace TcEventConfigurator2
{
	public partial class Main1 : System.Windows.Forms.Form
	{		

		#region declarations
		/// <summary>
		/// Set by the constructor unless the first command-line argument is "nowiz"; Main1_Shown
		/// runs the wizard only while it is set, and only if the registry does not disable it.
		/// </summary>
		private bool showwizard = false;
		/// <summary>
		/// Localized strings from the MyStrings resources of this assembly. It is created in the
		/// constructor after InitializeComponent, so code that runs earlier must not use it.
		/// </summary>
		private ResourceManager LocRM;	
		
		/// <summary>
		/// Holds the action that loadComplete replays after a save started by CheckChanged: Close,
		/// Open or New. With Nothing, loadComplete offers activation instead. It is reset to
		/// Nothing after each save.
		/// </summary>
		private DoAfterSave aftersave;

		/// <summary>
		/// Wraps step. eventLoaded invokes it on the UI thread once for each event the parser
		/// reports, which advances the progress bar.
		/// </summary>
		private EventHandler performStep;

		// where was the last focus
		private EventConfiguratorFocus LastFocus;

		// type of the currently active selection
		private TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES ActiveItem;

		// last selected cell
		private int lastCell = 0;

		// last selected row
		private int lastRow = 0;

		// event id of the last selected event
		private int lastEventId;

		// source id of the last selected event
		private int lastSourceId;

		// Event and parser objects. Activate may run before an open or save has set the parser.
		private TCEVENTCONFIGLib.EvtCfgParser Parser = new TCEVENTCONFIGLib.EvtCfgParser();

		// the current filename
		private string CurrentFile = "";

		// true, if we are currently saving
		public bool isSaving = false;

		// set, if event datas have changed but not saved yet
		private bool EventChanged = false;

		// set, if the application has to restart (language change)
		private bool restart = false;
		#endregion

		#region winforms vars
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.StatusBar statusBar1;
		private System.Windows.Forms.StatusBarPanel info;
		private System.Windows.Forms.StatusBarPanel sources;
		private System.Windows.Forms.StatusBarPanel events;
		/// <summary>
		/// The tree editor that owns the configuration being edited; its SelChanged event decides
		/// which detail panel is shown and what the grids hold.
		/// </summary>
		private AxTCEVENTCONFIGLib.AxEvtCfgEditor axEvtCfgEditor1;

		private System.Windows.Forms.MenuItem menuTitleFile;
		private System.Windows.Forms.MenuItem menuTitleEdit;
		private System.Windows.Forms.MenuItem menuTitleHelp;
		private System.Windows.Forms.MenuItem menuNew;
		private System.Windows.Forms.MenuItem menuCopy;
		private System.Windows.Forms.Panel panel_name;
		private System.Windows.Forms.TextBox AddNameLangid;
		private System.Windows.Forms.TextBox AddNameName;
		private System.Windows.Forms.Button AddNameButton;
		private System.Windows.Forms.Panel panel_top;

		private System.Windows.Forms.Panel panel_event;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox tEventSourceId;
		private System.Windows.Forms.TextBox tEventId;
		private System.Windows.Forms.ComboBox tEventClass;
		private System.Windows.Forms.TextBox tEventPriority;
		private System.Windows.Forms.Button tEventUpdate;
		private System.Windows.Forms.Panel panel_bottom;
		private System.Windows.Forms.Panel panel_message;
		private System.Windows.Forms.Panel panel_message_add;
		private System.Windows.Forms.Button AddMessageButton;
		private System.Windows.Forms.TextBox AddMessageText;
		private System.Windows.Forms.TextBox AddMessageLangid;
		private System.Windows.Forms.Panel panel_doklink;
		private System.Windows.Forms.Panel panel_doklink_add;
		private System.Windows.Forms.Button AddDoklinkButton;
		private System.Windows.Forms.TextBox AddDoklinkText;
		private System.Windows.Forms.TextBox AddDoklinkLangid;

		private System.Windows.Forms.MenuItem menuOpen;

		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.StatusBarPanel doklinks;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.MenuItem menuSaveAs;
		private System.Windows.Forms.MenuItem menuSave;
		private System.Windows.Forms.MenuItem menuRecent;
		private System.Windows.Forms.MenuItem menuExit;
		private System.Windows.Forms.MenuItem menuSep1;
		private System.Windows.Forms.MenuItem menuPaste;
		private System.Windows.Forms.MenuItem menuDelete;
		private System.Windows.Forms.MenuItem menuWizard;
		private System.Windows.Forms.MenuItem menuSep2;
		private System.Windows.Forms.MenuItem menuHelp;
		private System.Windows.Forms.MenuItem menuAbout;
		private System.Windows.Forms.ContextMenu contextMenuDataGrid;
		private System.Windows.Forms.MenuItem menuContextCopy;
		private System.Windows.Forms.MenuItem menuContextPaste;
		private System.Windows.Forms.MenuItem menuContextDelete;		
		private System.Windows.Forms.MenuItem menuAddEvent;
		private System.Windows.Forms.MenuItem menuAddSource;
		private System.Windows.Forms.MenuItem menuAddDoklink;
		private System.Windows.Forms.MenuItem menuAddMessage;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.CheckBox tQuitRequired;
		private System.Windows.Forms.MenuItem menuAddURL;
		private System.Windows.Forms.MenuItem menuActivate;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.Panel panel_background;
		private System.Windows.Forms.ToolBarButton toolBarNew;
		private System.Windows.Forms.ToolBarButton toolBarOpen;
		private System.Windows.Forms.ToolBarButton toolBarSave;
		private System.Windows.Forms.ToolBarButton toolBarSep1;
		private System.Windows.Forms.ToolBarButton toolBarCopy;
		private System.Windows.Forms.ToolBarButton toolBarPaste;
		private System.Windows.Forms.ToolBarButton toolBarDelete;
		private System.Windows.Forms.ToolBarButton toolBarSep2;
		private System.Windows.Forms.ToolBarButton toolBarNewSource;
		private System.Windows.Forms.ToolBarButton toolBarNewEvent;
		private System.Windows.Forms.ToolBarButton toolBarNewMessage;
		private System.Windows.Forms.ToolBarButton toolBarNewDoklink;
		private System.Windows.Forms.ToolBarButton toolBarNewURL;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.ToolBarButton toolBarWizard;
		private System.Windows.Forms.ToolBarButton toolBarSep3;
		private System.Windows.Forms.Panel panel_name_dock;
		private System.Windows.Forms.Panel panel_doklink_dock;
		private System.Windows.Forms.Panel panel_message_dock;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuF6;
		private System.Windows.Forms.MenuItem menuShiftF6;
		private System.Windows.Forms.MenuItem menuSelectAll;
		private System.Windows.Forms.MenuItem menuContextSelectAll;


		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem mFile;
		private System.Windows.Forms.ToolStripMenuItem mEdit;
		private System.Windows.Forms.ToolStripMenuItem mHelph;
		private System.Windows.Forms.ToolStripMenuItem mHotkeys;

		private System.Windows.Forms.ToolStripMenuItem mNew;
		private System.Windows.Forms.ToolStripMenuItem mOpen;			
		private System.Windows.Forms.ToolStripMenuItem mSave;
		private System.Windows.Forms.ToolStripMenuItem mSaveAs;
		private System.Windows.Forms.ToolStripMenuItem mRecent;
		private System.Windows.Forms.ToolStripMenuItem mActivate;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem mExit;
		private System.Windows.Forms.ToolStripMenuItem mCopy;
		private System.Windows.Forms.ToolStripMenuItem mPaste;
		private System.Windows.Forms.ToolStripMenuItem mDelete;
		private System.Windows.Forms.ToolStripMenuItem mSelect;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
		private System.Windows.Forms.ToolStripMenuItem mAddSource;
		private System.Windows.Forms.ToolStripMenuItem mAddEvent;
		private System.Windows.Forms.ToolStripMenuItem mAddMessage;
		private System.Windows.Forms.ToolStripMenuItem mAddDoklink;
		private System.Windows.Forms.ToolStripMenuItem mAddUrl;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
		private System.Windows.Forms.ToolStripMenuItem mWizard;
		private System.Windows.Forms.ToolStripMenuItem mAbout;
		private System.Windows.Forms.ToolStripMenuItem mF6;
		private System.Windows.Forms.ToolStripMenuItem mShiftF6;
		/// <summary>
		/// Viewer control shown in the activeevents panel next to the source and event-list views.
		/// </summary>
		private AxTCEVENTVIEWERLib.AxTcEventView axTcEventView1;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Panel panel_left;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel panel_right;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.Panel panel_activeevents;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Panel panel_eventlist;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Panel panel_name_add;
		private System.Windows.Forms.Button edit_other_ids;
		private System.Windows.Forms.ToolStripMenuItem languageToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem germanToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem englishToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem mMerge;
		/// <summary>
		/// Event table for the selected source: one row per event, named by its id, and one column
		/// per language id, named by that id.
		/// </summary>
		private EditableListView listView1;
		private System.Windows.Forms.Panel activeevents;
		private System.ComponentModel.IContainer components;
		#endregion

		#region changevalue
		/// <summary>
		/// Backing field of hasChanged; SetFileName reads it directly for the title star.
		/// </summary>
		private bool changestatus;

		/// <summary>
		/// Every assignment, even of the same value, rebuilds the window title, so setting it is
		/// also how the title follows a new CurrentFile.
		/// </summary>
		private bool hasChanged
		{
			set
			{
				this.changestatus = value;
				SetFileName();
			}
			get
			{
				return this.changestatus;
			}
		}

		/// <summary>
		/// Builds the window title, with a star while changes are unsaved. For example, with
		/// changes pending and CurrentFile "a.ecpx" the title is "Event Configurator - *a.ecpx". An
		/// empty or null CurrentFile shows "Default" in place of the name.
		/// </summary>
		private void SetFileName()
		{
			if(this.CurrentFile == "" || this.CurrentFile == null)
			{
				this.Text = "Event Configurator - " + (this.changestatus ? "*" : "") + "Default";
			}
			else
			{
				this.Text = "Event Configurator - " + (this.changestatus ? "*" : "") + this.CurrentFile;
			}

		}
		#endregion

		/// <summary>
		/// File path taken from the command line; Main1_Load posts its open and then clears it, so
		/// it is opened only once.
		/// </summary>
		string argfile = "";

		#region vars
		/// <summary>
		/// Data sources of the name, message and doclink grids. Besides the rows, each list records
		/// the source and event it was filled from, and dokList also the link name. The add, paste,
		/// delete and cell-change handlers use these to find the model object to write to.
		/// </summary>
		public NameList nameList = new NameList();
		public NameList messageList = new NameList();
		public NameList dokList = new NameList();
		
		/// <summary>
		/// Copy buffers, one per grid. menuCopy_Click fills the one for the focused grid, and
		/// menuPaste_Click reads only the Name texts back from it.
		/// </summary>
		private NameList copyNameArr = new NameList();
		private NameList copyMessageArr = new NameList();
		private NameList copyDokArr = new NameList();

		/// <summary>
		/// The instance created here is replaced in Main1_Load by a wrapper around the tree
		/// editor's own configuration, so writes through cfg show up in the tree.
		/// </summary>
		public Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtConfigurationNET cfg = new Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtConfigurationNET();
		/// <summary>
		/// Target of File &gt; Merge: the parser loads into it, mergeLoadComplete merges it into
		/// cfg and then clears it.
		/// </summary>
		public Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtConfigurationNET cfg2 = new Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtConfigurationNET();

		/// <summary>
		/// While false, changes to the event field controls do not set EventChanged. It is cleared
		/// around every fill of those fields done by code, so only user edits count.
		/// </summary>
		private bool checkEventChange = true;

		private ArrayList source_list_ids = new ArrayList();
		private ArrayList source_list_other_ids = new ArrayList();
		/// <summary>
		/// These grids are created here rather than in InitializeComponent. The
		/// bindArrayListTo*Grid methods dock them into their panels, and Main1_Load gives them the
		/// names that conMenuTitleEdit_Popup tells apart.
		/// </summary>
		private DataGridExtended dataGridName = new DataGridExtended();
		private DataGridExtended dataGridDok = new DataGridExtended();
		private DataGridExtended dataGridMessage = new DataGridExtended();
		#endregion

		/// <summary>
		/// Reads the language from the registry before InitializeComponent, so the localized
		/// designer resources load in that culture. It then parses the command line into showwizard
		/// and argfile.
		/// </summary>
		public Main1(string[] args)
		{
			// The key is opened writable because the language and recent-file settings are written
			// back to it later. It is opened as one path, so a missing Privalix key gives null too.
			Microsoft.Win32.RegistryKey rk =
				Microsoft.Win32.Registry.CurrentUser.
				OpenSubKey("SOFTWARE\\Privalix\\TcEventConfig", true);

			// Without the registry key the program cannot keep its settings: it shows the resource
			// message and exits at once.
			if (rk == null)
			{
				ErrorMessageHandler.Show(Privalix.TwinCAT.VS.EvtCfgPackage.Properties.Resources.ErrorRegistryEntryMissing);
				Environment.Exit(0);
			}

			// The stored value is read as an LCID. If it does not parse or names no culture, the
			// exception is swallowed and the thread keeps its current cultures.
			if (rk.GetValue("Language") != null)
			{
				try
				{
					Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(Convert.ToInt32(rk.GetValue("Language")));
					Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(Convert.ToInt32(rk.GetValue("Language")));
				} catch (Exception)
				{
					
				}
			}
			else
			{
				// With no stored language, the formatting culture is set to the culture whose LCID
				// matches the current UI culture.
				Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(Thread.CurrentThread.CurrentUICulture.LCID);
			}

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Must follow the culture setup above, because lookups through LocRM resolve against
			// the thread's UI culture.
			this.LocRM = new ResourceManager("TcEventConfigurator2.MyStrings", typeof(TcEventConfigurator2.Main1).Assembly);
			// The wizard is shown by default; only a leading "nowiz" argument turns it off.
			showwizard = true;

			// The remaining arguments are joined with single spaces, which rebuilds a path that
			// was split at its spaces. For example, {"nowiz", "my", "file.x"} gives showwizard
			// false and argfile "my file.x"; {"nowiz"} alone leaves argfile empty.
			if(args.Length > 0)
			{
				if( args[0] == "nowiz" )
				{
					showwizard = false;

					if(args.Length > 1)
					{
						argfile = implode(args, 1);
					}
				} else
				{
					argfile = implode(args, 0);
				}
			}
			// Besides clearing the flag, this sets the initial title through SetFileName, "Event
			// Configurator - Default", since no file is open yet.
			hasChanged = false;			
		}

		/// <summary>
		/// Joins arr[start..] with one space between elements. For example, ({"a","b","c"}, 1)
		/// gives "b c". A start at or past the end gives "".
		/// </summary>
		public string implode(string[] arr, int start)
		{
			string eString="";
			for (int i=start; i<arr.Length; i++)
			{
				if (i!=start)
				{
					eString=eString+" ";
				}
				eString = eString + arr[i];
			}
			return eString;
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container holds the designer-created components such as the tool tip,
			// image list and main menu.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TcEventConfigurator2.Main1));
			this.mainMenu = new System.Windows.Forms.MainMenu(this.components);
			this.menuTitleFile = new System.Windows.Forms.MenuItem();
			this.menuNew = new System.Windows.Forms.MenuItem();
			this.menuOpen = new System.Windows.Forms.MenuItem();
			this.menuSaveAs = new System.Windows.Forms.MenuItem();
			this.menuSave = new System.Windows.Forms.MenuItem();
			this.menuRecent = new System.Windows.Forms.MenuItem();
			this.menuActivate = new System.Windows.Forms.MenuItem();
			this.menuSep1 = new System.Windows.Forms.MenuItem();
			this.menuExit = new System.Windows.Forms.MenuItem();
			this.menuTitleEdit = new System.Windows.Forms.MenuItem();
			this.menuCopy = new System.Windows.Forms.MenuItem();
			this.menuPaste = new System.Windows.Forms.MenuItem();
			this.menuDelete = new System.Windows.Forms.MenuItem();
			this.menuSelectAll = new System.Windows.Forms.MenuItem();
			this.menuSep2 = new System.Windows.Forms.MenuItem();
			this.menuAddSource = new System.Windows.Forms.MenuItem();
			this.menuAddEvent = new System.Windows.Forms.MenuItem();
			this.menuAddMessage = new System.Windows.Forms.MenuItem();
			this.menuAddDoklink = new System.Windows.Forms.MenuItem();
			this.menuAddURL = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuWizard = new System.Windows.Forms.MenuItem();
			this.menuTitleHelp = new System.Windows.Forms.MenuItem();
			this.menuHelp = new System.Windows.Forms.MenuItem();
			this.menuAbout = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuF6 = new System.Windows.Forms.MenuItem();
			this.menuShiftF6 = new System.Windows.Forms.MenuItem();
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.info = new System.Windows.Forms.StatusBarPanel();
			this.sources = new System.Windows.Forms.StatusBarPanel();
			this.events = new System.Windows.Forms.StatusBarPanel();
			this.doklinks = new System.Windows.Forms.StatusBarPanel();
			this.panel_bottom = new System.Windows.Forms.Panel();
			this.panel_activeevents = new System.Windows.Forms.Panel();
			this.activeevents = new System.Windows.Forms.Panel();
			this.axTcEventView1 = new AxTCEVENTVIEWERLib.AxTcEventView();
			this.label7 = new System.Windows.Forms.Label();
			this.panel_event = new System.Windows.Forms.Panel();
			this.tQuitRequired = new System.Windows.Forms.CheckBox();
			this.label6 = new System.Windows.Forms.Label();
			this.tEventUpdate = new System.Windows.Forms.Button();
			this.tEventPriority = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.tEventClass = new System.Windows.Forms.ComboBox();
			this.tEventId = new System.Windows.Forms.TextBox();
			this.tEventSourceId = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.panel_doklink = new System.Windows.Forms.Panel();
			this.panel_doklink_dock = new System.Windows.Forms.Panel();
			this.panel_doklink_add = new System.Windows.Forms.Panel();
			this.AddDoklinkButton = new System.Windows.Forms.Button();
			this.AddDoklinkText = new System.Windows.Forms.TextBox();
			this.AddDoklinkLangid = new System.Windows.Forms.TextBox();
			this.panel_message = new System.Windows.Forms.Panel();
			this.panel_message_dock = new System.Windows.Forms.Panel();
			this.panel_message_add = new System.Windows.Forms.Panel();
			this.AddMessageButton = new System.Windows.Forms.Button();
			this.AddMessageText = new System.Windows.Forms.TextBox();
			this.AddMessageLangid = new System.Windows.Forms.TextBox();
			this.panel_top = new System.Windows.Forms.Panel();
			this.panel_eventlist = new System.Windows.Forms.Panel();
			this.listView1 = new TcEventConfigurator2.EditableListView();
			this.label8 = new System.Windows.Forms.Label();
			this.panel_name = new System.Windows.Forms.Panel();
			this.panel_name_dock = new System.Windows.Forms.Panel();
			this.panel_name_add = new System.Windows.Forms.Panel();
			this.edit_other_ids = new System.Windows.Forms.Button();
			this.AddNameButton = new System.Windows.Forms.Button();
			this.AddNameLangid = new System.Windows.Forms.TextBox();
			this.AddNameName = new System.Windows.Forms.TextBox();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.contextMenuDataGrid = new System.Windows.Forms.ContextMenu();
			this.menuContextCopy = new System.Windows.Forms.MenuItem();
			this.menuContextPaste = new System.Windows.Forms.MenuItem();
			this.menuContextDelete = new System.Windows.Forms.MenuItem();
			this.menuContextSelectAll = new System.Windows.Forms.MenuItem();
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.toolBarNew = new System.Windows.Forms.ToolBarButton();
			this.toolBarOpen = new System.Windows.Forms.ToolBarButton();
			this.toolBarSave = new System.Windows.Forms.ToolBarButton();
			this.toolBarSep1 = new System.Windows.Forms.ToolBarButton();
			this.toolBarCopy = new System.Windows.Forms.ToolBarButton();
			this.toolBarPaste = new System.Windows.Forms.ToolBarButton();
			this.toolBarDelete = new System.Windows.Forms.ToolBarButton();
			this.toolBarSep2 = new System.Windows.Forms.ToolBarButton();
			this.toolBarNewSource = new System.Windows.Forms.ToolBarButton();
			this.toolBarNewEvent = new System.Windows.Forms.ToolBarButton();
			this.toolBarNewMessage = new System.Windows.Forms.ToolBarButton();
			this.toolBarNewDoklink = new System.Windows.Forms.ToolBarButton();
			this.toolBarNewURL = new System.Windows.Forms.ToolBarButton();
			this.toolBarSep3 = new System.Windows.Forms.ToolBarButton();
			this.toolBarWizard = new System.Windows.Forms.ToolBarButton();
			this.panel_background = new System.Windows.Forms.Panel();
			this.panel_right = new System.Windows.Forms.Panel();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panel_left = new System.Windows.Forms.Panel();
			this.axEvtCfgEditor1 = new AxTCEVENTCONFIGLib.AxEvtCfgEditor();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.mFile = new System.Windows.Forms.ToolStripMenuItem();
			this.mNew = new System.Windows.Forms.ToolStripMenuItem();
			this.mOpen = new System.Windows.Forms.ToolStripMenuItem();
			this.mMerge = new System.Windows.Forms.ToolStripMenuItem();
			this.mSave = new System.Windows.Forms.ToolStripMenuItem();
			this.mSaveAs = new System.Windows.Forms.ToolStripMenuItem();
			this.mRecent = new System.Windows.Forms.ToolStripMenuItem();
			this.mActivate = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.mExit = new System.Windows.Forms.ToolStripMenuItem();
			this.mEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.mCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.mPaste = new System.Windows.Forms.ToolStripMenuItem();
			this.mDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.mSelect = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
			this.mAddSource = new System.Windows.Forms.ToolStripMenuItem();
			this.mAddEvent = new System.Windows.Forms.ToolStripMenuItem();
			this.mAddMessage = new System.Windows.Forms.ToolStripMenuItem();
			this.mAddDoklink = new System.Windows.Forms.ToolStripMenuItem();
			this.mAddUrl = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
			this.mWizard = new System.Windows.Forms.ToolStripMenuItem();
			this.languageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.germanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.englishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mHelph = new System.Windows.Forms.ToolStripMenuItem();
			this.mAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.mHotkeys = new System.Windows.Forms.ToolStripMenuItem();
			this.mF6 = new System.Windows.Forms.ToolStripMenuItem();
			this.mShiftF6 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.info)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sources)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.events)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.doklinks)).BeginInit();
			this.panel_bottom.SuspendLayout();
			this.panel_activeevents.SuspendLayout();
			this.activeevents.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.axTcEventView1)).BeginInit();
			this.panel_event.SuspendLayout();
			this.panel_doklink.SuspendLayout();
			this.panel_doklink_add.SuspendLayout();
			this.panel_message.SuspendLayout();
			this.panel_message_add.SuspendLayout();
			this.panel_top.SuspendLayout();
			this.panel_eventlist.SuspendLayout();
			this.panel_name.SuspendLayout();
			this.panel_name_dock.SuspendLayout();
			this.panel_name_add.SuspendLayout();
			this.panel_background.SuspendLayout();
			this.panel_right.SuspendLayout();
			this.panel_left.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.axEvtCfgEditor1)).BeginInit();
			this.menuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuTitleFile,
            this.menuTitleEdit,
            this.menuTitleHelp,
            this.menuItem1});
			resources.ApplyResources(this.mainMenu, "mainMenu");
			// 
			// menuTitleFile
			// 
			resources.ApplyResources(this.menuTitleFile, "menuTitleFile");
			this.menuTitleFile.Index = 0;
			this.menuTitleFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuNew,
            this.menuOpen,
            this.menuSaveAs,
            this.menuSave,
            this.menuRecent,
            this.menuActivate,
            this.menuSep1,
            this.menuExit});
			this.menuTitleFile.Popup += new System.EventHandler(this.menuTitleFile_Popup);
			// 
			// menuNew
			// 
			resources.ApplyResources(this.menuNew, "menuNew");
			this.menuNew.Index = 0;
			this.menuNew.Click += new System.EventHandler(this.menuNew_Click);
			// 
			// menuOpen
			// 
			resources.ApplyResources(this.menuOpen, "menuOpen");
			this.menuOpen.Index = 1;
			this.menuOpen.Click += new System.EventHandler(this.menuOpen_Click);
			// 
			// menuSaveAs
			// 
			resources.ApplyResources(this.menuSaveAs, "menuSaveAs");
			this.menuSaveAs.Index = 2;
			this.menuSaveAs.Click += new System.EventHandler(this.menuSaveAs_Click);
			// 
			// menuSave
			// 
			resources.ApplyResources(this.menuSave, "menuSave");
			this.menuSave.Index = 3;
			this.menuSave.Click += new System.EventHandler(this.menuSave_Click);
			// 
			// menuRecent
			// 
			resources.ApplyResources(this.menuRecent, "menuRecent");
			this.menuRecent.Index = 4;
			// 
			// menuActivate
			// 
			resources.ApplyResources(this.menuActivate, "menuActivate");
			this.menuActivate.Index = 5;
			this.menuActivate.Click += new System.EventHandler(this.menuActivate_Click);
			// 
			// menuSep1
			// 
			resources.ApplyResources(this.menuSep1, "menuSep1");
			this.menuSep1.Index = 6;
			// 
			// menuExit
			// 
			resources.ApplyResources(this.menuExit, "menuExit");
			this.menuExit.Index = 7;
			this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
			// 
			// menuTitleEdit
			// 
			resources.ApplyResources(this.menuTitleEdit, "menuTitleEdit");
			this.menuTitleEdit.Index = 1;
			this.menuTitleEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuCopy,
            this.menuPaste,
            this.menuDelete,
            this.menuSelectAll,
            this.menuSep2,
            this.menuAddSource,
            this.menuAddEvent,
            this.menuAddMessage,
            this.menuAddDoklink,
            this.menuAddURL,
            this.menuItem5,
            this.menuWizard});
			this.menuTitleEdit.Popup += new System.EventHandler(this.menuTitleEdit_Popup);
			// 
			// menuCopy
			// 
			resources.ApplyResources(this.menuCopy, "menuCopy");
			this.menuCopy.Index = 0;
			this.menuCopy.Click += new System.EventHandler(this.menuCopy_Click);
			// 
			// menuPaste
			// 
			resources.ApplyResources(this.menuPaste, "menuPaste");
			this.menuPaste.Index = 1;
			this.menuPaste.Click += new System.EventHandler(this.menuPaste_Click);
			// 
			// menuDelete
			// 
			resources.ApplyResources(this.menuDelete, "menuDelete");
			this.menuDelete.Index = 2;
			this.menuDelete.Click += new System.EventHandler(this.menuDelete_Click);
			// 
			// menuSelectAll
			// 
			resources.ApplyResources(this.menuSelectAll, "menuSelectAll");
			this.menuSelectAll.Index = 3;
			this.menuSelectAll.Click += new System.EventHandler(this.menuSelectAll_Click);
			// 
			// menuSep2
			// 
			resources.ApplyResources(this.menuSep2, "menuSep2");
			this.menuSep2.Index = 4;
			// 
			// menuAddSource
			// 
			resources.ApplyResources(this.menuAddSource, "menuAddSource");
			this.menuAddSource.Index = 5;
			this.menuAddSource.Click += new System.EventHandler(this.menuAddSource_Click);
			// 
			// menuAddEvent
			// 
			resources.ApplyResources(this.menuAddEvent, "menuAddEvent");
			this.menuAddEvent.Index = 6;
			this.menuAddEvent.Click += new System.EventHandler(this.menuAddEvent_Click);
			// 
			// menuAddMessage
			// 
			resources.ApplyResources(this.menuAddMessage, "menuAddMessage");
			this.menuAddMessage.Index = 7;
			this.menuAddMessage.Click += new System.EventHandler(this.menuAddMessage_Click);
			// 
			// menuAddDoklink
			// 
			resources.ApplyResources(this.menuAddDoklink, "menuAddDoklink");
			this.menuAddDoklink.Index = 8;
			this.menuAddDoklink.Click += new System.EventHandler(this.menuAddDoklink_Click);
			// 
			// menuAddURL
			// 
			resources.ApplyResources(this.menuAddURL, "menuAddURL");
			this.menuAddURL.Index = 9;
			this.menuAddURL.Click += new System.EventHandler(this.menuAddURL_Click);
			// 
			// menuItem5
			// 
			resources.ApplyResources(this.menuItem5, "menuItem5");
			this.menuItem5.Index = 10;
			// 
			// menuWizard
			// 
			resources.ApplyResources(this.menuWizard, "menuWizard");
			this.menuWizard.Index = 11;
			this.menuWizard.Click += new System.EventHandler(this.menuWizard_Click);
			// 
			// menuTitleHelp
			// 
			resources.ApplyResources(this.menuTitleHelp, "menuTitleHelp");
			this.menuTitleHelp.Index = 2;
			this.menuTitleHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuHelp,
            this.menuAbout});
			// 
			// menuHelp
			// 
			resources.ApplyResources(this.menuHelp, "menuHelp");
			this.menuHelp.Index = 0;
			// 
			// menuAbout
			// 
			resources.ApplyResources(this.menuAbout, "menuAbout");
			this.menuAbout.Index = 1;
			this.menuAbout.Click += new System.EventHandler(this.menuAbout_Click);
			// 
			// menuItem1
			// 
			resources.ApplyResources(this.menuItem1, "menuItem1");
			this.menuItem1.Index = 3;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuF6,
            this.menuShiftF6});
			// 
			// menuF6
			// 
			resources.ApplyResources(this.menuF6, "menuF6");
			this.menuF6.Index = 0;
			this.menuF6.Click += new System.EventHandler(this.menuF6_Click);
			// 
			// menuShiftF6
			// 
			resources.ApplyResources(this.menuShiftF6, "menuShiftF6");
			this.menuShiftF6.Index = 1;
			this.menuShiftF6.Click += new System.EventHandler(this.menuShiftF6_Click);
			// 
			// statusBar1
			// 
			resources.ApplyResources(this.statusBar1, "statusBar1");
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.info,
            this.sources,
            this.events,
            this.doklinks});
			this.statusBar1.ShowPanels = true;
			this.toolTip1.SetToolTip(this.statusBar1, resources.GetString("statusBar1.ToolTip"));
			// 
			// info
			// 
			resources.ApplyResources(this.info, "info");
			this.info.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.info.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
			// 
			// sources
			// 
			resources.ApplyResources(this.sources, "sources");
			// 
			// events
			// 
			resources.ApplyResources(this.events, "events");
			// 
			// doklinks
			// 
			resources.ApplyResources(this.doklinks, "doklinks");
			// 
			// panel_bottom
			// 
			resources.ApplyResources(this.panel_bottom, "panel_bottom");
			this.panel_bottom.Controls.Add(this.panel_activeevents);
			this.panel_bottom.Name = "panel_bottom";
			this.toolTip1.SetToolTip(this.panel_bottom, resources.GetString("panel_bottom.ToolTip"));
			// 
			// panel_activeevents
			// 
			resources.ApplyResources(this.panel_activeevents, "panel_activeevents");
			this.panel_activeevents.Controls.Add(this.activeevents);
			this.panel_activeevents.Controls.Add(this.panel_event);
			this.panel_activeevents.Name = "panel_activeevents";
			this.toolTip1.SetToolTip(this.panel_activeevents, resources.GetString("panel_activeevents.ToolTip"));
			// 
			// activeevents
			// 
			resources.ApplyResources(this.activeevents, "activeevents");
			this.activeevents.Controls.Add(this.axTcEventView1);
			this.activeevents.Controls.Add(this.label7);
			this.activeevents.Name = "activeevents";
			this.toolTip1.SetToolTip(this.activeevents, resources.GetString("activeevents.ToolTip"));
			// 
			// axTcEventView1
			// 
			resources.ApplyResources(this.axTcEventView1, "axTcEventView1");
			this.axTcEventView1.Name = "axTcEventView1";
			this.axTcEventView1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axTcEventView1.OcxState")));
			this.toolTip1.SetToolTip(this.axTcEventView1, resources.GetString("axTcEventView1.ToolTip"));
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.label7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.label7.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.label7.Name = "label7";
			this.toolTip1.SetToolTip(this.label7, resources.GetString("label7.ToolTip"));
			// 
			// panel_event
			// 
			resources.ApplyResources(this.panel_event, "panel_event");
			this.panel_event.BackColor = System.Drawing.SystemColors.Control;
			this.panel_event.Controls.Add(this.tQuitRequired);
			this.panel_event.Controls.Add(this.label6);
			this.panel_event.Controls.Add(this.tEventUpdate);
			this.panel_event.Controls.Add(this.tEventPriority);
			this.panel_event.Controls.Add(this.label5);
			this.panel_event.Controls.Add(this.label4);
			this.panel_event.Controls.Add(this.label3);
			this.panel_event.Controls.Add(this.label2);
			this.panel_event.Controls.Add(this.tEventClass);
			this.panel_event.Controls.Add(this.tEventId);
			this.panel_event.Controls.Add(this.tEventSourceId);
			this.panel_event.Controls.Add(this.label1);
			this.panel_event.Name = "panel_event";
			this.toolTip1.SetToolTip(this.panel_event, resources.GetString("panel_event.ToolTip"));
			// 
			// tQuitRequired
			// 
			resources.ApplyResources(this.tQuitRequired, "tQuitRequired");
			this.tQuitRequired.Name = "tQuitRequired";
			this.toolTip1.SetToolTip(this.tQuitRequired, resources.GetString("tQuitRequired.ToolTip"));
			this.tQuitRequired.CheckedChanged += new System.EventHandler(this.tEventId_TextChanged);
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.BackColor = System.Drawing.Color.Transparent;
			this.label6.Name = "label6";
			this.toolTip1.SetToolTip(this.label6, resources.GetString("label6.ToolTip"));
			// 
			// tEventUpdate
			// 
			resources.ApplyResources(this.tEventUpdate, "tEventUpdate");
			this.tEventUpdate.BackColor = System.Drawing.SystemColors.Control;
			this.tEventUpdate.Name = "tEventUpdate";
			this.toolTip1.SetToolTip(this.tEventUpdate, resources.GetString("tEventUpdate.ToolTip"));
			this.tEventUpdate.UseVisualStyleBackColor = false;
			this.tEventUpdate.Click += new System.EventHandler(this.tEventUpdate_Click);
			// 
			// tEventPriority
			// 
			resources.ApplyResources(this.tEventPriority, "tEventPriority");
			this.tEventPriority.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tEventPriority.Name = "tEventPriority";
			this.toolTip1.SetToolTip(this.tEventPriority, resources.GetString("tEventPriority.ToolTip"));
			this.tEventPriority.TextChanged += new System.EventHandler(this.tEventId_TextChanged);
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.BackColor = System.Drawing.Color.Transparent;
			this.label5.Name = "label5";
			this.toolTip1.SetToolTip(this.label5, resources.GetString("label5.ToolTip"));
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.BackColor = System.Drawing.Color.Transparent;
			this.label4.Name = "label4";
			this.toolTip1.SetToolTip(this.label4, resources.GetString("label4.ToolTip"));
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Name = "label3";
			this.toolTip1.SetToolTip(this.label3, resources.GetString("label3.ToolTip"));
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Name = "label2";
			this.toolTip1.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
			// 
			// tEventClass
			// 
			resources.ApplyResources(this.tEventClass, "tEventClass");
			this.tEventClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.tEventClass.Items.AddRange(new object[] {
            resources.GetString("tEventClass.Items"),
            resources.GetString("tEventClass.Items1"),
            resources.GetString("tEventClass.Items2"),
            resources.GetString("tEventClass.Items3"),
            resources.GetString("tEventClass.Items4"),
            resources.GetString("tEventClass.Items5"),
            resources.GetString("tEventClass.Items6"),
            resources.GetString("tEventClass.Items7"),
            resources.GetString("tEventClass.Items8")});
			this.tEventClass.Name = "tEventClass";
			this.toolTip1.SetToolTip(this.tEventClass, resources.GetString("tEventClass.ToolTip"));
			this.tEventClass.SelectedValueChanged += new System.EventHandler(this.tEventId_TextChanged);
			// 
			// tEventId
			// 
			resources.ApplyResources(this.tEventId, "tEventId");
			this.tEventId.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tEventId.Name = "tEventId";
			this.toolTip1.SetToolTip(this.tEventId, resources.GetString("tEventId.ToolTip"));
			this.tEventId.TextChanged += new System.EventHandler(this.tEventId_TextChanged);
			// 
			// tEventSourceId
			// 
			resources.ApplyResources(this.tEventSourceId, "tEventSourceId");
			this.tEventSourceId.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tEventSourceId.Name = "tEventSourceId";
			this.tEventSourceId.ReadOnly = true;
			this.toolTip1.SetToolTip(this.tEventSourceId, resources.GetString("tEventSourceId.ToolTip"));
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.label1.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.label1.ImageList = this.imageList;
			this.label1.Name = "label1";
			this.toolTip1.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			// The pictures are not shipped: blank images hold their places.
			for (int i = this.imageList.Images.Count; i < 15; i++) this.imageList.Images.Add(new System.Drawing.Bitmap(16, 16));
			this.imageList.Images.SetKeyName(0, "copy.gif");
			this.imageList.Images.SetKeyName(1, "");
			this.imageList.Images.SetKeyName(2, "doclink.gif");
			this.imageList.Images.SetKeyName(3, "");
			this.imageList.Images.SetKeyName(4, "");
			this.imageList.Images.SetKeyName(5, "");
			this.imageList.Images.SetKeyName(6, "open.gif");
			this.imageList.Images.SetKeyName(7, "");
			this.imageList.Images.SetKeyName(8, "save.gif");
			this.imageList.Images.SetKeyName(9, "");
			this.imageList.Images.SetKeyName(10, "wizard_16xLG.png");
			this.imageList.Images.SetKeyName(11, "");
			this.imageList.Images.SetKeyName(12, "NewReportHS.png");
			this.imageList.Images.SetKeyName(13, "WebInsertHyperlinkHS.png");
			this.imageList.Images.SetKeyName(14, "");
			// 
			// panel_doklink
			// 
			resources.ApplyResources(this.panel_doklink, "panel_doklink");
			this.panel_doklink.Controls.Add(this.panel_doklink_dock);
			this.panel_doklink.Controls.Add(this.panel_doklink_add);
			this.panel_doklink.Name = "panel_doklink";
			this.toolTip1.SetToolTip(this.panel_doklink, resources.GetString("panel_doklink.ToolTip"));
			// 
			// panel_doklink_dock
			// 
			resources.ApplyResources(this.panel_doklink_dock, "panel_doklink_dock");
			this.panel_doklink_dock.Name = "panel_doklink_dock";
			this.toolTip1.SetToolTip(this.panel_doklink_dock, resources.GetString("panel_doklink_dock.ToolTip"));
			// 
			// panel_doklink_add
			// 
			resources.ApplyResources(this.panel_doklink_add, "panel_doklink_add");
			this.panel_doklink_add.Controls.Add(this.AddDoklinkButton);
			this.panel_doklink_add.Controls.Add(this.AddDoklinkText);
			this.panel_doklink_add.Controls.Add(this.AddDoklinkLangid);
			this.panel_doklink_add.Name = "panel_doklink_add";
			this.toolTip1.SetToolTip(this.panel_doklink_add, resources.GetString("panel_doklink_add.ToolTip"));
			// 
			// AddDoklinkButton
			// 
			resources.ApplyResources(this.AddDoklinkButton, "AddDoklinkButton");
			this.AddDoklinkButton.Name = "AddDoklinkButton";
			this.toolTip1.SetToolTip(this.AddDoklinkButton, resources.GetString("AddDoklinkButton.ToolTip"));
			this.AddDoklinkButton.Click += new System.EventHandler(this.AddDoklinkButton_Click);
			// 
			// AddDoklinkText
			// 
			resources.ApplyResources(this.AddDoklinkText, "AddDoklinkText");
			this.AddDoklinkText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.AddDoklinkText.Name = "AddDoklinkText";
			this.toolTip1.SetToolTip(this.AddDoklinkText, resources.GetString("AddDoklinkText.ToolTip"));
			// 
			// AddDoklinkLangid
			// 
			resources.ApplyResources(this.AddDoklinkLangid, "AddDoklinkLangid");
			this.AddDoklinkLangid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.AddDoklinkLangid.Name = "AddDoklinkLangid";
			this.toolTip1.SetToolTip(this.AddDoklinkLangid, resources.GetString("AddDoklinkLangid.ToolTip"));
			// 
			// panel_message
			// 
			resources.ApplyResources(this.panel_message, "panel_message");
			this.panel_message.Controls.Add(this.panel_message_dock);
			this.panel_message.Controls.Add(this.panel_message_add);
			this.panel_message.Name = "panel_message";
			this.toolTip1.SetToolTip(this.panel_message, resources.GetString("panel_message.ToolTip"));
			// 
			// panel_message_dock
			// 
			resources.ApplyResources(this.panel_message_dock, "panel_message_dock");
			this.panel_message_dock.Name = "panel_message_dock";
			this.toolTip1.SetToolTip(this.panel_message_dock, resources.GetString("panel_message_dock.ToolTip"));
			// 
			// panel_message_add
			// 
			resources.ApplyResources(this.panel_message_add, "panel_message_add");
			this.panel_message_add.Controls.Add(this.AddMessageButton);
			this.panel_message_add.Controls.Add(this.AddMessageText);
			this.panel_message_add.Controls.Add(this.AddMessageLangid);
			this.panel_message_add.Name = "panel_message_add";
			this.toolTip1.SetToolTip(this.panel_message_add, resources.GetString("panel_message_add.ToolTip"));
			// 
			// AddMessageButton
			// 
			resources.ApplyResources(this.AddMessageButton, "AddMessageButton");
			this.AddMessageButton.Name = "AddMessageButton";
			this.toolTip1.SetToolTip(this.AddMessageButton, resources.GetString("AddMessageButton.ToolTip"));
			this.AddMessageButton.Click += new System.EventHandler(this.AddMessageButton_Click);
			// 
			// AddMessageText
			// 
			resources.ApplyResources(this.AddMessageText, "AddMessageText");
			this.AddMessageText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.AddMessageText.Name = "AddMessageText";
			this.toolTip1.SetToolTip(this.AddMessageText, resources.GetString("AddMessageText.ToolTip"));
			// 
			// AddMessageLangid
			// 
			resources.ApplyResources(this.AddMessageLangid, "AddMessageLangid");
			this.AddMessageLangid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.AddMessageLangid.Name = "AddMessageLangid";
			this.toolTip1.SetToolTip(this.AddMessageLangid, resources.GetString("AddMessageLangid.ToolTip"));
			// 
			// panel_top
			// 
			resources.ApplyResources(this.panel_top, "panel_top");
			this.panel_top.Controls.Add(this.panel_eventlist);
			this.panel_top.Controls.Add(this.panel_name);
			this.panel_top.Controls.Add(this.panel_doklink);
			this.panel_top.Controls.Add(this.panel_message);
			this.panel_top.Name = "panel_top";
			this.toolTip1.SetToolTip(this.panel_top, resources.GetString("panel_top.ToolTip"));
			// 
			// panel_eventlist
			// 
			resources.ApplyResources(this.panel_eventlist, "panel_eventlist");
			this.panel_eventlist.Controls.Add(this.listView1);
			this.panel_eventlist.Controls.Add(this.label8);
			this.panel_eventlist.Name = "panel_eventlist";
			this.toolTip1.SetToolTip(this.panel_eventlist, resources.GetString("panel_eventlist.ToolTip"));
			// 
			// listView1
			// 
			resources.ApplyResources(this.listView1, "listView1");
			this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listView1.HideSelection = false;
			this.listView1.Name = "listView1";
			this.toolTip1.SetToolTip(this.listView1, resources.GetString("listView1.ToolTip"));
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.label8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.label8.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.label8.Name = "label8";
			this.toolTip1.SetToolTip(this.label8, resources.GetString("label8.ToolTip"));
			// 
			// panel_name
			// 
			resources.ApplyResources(this.panel_name, "panel_name");
			this.panel_name.Controls.Add(this.panel_name_dock);
			this.panel_name.Name = "panel_name";
			this.toolTip1.SetToolTip(this.panel_name, resources.GetString("panel_name.ToolTip"));
			// 
			// panel_name_dock
			// 
			resources.ApplyResources(this.panel_name_dock, "panel_name_dock");
			this.panel_name_dock.Controls.Add(this.panel_name_add);
			this.panel_name_dock.Name = "panel_name_dock";
			this.toolTip1.SetToolTip(this.panel_name_dock, resources.GetString("panel_name_dock.ToolTip"));
			// 
			// panel_name_add
			// 
			resources.ApplyResources(this.panel_name_add, "panel_name_add");
			this.panel_name_add.Controls.Add(this.edit_other_ids);
			this.panel_name_add.Controls.Add(this.AddNameButton);
			this.panel_name_add.Controls.Add(this.AddNameLangid);
			this.panel_name_add.Controls.Add(this.AddNameName);
			this.panel_name_add.Name = "panel_name_add";
			this.toolTip1.SetToolTip(this.panel_name_add, resources.GetString("panel_name_add.ToolTip"));
			// 
			// edit_other_ids
			// 
			resources.ApplyResources(this.edit_other_ids, "edit_other_ids");
			this.edit_other_ids.Name = "edit_other_ids";
			this.toolTip1.SetToolTip(this.edit_other_ids, resources.GetString("edit_other_ids.ToolTip"));
			this.edit_other_ids.UseVisualStyleBackColor = true;
			this.edit_other_ids.Click += new System.EventHandler(this.edit_other_ids_Click);
			// 
			// AddNameButton
			// 
			resources.ApplyResources(this.AddNameButton, "AddNameButton");
			this.AddNameButton.Name = "AddNameButton";
			this.toolTip1.SetToolTip(this.AddNameButton, resources.GetString("AddNameButton.ToolTip"));
			this.AddNameButton.Click += new System.EventHandler(this.AddNameButton_Click);
			// 
			// AddNameLangid
			// 
			resources.ApplyResources(this.AddNameLangid, "AddNameLangid");
			this.AddNameLangid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.AddNameLangid.Name = "AddNameLangid";
			this.toolTip1.SetToolTip(this.AddNameLangid, resources.GetString("AddNameLangid.ToolTip"));
			// 
			// AddNameName
			// 
			resources.ApplyResources(this.AddNameName, "AddNameName");
			this.AddNameName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.AddNameName.Name = "AddNameName";
			this.toolTip1.SetToolTip(this.AddNameName, resources.GetString("AddNameName.ToolTip"));
			// 
			// openFileDialog1
			// 
			resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
			// 
			// progressBar
			// 
			resources.ApplyResources(this.progressBar, "progressBar");
			this.progressBar.ForeColor = System.Drawing.Color.Chartreuse;
			this.progressBar.MarqueeAnimationSpeed = 50;
			this.progressBar.Name = "progressBar";
			this.progressBar.Step = 1;
			this.toolTip1.SetToolTip(this.progressBar, resources.GetString("progressBar.ToolTip"));
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.DefaultExt = "ecpx";
			resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
			// 
			// contextMenuDataGrid
			// 
			this.contextMenuDataGrid.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuContextCopy,
            this.menuContextPaste,
            this.menuContextDelete,
            this.menuContextSelectAll});
			resources.ApplyResources(this.contextMenuDataGrid, "contextMenuDataGrid");
			this.contextMenuDataGrid.Popup += new System.EventHandler(this.conMenuTitleEdit_Popup);
			// 
			// menuContextCopy
			// 
			resources.ApplyResources(this.menuContextCopy, "menuContextCopy");
			this.menuContextCopy.Index = 0;
			this.menuContextCopy.Click += new System.EventHandler(this.menuCopy_Click);
			// 
			// menuContextPaste
			// 
			resources.ApplyResources(this.menuContextPaste, "menuContextPaste");
			this.menuContextPaste.Index = 1;
			this.menuContextPaste.Click += new System.EventHandler(this.menuPaste_Click);
			// 
			// menuContextDelete
			// 
			resources.ApplyResources(this.menuContextDelete, "menuContextDelete");
			this.menuContextDelete.Index = 2;
			this.menuContextDelete.Click += new System.EventHandler(this.menuDelete_Click);
			// 
			// menuContextSelectAll
			// 
			resources.ApplyResources(this.menuContextSelectAll, "menuContextSelectAll");
			this.menuContextSelectAll.Index = 3;
			this.menuContextSelectAll.Click += new System.EventHandler(this.menuSelectAll_Click);
			// 
			// toolBar1
			// 
			resources.ApplyResources(this.toolBar1, "toolBar1");
			this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.toolBarNew,
            this.toolBarOpen,
            this.toolBarSave,
            this.toolBarSep1,
            this.toolBarCopy,
            this.toolBarPaste,
            this.toolBarDelete,
            this.toolBarSep2,
            this.toolBarNewSource,
            this.toolBarNewEvent,
            this.toolBarNewMessage,
            this.toolBarNewDoklink,
            this.toolBarNewURL,
            this.toolBarSep3,
            this.toolBarWizard});
			this.toolBar1.ImageList = this.imageList;
			this.toolBar1.Name = "toolBar1";
			this.toolTip1.SetToolTip(this.toolBar1, resources.GetString("toolBar1.ToolTip"));
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// toolBarNew
			// 
			resources.ApplyResources(this.toolBarNew, "toolBarNew");
			this.toolBarNew.Name = "toolBarNew";
			// 
			// toolBarOpen
			// 
			resources.ApplyResources(this.toolBarOpen, "toolBarOpen");
			this.toolBarOpen.Name = "toolBarOpen";
			// 
			// toolBarSave
			// 
			resources.ApplyResources(this.toolBarSave, "toolBarSave");
			this.toolBarSave.Name = "toolBarSave";
			// 
			// toolBarSep1
			// 
			resources.ApplyResources(this.toolBarSep1, "toolBarSep1");
			this.toolBarSep1.Name = "toolBarSep1";
			this.toolBarSep1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarCopy
			// 
			resources.ApplyResources(this.toolBarCopy, "toolBarCopy");
			this.toolBarCopy.Name = "toolBarCopy";
			// 
			// toolBarPaste
			// 
			resources.ApplyResources(this.toolBarPaste, "toolBarPaste");
			this.toolBarPaste.Name = "toolBarPaste";
			// 
			// toolBarDelete
			// 
			resources.ApplyResources(this.toolBarDelete, "toolBarDelete");
			this.toolBarDelete.Name = "toolBarDelete";
			// 
			// toolBarSep2
			// 
			resources.ApplyResources(this.toolBarSep2, "toolBarSep2");
			this.toolBarSep2.Name = "toolBarSep2";
			this.toolBarSep2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarNewSource
			// 
			resources.ApplyResources(this.toolBarNewSource, "toolBarNewSource");
			this.toolBarNewSource.Name = "toolBarNewSource";
			// 
			// toolBarNewEvent
			// 
			resources.ApplyResources(this.toolBarNewEvent, "toolBarNewEvent");
			this.toolBarNewEvent.Name = "toolBarNewEvent";
			// 
			// toolBarNewMessage
			// 
			resources.ApplyResources(this.toolBarNewMessage, "toolBarNewMessage");
			this.toolBarNewMessage.Name = "toolBarNewMessage";
			// 
			// toolBarNewDoklink
			// 
			resources.ApplyResources(this.toolBarNewDoklink, "toolBarNewDoklink");
			this.toolBarNewDoklink.Name = "toolBarNewDoklink";
			// 
			// toolBarNewURL
			// 
			resources.ApplyResources(this.toolBarNewURL, "toolBarNewURL");
			this.toolBarNewURL.Name = "toolBarNewURL";
			// 
			// toolBarSep3
			// 
			resources.ApplyResources(this.toolBarSep3, "toolBarSep3");
			this.toolBarSep3.Name = "toolBarSep3";
			this.toolBarSep3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarWizard
			// 
			resources.ApplyResources(this.toolBarWizard, "toolBarWizard");
			this.toolBarWizard.Name = "toolBarWizard";
			// 
			// panel_background
			// 
			resources.ApplyResources(this.panel_background, "panel_background");
			this.panel_background.Controls.Add(this.panel_right);
			this.panel_background.Controls.Add(this.splitter1);
			this.panel_background.Controls.Add(this.panel_left);
			this.panel_background.Name = "panel_background";
			this.toolTip1.SetToolTip(this.panel_background, resources.GetString("panel_background.ToolTip"));
			// 
			// panel_right
			// 
			resources.ApplyResources(this.panel_right, "panel_right");
			this.panel_right.Controls.Add(this.splitter2);
			this.panel_right.Controls.Add(this.panel_bottom);
			this.panel_right.Controls.Add(this.panel_top);
			this.panel_right.Name = "panel_right";
			this.toolTip1.SetToolTip(this.panel_right, resources.GetString("panel_right.ToolTip"));
			// 
			// splitter2
			// 
			resources.ApplyResources(this.splitter2, "splitter2");
			this.splitter2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.splitter2.Name = "splitter2";
			this.splitter2.TabStop = false;
			this.toolTip1.SetToolTip(this.splitter2, resources.GetString("splitter2.ToolTip"));
			// 
			// splitter1
			// 
			resources.ApplyResources(this.splitter1, "splitter1");
			this.splitter1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.splitter1.Name = "splitter1";
			this.splitter1.TabStop = false;
			this.toolTip1.SetToolTip(this.splitter1, resources.GetString("splitter1.ToolTip"));
			// 
			// panel_left
			// 
			resources.ApplyResources(this.panel_left, "panel_left");
			this.panel_left.Controls.Add(this.axEvtCfgEditor1);
			this.panel_left.Name = "panel_left";
			this.toolTip1.SetToolTip(this.panel_left, resources.GetString("panel_left.ToolTip"));
			// 
			// axEvtCfgEditor1
			// 
			resources.ApplyResources(this.axEvtCfgEditor1, "axEvtCfgEditor1");
			this.axEvtCfgEditor1.Name = "axEvtCfgEditor1";
			this.axEvtCfgEditor1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axEvtCfgEditor1.OcxState")));
			this.toolTip1.SetToolTip(this.axEvtCfgEditor1, resources.GetString("axEvtCfgEditor1.ToolTip"));
			this.axEvtCfgEditor1.SelChanged += new AxTCEVENTCONFIGLib._IEvtEditorEvents_SelChangedEventHandler(this.axEvtCfgEditor1_SelChanged_1);
			this.axEvtCfgEditor1.Enter += new System.EventHandler(this.axEvtCfgEditor1_Enter);
			this.axEvtCfgEditor1.Leave += new System.EventHandler(this.axEvtCfgEditor1_Leave);
			// 
			// menuStrip1
			// 
			resources.ApplyResources(this.menuStrip1, "menuStrip1");
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mFile,
            this.mEdit,
            this.languageToolStripMenuItem,
            this.mHelph,
            this.mHotkeys});
			this.menuStrip1.Name = "menuStrip1";
			this.toolTip1.SetToolTip(this.menuStrip1, resources.GetString("menuStrip1.ToolTip"));
			// 
			// mFile
			// 
			resources.ApplyResources(this.mFile, "mFile");
			this.mFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mNew,
            this.mOpen,
            this.mMerge,
            this.mSave,
            this.mSaveAs,
            this.mRecent,
            this.mActivate,
            this.toolStripMenuItem2,
            this.mExit});
			this.mFile.Name = "mFile";
			this.mFile.DropDownOpening += new System.EventHandler(this.menuTitleFile_Popup);
			// 
			// mNew
			// 
			resources.ApplyResources(this.mNew, "mNew");
			this.mNew.Name = "mNew";
			this.mNew.Click += new System.EventHandler(this.menuNew_Click);
			// 
			// mOpen
			// 
			resources.ApplyResources(this.mOpen, "mOpen");
			this.mOpen.Name = "mOpen";
			this.mOpen.Click += new System.EventHandler(this.menuOpen_Click);
			// 
			// mMerge
			// 
			resources.ApplyResources(this.mMerge, "mMerge");
			this.mMerge.Name = "mMerge";
			this.mMerge.Click += new System.EventHandler(this.mMerge_Click);
			// 
			// mSave
			// 
			resources.ApplyResources(this.mSave, "mSave");
			this.mSave.Name = "mSave";
			this.mSave.Click += new System.EventHandler(this.menuSave_Click);
			// 
			// mSaveAs
			// 
			resources.ApplyResources(this.mSaveAs, "mSaveAs");
			this.mSaveAs.Name = "mSaveAs";
			this.mSaveAs.Click += new System.EventHandler(this.menuSaveAs_Click);
			// 
			// mRecent
			// 
			resources.ApplyResources(this.mRecent, "mRecent");
			this.mRecent.Name = "mRecent";
			// 
			// mActivate
			// 
			resources.ApplyResources(this.mActivate, "mActivate");
			this.mActivate.Name = "mActivate";
			this.mActivate.Click += new System.EventHandler(this.menuActivate_Click);
			// 
			// toolStripMenuItem2
			// 
			resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			// 
			// mExit
			// 
			resources.ApplyResources(this.mExit, "mExit");
			this.mExit.Name = "mExit";
			this.mExit.Click += new System.EventHandler(this.menuExit_Click);
			// 
			// mEdit
			// 
			resources.ApplyResources(this.mEdit, "mEdit");
			this.mEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mCopy,
            this.mPaste,
            this.mDelete,
            this.mSelect,
            this.toolStripMenuItem3,
            this.mAddSource,
            this.mAddEvent,
            this.mAddMessage,
            this.mAddDoklink,
            this.mAddUrl,
            this.toolStripMenuItem4,
            this.mWizard});
			this.mEdit.Name = "mEdit";
			this.mEdit.DropDownOpening += new System.EventHandler(this.menuTitleEdit_Popup);
			// 
			// mCopy
			// 
			resources.ApplyResources(this.mCopy, "mCopy");
			this.mCopy.Name = "mCopy";
			this.mCopy.Click += new System.EventHandler(this.menuCopy_Click);
			// 
			// mPaste
			// 
			resources.ApplyResources(this.mPaste, "mPaste");
			this.mPaste.Name = "mPaste";
			this.mPaste.Click += new System.EventHandler(this.menuPaste_Click);
			// 
			// mDelete
			// 
			resources.ApplyResources(this.mDelete, "mDelete");
			this.mDelete.Name = "mDelete";
			this.mDelete.Click += new System.EventHandler(this.menuDelete_Click);
			// 
			// mSelect
			// 
			resources.ApplyResources(this.mSelect, "mSelect");
			this.mSelect.Name = "mSelect";
			this.mSelect.Click += new System.EventHandler(this.menuSelectAll_Click);
			// 
			// toolStripMenuItem3
			// 
			resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			// 
			// mAddSource
			// 
			resources.ApplyResources(this.mAddSource, "mAddSource");
			this.mAddSource.Name = "mAddSource";
			this.mAddSource.Click += new System.EventHandler(this.menuAddSource_Click);
			// 
			// mAddEvent
			// 
			resources.ApplyResources(this.mAddEvent, "mAddEvent");
			this.mAddEvent.Name = "mAddEvent";
			this.mAddEvent.Click += new System.EventHandler(this.menuAddEvent_Click);
			// 
			// mAddMessage
			// 
			resources.ApplyResources(this.mAddMessage, "mAddMessage");
			this.mAddMessage.Name = "mAddMessage";
			this.mAddMessage.Click += new System.EventHandler(this.menuAddMessage_Click);
			// 
			// mAddDoklink
			// 
			resources.ApplyResources(this.mAddDoklink, "mAddDoklink");
			this.mAddDoklink.Name = "mAddDoklink";
			this.mAddDoklink.Click += new System.EventHandler(this.menuAddDoklink_Click);
			// 
			// mAddUrl
			// 
			resources.ApplyResources(this.mAddUrl, "mAddUrl");
			this.mAddUrl.Name = "mAddUrl";
			this.mAddUrl.Click += new System.EventHandler(this.menuAddURL_Click);
			// 
			// toolStripMenuItem4
			// 
			resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			// 
			// mWizard
			// 
			resources.ApplyResources(this.mWizard, "mWizard");
			this.mWizard.Name = "mWizard";
			this.mWizard.Click += new System.EventHandler(this.menuWizard_Click);
			// 
			// languageToolStripMenuItem
			// 
			resources.ApplyResources(this.languageToolStripMenuItem, "languageToolStripMenuItem");
			this.languageToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.germanToolStripMenuItem,
            this.englishToolStripMenuItem});
			this.languageToolStripMenuItem.Name = "languageToolStripMenuItem";
			this.languageToolStripMenuItem.DropDownOpening += new System.EventHandler(this.languageToolStripMenuItem_DropDownOpening);
			// 
			// germanToolStripMenuItem
			// 
			resources.ApplyResources(this.germanToolStripMenuItem, "germanToolStripMenuItem");
			this.germanToolStripMenuItem.Name = "germanToolStripMenuItem";
			this.germanToolStripMenuItem.Click += new System.EventHandler(this.germanToolStripMenuItem_Click);
			// 
			// englishToolStripMenuItem
			// 
			resources.ApplyResources(this.englishToolStripMenuItem, "englishToolStripMenuItem");
			this.englishToolStripMenuItem.Name = "englishToolStripMenuItem";
			this.englishToolStripMenuItem.Click += new System.EventHandler(this.englishToolStripMenuItem_Click);
			// 
			// mHelph
			// 
			resources.ApplyResources(this.mHelph, "mHelph");
			this.mHelph.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mAbout});
			this.mHelph.Name = "mHelph";
			// 
			// mAbout
			// 
			resources.ApplyResources(this.mAbout, "mAbout");
			this.mAbout.Name = "mAbout";
			this.mAbout.Click += new System.EventHandler(this.menuAbout_Click);
			// 
			// mHotkeys
			// 
			resources.ApplyResources(this.mHotkeys, "mHotkeys");
			this.mHotkeys.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mF6,
            this.mShiftF6});
			this.mHotkeys.Name = "mHotkeys";
			// 
			// mF6
			// 
			resources.ApplyResources(this.mF6, "mF6");
			this.mF6.Name = "mF6";
			this.mF6.Click += new System.EventHandler(this.menuF6_Click);
			// 
			// mShiftF6
			// 
			resources.ApplyResources(this.mShiftF6, "mShiftF6");
			this.mShiftF6.Name = "mShiftF6";
			this.mShiftF6.Click += new System.EventHandler(this.menuShiftF6_Click);
			// 
			// Main1
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.panel_background);
			this.Controls.Add(this.statusBar1);
			this.Controls.Add(this.toolBar1);
			this.Controls.Add(this.menuStrip1);
			this.Name = "Main1";
			this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Main1_Closing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Main1_FormClosed);
			this.Load += new System.EventHandler(this.Main1_Load);
			this.Shown += new System.EventHandler(this.Main1_Shown);
			this.SizeChanged += new System.EventHandler(this.Main1_SizeChanged);
			((System.ComponentModel.ISupportInitialize)(this.info)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sources)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.events)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.doklinks)).EndInit();
			this.panel_bottom.ResumeLayout(false);
			this.panel_activeevents.ResumeLayout(false);
			this.activeevents.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.axTcEventView1)).EndInit();
			this.panel_event.ResumeLayout(false);
			this.panel_event.PerformLayout();
			this.panel_doklink.ResumeLayout(false);
			this.panel_doklink_add.ResumeLayout(false);
			this.panel_doklink_add.PerformLayout();
			this.panel_message.ResumeLayout(false);
			this.panel_message_add.ResumeLayout(false);
			this.panel_message_add.PerformLayout();
			this.panel_top.ResumeLayout(false);
			this.panel_eventlist.ResumeLayout(false);
			this.panel_name.ResumeLayout(false);
			this.panel_name_dock.ResumeLayout(false);
			this.panel_name_add.ResumeLayout(false);
			this.panel_name_add.PerformLayout();
			this.panel_background.ResumeLayout(false);
			this.panel_right.ResumeLayout(false);
			this.panel_left.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.axEvtCfgEditor1)).EndInit();
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	
		/// <summary>
		/// Der Haupteinstiegspunkt für die Anwendung.
		/// </summary>
		[STAThread]
		static void Main(string[] args) 
		{
			
			// Application.Run returns once the main window has closed. Main1_FormClosed may
			// already have started a new process by then.
			Application.EnableVisualStyles();
			Application.Run(new Main1(args));
		}

		// opening the main window
		private void Main1_Load(object sender, System.EventArgs e)
		{
			// get the event configuration object:			
			cfg = new Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtConfigurationNET(this.axEvtCfgEditor1.GetConfiguration());

			//
			// fill the source name grid
			nameList.Add(new NameRow(LocRM.GetString("nosourcesel"), 0));
            //
			// fill the event message grid			
            messageList.Add(new NameRow(LocRM.GetString("nosourcesel"), 0));
            //
			// fill the doklink grid				
            dokList.Add(new NameRow(LocRM.GetString("nosourcesel"), 0));
			//
			// bind to data grids
			bindArrayListToNameGrid();
			// Each grid is bound to a list that holds one "nosourcesel" placeholder row until a
			// tree selection refills it.
			bindArrayListToMessageGrid();
			bindArrayListToDokGrid();

			//reconnect grid events				
			this.createConfigEvents();
			// createConfigEvents posts its subscriptions through BeginInvoke, so cfg's change
			// handlers attach only after Load returns, while the grid and tree handlers here
			// attach at once. The posted command-line open below is queued after them and
			// therefore finds the handlers in place.
			this.createNameGridEvents();
			this.createMessageGridEvents();
			this.createDokGridEvents();
			this.createAxEvents();

			// Sets the menu and toolbar states for the starting selection before any tree item has
			// been chosen.
			updateButtons();

			// update the recent file list
			updateRecentFiles();

			// Starts on the source view: source-name grid and active events shown, every other
			// detail panel hidden.
			source_view();
			// Must exist before any parser runs, because eventLoaded invokes it for every loaded
			// event.
			performStep = new EventHandler(step);

			// A command-line file is opened without asking about changes, since nothing has been
			// edited yet. Main1_Shown pumps messages so this open runs before the wizard.
			if(argfile.Length > 0)
			{
				// The path is passed as the sender, as onRecentClick does. It is cleared
				// afterwards so it is opened only once. The open is posted, because under Mono a
				// window that is shown while disabled takes no input afterwards.
				string file = argfile;
				BeginInvoke(new MethodInvoker(delegate() { menuOpen_Click(file, new System.EventArgs()); }));
				argfile = "";
			}

			// conMenuTitleEdit_Popup compares these names to decide which grid a context menu
			// belongs to. Anything other than "Name" or "Message" counts as the doclink grid.
			dataGridName.Name = "Name";
			dataGridDok.Name = "Dok";
			dataGridMessage.Name = "Message";

			// Commit a cell that is still being edited when focus moves away, so the edit is not
			// lost when the grid is refilled.
			dataGridName.Leave += new EventHandler(dataGridName_Leave);
			dataGridDok.Leave += new EventHandler(dataGridDok_Leave);
			dataGridMessage.Leave += new EventHandler(dataGridMessage_Leave);

			// No action waits for a save yet.
			aftersave = DoAfterSave.Nothing;

			// Edits, additions and deletions in the event table write straight into cfg through
			// these handlers and mark the document changed.
			listView1.TextChange += new EditableListView.TextChangeHandler(listView1_TextChange);
			listView1.RowAdd += new EditableListView.RowAddHandler(listView1_RowAdd);
			listView1.RowDelete += new EditableListView.RowDeleteHandler(listView1_RowDelete);
			listView1.GridLines = true;
			// Localized texts for the list view's own context menu: new event, new language id,
			// delete, select all and invert selection.
			listView1.setConTexts(LocRM.GetString("new_event"), LocRM.GetString("new_langid"), LocRM.GetString("delevt_title"), LocRM.GetString("select_all"), LocRM.GetString("invert_selection"));
		}

		/// <summary>
		/// When the grid loses focus during an edit, the open cell is written back if a column is
		/// current (ColumnNumber -1 means none). Focus is then given back to the control that was
		/// active when Leave fired. The handler is detached while focus is reassigned so that the
		/// assignment cannot raise Leave into it again.
		/// </summary>
		private void dataGridMessage_Leave(object sender, EventArgs e)
		{
			Control selected = this.ActiveControl;
			if(dataGridMessage.IsEditing)
			{
				if(dataGridMessage.CurrentCell.ColumnNumber != -1)
				{
					dataGridMessage.save_current_cell_ex();
				}
				dataGridMessage.Leave -= new EventHandler(dataGridMessage_Leave);

				this.ActiveControl = selected;

				dataGridMessage.Leave += new EventHandler(dataGridMessage_Leave);
			}
		}

		/// <summary>
		/// Same commit-and-refocus step as dataGridMessage_Leave, for the doclink grid.
		/// </summary>
		private void dataGridDok_Leave(object sender, EventArgs e)
		{
			Control selected = this.ActiveControl;
			if(dataGridDok.IsEditing)
			{
				if(dataGridDok.CurrentCell.ColumnNumber != -1)
				{
					dataGridDok.save_current_cell_ex();
				}
				dataGridDok.Leave -= new EventHandler(dataGridDok_Leave);

				this.ActiveControl = selected;

				dataGridDok.Leave += new EventHandler(dataGridDok_Leave);
			}
		}

		/// <summary>
		/// Same commit-and-refocus step as dataGridMessage_Leave, for the source-name grid.
		/// </summary>
		private void dataGridName_Leave(object sender, EventArgs e)
		{
			Control selected = this.ActiveControl;
			if(dataGridName.IsEditing)
			{
				if(dataGridName.CurrentCell.ColumnNumber != -1)
				{
					dataGridName.save_current_cell_ex();
				}
				dataGridName.Leave -= new EventHandler(dataGridName_Leave);

				this.ActiveControl = selected;

				dataGridName.Leave += new EventHandler(dataGridName_Leave);
			}
		}

		// show tooltip at mouse position for active event
		private void axTcEventView1_MouseMoved(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Estimates the viewer's top-left corner in screen terms by subtracting its size from
			// the form's right and bottom edges. The tip is shown 20 and 25 pixels off the mouse
			// for one second.
			int left = this.Location.X + this.Width - axTcEventView1.Width;
			int top = this.Location.Y + this.Height - statusBar1.Height - axTcEventView1.Height;
			toolTip1.Show(LocRM.GetString("curactive"), axTcEventView1, e.X-left+20, e.Y-top+25, 1000);
		}



		#region events
		/// <summary>
		/// Refills the doclink grid for the edited link, using the event and source reached through
		/// the wrappers' Parent chain, and marks the document changed.
		/// </summary>
		private void OnLinkEdit(object sender)
		{
			Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgDocLinkNET lnk = new Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgDocLinkNET(sender as TCEVENTCONFIGLib.EvtCfgDocLink);
			Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgEventNET evt = lnk.Parent;
			Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgSourceNET src = evt.Parent;			
			updateDoklinkList(evt.Id, src.Id, lnk.Name);
			hasChanged = true;
		}

		/// <summary>
		/// Adding a link needs no grid refresh here; the tree selection that usually follows
		/// refills the grid.
		/// </summary>
		private void OnLinkNew(object sender)
		{
			hasChanged = true;
		}

		private void OnLinkDelete(object sender)
		{
			hasChanged = true;
		}

		/// <summary>
		/// Keeps the event fields, the message grid and the event's list-view row in step with an
		/// edit made anywhere, such as in the tree.
		/// </summary>
		private void OnEventEdit(object sender)
		{
			TCEVENTCONFIGLib.EvtCfgEvent evt = sender as TCEVENTCONFIGLib.EvtCfgEvent;
			TCEVENTCONFIGLib.EvtCfgSource src = evt.Parent as TCEVENTCONFIGLib.EvtCfgSource;
			updateEventList(evt.Id, src.Id);
			updateMessageList(evt.Id, src.Id);
			listView1.updateRow(evt);
			hasChanged = true;
		}

		/// <summary>
		/// Loads the new event into the fields and message grid, and appends its row to the event
		/// table through EvaluateEvent with add set.
		/// </summary>
		private void OnEventNew(object sender)
		{
			TCEVENTCONFIGLib.EvtCfgEvent evt = sender as TCEVENTCONFIGLib.EvtCfgEvent;
			TCEVENTCONFIGLib.EvtCfgSource src = evt.Parent as TCEVENTCONFIGLib.EvtCfgSource;
			updateEventList(evt.Id, src.Id);
			updateMessageList(evt.Id, src.Id);
			EvaluateEvent(evt, true);
			hasChanged = true;
		}

		/// <summary>
		/// Removes the table row named by the event id. If the cast fails or no such row exists,
		/// the exception is ignored and only the changed flag is set.
		/// </summary>
		private void OnEventDelete(object sender)
		{
			try
			{
				TCEVENTCONFIGLib.EvtCfgEvent evt = sender as TCEVENTCONFIGLib.EvtCfgEvent;
				listView1.removeRow(evt.Id.ToString());
			} catch (Exception) 
			{ }
			hasChanged = true;
		}

		/// <summary>
		/// Reloads the source-name grid so that it shows the edited names.
		/// </summary>
		private void OnSourceEdit(object sender)
		{
			TCEVENTCONFIGLib.EvtCfgSource src = sender as TCEVENTCONFIGLib.EvtCfgSource;
			updateSourceList(src.Id);			
			hasChanged = true;
		}

		private void OnSourceNew(object sender)
        {
			TCEVENTCONFIGLib.EvtCfgSource src = sender as TCEVENTCONFIGLib.EvtCfgSource;
			updateSourceList(src.Id);
			hasChanged = true;
		}

		/// <summary>
		/// After a source is deleted, selects the first remaining source the tree accepts, and sets
		/// ActiveItem to match. If no source can be selected, ActiveItem stays ITEM_NONE, which
		/// switches off most add and delete commands in updateButtons.
		/// </summary>
		private void OnSourceDelete(object sender)
		{
            ActiveItem = TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_NONE;
            foreach (Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgSourceNET source in cfg.EnumSources())
            {
                try
                {
                    axEvtCfgEditor1.SelectItem(source.Base, TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_SOURCE, 0);
                    ActiveItem = TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_SOURCE;
                    break;
                } 
                catch (Exception) { }
            }
            
			hasChanged = true;
			updateButtons();
		}

		/// <summary>
		/// Subscribes to every change event of the configuration. The work is posted to the first
		/// open form, so it runs after the current message has been handled, in the order it was
		/// posted relative to deleteConfigEvents.
		/// </summary>
		private void createConfigEvents()
        {
            Application.OpenForms[0].BeginInvoke(new MethodInvoker(delegate()
            {
                cfg.Base.SourceNew += new TCEVENTCONFIGLib.EvtCfgChangeEventHandler(OnSourceNew);
                cfg.Base.SourceEdit += new TCEVENTCONFIGLib.EvtCfgChangeEventHandler(OnSourceEdit);
                cfg.Base.SourceDelete += new TCEVENTCONFIGLib.EvtCfgChangeEventHandler(OnSourceDelete);
                cfg.Base.EventNew += new TCEVENTCONFIGLib.EvtCfgChangeEventHandler(OnEventNew);
                cfg.Base.EventEdit += new TCEVENTCONFIGLib.EvtCfgChangeEventHandler(OnEventEdit);
                cfg.Base.EventDelete += new TCEVENTCONFIGLib.EvtCfgChangeEventHandler(OnEventDelete);
                cfg.Base.LinkNew += new TCEVENTCONFIGLib.EvtCfgChangeEventHandler(OnLinkNew);
                cfg.Base.LinkEdit += new TCEVENTCONFIGLib.EvtCfgChangeEventHandler(OnLinkEdit);
                cfg.Base.LinkDelete += new TCEVENTCONFIGLib.EvtCfgChangeEventHandler(OnLinkDelete);
            }));
		}

		/// <summary>
		/// Removes the handlers that createConfigEvents added, posted the same way. A create and
		/// delete posted in pairs therefore cancel out in the order they were queued.
		/// </summary>
		private void deleteConfigEvents()
		{
            Application.OpenForms[0].BeginInvoke(new MethodInvoker(delegate()
            {
                cfg.Base.SourceNew -= new TCEVENTCONFIGLib.EvtCfgChangeEventHandler(OnSourceNew);
                cfg.Base.SourceEdit -= new TCEVENTCONFIGLib.EvtCfgChangeEventHandler(OnSourceEdit);
                cfg.Base.SourceDelete -= new TCEVENTCONFIGLib.EvtCfgChangeEventHandler(OnSourceDelete);
                cfg.Base.EventNew -= new TCEVENTCONFIGLib.EvtCfgChangeEventHandler(OnEventNew);
                cfg.Base.EventEdit -= new TCEVENTCONFIGLib.EvtCfgChangeEventHandler(OnEventEdit);
                cfg.Base.EventDelete -= new TCEVENTCONFIGLib.EvtCfgChangeEventHandler(OnEventDelete);
                cfg.Base.LinkNew -= new TCEVENTCONFIGLib.EvtCfgChangeEventHandler(OnLinkNew);
                cfg.Base.LinkEdit -= new TCEVENTCONFIGLib.EvtCfgChangeEventHandler(OnLinkEdit);
                cfg.Base.LinkDelete -= new TCEVENTCONFIGLib.EvtCfgChangeEventHandler(OnLinkDelete);
            }));
		}

		/// <summary>
		/// The designer also wires axEvtCfgEditor1_SelChanged_1 to the same event. Only this
		/// handler is added and removed here.
		/// </summary>
		private void createAxEvents()
		{
			axEvtCfgEditor1.SelChanged += new AxTCEVENTCONFIGLib._IEvtEditorEvents_SelChangedEventHandler(this.axEvtCfgEditor1_SelChanged);
		}
		
		/// <summary>
		/// Detaches the main selection handler while code changes the tree selection. Exceptions
		/// from the detach are ignored.
		/// </summary>
		private void deleteAxEvents()
		{
			try 
			{
				axEvtCfgEditor1.SelChanged -= new AxTCEVENTCONFIGLib._IEvtEditorEvents_SelChangedEventHandler(this.axEvtCfgEditor1_SelChanged);
			} catch (Exception) 
			{ }
		}

		/// <summary>
		/// The create/delete pairs for each grid let selectName, selectMessage, selectDok and the
		/// cell-change handlers move rows without re-entering their own CurrentCellChanged handler.
		/// </summary>
		private void createNameGridEvents()
		{
			dataGridName.CurrentCellChanged += new EventHandler(this.dataGridName_CurrentCellChanged);
		}

		private void deleteNameGridEvents()
		{
			dataGridName.CurrentCellChanged -= new EventHandler(this.dataGridName_CurrentCellChanged);
		}

		private void createMessageGridEvents()
		{
			dataGridMessage.CurrentCellChanged += new EventHandler(this.dataGridMessage_CurrentCellChanged);
		}
		
		private void deleteMessageGridEvents()
		{
			dataGridMessage.CurrentCellChanged -= new EventHandler(this.dataGridMessage_CurrentCellChanged);
		}

		private void createDokGridEvents()
		{
			dataGridDok.CurrentCellChanged += new EventHandler(this.dataGridDok_CurrentCellChanged);
		}

		private void deleteDokGridEvents()
		{
			dataGridDok.CurrentCellChanged -= new EventHandler(this.dataGridDok_CurrentCellChanged);
		}

		/// <summary>
		/// Reacts to a selection in the tree. It settles pending edits in the event fields, loads
		/// the selected item's data into the fields, grids and list view, and shows the panel for
		/// its type. Finally it sets ActiveItem and the button states.
		/// </summary>
		private void axEvtCfgEditor1_SelChanged(object sender, AxTCEVENTCONFIGLib._IEvtEditorEvents_SelChangedEvent e)
		{
			// Any tree selection makes the tree the focus that copy, paste, delete and select-all
			// act on.
			this.LastFocus = EventConfiguratorFocus.Control;

			AxTCEVENTCONFIGLib._IEvtEditorEvents_SelChangedEvent goto_e = null;

			TCEVENTCONFIGLib.EvtCfgEvent evt = null;
			TCEVENTCONFIGLib.IEvtCfgDocLink lnk = null;
			// For an event, nameList takes the event's source at once, so later checks compare the
			// new source with lastSourceId.
			if(e.newItem as TCEVENTCONFIGLib.IEvtCfgEvent != null)
			{
				evt = e.newItem as TCEVENTCONFIGLib.EvtCfgEvent;
				TCEVENTCONFIGLib.EvtCfgSource src = evt.Parent as TCEVENTCONFIGLib.EvtCfgSource;				
				nameList.SourceId = src.Id;

                // When a different event is chosen and committing the message grid's open cell
                // reports a change, the selection is remembered. The tree is then pointed at this
                // event again at the end.
                if ((messageList.EventId != evt.Id || lastSourceId != src.Id) && dataGridMessage.save_current_cell())
                {
					goto_e = e;
				}


			}
			else if(e.newItem as TCEVENTCONFIGLib.IEvtCfgDocLink != null)
			{
				// For a document link, the event and source come from the link's Parent chain.
				lnk = e.newItem as TCEVENTCONFIGLib.IEvtCfgDocLink;
				evt = lnk.Parent as TCEVENTCONFIGLib.EvtCfgEvent;
				TCEVENTCONFIGLib.EvtCfgSource src = evt.Parent as TCEVENTCONFIGLib.EvtCfgSource;
				nameList.SourceId = src.Id;
			}


            // Pending field edits are settled when the selection moves to another event or source,
            // or to anything that is not an event. Because && binds tighter than ||, the second
            // case also applies when evt is null.
            if (EventChanged && (evt != null && (messageList.EventId != evt.Id || lastSourceId != nameList.SourceId) || !(e.newItem as TCEVENTCONFIGLib.IEvtCfgEvent != null)))
            {
                // Yes writes the fields into the model through tEventUpdate_Click; No reloads the
                // fields from the model and drops the edits.
                if (MessageBox.Show(LocRM.GetString("war_changed"), LocRM.GetString("savechanges"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    tEventUpdate_Click(sender, new System.EventArgs());
                }
                else
                {
                    // evt is null when neither an event nor a link was chosen. The null access is
                    // caught and src stays null, so the stored event and source ids are used
                    // instead.
                    TCEVENTCONFIGLib.EvtCfgSource src = null;
                    try
                    {
                        src = evt.Parent as TCEVENTCONFIGLib.EvtCfgSource;
                    }
                    catch (Exception) { }

                    updateEventList(evt == null ? messageList.EventId : evt.Id, src == null ? nameList.SourceId : src.Id);
                }
                EventChanged = false;
            }


			// Refreshes the source, event and link counts in the status bar after each selection.
			updateStats();			

			// Event selected: the fields reload only when the event or source differs, so unsaved
			// field edits survive a reselection of the same event.
			if(e.newItem as TCEVENTCONFIGLib.IEvtCfgEvent != null)
			{
				TCEVENTCONFIGLib.EvtCfgSource src = evt.Parent as TCEVENTCONFIGLib.EvtCfgSource;
				if(messageList.EventId != evt.Id || lastSourceId != src.Id)
				{
					updateEventList(evt.Id, src.Id);
				}
				// The event table is rebuilt only when the source changes; otherwise only the
				// current event id is updated.
				listView1.IdE = evt.Id;
				if(listView1.IdS != src.Id)
				{
					UpdateListView(src);
				}

				// Selecting the event's document-link list shows its first link. If the event has
				// none, the exception is ignored and the current panel stays.
				if(e.newType == TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_DOCLINK_LIST)
				{
					try
					{
						lnk = evt.GetFirstDocLink();
						updateDoklinkList(evt.Id, src.Id, lnk.Name);										
						selectDok(e.langId);
						doklink_view();
					} 
					catch (Exception)
					{ }
				} 
				else
				{
					// Every other event item type shows the message grid, with the row for the
					// selected language id picked when one exists.
					updateMessageList(evt.Id, src.Id);										
					selectMessage(e.langId);
					message_view();
				}
				
			} 
			else if(e.newItem as TCEVENTCONFIGLib.IEvtCfgDocLink != null)
			{				
				// Link selected: the fields reload only on a different event or source, and the
				// doclink grid shows the selected link with its language row picked.
				TCEVENTCONFIGLib.EvtCfgSource src = evt.Parent as TCEVENTCONFIGLib.EvtCfgSource;
				if(messageList.EventId != evt.Id || lastSourceId != src.Id)
				{
					updateEventList(evt.Id, src.Id);
				}
				updateDoklinkList(evt.Id, src.Id, lnk.Name);								
				selectDok(e.langId);
				doklink_view();
				if(listView1.IdS != src.Id)
				{
					UpdateListView(src);
				}
				listView1.IdE = evt.Id;
			} 
			else if(e.newItem as TCEVENTCONFIGLib.IEvtCfgSource != null)
			{
				// Source selected: its event list shows the event table, and anything else shows
				// the source-name grid with the selected name row.
				TCEVENTCONFIGLib.EvtCfgSource src = e.newItem as TCEVENTCONFIGLib.EvtCfgSource;
				nameList.SourceId = src.Id;
				if(listView1.IdS != src.Id)
				{
					UpdateListView(src);
				}
				if(e.newType == TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_EVENT_LIST)
				{
					eventlist_view();
				}
				else
				{
					updateSourceList(src.Id);
					selectName(e.langId);
					source_view();
				}
				
			}

			// ActiveItem is set only after the panels are filled, because updateButtons below and
			// the later delete and select-all commands read it.
			this.ActiveItem = e.newType;

			// The message list follows the source that the name list now holds, and the selected
			// event, whose values the panel shows.
			messageList.SourceId = nameList.SourceId;
			if(evt != null)
			{
				messageList.EventId = evt.Id;
			}
			updateButtons();

			// Reselecting raises this handler again for the same event. This time the ids already
			// match, so that run does not remember the selection again.
			if(goto_e != null)
			{
				evt = goto_e.newItem as TCEVENTCONFIGLib.EvtCfgEvent;
				axEvtCfgEditor1.SelectItem(evt);
			}
		}

		/// <summary>
		/// Shows the counts in status panels 1 to 3 (sources, events, links). If GetConfigSize
		/// throws, all three show 0.
		/// </summary>
		private void updateStats()
		{
			int sourceCount = 0;
			int eventCount = 0;
			int linkCount = 0;
			try
			{
				cfg.GetConfigSize(out sourceCount, out eventCount, out linkCount);
			} catch  (Exception)
			{ }
			statusBar1.Panels[1].Text = sourceCount.ToString();
			statusBar1.Panels[2].Text = eventCount.ToString();
			statusBar1.Panels[3].Text = linkCount.ToString();				
		}

		/// <summary>
		/// Rebuilds the event table for a source: it clears all rows and columns, records the
		/// source id in IdS and adds one row per event. Columns are created on demand by
		/// EvaluateEvent.
		/// </summary>
		private void UpdateListView(TCEVENTCONFIGLib.IEvtCfgSource src)
		{
            Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgSourceNET source = new Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgSourceNET(cfg, src as TCEVENTCONFIGLib.EvtCfgSource);
			listView1.ClearAll();

			// IdS is what the selection handler compares against, and what the table's edit
			// handlers use to find the source in cfg.
			listView1.IdS = src.Id;

			foreach(Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgEventNET evt in source.EnumEvents())
			{
				// The 255-slot buffer is indexed by column position, so a row can hold text for up
				// to 255 columns.
				string[] message = new System.String[255];
				EvaluateEvent(ref message, evt.Base, true);
            }

			// Resizes the columns to the content just added.
			listView1.autoResizeC();
		}

        /// <summary>
        /// Reads each event's default message for a label. When the event has none, or reading it
        /// throws, the label is the localized "evt" prefix followed by the event id.
        /// </summary>
        private void updateEvents(int SourceId)
        {
            Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgSourceNET source = new Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgSourceNET(cfg, SourceId);
            foreach (Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgEventNET evt in source.EnumEvents())
            {
                string message;
                try
                {
                    message = evt.GetDefaultMessage();
                } 
                catch (Exception)
                {
                    message = null;
                }

                if (message == null)
                {
                    message = LocRM.GetString("evt") + evt.Id;
                }
			
				ListViewItem item = new ListViewItem();
				item.Name = evt.Id.ToString();
				item.Text = evt.Id.ToString();
				item.SubItems.Add(message);				
			}
		}

		/// <summary>
		/// Loads an event into the field panel with checkEventChange off, so filling the controls
		/// does not count as a user edit. It also records lastEventId and lastSourceId, which
		/// tEventUpdate_Click and the selection handler compare against.
		/// </summary>
		private void updateEventList(int EventId, int SourceId)
		{
			checkEventChange = false;
            Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgEventNET evt = new Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgEventNET(cfg, EventId, SourceId);			
			// The source id box lists the main id followed by the other ids, separated by ", ".
			// For example, id 5 with other ids 7 and 9 shows "5, 7, 9". tEventUpdate_Click reads
			// the id back up to the first comma.
			tEventSourceId.Text = evt.SourceId.ToString();
            Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgSourceNET src;
			try 
			{
                src = cfg.GetSource(SourceId);
			} catch (Exception) {
				return;
			}
			for (int i=0; i<src.OtherIDs.Length; i++)
			{
				tEventSourceId.Text += ", " + src.OtherIDs.GetValue(i).ToString();
			}
			tEventPriority.Text = evt.Priority.ToString();			
			// The event class is used directly as the combo box index, so the nine designer items
			// must keep the order of the class values.
			tEventClass.SelectedIndex = evt.Class;
			tEventId.Text = evt.Id.ToString();
			// These ids say which model event the field panel is editing until another event is
			// loaded.
			lastEventId = evt.Id;
			lastSourceId = SourceId;
			// Any MustConfirm above 0 shows as checked; tEventUpdate_Click writes back only 1 or
			// 0.
			if(evt.MustConfirm > 0)
			{
				tQuitRequired.Checked = true;
			}
			else
			{
				tQuitRequired.Checked = false;
			}
			// Field changes count as user edits again from here on.
			checkEventChange = true;
		}

		/// <summary>
		/// Writes the field panel back to the event loaded last. It parses the ids and priority,
		/// refuses an id already used in the source, and applies class, priority, confirmation and
		/// then the new id. Afterwards it reloads the fields and selects the event in the tree.
		/// </summary>
		private void tEventUpdate_Click(object sender, System.EventArgs e)
		{
			// Clearing EventChanged first means the prompt in the selection handler does not
			// repeat for these values.
			checkEventChange = false;
			this.EventChanged = false;
			int evtid;
			int srcid;
			int priority;
			int quitrequired;
			if(tQuitRequired.Checked)
			{
				quitrequired = 1;
			} 
			else
			{
				quitrequired = 0;
			}

			try
			{
				evtid     = Convert.ToInt32(tEventId.Text);
				// Only the main id before the first comma counts. For example, "5, 7, 9" gives
				// source 5.
				int ipos = tEventSourceId.Text.IndexOf(",");
				if(ipos != -1)
				{
					srcid = Convert.ToInt32(tEventSourceId.Text.Substring(0, ipos));
				} else
				{					
					srcid = Convert.ToInt32(tEventSourceId.Text);
				}
				priority  = Convert.ToInt32(tEventPriority.Text);
			} 
			catch(Exception) 
			{
                Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.ErrorMessageHandler.Show(LocRM.GetString("err_numeric"));
				checkEventChange = true;
				return;
			}

			// A changed id is accepted only if no valid event with that id exists in the source.
			// For example, renaming 3 to 4 fails when event 4 exists.
			if(evtid != lastEventId) 
			{
                Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgEventNET evt = new Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgEventNET(cfg, evtid, srcid);
				if(evt.IsValid)
				{
                    Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.ErrorMessageHandler.Show(LocRM.GetString("err_evtinuse"));
					checkEventChange = true;
					return;
				}
			}
            
            // The event is addressed by its old id, so the edit lands on the event the panel was
            // loaded from even when the id changes.
            Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgEventNET event_old = new Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgEventNET(cfg, lastEventId, srcid);
			
			event_old.Class			= tEventClass.SelectedIndex;
			event_old.Priority		= priority;
			event_old.MustConfirm	= quitrequired;
			// The id is written after the other properties. For example, event 3 typed as 4 ends
			// up as event 4 with the new class, priority and confirmation.
			event_old.Id			= evtid;

			// Reloads the panel from the model under the new id, which also moves lastEventId to
			// it.
			updateEventList(evtid, srcid);

            axEvtCfgEditor1.SelectItem(event_old.Base, TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_EVENT, 0);

			checkEventChange = true;
		}

		/// <summary>
		/// Adds a name in a new language to the source shown in the name grid. The language id must
		/// be an integer that is not already in the grid, and the name may be empty.
		/// </summary>
		private void AddNameButton_Click(object sender, System.EventArgs e)
		{
            Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgSourceNET source = new Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgSourceNET(cfg, nameList.SourceId);
			string newname = AddNameName.Text;
			int    newid;
			try 
			{
				newid = Convert.ToInt32(AddNameLangid.Text);
			} 
			catch (Exception) 
			{
                Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.ErrorMessageHandler.Show(LocRM.GetString("err_langnoint"));
				return;
			}

			// The check uses the grid rows, which mirror the source's names as loaded by
			// updateSourceList.
			if(nameList.countLangIds(newid) >= 1)
			{
                Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.ErrorMessageHandler.Show(LocRM.GetString("err_langexists"));
				return;
			}
			
			// No grid refresh happens here; the source's change event reaches OnSourceEdit, which
			// reloads the grid.
			source.set_Name(newid, newname);
		}

		/// <summary>
		/// Rebuilds nameList from the source's names, then refreshes the bound grid through its
		/// CurrencyManager.
		/// </summary>
		private void updateSourceList(int SourceId)
		{			
            Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgSourceNET source = new Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgSourceNET(cfg, SourceId);
			string name = "";
            int langid = -1;
			nameList.Clear();
			nameList.SourceId = SourceId;			

			// GetFirstName and GetNextName return the language id of each name, with -1 marking
			// the end. A source without names leaves the grid empty.
			langid = source.GetFirstName(out name);

            while (langid != -1)
            {
				nameList.Add(new NameRow(name, langid, false));
				langid = source.GetNextName(out name);
			}

			// The grid's CurrencyManager for this list is what refreshGrid updates. Refilling the
			// list alone does not redraw the grid.
			CurrencyManager cm = (CurrencyManager) dataGridName.BindingContext[nameList];

            if (cm != null)
            {
				refreshGrid(dataGridName, cm);
			}
		}

		/// <summary>
		/// Mono's DataGrid moves to the first row of a list that was empty before it has read the
		/// new rows, and throws; the second Refresh finds the position set and reads the rows.
		/// Mono's DataGrid also redraws after a Refresh only when the number of rows changed, and
		/// when the Refresh moves its current cell it starts editing the cell, whose text box takes
		/// the focus even when the grid did not have it: the focus goes back, and the buttons that
		/// the grid's CurrentCellChanged set meanwhile follow it again.
		/// </summary>
		private void refreshGrid(DataGrid grid, CurrencyManager cm)
		{
			Control active = ActiveControl;
			// Only IndexOutOfRangeException is retried, once. Any other exception from Refresh
			// reaches the caller.
			try
			{
				cm.Refresh();
			}
			catch (IndexOutOfRangeException)
			{
				cm.Refresh();
			}
			grid.Invalidate();
			// Focus is given back only when the refresh took it away from the control that held it
			// before.
			if(active != null && !active.ContainsFocus)
			{
				active.Focus();
				updateButtons();
			}
		}

		/// <summary>
		/// Moves the name grid to the row of a language id, if present, without running the
		/// cell-change write-back. For an unknown id, nothing changes.
		/// </summary>
		private void selectName(int LangId) 
		{
			int row = nameList.IndexOfLangId(LangId);
			if(row != -1)
			{
				deleteNameGridEvents();
				dataGridName.Select(row);
				dataGridName.CurrentRowIndex = row;
				createNameGridEvents();
				// lastRow is shared by all three grids, so the grid that was moved last defines it
				// for the next cell-change handler.
				lastRow = row;
			}
		}

		/// <summary>
		/// Docks the name grid into its panel, binds it to nameList and adds a table style with a
		/// 100-pixel language id column and a name column. The name column width follows the grid
		/// through dataGridName_SizeChanged.
		/// </summary>
		private void bindArrayListToNameGrid()
		{
			panel_name_dock.Controls.Add(dataGridName);
			dataGridName.Dock = DockStyle.Fill;
			dataGridName.CaptionText = LocRM.GetString("srcnames");
			dataGridName.SizeChanged += new EventHandler(this.dataGridName_SizeChanged);
			dataGridName.Enter += new EventHandler(this.dataGridName_Enter);
			dataGridName.Click += new EventHandler(this.dataGridName_Click);
			dataGridName.ContextMenu = contextMenuDataGrid;			
			// The shared context menu serves all three grids; conMenuTitleEdit_Popup tells them
			// apart by grid name.
			dataGridName.DataSource  = nameList;
			
			DataGridTableStyle myGridTableStyles = new DataGridTableStyle();
			// DataGrid applies a table style to a list whose type name matches MappingName, so
			// this must stay the name of the list type.
			myGridTableStyles.MappingName = "NameList";

			// LangId column
			DataGridTextBoxColumn column; 
			column = new DataGridTextBoxColumn();
			column.MappingName = "LangId";
			column.HeaderText = LocRM.GetString("langid");
			column.Width = 100;
			myGridTableStyles.GridColumnStyles.Add(column);
			
			// Name column
			column = new DataGridTextBoxColumn();
			column.MappingName = "Name";
			column.HeaderText = LocRM.GetString("name");
			// Width 0 is only the starting value; the call at the end of this method sets the real
			// width.
			column.Width = 0;
			myGridTableStyles.GridColumnStyles.Add(column);

			this.dataGridName.TableStyles.Clear();
			this.dataGridName.TableStyles.Add(myGridTableStyles);
			// Sizes the name column once now, since no SizeChanged has occurred yet.
			this.dataGridName_SizeChanged(new Object(), new System.EventArgs());
		}

		private void dataGridName_Click(object sender, System.EventArgs e)
		{
			this.updateButtons();
		}

		private void dataGridName_SizeChanged(object sender, System.EventArgs e)
		{
			// The name column takes the grid width less 165 pixels. For example, a 500-pixel grid
			// gives a 335-pixel column.
			dataGridName.TableStyles[0].GridColumnStyles[1].Width = dataGridName.Width - 165;
		}

		/// <summary>
		/// Runs when the current cell moves. An edit left in the previous cell (lastRow, lastCell)
		/// is written into the source first. The tree is then pointed at the name now current, and
		/// the position is recorded for the next call.
		/// </summary>
		private void dataGridName_CurrentCellChanged(object sender, System.EventArgs e)
		{			
			// Read before any write, since the language id in the edited row may be the changed
			// value.
			int langid = nameList.getNameRow(lastRow).LangId;

			bool update = false;
			// look if there is data to update
            if (nameList.Changed)
            {
				// save data
				int oldlangid = nameList.getNameRow(lastRow).LangIdOld;
				string name = nameList.getNameRow(lastRow).Name;
                Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgSourceNET source = new Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgSourceNET(cfg, nameList.SourceId);
                // Column 0 is the language id. Changing it moves the name to the new id unless
                // another row already has that id.
                if (lastCell == 0)
                {
                    // Counting 2 or more means the new id duplicates another row. The row gets its
                    // old id back and the model is not touched.
                    if (nameList.countLangIds(langid) > 1)
                    {
                        Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.ErrorMessageHandler.Show(LocRM.GetString("err_langexists"));
                        nameList[lastRow] = new NameRow(name, oldlangid);
                        dataGridName.Refresh();
                    }
                    else
                    {
                        // The cell-change and tree handlers are detached while the model changes,
                        // so the tree's reaction cannot re-enter this code. For example, changing
                        // 1031 to 1033 removes name 1031 and sets the same text under 1033.
                        deleteNameGridEvents();
                        deleteAxEvents();
                        source.RemoveName(oldlangid);
                        source.set_Name(langid, name);
                        createAxEvents();
                        createNameGridEvents();
                    }
                }
                else
                {
                    // A changed name keeps its id: the entry is removed and written again with the
                    // new text.
                    deleteNameGridEvents();
                    deleteAxEvents();
                    source.RemoveName(langid);
                    source.set_Name(langid, name);
                    createAxEvents();
                    createNameGridEvents();
                }
				nameList.Changed = false;
				update = true;
			}
            // The tree follows when the row moved or a write happened; after a write the edited
            // row's id is selected, otherwise the current row's. A failed selection is ignored.
            if (lastRow != dataGridName.CurrentRowIndex || update == true)
            {
				deleteAxEvents();
                try
                {
				    Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgSourceNET source = cfg.GetSource(nameList.SourceId);
                    if (!update)
                    {
                        langid = nameList.getNameRow(dataGridName.CurrentRowIndex).LangId;
                    }
                    axEvtCfgEditor1.SelectItem(source.Base, TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_SOURCE_NAME, langid);
                } catch (Exception) 
				{ }
				createAxEvents();
			}
			
			// Stored for the next call, which treats this cell as the one that may hold an edit.
			lastCell = dataGridName.CurrentCell.ColumnNumber;
			lastRow = dataGridName.CurrentRowIndex;
			this.updateButtons();
		}

		/// <summary>
		/// Adds a message in a new language to the event shown in the message grid. If that event
		/// no longer exists, nothing happens. After the write, the tree selects the new message,
		/// which reloads the grid through the selection handler.
		/// </summary>
		private void AddMessageButton_Click(object sender, System.EventArgs e)
		{
            Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgEventNET evt = new Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgEventNET(cfg, messageList.EventId, messageList.SourceId);
			if(!evt.IsValid)
			{
				return;
			}
			string newmessage = AddMessageText.Text;
			int    newid;
			try 
			{
				newid = Convert.ToInt32(AddMessageLangid.Text);
			} 
			catch (Exception) 
			{
                Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.ErrorMessageHandler.Show(LocRM.GetString("err_langnoint"));
				return;
			}

            // Duplicates are checked against the grid rows, which hold the event's messages as
            // loaded.
            if (messageList.countLangIds(newid) >= 1)
            {
                Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.ErrorMessageHandler.Show(LocRM.GetString("err_langexists"));
                return;
            }
			
			evt.set_MsgString(newid, newmessage);
			axEvtCfgEditor1.SelectItem(evt.Base, TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_MSG, newid);
		}

		/// <summary>
		/// Rebuilds messageList from the event's messages, with each key as the language id and
		/// each value as the text, records the event and source ids, and refreshes the grid.
		/// </summary>
		private void updateMessageList(int EventId, int SourceId)
		{			
            Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgEventNET evt = new Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgEventNET(cfg, EventId, SourceId);
			messageList.Clear();
			messageList.SourceId = SourceId;
			messageList.EventId  = EventId;
            foreach (var kvp in evt.EnumMessages())
            {
				messageList.Add(new NameRow(kvp.Value, kvp.Key, false));
			}

			CurrencyManager cm = (CurrencyManager) dataGridMessage.BindingContext[messageList];
            if (cm != null)
            {
				refreshGrid(dataGridMessage, cm);
			}
		}

		private void bindArrayListToMessageGrid()
		{
			panel_message_dock.Controls.Add(dataGridMessage);
			dataGridMessage.Dock = DockStyle.Fill;
			dataGridMessage.CaptionText = LocRM.GetString("evtmsg");
			dataGridMessage.SizeChanged += new EventHandler(this.dataGridMessage_SizeChanged);
			dataGridMessage.Click += new EventHandler(this.dataGridMessage_Click);
			dataGridMessage.Enter += new EventHandler(this.dataGridMessage_Enter);
			dataGridMessage.ContextMenu = contextMenuDataGrid;			
			dataGridMessage.DataSource  = messageList;
			
			DataGridTableStyle myGridTableStyles = new DataGridTableStyle();
			myGridTableStyles.MappingName = "NameList";

			// LangId column
			DataGridTextBoxColumn column; 
			column = new DataGridTextBoxColumn();
			column.MappingName = "LangId";
			column.HeaderText = LocRM.GetString("langid");
			column.Width = 100;
			myGridTableStyles.GridColumnStyles.Add(column);
			
			// Text column
			column = new DataGridTextBoxColumn();
			// The text column's mapping name comes from the "name" resource string, while the name
			// grid writes "Name" out.
			column.MappingName = LocRM.GetString("name");
			column.HeaderText = LocRM.GetString("text");
			column.Width = 0;
			myGridTableStyles.GridColumnStyles.Add(column);
			
			this.dataGridMessage.TableStyles.Clear();			
			this.dataGridMessage.TableStyles.Add(myGridTableStyles);
			this.dataGridMessage_SizeChanged(new Object(), new System.EventArgs());
		}

		private void dataGridMessage_Click(object sender, System.EventArgs e)
		{
			this.updateButtons();
		}

		/// <summary>
		/// Same rule as the name grid: the text column gets the grid width less 165 pixels.
		/// </summary>
		private void dataGridMessage_SizeChanged(object sender, System.EventArgs e)
		{
			dataGridMessage.TableStyles[0].GridColumnStyles[1].Width = dataGridMessage.Width - 165;
		}

		/// <summary>
		/// Moves the message grid to a language row without the write-back handler, and records the
		/// row in the shared lastRow.
		/// </summary>
		private void selectMessage(int LangId) 
		{
			int row = messageList.IndexOfLangId(LangId);
			if(row != -1)
			{
				deleteMessageGridEvents();
				dataGridMessage.Select(row);
				dataGridMessage.CurrentRowIndex = row;
				createMessageGridEvents();
				lastRow = row;
			}
		}

        /// <summary>
        /// Same write-back as dataGridName_CurrentCellChanged, for the messages of messageList's
        /// event: a language id change moves the text to a free id, and a text change rewrites it
        /// under the same id.
        /// </summary>
        private void dataGridMessage_CurrentCellChanged(object sender, System.EventArgs e)
		{
			int langid = messageList.getNameRow(lastRow).LangId;
			bool update = false;
			// look if there is data to update
            if (messageList.Changed)
            {
				// save data
				int oldlangid = messageList.getNameRow(lastRow).LangIdOld;
				string name = messageList.getNameRow(lastRow).Name;
                Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgEventNET evt = new Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgEventNET(cfg, messageList.EventId, messageList.SourceId);
                if (lastCell == 0)
                {
                    if (messageList.countLangIds(langid) > 1)
                    {
                        Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.ErrorMessageHandler.Show(LocRM.GetString("err_langexists"));
                        messageList[lastRow] = new NameRow(name, oldlangid);
                        dataGridMessage.Refresh();
                    }
                    else
                    {
                        deleteMessageGridEvents();
                        deleteAxEvents();
                        evt.RemoveMessage(oldlangid);
                        evt.set_MsgString(langid, name);
                        createAxEvents();
                        createMessageGridEvents();
                    }
                }
                else
                {
                    deleteMessageGridEvents();
                    deleteAxEvents();
                    evt.RemoveMessage(langid);
                    evt.set_MsgString(langid, name);
                    createAxEvents();
                    createMessageGridEvents();
                }
				messageList.Changed = false;
				update = true;
			}
            if (lastRow != dataGridMessage.CurrentRowIndex || update == true)
            {
				deleteAxEvents();
                // The event is looked up through its source here, unlike the write-back above, so
                // a missing source or event makes this call throw.
                Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgEventNET evt = cfg.GetSource(messageList.SourceId).GetEvent(messageList.EventId);
                if (!update)
                {
                    langid = messageList.getNameRow(dataGridMessage.CurrentRowIndex).LangId;
                }

                // If the message cannot be selected in the tree, the event's message list is
                // selected instead, and any failure there is ignored.
                try
                {
                    axEvtCfgEditor1.SelectItem(evt.Base, TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_MSG, langid);
                }
                catch (Exception)
                {
                    try
                    {
                        axEvtCfgEditor1.SelectItem(evt.Base, TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_EVENT_LIST, -1);
                    }
                    catch (Exception) { }
                }
				createAxEvents();
			}
			
			lastCell = dataGridMessage.CurrentCell.ColumnNumber;
			lastRow = dataGridMessage.CurrentRowIndex;					
		}

		/// <summary>
		/// Adds a URL in a new language to the link shown in the doclink grid. If the event no
		/// longer exists, nothing happens. The tree then selects the new URL.
		/// </summary>
		private void AddDoklinkButton_Click(object sender, System.EventArgs e)
		{
            Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgEventNET evt = new Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgEventNET(cfg, dokList.EventId, dokList.SourceId);
			if(!evt.IsValid)
			{
				return;
			}
            // The link is found by the name dokList was last filled with.
            Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgDocLinkNET lnk = evt.GetDocLink(dokList.DokName);
			string newlink = AddDoklinkText.Text;
			int    newid;
			try 
			{
				newid = Convert.ToInt32(AddDoklinkLangid.Text);
			} 
			catch (Exception) 
			{
                Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.ErrorMessageHandler.Show(LocRM.GetString("err_langnoint"));
				return;
			}

			if(dokList.countLangIds(newid) >= 1)
			{
                Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.ErrorMessageHandler.Show(LocRM.GetString("err_langexists"));
				return;
			}
			lnk.set_Link(newid, newlink);
			axEvtCfgEditor1.SelectItem(lnk.Base, TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_DOCLINK_URL, newid);
		}

        /// <summary>
        /// Rebuilds dokList from one named link of an event and records the event, source and link
        /// name for later writes. If the event is not valid, the list keeps its old rows.
        /// </summary>
        private void updateDoklinkList(int EventId, int SourceId, string DokName)
        {
            Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgEventNET evt = new Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgEventNET(cfg, EventId, SourceId);
			
			if(!evt.IsValid)
			{
				return;
			}

            Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgDocLinkNET lnk = evt.GetDocLink(DokName);
			dokList.Clear();
			dokList.SourceId = SourceId;
			dokList.EventId  = EventId;
			dokList.DokName  = DokName;
            // Each key is a language id and each value the URL text.
            foreach (var kvp in lnk.EnumLinks())
            {
				dokList.Add(new NameRow(kvp.Value, kvp.Key, false));
			}

			CurrencyManager cm = (CurrencyManager) dataGridDok.BindingContext[dokList];
            if (cm != null)
            {
				refreshGrid(dataGridDok, cm);
			}
		}

		private void bindArrayListToDokGrid()
		{
			panel_doklink_dock.Controls.Add(dataGridDok);
			dataGridDok.Dock = DockStyle.Fill;
			dataGridDok.CaptionText = LocRM.GetString("doclinks");
			dataGridDok.SizeChanged += new EventHandler(this.dataGridDok_SizeChanged);
			dataGridDok.Enter += new EventHandler(this.dataGridDok_Enter);
			dataGridDok.Click += new EventHandler(this.dataGridDok_Click);
			dataGridDok.ContextMenu = contextMenuDataGrid;			
			dataGridDok.DataSource  = dokList;
			

			DataGridTableStyle myGridTableStyles = new DataGridTableStyle();
			myGridTableStyles.MappingName = "NameList";

			// LangId column
			DataGridTextBoxColumn column; 
			column = new DataGridTextBoxColumn();
			column.MappingName = "LangId";
			column.HeaderText = LocRM.GetString("langid");
			column.Width = 100;
			myGridTableStyles.GridColumnStyles.Add(column);
			
			// Text column
			column = new DataGridTextBoxColumn();
			column.MappingName = LocRM.GetString("name");
			column.HeaderText = LocRM.GetString("text");
			column.Width = 0;
			myGridTableStyles.GridColumnStyles.Add(column);
			
			this.dataGridDok.TableStyles.Clear();			
			this.dataGridDok.TableStyles.Add(myGridTableStyles);
			this.dataGridDok_SizeChanged(new Object(), new System.EventArgs());
		}

		private void dataGridDok_Click(object sender, System.EventArgs e)
		{
			this.updateButtons();
		}

		/// <summary>
		/// Same width rule as the other grids: grid width less 165 pixels.
		/// </summary>
		private void dataGridDok_SizeChanged(object sender, System.EventArgs e)
		{
			dataGridDok.TableStyles[0].GridColumnStyles[1].Width = dataGridDok.Width - 165;
		}

		/// <summary>
		/// Moves the doclink grid to a language row without the write-back handler, and records the
		/// row in the shared lastRow.
		/// </summary>
		private void selectDok(int LangId) 
		{
			int row = dokList.IndexOfLangId(LangId);
			if(row != -1)
			{
				deleteDokGridEvents();
				dataGridDok.Select(row);
				dataGridDok.CurrentRowIndex = row;
				createDokGridEvents();
				lastRow = row;
			}
		}

        /// <summary>
        /// Same write-back as the other grids, against the link named in dokList: a language id
        /// change moves the URL to a free id, and a text change rewrites it. The tree then follows
        /// the current row.
        /// </summary>
        private void dataGridDok_CurrentCellChanged(object sender, System.EventArgs e)
		{
			int langid = dokList.getNameRow(lastRow).LangId;
			bool update = false;
			// look if there is data to update
            if (dokList.Changed)
            {
				// save data
				int oldlangid = dokList.getNameRow(lastRow).LangIdOld;
				string name = dokList.getNameRow(lastRow).Name;
                Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgEventNET evt = new Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgEventNET(cfg, dokList.EventId, dokList.SourceId);
                Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgDocLinkNET lnk = evt.GetDocLink(dokList.DokName);
                if (lastCell == 0)
                {
                    if (dokList.countLangIds(langid) > 1)
                    {
                        Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.ErrorMessageHandler.Show(LocRM.GetString("err_langexists"));
                        dokList[lastRow] = new NameRow(name, oldlangid);
                        dataGridDok.Refresh();
                    }
                    else
                    {
                        deleteDokGridEvents();
                        deleteAxEvents();
                        lnk.RemoveLink(oldlangid);
                        lnk.set_Link(langid, name);
                        createAxEvents();
                        createDokGridEvents();
                    }
                }
                else
                {
                    deleteDokGridEvents();
                    deleteAxEvents();
                    lnk.RemoveLink(langid);
                    lnk.set_Link(langid, name);
                    createAxEvents();
                    createDokGridEvents();
                }
				dokList.Changed = false;
				update = true;
			}
            if (lastRow != dataGridDok.CurrentRowIndex || update == true)
            {
				deleteAxEvents();
                Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgEventNET evt = cfg.GetSource(dokList.SourceId).GetEvent(dokList.EventId);
                Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgDocLinkNET lnk = evt.GetDocLink(dokList.DokName);
                if (!update)
                {
                    langid = dokList.getNameRow(dataGridDok.CurrentRowIndex).LangId;
                }
                
                // If the URL cannot be selected, the link itself is selected, and a failure there
                // is ignored.
                try
                {
                    axEvtCfgEditor1.SelectItem(lnk.Base, TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_DOCLINK_URL, langid);
                }
                catch (Exception)
                {
                    try 
                    {
                        axEvtCfgEditor1.SelectItem(lnk.Base, TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_DOCLINK, 0);
                    }
                    catch (Exception) { }
                    
                }
				createAxEvents();
			}
			
			lastCell = dataGridDok.CurrentCell.ColumnNumber;
			lastRow = dataGridDok.CurrentRowIndex;			
			this.updateButtons();			
		}
		#endregion
		#region window management
		/// <summary>
		/// Keeps the window at least 600 by 500. It keeps the top panel at least 200 high, and
		/// gives it the form height less 250 when it has grown taller than the form. For example, a
		/// 500-high form gets a 250-high panel.
		/// </summary>
		private void Main1_SizeChanged(object sender, System.EventArgs e)
		{
			if(this.Height < 500)
			{
				this.Height = 500;
			}
			if(this.Width < 600)
			{
				this.Width = 600;
			}
			int min = 200;
			if(panel_top.Height < min)
			{
				panel_top.Height = min;
			}
			if(panel_top.Height > this.Height)
			{
				panel_top.Height = this.Height-250;
			}
		}

		/// <summary>
		/// Closing is cancelled when before_close returns true.
		/// </summary>
		private void Main1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			e.Cancel = before_close();
		}

		/// <summary>
		/// Returns true to cancel the close. Cancel keeps the window open. Continue also keeps it,
		/// but sets aftersave so loadComplete closes the window once the started save has finished.
		/// Only with nothing to save are all handlers detached and the close allowed.
		/// </summary>
		private bool before_close()
		{
			CheckChangeOptions change = CheckChanged();
			if(change == CheckChangeOptions.Cancel)
			{
				return true;
			} else if(change == CheckChangeOptions.Continue)
			{
				aftersave = DoAfterSave.Close;
				return true;
			}

			// disconnect grid events
			deleteConfigEvents();
			deleteMessageGridEvents();
			deleteNameGridEvents();
			deleteDokGridEvents();
			deleteAxEvents();
			return false;
		}
		#endregion
		#region panel management
		/// <summary>
		/// Each view fills the right pane with one pair of panels and hides the rest. Source view
		/// shows the name grid with the active events.
		/// </summary>
		private void source_view()
		{
			panel_name.Dock = DockStyle.Fill;	
			activeevents.Dock = DockStyle.Fill;
			panel_name.Show();					
			activeevents.Show();
			panel_message.Hide();
			panel_event.Hide();
			panel_doklink.Hide();
			panel_eventlist.Hide();
		}

		/// <summary>
		/// Event-list view: the event table and the active events.
		/// </summary>
		private void eventlist_view()
		{
			panel_eventlist.Dock = DockStyle.Fill;	
			activeevents.Dock = DockStyle.Fill;
			panel_eventlist.Show();						
			activeevents.Show();
			panel_message.Hide();
			panel_event.Hide();			
			panel_name.Hide();				
			panel_doklink.Hide();
		}

		/// <summary>
		/// Message view: the message grid with the event fields.
		/// </summary>
		private void message_view()
		{
			panel_message.Dock = DockStyle.Fill;
			panel_event.Dock = DockStyle.Fill;
			panel_message.Show();				
			panel_event.Show();
			panel_eventlist.Hide();
			activeevents.Hide();
			panel_name.Hide();			
			panel_doklink.Hide();
		}

		/// <summary>
		/// Doclink view: the doclink grid with the event fields.
		/// </summary>
		private void doklink_view()
		{
			panel_doklink.Dock = DockStyle.Fill;
			panel_event.Dock = DockStyle.Fill;
			panel_doklink.Show();
			panel_event.Show();
			panel_eventlist.Hide();
			activeevents.Hide();
			panel_name.Hide();
			panel_message.Hide();
		}
		#endregion

		#region loading
		/// <summary>
		/// Called by the parser for each loaded event. Invoke runs step on the UI thread that owns
		/// the progress bar and waits for it.
		/// </summary>
		private void eventLoaded(int count) 
		{
			this.Invoke(performStep);
		}
		
		/// <summary>
		/// Advances the bar by one Step per event until it reaches Maximum. Later calls return
		/// without a change.
		/// </summary>
		private void step(object sender, EventArgs e) 
		{					
			if(progressBar.Maximum <= progressBar.Value) 
			{
				// errors on loading...
				return;
			}
						
			try 
			{		
				if(progressBar.Value <= progressBar.Maximum) 
				{
					progressBar.Value += progressBar.Step;
				}
			} 
			catch (Exception s) 
			{
				System.Console.WriteLine(s.Message);
			}
		}

        /// <summary>
        /// Finishes a merge load. On failure it closes the parser, clears cfg2, drops CurrentFile,
        /// frees the window and reports the parser result code. On success it runs loadComplete. In
        /// both cases it then merges cfg2 into cfg, which is empty after a failure.
        /// </summary>
        private void mergeLoadComplete(int hr)
        {
            if (hr != 0)
            {
                this.Cursor = Cursors.Default;
                try
                {
                    Parser.CloseConfiguration();
                    listView1.IdS = -1;
                }
                catch (Exception e)
                {
                    System.Console.WriteLine("loadComplete)" + e.Message);
                }
				cfg2.Clear();
                // CurrentFile becomes null, which menuTitleFile_Popup reads as no file: Save and
                // Activate are disabled.
                CurrentFile = null;

                isSaving = false;
                // The window is released as loadComplete does on success.
                progressBar.Visible = false;
                statusBar1.Panels[0].Text = "";
                axEvtCfgEditor1.Redraw = 1;
                this.Enabled = true;
                Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.ErrorMessageHandler.Show(LocRM.GetString("err_invalidfile") + hr);
            }
            else
            {
                loadComplete(hr);
            }

            // The change handlers are detached around the merge, so the merge raises no per-item
            // refreshes. The requests are posted, so they are queued after the create that
            // loadComplete posted.
            deleteConfigEvents();
            EvtCfgMerge merge = new EvtCfgMerge();
            merge.Merge(cfg.Base, cfg2.Base);
            cfg2.Clear();
            createConfigEvents();
            // The detached handlers miss the merge's changes: mark and count them here.
            if (hr == 0)
            {
                hasChanged = true;
                updateStats();
            }
        }

		/// <summary>
		/// Final step of every open and save. It closes the parser, reports a failure and restores
		/// the window, and reattaches the change handlers. After a successful save it also updates
		/// the recent files and replays the deferred action.
		/// </summary>
		private void loadComplete(int hr)
		{
			this.Cursor = Cursors.Default;
			try 
			{
				Parser.CloseConfiguration();
                // IdS -1 matches no source, so the next selection rebuilds the event table from
                // the new data.
                listView1.IdS = -1;
            }
			catch (Exception e)
			{
				System.Console.WriteLine("loadComplete)" + e.Message);
			}
			// After a failed save, isSaving is cleared here, so the recent-file update and
			// aftersave replay below are skipped.
			if(hr != 0)
			{
				if(isSaving)
				{
                    Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.ErrorMessageHandler.Show(LocRM.GetString("err_save"));
					isSaving = false;
				} else
				{					
					Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.ErrorMessageHandler.Show(LocRM.GetString("err_invalidfile"));
				}
			}
			progressBar.Visible = false;
			statusBar1.Panels[0].Text = "";			
			axEvtCfgEditor1.Redraw = 1;
			
            // reconnect grid events				
			createConfigEvents();
			updateButtons();
			updateStats();
			// Only a save that did not fail reaches this block. CurrentFile has been set by
			// menuSaveAs_Click when Save returned 0.
			if(isSaving)
			{												
				addRecentFile(CurrentFile);
				updateRecentFiles();
				if(aftersave == DoAfterSave.Close)
				{
					// Mono's Form ignores Close while the window is disabled.
					this.Enabled = true;
					this.Close();
				}
				else if(aftersave == DoAfterSave.Open)
				{
					menuOpen_Click(new System.Object(), new System.EventArgs());
				}
				else if(aftersave == DoAfterSave.New)
				{
					menuNew_Click(new System.Object(), new System.EventArgs());
				}
				else
				{
                    // With no deferred action, every finished save goes on to the activation
                    // prompt of menuActivate_Click.
                    menuActivate_Click(new System.Object(), new System.EventArgs());
				}
						
				aftersave = DoAfterSave.Nothing;
			}
			// The window is enabled last, after any replayed action has started. An open or new
			// that was replayed has then gone through its own checks.
			isSaving = false;	
			
			this.Enabled = true;
		}
		#endregion

		#region menu events
		private void menuAbout_Click(object sender, System.EventArgs e)
		{
			About about = new About();
			about.ShowDialog();
		}

		private void menuExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// The "save" sender makes menuSaveAs_Click write to CurrentFile without asking, unless no
		/// file is set yet.
		/// </summary>
		private void menuSave_Click(object sender, System.EventArgs e)
		{
			menuSaveAs_Click("save", e);
		}

		/// <summary>
		/// The sender is a file path (command line, recent list), "merge" (File > Merge, which
		/// loads into cfg2 and finishes with mergeLoadComplete), or anything else, which asks with
		/// the open dialog. The parser finishes through loadComplete once the call has returned.
		/// </summary>
		private void menuOpen_Click(object sender, System.EventArgs e)
		{
			// The window title and recent list change only for a real open; a merge leaves
			// CurrentFile and the recent list as they are.
			string file = sender as string;
			bool merge = (file == "merge");
			if(!merge)
			{
				// Continue means a save has started, and loadComplete replays Open through
				// aftersave.
				CheckChangeOptions check = CheckChanged();
				if(check == CheckChangeOptions.Continue)
				{
					aftersave = DoAfterSave.Open;
				}
				if(check != CheckChangeOptions.NoChange)
				{
					return;
				}
			}
			if(file == null || merge)
			{
				// getFileExt(false) supplies the open filter and getFileExt(true) the save filter;
				// the dialog's own filter is replaced each time.
				openFileDialog1.Filter = EvtConfigurationNET.getFileExt(false);
				if(openFileDialog1.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				file = openFileDialog1.FileName;
			}
			// The parser is chosen from the file; when none fits, null comes back and the open
			// ends before the window is disabled.
			Parser = EvtConfigurationNET.getParser(file);
			if(Parser == null)
			{
				return;
			}
			startParser(LocRM.GetString("opening"));
			if(merge)
			{
				Parser.LoadComplete += new TCEVENTCONFIGLib.EvtCfgParserEventHandler(mergeLoadComplete);
				Parser.Load(file, cfg2.Base);
				return;
			}
			Parser.LoadComplete += new TCEVENTCONFIGLib.EvtCfgParserEventHandler(loadComplete);
			// A return of 0 makes the file current, clears the changed flag and puts the file at
			// the top of the recent list. Any other return removes it from that list.
			if(Parser.Load(file, cfg.Base) == 0)
			{
				CurrentFile = file;
				hasChanged = false;
				addRecentFile(file);
			}
			else
			{
				// A file that fails to load is dropped from the recent list, so the registry keeps
				// only paths that loaded.
				removeRecentFile(file);
			}
			updateRecentFiles();
		}

		/// <summary>
		/// The sender "save" writes to CurrentFile; anything else, or no file yet, asks with the
		/// save dialog first. isSaving tells loadComplete that a save ran.
		/// </summary>
		private void menuSaveAs_Click(object sender, System.EventArgs e)
		{
			string file = CurrentFile;
			if(sender as string != "save" || file == null || file == "")
			{
				saveFileDialog1.Filter = EvtConfigurationNET.getFileExt(true);
				if(saveFileDialog1.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				file = saveFileDialog1.FileName;
			}
			Parser = EvtConfigurationNET.getParser(file);
			if(Parser == null)
			{
				return;
			}
			// Must be set before startParser, since loadComplete reads it to choose the save error
			// text and the recent-file and aftersave steps.
			isSaving = true;
			startParser(LocRM.GetString("saving"));
			Parser.LoadComplete += new TCEVENTCONFIGLib.EvtCfgParserEventHandler(loadComplete);
			// On success the saved path becomes current and the title loses its star; loadComplete
			// then finishes the rest.
			if(Parser.Save(file, cfg.Base) == 0)
			{
				CurrentFile = file;
				hasChanged = false;
			}
		}

		/// <summary>
		/// Detaches the configuration events and holds the window until loadComplete or
		/// mergeLoadComplete has run.
		/// </summary>
		private void startParser(string status)
		{
			// The change handlers are detached because loading fills cfg item by item.
			// loadComplete or mergeLoadComplete reattaches them.
			deleteConfigEvents();
			axEvtCfgEditor1.Redraw = 0;
			this.Enabled = false;
			this.Cursor = Cursors.WaitCursor;
			statusBar1.Panels[0].Text = status;
			progressBar.Value = 0;
			progressBar.Visible = true;
			Parser.EventLoaded += new TCEVENTCONFIGLib.EvtCfgParserEventHandler(eventLoaded);
		}

		private void menuTitleFile_Popup(object sender, System.EventArgs e)
		{
			if(mRecent.DropDownItems.Count <= 0)
			{				
				mRecent.Enabled	 = false;
			} else
			{				
				mRecent.Enabled	 = true;
			}

			// Save is enabled only with a file and pending changes, and Activate only with a file;
			// a null CurrentFile disables both.
			if(CurrentFile == null)
			{				
				mSave.Enabled = false;
				mActivate.Enabled = false;
			} else
			{
				if(hasChanged)
				{					
					mSave.Enabled = true;
				} else
				{					
					mSave.Enabled = false;
				}
				mActivate.Enabled = true;
			}
		}

		/// <summary>
		/// Starts an empty configuration. A pending save is deferred through aftersave, and Cancel
		/// does nothing. Any failure while clearing is ignored, and the title then shows "Default".
		/// </summary>
		private void menuNew_Click(object sender, System.EventArgs e)
		{			               
			CheckChangeOptions check = CheckChanged();

			
			if(check == CheckChangeOptions.Continue)
			{
				aftersave = DoAfterSave.New;
			} else if (check == CheckChangeOptions.NoChange) 
			{
				CurrentFile = "";
				try
				{
					cfg.Clear();
					listView1.ClearAll();
                    updateStats();
				} catch(Exception) 
				{ }
				this.hasChanged = false;				
			}
            
		}

		/// <summary>
		/// Asks before activating the current file through the parser. A parser that cannot report
		/// CanActivate (InvalidCastException) counts as able to. COM errors during activation are
		/// shown. The configuration is closed in every case.
		/// </summary>
		private void menuActivate_Click(object sender, System.EventArgs e)
		{
			bool canact = true;
			try
			{
				canact = Parser.CanActivate;
			} catch (InvalidCastException) {}
			if(canact) 
			{
				DialogResult result = MessageBox.Show(LocRM.GetString("activate_text"), LocRM.GetString("activate_title"), MessageBoxButtons.YesNo);
				if (result == DialogResult.Yes)
				{
					try 
					{
						Parser.OpenConfiguration(CurrentFile);
						Parser.ActivateConfiguration();
					} 
					catch (COMException f) 
					{
                        Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.ErrorMessageHandler.Show(f);
					}
				}
			}
			// IdS -1 makes the next selection rebuild the event table.
			try 
			{
				Parser.CloseConfiguration();
				listView1.IdS = -1;
            } catch (Exception) 
			{
			}
		}

		// source ids for wizard list
		private ArrayList GetSourceIdList(out ArrayList ids)
		{
			int selected;
			return GetSourceIdList(-1, out selected, out ids);
		}

        /// <summary>
        /// Returns the source names in cfg order, while ids gets the matching source ids at the
        /// same positions. selected is the position of sourceid, or -1 when absent. An unnamed
        /// source is shown by its 1-based position: the third source without a name reads "ID 3".
        /// </summary>
        private ArrayList GetSourceIdList(long sourceid, out int selected, out ArrayList ids)
        {
            ArrayList sourcenames = new ArrayList();			
            selected = -1;
            ids = new ArrayList();
            int count = 0;
            foreach (Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgSourceNET source in cfg.EnumSources())
            {
                ids.Add(source.Id);
                
                string name = source.GetDefaultName();
                if (name == null)
                {
                    name = "ID " + (count + 1);
                }
                sourcenames.Add(name);                

                
                if (sourceid == source.Id)
                {
                    selected = count;
                }
                count++;
            }
            return sourcenames;
        }

		// wizard
		#region WIZARD
		private void menuWizard_Click(object sender, System.EventArgs e)
		{
            // Collects a source, event id, language ids, names and messages through the Wizard
            // dialog. It creates the source if needed, sets its names, creates the event with its
            // messages, adds it and selects the source in the tree.
            Wizard wizard = new Wizard();
			int selected;
            ArrayList sourceids;

            ArrayList sourcenames = GetSourceIdList(nameList.SourceId, out selected, out sourceids);
			
            wizard.SourceIDs = sourceids;

			wizard.SourceList.Items.AddRange(sourcenames.ToArray());
			wizard.SourceList.SelectedIndex = selected;

            // The dialog is preset with the next free source id and, for the selected source, its
            // next free event id.
            int source_id = cfg.NextFreeSourceId;

			int event_id = 0;
			if(nameList.SourceId != -1)
			{
                if (cfg.HasSource(nameList.SourceId))
                {
                    event_id = cfg.GetSource(nameList.SourceId).NextFreeEventId;
                }
			}

			// A next free id of 0 is replaced: sources start at 17001 and events at 1.
			if(source_id == 0)
			{
				source_id = 17001;
			}
			if(event_id == 0)
			{
				event_id = 1;
			}

			wizard.SourceId.Text = System.Convert.ToString(source_id);
			wizard.MaxEventid	= event_id;

			if(wizard.ShowDialog() == DialogResult.OK)
			{
                Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgSourceNET src;
                // The chosen id may name an existing source; the event is then added to that
                // source.
                if (!cfg.HasSource(wizard.rSourceId))
                {
                    src = Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgSourceNET.Create(cfg, wizard.rSourceId);
                    cfg.AddSource(src.Base);
                }
                else
                {
                    src = cfg.GetSource(wizard.rSourceId);
                }

				// An event id that is already in use stops the wizard with an error, before any
				// name or message is written.
				if(src.HasEvent(wizard.rEventId))
				{
					Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.ErrorMessageHandler.Show(LocRM.GetString("err_evtinuse"));
					return;
				}

				// Each language gets its source name. If set_Name returns false, the wizard stops
				// before the event is created.
				for(int z = 0; z < wizard.rMessageCount; z++)
				{
					if(!src.set_Name(wizard.rLangIds[z], wizard.rSourceNames[z]))
					{
						return;
					}
				}
                // The event gets one message for each language the wizard collected, under the
                // same language ids as the names.
                Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgEventNET evt = Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgEventNET.Create(src, wizard.rEventId);
				
				for(int z = 0; z < wizard.rMessageCount; z++)
				{
					evt.set_MsgString(wizard.rLangIds[z], wizard.rMessages[z]);
				}

				// The event enters the source only after all its messages are set.
				src.AddEvent(evt.Base);
				this.axEvtCfgEditor1.SelectItem(src.Base, TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_SOURCE, 0);
            }	
		}
		
		#endregion

		/// <summary>
		/// F6 and Shift+F6 move the focus forward and back by sending Tab keys.
		/// </summary>
		private void menuF6_Click(object sender, System.EventArgs e)
		{
			SendKeys.Send("{TAB}");
		}

		private void menuShiftF6_Click(object sender, System.EventArgs e)
		{
			SendKeys.Send("+{TAB}");
		}
		#endregion

		#region recent
		private void removeRecentFile(String filename)
		{
			addRecentFile(filename, true);
		}
		
		private void addRecentFile(String filename)
		{
			addRecentFile(filename, false);
		}

		/// <summary>
		/// Keeps the recent files as registry values named "0", "1" and so on, with the highest key
		/// as the newest. An empty name does nothing. Adding the file that is already at the top of
		/// the menu also does nothing.
		/// </summary>
		private void addRecentFile(String filename, bool remove)
		{
			
			// do nothing, if filename is empty
			if(filename.Length <= 0)
			{
				return;
			}
			
			// dont add, if its the top file
			if(mRecent.DropDownItems.Count > 0)
			{
				// The menu's first item is the newest entry, so re-adding it would change nothing.
				if(mRecent.DropDownItems[0].Text == filename && remove == false)
				{
					return;
				}
			}

			// open registry
			Microsoft.Win32.RegistryKey rk =
				Microsoft.Win32.Registry.CurrentUser.
				OpenSubKey("SOFTWARE").
				OpenSubKey("Privalix").
				OpenSubKey("TcEventConfig", true);

			// CreateSubKey opens RecentFiles, creating it if it does not exist yet.
			rk = rk.CreateSubKey("RecentFiles");

			// read actual status
			string[] subkeys = rk.GetValueNames();
			ArrayList list = new ArrayList();
			foreach (string subkey in subkeys)
			{
				// Any entry equal to the file is dropped, so a reopened file moves to the newest
				// slot instead of appearing twice. Every value is deleted and rewritten below.
				if(rk.GetValue(subkey).ToString() != filename) 
				{
					list.Add(rk.GetValue(subkey).ToString());
				}
				rk.DeleteValue(subkey);
			}

			int z = 0; 
			// more then 9 entries too delete?
			if(list.Count == 10)
			{
				// With ten older entries, the first is skipped. For example, ten kept paths plus a
				// new one give nine rewritten entries, 0 to 8, and the new file at 9.
				z = 1;
			}
			// set value
			int key = 0;
			for(; z < list.Count; z++) 
			{
				if(list[z] == null)
				{
					break;
				}
				// Keys are renumbered from 0 in the order GetValueNames returned the values.
				rk.SetValue(key.ToString(), list[z]);
				key++;
			}
			// With remove set, the list is only rewritten without the file.
			if(remove == false)
			{
				// add new file
				rk.SetValue(key.ToString(), filename);
			}
		}

		/// <summary>
		/// Rebuilds the recent-files submenu from the registry values, newest first, each item
		/// opening its path through onRecentClick.
		/// </summary>
		private void updateRecentFiles()
		{
			// open registry
			Microsoft.Win32.RegistryKey rk =
				Microsoft.Win32.Registry.CurrentUser.
				OpenSubKey("SOFTWARE").
				OpenSubKey("Privalix").
				OpenSubKey("TcEventConfig", true);

			rk = rk.CreateSubKey("RecentFiles");

			// read values and sort
			string[] subkeys = rk.GetValueNames();
			// The names are sorted as strings. Since addRecentFile writes at most ten keys, "0" to
			// "9", that matches numeric order.
			Array.Sort(subkeys);

			// menu item click event handler
			EventHandler menuclick = new System.EventHandler(onRecentClick);
			int menuentries = mRecent.DropDownItems.Count;

			// With no stored entries, the old-style menu item is disabled and the submenu is left
			// as it is. menuTitleFile_Popup enables mRecent from its item count.
			if(subkeys.Length == 0) 
			{
				// disable menu entry
				menuRecent.Enabled = false;
				return;
			} else
			{
				// clear the menu
				for(int i = 0; i<menuentries; i++)
				{					
					// Removing item 0 once for each entry empties the submenu.
					mRecent.DropDownItems.RemoveAt(0);
				}
			}

			// add menu items, newest first
			for(int i = subkeys.Length-1; i >= 0; i--)
			{				
				// Walking the keys from the highest down puts the newest file first. The 1-pixel
				// bitmap gives every item an image.
				mRecent.DropDownItems.Add(rk.GetValue(subkeys[i]).ToString(), new Bitmap(1,1), menuclick);
			}
		}
		
		// clicked on a recent filename
		private void onRecentClick(Object sender, System.EventArgs e)
		{
			// The item text is the file path, passed as the sender so that menuOpen_Click opens it
			// without a dialog.
			ToolStripDropDownItem menuItem = (ToolStripDropDownItem) sender;			
			menuOpen_Click(menuItem.Text, e);
		}
		#endregion

		#region copy&paste&select
		/// <summary>
		/// Copies the selected rows of the grid that last had focus into that grid's buffer. With
		/// the tree focused, the tree's own copy runs if it allows one.
		/// </summary>
		private void menuCopy_Click(object sender, System.EventArgs e)
		{
			switch(this.LastFocus)
			{
				case EventConfiguratorFocus.Doklink:
					//prepare for paste
					copyDokArr.Clear();
					for(int i=0; i<dokList.Count; i++)
					{
						if(dataGridDok.IsSelected(i)) 
						{
							copyDokArr.Add(dokList[i]);
						}						
					}
					break;
				case EventConfiguratorFocus.Message:
					copyMessageArr.Clear();
					for(int i=0; i<messageList.Count; i++)
					{
						if(dataGridMessage.IsSelected(i)) 
						{
							copyMessageArr.Add(messageList[i]);
						}						
					}
					break;
				case EventConfiguratorFocus.Name:
					copyNameArr.Clear();
					for(int i=0; i<nameList.Count; i++)
					{
						if(dataGridName.IsSelected(i)) 
						{
							copyNameArr.Add(nameList[i]);
						}						
					}
					break;
				default:
					if(axEvtCfgEditor1.CanCopy == 1)
					{
						axEvtCfgEditor1.Copy();
					}
					break;
			}
		}

		/// <summary>
		/// Appends the copied texts to the object shown in the focused grid, under new language ids
		/// counting up from one above the list's lastLangId. For example, with lastLangId 1033 and
		/// two copied rows, the texts go to 1034 and 1035. Only the texts are pasted, not the
		/// copied ids.
		/// </summary>
		private void menuPaste_Click(object sender, System.EventArgs e)
		{
			int i = 0;
			switch(this.LastFocus)
			{
				case EventConfiguratorFocus.Doklink:
                    Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgDocLinkNET dokLink = new Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgDocLinkNET(cfg.GetSource(dokList.SourceId).GetEvent(dokList.EventId), dokList.DokName);
					i = dokList.lastLangId+1;
					if(dokLink.IsValid)
					{
						for(int z=0; z<copyDokArr.Count; z++)
						{
							dokLink.set_Link(i, copyDokArr.getNameRow(z).Name);
							i++;
						}
					}
					break;
				case EventConfiguratorFocus.Message:
                    Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgEventNET evt = new Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgEventNET(cfg, messageList.EventId, messageList.SourceId);
					i = messageList.lastLangId+1;
					if(evt.IsValid)
					{
						for(int z=0; z<copyMessageArr.Count; z++)
						{
							evt.set_MsgString(i, copyMessageArr.getNameRow(z).Name);							
							i++;
						}
					}
					break;
				case EventConfiguratorFocus.Name:
                    Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgSourceNET source = new Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgSourceNET(cfg, nameList.SourceId);
					i = nameList.lastLangId+1;
					if(source.IsValid)
					{
						for(int z=0; z<copyNameArr.Count; z++)
						{
							source.set_Name(i, copyNameArr.getNameRow(z).Name);
							i++;
						}
					}
					break;
				default:
					if(axEvtCfgEditor1.CanPaste == 1)
					{
						axEvtCfgEditor1.Paste();
					}
					break;
			}			
		}

		/// <summary>
		/// Deletes the selected rows of the grid that last had focus, or of the grid matching the
		/// tree item type. Rows are first marked and then removed in a second pass, from the last
		/// row to the first. The change handlers are detached during removal, and the grid is
		/// refilled afterwards.
		/// </summary>
		private void menuDelete_Click(object sender, System.EventArgs e)
		{		
			// check LastFocus
			if(this.LastFocus == EventConfiguratorFocus.Doklink || 
				(this.LastFocus == EventConfiguratorFocus.Control 
				 && ActiveItem == TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_DOCLINK_URL)
			  )
			{
                Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgDocLinkNET evtlnk = new Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgDocLinkNET(cfg.GetSource(dokList.SourceId).GetEvent(dokList.EventId), dokList.DokName);
				if(evtlnk.IsValid)
				{
					// Marking comes first because the removal loop reads the marks; isAnyDeleted
					// tells whether any row was marked.
					for(int i=dokList.Count-1; i>=0; --i)
					{
						if(dataGridDok.IsSelected(i)) 
						{
							dokList.getNameRow(i).DeleteIt = true;
						}						
					}

					if(dokList.isAnyDeleted)
					{
						// disconnect grid events
						deleteConfigEvents();
						deleteAxEvents();

						// Removal runs from the last row down, so each mark is read before later
						// writes could change the list.
						for(int i=dokList.Count-1; i>=0; --i)
						{
							if(dokList.getNameRow(i).DeleteIt) 
							{
								evtlnk.RemoveLink(dokList.getNameRow(i).LangId);
							}						
						}
						dokList.isAnyDeleted = false;
						// reconnect grid events
						createConfigEvents();				
						createAxEvents();
					}
				}
				updateDoklinkList(dokList.EventId, dokList.SourceId, dokList.DokName);

			} else if(this.LastFocus == EventConfiguratorFocus.Message || 
				(this.LastFocus == EventConfiguratorFocus.Control 
				&& ActiveItem == TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_MSG)
				)
			{
                Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgEventNET evtmsg = new Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgEventNET(cfg, messageList.EventId, messageList.SourceId);
                if (evtmsg.IsValid)
                {
                    for (int i = messageList.Count - 1; i >= 0; --i)
                    {
                        if (dataGridMessage.IsSelected(i))
                        {
                            messageList.getNameRow(i).DeleteIt = true;
                        }
                    }

                    if (messageList.isAnyDeleted)
                    {
                        // disconnect grid events
                        deleteConfigEvents();
                        deleteAxEvents();

                        for (int i = messageList.Count - 1; i >= 0; --i)
                        {
                            if (messageList.getNameRow(i).DeleteIt)
                            {
                                evtmsg.RemoveMessage(messageList.getNameRow(i).LangId);
                            }
                        }
                        messageList.isAnyDeleted = false;
                        createConfigEvents();
                        createAxEvents();
                    }
                }
				updateMessageList(messageList.EventId, messageList.SourceId);
			} else if(this.LastFocus == EventConfiguratorFocus.Name || 
				(this.LastFocus == EventConfiguratorFocus.Control 
				&& ActiveItem == TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_SOURCE_NAME)
				)
			{
                Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgSourceNET source = new Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgSourceNET(cfg, nameList.SourceId);
				if(source.IsValid)
				{
					for(int i=nameList.Count-1; i>=0; --i)
					{
						if(dataGridName.IsSelected(i)) 
						{
							nameList.getNameRow(i).DeleteIt = true;
						}						
					}
					
					if(nameList.isAnyDeleted)
					{
						// disconnect grid events
						deleteConfigEvents();
						deleteAxEvents();

						for(int i=nameList.Count-1; i>=0; --i)
						{
							if(nameList.getNameRow(i).DeleteIt) 
							{
								source.RemoveName(nameList.getNameRow(i).LangId);
							}						
						}
						nameList.isAnyDeleted = false;
						
						// reconnect grid events
						createConfigEvents();				
						createAxEvents();
					}
				}
				updateSourceList(nameList.SourceId);
			} else if(this.LastFocus == EventConfiguratorFocus.Control)
			{
				// do event item deletion
				switch (ActiveItem)
				{
					// With the tree focused on an event, the event recorded in messageList is
					// removed from its source.
					case TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_EVENT:
                        Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgSourceNET evSource = new Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgSourceNET(cfg, messageList.SourceId);
						evSource.RemoveEvent(messageList.EventId);
						break;
                    // A source is removed by the id in nameList. Failures are ignored;
                    // OnSourceDelete then selects another source.
                    case TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_SOURCE:
						try 
						{
							cfg.RemoveSource(nameList.SourceId);
						} catch (Exception) {}
						break;
					// A whole document link is removed from its event, with the change handlers
					// detached so no per-link refresh runs.
					case TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_DOCLINK:
						this.deleteConfigEvents();
                        Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgEventNET evnt = new Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgEventNET(cfg, dokList.EventId, dokList.SourceId);
                        Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgDocLinkNET lnk = new Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgDocLinkNET(cfg.GetSource(dokList.SourceId).GetEvent(dokList.EventId), dokList.DokName);
						evnt.RemoveDocLink(lnk);
						this.createConfigEvents();
                        break;
                }
			}
			updateButtons();
		}

		/// <summary>
		/// Selects every row of the grid that last had focus, or of the grid matching the tree item
		/// type. With any other selection, nothing happens.
		/// </summary>
		private void menuSelectAll_Click(object sender, System.EventArgs e)
		{
			if(this.LastFocus == EventConfiguratorFocus.Doklink || 
				(this.LastFocus == EventConfiguratorFocus.Control 
				&& ActiveItem == TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_DOCLINK_URL)
				)
			{
				for(int i=0; i<dokList.Count; i++)
				{
					dataGridDok.Select(i);
				}				
			} 
			else if(this.LastFocus == EventConfiguratorFocus.Message || 
				(this.LastFocus == EventConfiguratorFocus.Control 
				&& ActiveItem == TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_MSG)
				)
			{
				for(int i=0; i<messageList.Count; i++)
				{
					dataGridMessage.Select(i);
				}				
			} 
			else if(this.LastFocus == EventConfiguratorFocus.Name || 
				(this.LastFocus == EventConfiguratorFocus.Control 
				&& ActiveItem == TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_SOURCE_NAME)
				)
			{
				for(int i=0; i<nameList.Count; i++)
				{
					dataGridName.Select(i);
				}				
			}
		}

		private void menuTitleEdit_Popup(object sender, System.EventArgs e)
		{
			updateButtons();
		}

		/// <summary>
		/// Sets the focus from the grid the context menu opened on, so its items act on that grid:
		/// "Name", "Message", or otherwise the doclink grid.
		/// </summary>
		private void conMenuTitleEdit_Popup(object sender, System.EventArgs e)
		{
			ContextMenu menu = (ContextMenu) sender;
			if(menu.SourceControl.Name == "Name")
			{
				this.LastFocus = EventConfiguratorFocus.Name;
			} else if(menu.SourceControl.Name == "Message")
			{
				this.LastFocus = EventConfiguratorFocus.Message;
			} else
			{
				this.LastFocus = EventConfiguratorFocus.Doklink;
			}
			updateButtons();
		}

		private void dataGridName_Enter(object sender, System.EventArgs e)
		{
			this.LastFocus = EventConfiguratorFocus.Name;
		}

		private void dataGridDok_Enter(object sender, System.EventArgs e)
		{
			this.LastFocus = EventConfiguratorFocus.Doklink;
		}

		private void dataGridMessage_Enter(object sender, System.EventArgs e)
		{
			this.LastFocus = EventConfiguratorFocus.Message;
		}

		private void axEvtCfgEditor1_Enter(object sender, System.EventArgs e)
		{
			this.LastFocus = EventConfiguratorFocus.Control;
		}
		#endregion

		#region misc
		/// <summary>
		/// Yes starts a save and returns Continue, and the caller must then defer its own action
		/// through aftersave; Cancel when no save started. No returns NoChange, so the caller goes
		/// on and the changes are dropped.
		/// </summary>
		private CheckChangeOptions CheckChanged()
		{
			// check if the active file has unsaved changes
			// if so, ask to save
			if(this.hasChanged)
			{
				DialogResult result = MessageBox.Show(LocRM.GetString("save_text"), LocRM.GetString("save_title"), MessageBoxButtons.YesNoCancel);
				
				if (result == DialogResult.Cancel) 
				{
					return CheckChangeOptions.Cancel;
				}
				else if(result == DialogResult.Yes)
				{
					// menuSave_Click passes "save" whatever its sender is, so with a file the save
					// goes straight to it. Without one, menuSaveAs_Click asks for a name.
					if(this.CurrentFile != null && this.CurrentFile != "") 
					{
						menuSave_Click(new System.Object(), new System.EventArgs());
					} 
					else 
					{
						menuSaveAs_Click(new System.Object(), new System.EventArgs());
					}
					// A cancelled save dialog starts no save, and cancels the caller's action.
					return isSaving ? CheckChangeOptions.Continue : CheckChangeOptions.Cancel;
				}
			}
			return CheckChangeOptions.NoChange;
		}

        /// <summary>
        /// Sets the enabled state of the copy, paste, delete, select-all and add commands in menus,
        /// context menu and toolbar. Grid focus depends on its selection and buffer; tree focus
        /// depends on the tree's own abilities and the selected item type.
        /// </summary>
        private void updateButtons()
        {
            bool copy = false;
            bool paste = false;
            bool delete = false;

            if (LastFocus == EventConfiguratorFocus.Doklink)
            {
                if (dataGridDok.isAnySelected())
                {
                    copy = true;
                }
                if (copyDokArr.Count > 0)
                {
                    paste = true;
                }
            }
            else if (LastFocus == EventConfiguratorFocus.Message)
            {
                if (dataGridMessage.isAnySelected())
                {
                    copy = true;
                }
                if (copyMessageArr.Count > 0)
                {
                    paste = true;
                }
            }
            else if (LastFocus == EventConfiguratorFocus.Name)
            {
                if (dataGridName.isAnySelected())
                {
                    copy = true;
                }
                if (copyNameArr.Count > 0)
                {
                    paste = true;
                }
            }
            else
            {
                if (axEvtCfgEditor1.CanCopy == 1)
                {
                    copy = true;
                }
                if (axEvtCfgEditor1.CanPaste == 1)
                {
                    paste = true;
                }
                // Deleting in the tree is offered for single items only; lists, the whole tree and
                // no selection are excluded.
                if (LastFocus == EventConfiguratorFocus.Control &&
                    ActiveItem != TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_EVENT_LIST &&
                    ActiveItem != TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_MSG_LIST &&
                    ActiveItem != TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_DOCLINK_LIST &&
                    ActiveItem != TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_ALL &&
                    ActiveItem != TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_NONE)
                {
                    delete = true;
                }
            }

            // Delete follows copy: whatever can be copied can also be deleted.
            if (copy)
            {
                mCopy.Enabled = true;
                menuContextCopy.Enabled = true;
                mDelete.Enabled = true;
                menuContextDelete.Enabled = true;
                toolBarCopy.Enabled = true;
                toolBarDelete.Enabled = true;
            }
            else
            {
                mCopy.Enabled = false;
                menuContextCopy.Enabled = false;
                mDelete.Enabled = false;
                menuContextDelete.Enabled = false;
                toolBarCopy.Enabled = false;
                toolBarDelete.Enabled = false;
            }
            // Tree items may be deletable even when nothing can be copied, so delete is enabled
            // separately here.
            if (delete)
            {
                toolBarDelete.Enabled = true;
                mDelete.Enabled = true;
            }
            if (paste)
            {
                mPaste.Enabled = true;
                menuContextPaste.Enabled = true;
                toolBarPaste.Enabled = true;
            }
            else
            {
                mPaste.Enabled = false;
                menuContextPaste.Enabled = false;
                toolBarPaste.Enabled = false;

            }
            // All add commands start disabled, and the item type enables those that have a parent
            // to attach to. Add Source is never disabled here.
            mAddDoklink.Enabled = false;
            mAddEvent.Enabled = false;
            mAddMessage.Enabled = false;
            mAddUrl.Enabled = false;
            toolBarNewDoklink.Enabled = false;
            toolBarNewEvent.Enabled = false;
            toolBarNewMessage.Enabled = false;
            toolBarNewURL.Enabled = false;
            // Source-level items allow new events. Event, message and list items also allow
            // messages and links. A link or URL further allows new URLs.
            switch (ActiveItem)
            {
                case TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_SOURCE:
                case TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_ALL:
                case TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_EVENT_LIST:
                    mAddEvent.Enabled = true;
                    toolBarNewEvent.Enabled = true;
                    break;
                case TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_EVENT:
                case TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_MSG:
                case TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_MSG_LIST:
                case TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_DOCLINK_LIST:
                    mAddMessage.Enabled = true;
                    mAddDoklink.Enabled = true;
                    toolBarNewDoklink.Enabled = true;
                    toolBarNewMessage.Enabled = true;
                    mAddEvent.Enabled = true;
                    toolBarNewEvent.Enabled = true;
                    break;
                case TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_DOCLINK:
                case TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_DOCLINK_URL:
                    mAddUrl.Enabled = true;
                    toolBarNewURL.Enabled = true;
                    mAddMessage.Enabled = true;
                    mAddDoklink.Enabled = true;
                    toolBarNewDoklink.Enabled = true;
                    toolBarNewMessage.Enabled = true;
                    mAddEvent.Enabled = true;
                    toolBarNewEvent.Enabled = true;
                    break;
            }

            // Select-all is offered for the tree's multi-row item types and for any grid focus.
            if (ActiveItem == TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_DOCLINK_URL ||
                        ActiveItem == TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_MSG ||
                        ActiveItem == TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_SOURCE_NAME ||
                        LastFocus == EventConfiguratorFocus.Message ||
                        LastFocus == EventConfiguratorFocus.Name ||
                        LastFocus == EventConfiguratorFocus.Doklink)
            {
                mSelect.Enabled = true;
                menuContextSelectAll.Enabled = true;
            }
            else
            {
                mSelect.Enabled = false;
                menuContextSelectAll.Enabled = false;
            }
        }

		/// <summary>
		/// Shared by every event field control; it marks the panel as edited unless the text is
		/// being filled by code.
		/// </summary>
		private void tEventId_TextChanged(object sender, System.EventArgs e)
		{
			if(checkEventChange)
			{
				EventChanged = true;
			}
		}

		private void panel_bottom_MouseMove(object sender, MouseEventArgs e)
		{

			// Shows the "curactive" text at the mouse position inside the bottom panel.
			toolTip1.Show(LocRM.GetString("curactive"), panel_bottom, e.X, e.Y);
		}

		private void panel_bottom_MouseLeave(object sender, EventArgs e)
		{
			toolTip1.Hide(panel_bottom);
		}
		#endregion

		#region add
		/// <summary>
		/// Adds an empty source with the next free id and selects it; OnSourceNew then loads its
		/// names.
		/// </summary>
		private void menuAddSource_Click(object sender, System.EventArgs e)
		{
			TCEVENTCONFIGLib.EvtCfgSource src1 = new TCEVENTCONFIGLib.EvtCfgSource();
			src1.Id = cfg.NextFreeSourceId;
			cfg.AddSource(src1);
			this.axEvtCfgEditor1.SelectItem(src1, TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_SOURCE, 0);
		}

		private void menuAddEvent_Click(object sender, System.EventArgs e)
		{
			// A SourceId of -1 means no source is selected, and then nothing is added.
			if(nameList.SourceId != -1) 
			{
                Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgSourceNET src = new Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgSourceNET(cfg, nameList.SourceId);
				if(src.IsValid) 
				{
					int nextEventId = src.NextFreeEventId;
                    TCEVENTCONFIGLib.EvtCfgEvent evt1 = new TCEVENTCONFIGLib.EvtCfgEvent();
					evt1.Id = nextEventId;
					src.AddEvent(evt1);
					this.axEvtCfgEditor1.SelectItem(evt1, TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_EVENT, 0);
				}
			}
		}

		/// <summary>
		/// Asks for a language id and text with the LangId dialog and adds the message to the event
		/// in messageList. get_MsgString throwing means the language is free, so the add happens in
		/// the catch. When it succeeds, the language already exists and an error is shown.
		/// </summary>
		private void menuAddMessage_Click(object sender, System.EventArgs e)
		{
			if(messageList.SourceId != -1 && messageList.EventId != -1) 
			{
                Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgSourceNET src = new Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgSourceNET(cfg, messageList.SourceId);
				if(src.IsValid) 
				{
                    Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgEventNET evt = new Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgEventNET(cfg, messageList.EventId, messageList.SourceId);
                    // get the langid
                    if (evt.IsValid)
                    {
                        LangId lid = new LangId();
                        if (lid.ShowDialog() == DialogResult.OK)
                        {
                            try
                            {
                                evt.Base.get_MsgString(lid.sLangId);
                                Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.ErrorMessageHandler.Show(LocRM.GetString("err_alreadyadded"));
                            }
                            catch (Exception)
                            {
                                evt.set_MsgString(lid.sLangId, lid.sMessage);
                                axEvtCfgEditor1.SelectItem(evt.Base, TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_MSG, lid.sLangId);
                            }
                        }
                    }
				}
			}
		}

		/// <summary>
		/// Creates a link named with the localized "newdoc" text and the first number from 1 to 99
		/// that the event does not already use. For example, with "newdoc 1" taken, the new link is
		/// "newdoc 2". The tree then selects it.
		/// </summary>
		private void menuAddDoklink_Click(object sender, System.EventArgs e)
		{
			if(messageList.SourceId != -1 && messageList.EventId != -1) 
			{
                Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgSourceNET src = new Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgSourceNET(cfg, messageList.SourceId);
				if(src.IsValid) 
				{
                    Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgEventNET evt = new Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgEventNET(cfg.GetSource(messageList.SourceId), messageList.EventId);
                    if (evt.IsValid)
                    {
						string newdoc = "";
						for(int i=1; i<100; i++)
						{
							newdoc = LocRM.GetString("newdoc") + " " + i;
							if(!evt.HasDocLink(newdoc))
							{
								break;
							}
						}
						if(newdoc != "") 
						{
                            Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgDocLinkNET lnk = new Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgDocLinkNET(evt, newdoc);							
							evt.AddDocLink(lnk);
							axEvtCfgEditor1.SelectItem(lnk.Base, TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_DOCLINK, 0);
						}
                    }
				}
			}
		}

		/// <summary>
		/// Adds a URL with the text "URL" to the link recorded in dokList, under the id one above
		/// the list's lastLangId.
		/// </summary>
		private void menuAddURL_Click(object sender, System.EventArgs e)
		{
			if(dokList.SourceId != -1 && dokList.EventId != -1) 
			{
                Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgSourceNET src = new Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgSourceNET(cfg, dokList.SourceId);
				if(src.IsValid) 
				{
                    Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgEventNET evt = new Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgEventNET(cfg, dokList.EventId, dokList.SourceId);
					if(evt.IsValid) 
					{
                        Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgDocLinkNET lnk = evt.GetDocLink(dokList.DokName);
						if(lnk != null)
						{
							// The new URL gets the next id after lastLangId and the placeholder
							// text "URL", and the tree selects it.
							int newid = dokList.lastLangId+1;
							lnk.set_Link(newid, "URL");
							axEvtCfgEditor1.SelectItem(lnk.Base, TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_DOCLINK_URL, newid);
						}
					}
				}
			}
		}
		#endregion

		#region toolbarstuff
		/// <summary>
		/// Each toolbar button runs the matching menu handler. Save becomes Save As when no file
		/// has been set, so the dialog asks for one.
		/// </summary>
		private void toolBar1_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{			
			if(e.Button == toolBarNew)
			{
				this.menuNew_Click(sender, e);
			} else if(e.Button == toolBarOpen)
			{
				this.menuOpen_Click(sender, e);
			} else if(e.Button == toolBarSave)
			{
				if(this.CurrentFile != "" && this.CurrentFile != null)
				{
					this.menuSave_Click(sender, e);
				} else
				{
					this.menuSaveAs_Click(sender, e);
				}
			} else if(e.Button == toolBarCopy)
			{
				this.menuCopy_Click(sender, e);
			} else if(e.Button == toolBarPaste)
			{
				this.menuPaste_Click(sender, e);
			} else if(e.Button == toolBarDelete)
			{
				this.menuDelete_Click(sender, e);
			} else if(e.Button == toolBarNewSource)
			{
				this.menuAddSource_Click(sender, e);
			} else if(e.Button == toolBarNewEvent)
			{
				this.menuAddEvent_Click(sender, e);
			} else if(e.Button == toolBarNewMessage)
			{
				this.menuAddMessage_Click(sender, e);
			} else if(e.Button == toolBarNewDoklink)
			{
				this.menuAddDoklink_Click(sender, e);
			} else if(e.Button == toolBarNewURL)
			{
				this.menuAddURL_Click(sender, e);
			}else if(e.Button == toolBarWizard)
			{
				this.menuWizard_Click(sender, e);
			}
		}
		#endregion

		/// <summary>
		/// Runs the wizard once the window is visible, unless "nowiz" was passed or the registry
		/// value exists with any text other than "false". The value name is read as it is spelled.
		/// </summary>
		private void Main1_Shown(object sender, EventArgs e)
		{
			if(showwizard)
			{
				// Runs the command-line open that Main1_Load posted, so that the wizard sees the
				// file's sources.
				Application.DoEvents();
				Microsoft.Win32.RegistryKey rk =
				Microsoft.Win32.Registry.CurrentUser.
				OpenSubKey("SOFTWARE").
				OpenSubKey("Privalix").
				OpenSubKey("TcEventConfig", true);
				if (rk.GetValue("EventConfiguartor_DisableWizard") == null)
				{
					this.menuWizard_Click(new System.Windows.Forms.MenuItem(), new System.EventArgs());
				} 
				else
				{
					if(rk.GetValue("EventConfiguartor_DisableWizard").ToString() == "false")
					{
						this.menuWizard_Click(new System.Windows.Forms.MenuItem(), new System.EventArgs());
					}
				}
			}
		}

		/// <summary>
		/// Designer-wired second SelChanged handler: it gives the tree the keyboard focus after
		/// each selection and writes a trace line.
		/// </summary>
		private void axEvtCfgEditor1_SelChanged_1(object sender, AxTCEVENTCONFIGLib._IEvtEditorEvents_SelChangedEvent e)
		{
			Console.WriteLine("ax sel changed");
			this.axEvtCfgEditor1.Focus();			
		}

		private void axEvtCfgEditor1_Leave(object sender, EventArgs e)
		{
			Console.WriteLine("ax lost focus");
		}

		private void EventList_SizeChanged(object sender, EventArgs e)
		{

		}

		private void EventList_DoubleClick(object sender, EventArgs e)
		{
			// The selected item's name is the event id, looked up in the source recorded by
			// messageList.
			ListView list = (ListView)sender;
			ListViewItem item = list.SelectedItems[0];
            Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgEventNET evt = cfg.GetSource(messageList.SourceId).GetEvent(Convert.ToInt32(item.Name));
			axEvtCfgEditor1.SelectItem(evt);
		}

		/// <summary>
		/// Delete asks once, then removes the selected events from last to first. An event that
		/// fails to be removed keeps its row, and the status counts are refreshed afterwards.
		/// </summary>
		private void EventList_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Delete) 
			{
				DialogResult result = MessageBox.Show(LocRM.GetString("delevt_text"), LocRM.GetString("delevt_title"), MessageBoxButtons.YesNo);

				if (result == DialogResult.Yes)
				{
					ListView list = (ListView)sender;
					for(int i=list.SelectedItems.Count-1; i>=0; i--)
					{
						ListViewItem item = list.SelectedItems[i];
						try 
						{
							cfg.GetSource(messageList.SourceId).RemoveEvent(Convert.ToInt32(item.Name));
							list.Items.Remove(item);
						} 
						catch (Exception) { }
					}
					updateStats();
				}
			}
		}

		/// <summary>
		/// Edits the source's other ids in the OtherIds dialog, which starts with the current ids
		/// and the first one selected. On OK, the dialog's source is written back, the document is
		/// marked changed and the source id box is reloaded.
		/// </summary>
		private void edit_other_ids_Click(object sender, EventArgs e)
		{
			OtherIds other = new OtherIds();

            Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgSourceNET src = new Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgSourceNET(cfg, nameList.SourceId);

			other.Source = src.Base;

			for(int i=0; i<src.OtherIDs.Length; i++) 
			{
				other.otherlist.Items.Add(src.OtherIDs.GetValue(i));
			}


			if(src.OtherIDs.Length > 0) 
			{
				other.otherlist.SelectedIndex = 0;
			}

			if(other.ShowDialog() == DialogResult.OK)
			{
				src.Base = other.Source;
				hasChanged = true;
				updateEventList(messageList.EventId, nameList.SourceId);
			}
		}

		/// <summary>
		/// Stores LCID 1031 as the language, sets the thread cultures and closes the window.
		/// Main1_FormClosed then starts a new process, which reads the stored language. If
		/// before_close cancels the close, the program keeps running.
		/// </summary>
		private void germanToolStripMenuItem_Click(object sender, EventArgs e)
		{
			DialogResult result = MessageBox.Show(LocRM.GetString("restart_text"), LocRM.GetString("restart_title"), MessageBoxButtons.YesNo);
			if (result == DialogResult.Yes)
			{
				Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(1031);
				Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(1031);
				Microsoft.Win32.RegistryKey rk =
					Microsoft.Win32.Registry.CurrentUser.
					OpenSubKey("SOFTWARE").
					OpenSubKey("Privalix").
					OpenSubKey("TcEventConfig", true);
				rk.SetValue("Language", "1031");
				this.restart = true;

				// Close is used because Mono's Application.Exit raises no FormClosed, so the
				// relaunch in Main1_FormClosed would not run. Close ends the program with the main
				// window and runs before_close through Main1_Closing.
				this.Close();
			}
		}

		/// <summary>
		/// Same as germanToolStripMenuItem_Click, with LCID 1033.
		/// </summary>
		private void englishToolStripMenuItem_Click(object sender, EventArgs e)
		{
			DialogResult result = MessageBox.Show(LocRM.GetString("restart_text"), LocRM.GetString("restart_title"), MessageBoxButtons.YesNo);
			if (result == DialogResult.Yes)
			{
				Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(1033);
				Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(1033);
				Microsoft.Win32.RegistryKey rk =
					Microsoft.Win32.Registry.CurrentUser.
					OpenSubKey("SOFTWARE").
					OpenSubKey("Privalix").
					OpenSubKey("TcEventConfig", true);
				rk.SetValue("Language", "1033");
				this.restart = true;
				this.Close();
			}
		}

		/// <summary>
		/// Only the language not in use can be chosen. Any UI culture other than 1031 leaves only
		/// German enabled.
		/// </summary>
		private void languageToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
		{
			if(Thread.CurrentThread.CurrentUICulture.LCID == 1031)
			{
				this.englishToolStripMenuItem.Enabled = true;
				this.germanToolStripMenuItem.Enabled = false;
			}
			else
			{
				this.englishToolStripMenuItem.Enabled = false;
				this.germanToolStripMenuItem.Enabled = true;
			}
		}

        /// <summary>
        /// Clears the configuration and runs a full collection with finalizers before any restart.
        /// The restart passes "nowiz" and CurrentFile, so the new process reopens the file without
        /// the wizard.
        /// </summary>
        private void Main1_FormClosed(object sender, FormClosedEventArgs e)
        {
			cfg.Clear();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            if (restart)
            {
				Process.Start(Application.ExecutablePath, "nowiz " + CurrentFile);
            }

        }

		/// <summary>
		/// The "merge" sender makes menuOpen_Click load into cfg2 without a save check and finish
		/// through mergeLoadComplete.
		/// </summary>
		private void mMerge_Click(object sender, EventArgs e)
		{
			menuOpen_Click("merge", new System.EventArgs());
		}

		/// <summary>
		/// The row name is the event id and the column name the language id, which LangId turns
		/// into a number. An id of 0, or an empty row name, writes nothing. The write is posted to
		/// the first open form, so it runs after the list view's own event has finished.
		/// </summary>
		private void listView1_TextChange(string rowname, string columnnam, string text)
		{
			MethodInvoker mi = null;
			try
			{
				Form frm = Application.OpenForms[0];					
				mi = new MethodInvoker(delegate()
				{
					LangId tolangid = new LangId(columnnam);
					if(rowname != "" && tolangid.id != 0)
					{
						cfg.GetSource(listView1.IdS).GetEvent(Convert.ToInt32(rowname)).set_MsgString(tolangid.id, text);
						hasChanged = true;
					}
				});
				frm.BeginInvoke(mi);
			}
			catch(Exception e)
			{
				Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.ErrorMessageHandler.Show(e);
			}
		}

		/// <summary>
		/// The row name is the event id in the source shown in the table. A failed removal shows
		/// the error with the row name and source id.
		/// </summary>
		private void listView1_RowDelete(string rowname)
		{
			if(rowname != "")
			{
				try
				{
					cfg.GetSource(listView1.IdS).RemoveEvent(Convert.ToInt32(rowname));
					hasChanged = true;
				}
				catch(Exception e)
				{
					Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.ErrorMessageHandler.Show(e.Message + rowname + " " + listView1.IdS);
				}
			}
		}

		/// <summary>
		/// Adds an event with the source's next free id, then a matching table row named by that
		/// id. Failures are ignored.
		/// </summary>
		private void listView1_RowAdd()
		{
			try
			{
				TCEVENTCONFIGLib.EvtCfgEvent evt = new TCEVENTCONFIGLib.EvtCfgEvent();
				evt.Id = cfg.GetSource(listView1.IdS).NextFreeEventId;
				cfg.GetSource(listView1.IdS).AddEvent(evt);
				listView1.addRow(evt.Id.ToString());
				hasChanged = true;
			} 
			catch(Exception) {}
		}

		/// <summary>
		/// Uses a fresh 255-slot buffer for callers that need no row contents back.
		/// </summary>
		private void EvaluateEvent(TCEVENTCONFIGLib.EvtCfgEvent evt, bool add)
		{
			string[] message = new string[255];
			EvaluateEvent(ref message, evt, add);
		}

		/// <summary>
		/// Walks the event's messages, from GetFirstMessage until a language id of 0 or less or a
		/// failed GetNextMessage. It adds a column for each new language and places each text at
		/// its column index in message. With add set, the whole row is appended at the end;
		/// otherwise each cell is set in the existing row.
		/// </summary>
		private void EvaluateEvent(ref string[] message, TCEVENTCONFIGLib.EvtCfgEvent evt, bool add)
		{
			string text;
			int num;
			try
			{
				num = evt.GetFirstMessage(out text);
			} 
			catch (Exception)
			{
				return;
			}

			// col is reset after each message, so each language's column is searched from 0 and
			// the messages may arrive in any order.
			int col = 0;
			// Every slot is blanked first, so languages the event lacks show as empty cells rather
			// than old text.
			for(int i=0; i<255; i++)
			{
				message[i] = "";
			}

			while(num > 0)
			{
				// add message column
				if(!listView1.Columns.ContainsKey(num.ToString()))
				{
					// The column is keyed by the language id text, which listView1_TextChange
					// turns back into an id, and headed by the language name.
					listView1.addColumn(num.ToString(), LangId.GetLangName(num.ToString()));
				}

				// look for column index
				while (listView1.Columns[col].Name != num.ToString())
				{ 
					col++;
				}			

				// add or set message
				try 
				{
					if(!add)
					{
						// Only an existing row is updated cell by cell; a new row is written in
						// one call after the loop.
						listView1.setText(evt.Id.ToString(), num.ToString(), text);
					} 
					
					message[col] = text;
				} catch (Exception f) {
					Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.ErrorMessageHandler.Show(f);
				}

				// get next
				try 
				{
					// A failure while reading the next message ends the walk, keeping the texts
					// read so far.
					num = evt.GetNextMessage(ref text);
				} 
				catch (Exception) 
				{
					num = -1;
				}
				col = 0;
			}
			
			if(add)
			{
				listView1.addRow(message, evt.Id.ToString());
			}
		}
    }
}
