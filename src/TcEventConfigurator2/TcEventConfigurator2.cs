/*
 * Holds shared declarations for the event configurator: a set of merge choices that can be
 * combined, a lazily built lookup of localized UI strings, a name-and-language row that tracks its
 * own edits, and three small state enums. The strings class creates one ResourceManager on first
 * use. Every string property asks that manager for the key spelled like the property's name, in
 * the culture held in the static resourceCulture field. NameRow stays silent while its constructor
 * assigns the first values. Afterwards it reports differing edits through Changed and keeps the
 * replaced language id in LangIdOld.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using TCEVENTCONFIGLib;
using TCEVENTVIEWERLib;


namespace TcEventConfigurator2
{
    /// <summary>
    /// Members are distinct bits, so choices can be combined with |, for example Overwrite | Skip
    /// == 5. Test membership with &amp; or HasFlag rather than ==, since a combined value equals
    /// none of the single members.
    /// </summary>
    [global::System.FlagsAttribute()]
    public enum MergeAction
    {
       
        /// <summary>
        /// Zero carries no bit, so HasFlag(None) is true for every value, including Overwrite.
        /// </summary>
        None = 0,
        
        Overwrite = 1,
       
        Merge = 2,
       
        Skip = 4,
        /// <summary>
        /// Sets the low 28 bits, so it contains Overwrite, Merge, Skip and any other flag below bit
        /// 28. For example, All &amp; Merge == Merge.
        /// </summary>
        All = 0x0FFFFFFF,
    }

    /// <summary>
    /// Typed accessor over the resource set named TcEventConfigurator2.MyStrings in this assembly.
    /// Each static property returns the string stored under its own name. It returns null when the
    /// resource set exists but no fallback culture holds that key.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class MyStrings
    {
        /// <summary>
        /// Stays null until the first read of ResourceManager, then is reused by every later
        /// lookup.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        /// <summary>
        /// Null by default, which makes GetString use the current UI culture of the calling thread.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// Every member is static, so an instance holds no state of its own.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal MyStrings()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The null check is not locked, so two threads reading at the same moment may each
                // build a manager. The field keeps whichever is assigned last, and both managers
                // read the same embedded resources.
                if ((resourceMan == null))
                {
                    // The base name must match the embedded resource's namespace-qualified name.
                    // Otherwise each string lookup throws MissingManifestResourceException instead
                    // of returning a value.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TcEventConfigurator2.MyStrings", typeof(MyStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            // The field is static, so this changes the language of every later string read for all
            // callers. Null restores the calling thread's UI culture.
            set
            {
                resourceCulture = value;
            }
        }

        internal static string activate_text
        {
            get
            {
                // ResourceManager matches keys case-sensitively unless IgnoreCase is set, so each
                // key must keep the exact spelling of its resource entry.
                return ResourceManager.GetString("activate_text", resourceCulture);
            }
        }

        internal static string activate_title
        {
            get
            {
                return ResourceManager.GetString("activate_title", resourceCulture);
            }
        }

        internal static string curactive
        {
            get
            {
                return ResourceManager.GetString("curactive", resourceCulture);
            }
        }

        internal static string delevt_text
        {
            get
            {
                return ResourceManager.GetString("delevt_text", resourceCulture);
            }
        }

        internal static string delevt_title
        {
            get
            {
                return ResourceManager.GetString("delevt_title", resourceCulture);
            }
        }

        internal static string doclinks
        {
            get
            {
                return ResourceManager.GetString("doclinks", resourceCulture);
            }
        }

        internal static string err_actfailed
        {
            get
            {
                return ResourceManager.GetString("err_actfailed", resourceCulture);
            }
        }

        internal static string err_actfailedmsg
        {
            get
            {
                return ResourceManager.GetString("err_actfailedmsg", resourceCulture);
            }
        }

        internal static string err_alreadyadded
        {
            get
            {
                return ResourceManager.GetString("err_alreadyadded", resourceCulture);
            }
        }

        internal static string err_alreadyinlist
        {
            get
            {
                return ResourceManager.GetString("err_alreadyinlist", resourceCulture);
            }
        }

        internal static string err_delrec
        {
            get
            {
                return ResourceManager.GetString("err_delrec", resourceCulture);
            }
        }

        internal static string err_entermessage
        {
            get
            {
                return ResourceManager.GetString("err_entermessage", resourceCulture);
            }
        }

        internal static string err_entersourcename
        {
            get
            {
                return ResourceManager.GetString("err_entersourcename", resourceCulture);
            }
        }

        internal static string err_evtinuse
        {
            get
            {
                return ResourceManager.GetString("err_evtinuse", resourceCulture);
            }
        }

        internal static string err_formatter
        {
            get
            {
                return ResourceManager.GetString("err_formatter", resourceCulture);
            }
        }

        internal static string err_invalideventid
        {
            get
            {
                return ResourceManager.GetString("err_invalideventid", resourceCulture);
            }
        }

        internal static string err_invalidfile
        {
            get
            {
                return ResourceManager.GetString("err_invalidfile", resourceCulture);
            }
        }

        internal static string err_invalidsourceid
        {
            get
            {
                return ResourceManager.GetString("err_invalidsourceid", resourceCulture);
            }
        }

        internal static string err_invext
        {
            get
            {
                return ResourceManager.GetString("err_invext", resourceCulture);
            }
        }

        internal static string err_langexists
        {
            get
            {
                return ResourceManager.GetString("err_langexists", resourceCulture);
            }
        }

        internal static string err_langnoint
        {
            get
            {
                return ResourceManager.GetString("err_langnoint", resourceCulture);
            }
        }

        internal static string err_languagemax
        {
            get
            {
                return ResourceManager.GetString("err_languagemax", resourceCulture);
            }
        }

        internal static string err_noparser
        {
            get
            {
                return ResourceManager.GetString("err_noparser", resourceCulture);
            }
        }

        internal static string err_numeric
        {
            get
            {
                return ResourceManager.GetString("err_numeric", resourceCulture);
            }
        }

        internal static string err_onelangid
        {
            get
            {
                return ResourceManager.GetString("err_onelangid", resourceCulture);
            }
        }

        internal static string err_onlyint
        {
            get
            {
                return ResourceManager.GetString("err_onlyint", resourceCulture);
            }
        }

        internal static string err_open
        {
            get
            {
                return ResourceManager.GetString("err_open", resourceCulture);
            }
        }

        internal static string err_opentxt
        {
            get
            {
                return ResourceManager.GetString("err_opentxt", resourceCulture);
            }
        }

        internal static string err_reservedsrc
        {
            get
            {
                return ResourceManager.GetString("err_reservedsrc", resourceCulture);
            }
        }

        internal static string err_save
        {
            get
            {
                return ResourceManager.GetString("err_save", resourceCulture);
            }
        }

        internal static string err_sourceinuse
        {
            get
            {
                return ResourceManager.GetString("err_sourceinuse", resourceCulture);
            }
        }

        internal static string err_tcnotfound
        {
            get
            {
                return ResourceManager.GetString("err_tcnotfound", resourceCulture);
            }
        }

        internal static string error
        {
            get
            {
                return ResourceManager.GetString("error", resourceCulture);
            }
        }

        internal static string evt
        {
            get
            {
                return ResourceManager.GetString("evt", resourceCulture);
            }
        }

        internal static string evtmsg
        {
            get
            {
                return ResourceManager.GetString("evtmsg", resourceCulture);
            }
        }

        internal static string finish
        {
            get
            {
                return ResourceManager.GetString("finish", resourceCulture);
            }
        }

        internal static string invert_selection
        {
            get
            {
                return ResourceManager.GetString("invert_selection", resourceCulture);
            }
        }

        internal static string langid
        {
            get
            {
                return ResourceManager.GetString("langid", resourceCulture);
            }
        }

        internal static string msgstr
        {
            get
            {
                return ResourceManager.GetString("msgstr", resourceCulture);
            }
        }

        internal static string name
        {
            get
            {
                return ResourceManager.GetString("name", resourceCulture);
            }
        }

        internal static string new_event
        {
            get
            {
                return ResourceManager.GetString("new_event", resourceCulture);
            }
        }

        internal static string new_langid
        {
            get
            {
                return ResourceManager.GetString("new_langid", resourceCulture);
            }
        }

        internal static string newdoc
        {
            get
            {
                return ResourceManager.GetString("newdoc", resourceCulture);
            }
        }

        internal static string next
        {
            get
            {
                return ResourceManager.GetString("next", resourceCulture);
            }
        }

        internal static string nosourcesel
        {
            get
            {
                return ResourceManager.GetString("nosourcesel", resourceCulture);
            }
        }

        internal static string opening
        {
            get
            {
                return ResourceManager.GetString("opening", resourceCulture);
            }
        }

        internal static string other
        {
            get
            {
                return ResourceManager.GetString("other", resourceCulture);
            }
        }

        internal static string restart_text
        {
            get
            {
                return ResourceManager.GetString("restart_text", resourceCulture);
            }
        }

        internal static string restart_title
        {
            get
            {
                return ResourceManager.GetString("restart_title", resourceCulture);
            }
        }

        internal static string save_text
        {
            get
            {
                return ResourceManager.GetString("save_text", resourceCulture);
            }
        }

        internal static string save_title
        {
            get
            {
                return ResourceManager.GetString("save_title", resourceCulture);
            }
        }

        internal static string savechanges
        {
            get
            {
                return ResourceManager.GetString("savechanges", resourceCulture);
            }
        }

        internal static string saving
        {
            get
            {
                return ResourceManager.GetString("saving", resourceCulture);
            }
        }

        internal static string select_all
        {
            get
            {
                return ResourceManager.GetString("select_all", resourceCulture);
            }
        }

        internal static string srcname
        {
            get
            {
                return ResourceManager.GetString("srcname", resourceCulture);
            }
        }

        internal static string srcnames
        {
            get
            {
                return ResourceManager.GetString("srcnames", resourceCulture);
            }
        }

        internal static string text
        {
            get
            {
                return ResourceManager.GetString("text", resourceCulture);
            }
        }

        internal static string war_changed
        {
            get
            {
                return ResourceManager.GetString("war_changed", resourceCulture);
            }
        }

        internal static string war_wizdel
        {
            get
            {
                return ResourceManager.GetString("war_wizdel", resourceCulture);
            }
        }

        internal static string warning
        {
            get
            {
                return ResourceManager.GetString("warning", resourceCulture);
            }
        }
    }
    /// <summary>
    /// Pairs a name with a language id and records edits. Changed becomes true when either value is
    /// set to something different after construction. LangIdOld keeps the language id that the
    /// latest differing change replaced. Nothing in the class resets Changed, so callers must clear
    /// it themselves.
    /// </summary>
    public class NameRow
    {
        private string name;
        private int langid;
        /// <summary>
        /// Stays 0 until the first differing LangId assignment after construction. For example, a
        /// row built with 1033 and then set to 1031 holds 1033 here. Setting it again to 1036 makes
        /// this 1031.
        /// </summary>
        private int langid_old;
        /// <summary>
        /// Read and written only through DeleteIt; setting it does not touch Changed.
        /// </summary>
        private bool delete;
        /// <summary>
        /// Public so callers can reset it. Inside the class it is set only by the Name and LangId
        /// setters, and never cleared.
        /// </summary>
        public bool Changed;
        /// <summary>
        /// While false, both setters store values without flagging a change or recording an old
        /// language id.
        /// </summary>
        private bool Trigger;

        public NameRow(string Name, int LangId)
        {
            // Forwards to Init, as the three-argument constructor does.
            Init(Name, LangId, true);
        }
       
        public NameRow(string Name, int LangId, bool Trigger)
        {
            Init(Name, LangId, Trigger);
        }

        /// <summary>
        /// When called from a constructor, the Trigger field still holds its default false here. So
        /// the two assignments store the values without marking Changed or filling LangIdOld. The
        /// field becomes true only after both. Calling Init again on an existing row runs the
        /// setters with Trigger already true, so differences are then flagged.
        /// </summary>
        public void Init(string Name, int LangId, bool Trigger)
        {
           this.LangId = LangId;
           this.Name = Name;
           this.Trigger = true;
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                // String != compares contents ordinally, so assigning an equal string leaves
                // Changed alone, while going from null to any string counts as a change.
                if (Trigger && (this.name != value))
                    Changed = true;
                this.name = value;
            }
        }

        public int LangId
        {
            get
            {
                return this.langid;
            }
            set
            {
                // Trigger governs only the nested if. The assignment at the end lies outside both
                // ifs and runs on every call, so the value is always stored.
                if (Trigger)
                    if (this.langid != value)
                    {
                        // Captured before the new value is stored. An equal value skips this, so
                        // repeating the same assignment keeps the earlier old id.
                        this.langid_old = this.langid;
                        Changed = true;
                    }
                    this.langid = value;
            }
        }

        /// <summary>
        /// Read-only; 0 for a row whose language id has not been changed since construction.
        /// </summary>
        public int LangIdOld
        {
            get
            {
                return this.langid_old;
            }
        }

        public bool DeleteIt
        {
            get
            {
                return this.delete;
            }
            set
            {
                this.delete = value;
            }
        }
    }

    /// <summary>
    /// Members are numbered implicitly 0, 1 and 2 in declaration order. Inserting a member shifts
    /// the numbers of those after it wherever the values are stored or compared as int.
    /// </summary>
    enum CheckChangeOptions : int
    {
        Continue,
        Cancel,
        NoChange        
    }

    /// <summary>
    /// Numbered implicitly 0 to 3 in this order; Nothing is 0, the default of an unassigned field
    /// of this type.
    /// </summary>
    enum DoAfterSave : int
    {
        Nothing,
        Open,
        Close,
        New               
    }

    /// <summary>
    /// Numbered implicitly 0 to 4 in this order; None is 0, so a field of this type starts as None
    /// until assigned.
    /// </summary>
    enum EventConfiguratorFocus : int
    {
        None,
        Doklink,
        Message,
        Name,
        Control       
    }
}
