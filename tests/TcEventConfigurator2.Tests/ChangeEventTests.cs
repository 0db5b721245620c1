/*
 * Checks that the editor form follows every change of the loaded configuration. Names, messages
 * and URLs that are added, pasted or deleted appear in the grids, the tree and the starred title;
 * refused entries leave no trace; grid clicks, or deleting the selected source or event, move the
 * tree selection. Each test writes a configuration file and starts the form on it inside Ui.Run.
 * It drives the form through the editor control's SelectItem, the grids' context menu or the Edit
 * menu, and pumps messages before asserting. AssertAttachedOnce proves that opening, saving and
 * merging never attach a change handler twice.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AxTCEVENTCONFIGLib;
using TCEVENTCONFIGLib;
using Xunit;

namespace TcEventConfigurator2.Tests
{
    /// <summary>
    /// The grids, the list view and the title follow changes of the configuration, and a selection
    /// in the message and doc-link grids or the deletion of a source selects in the tree.
    /// </summary>
    public class ChangeEventTests
    {
        /// <summary>
        /// The events of the configuration object that the form handles; for each one,
        /// AssertAttachedOnce expects exactly one handler, named "On" plus the event name.
        /// </summary>
        static readonly string[] ChangeEvents =
        {
            "SourceNew", "SourceEdit", "SourceDelete", "EventNew", "EventEdit", "EventDelete", "LinkNew", "LinkEdit", "LinkDelete",
        };

        [Fact]
        public void AddNameShowsTheNameInTheGridTheTreeAndTheTitle()
        {
            string file = Edit.SavedConfiguration("addname.xml");
            Ui.Run(() =>
            {
                Ui.ResetRegistry();
                Main1 main = Ui.Start("nowiz", file);
                SelectInTree(main, Source(main, 200), EVTCFGEDITOR_ITEMTYPES.ITEM_SOURCE);
                // A freshly opened file has no unsaved mark, so the star checked below comes from
                // the added name.
                Assert.DoesNotContain("*", main.Text);

                Edit.AddName(main, "1031", "Pumpe");
                // Rows gives each entry as language ID, a space and the text, so the new row reads
                // "1031 Pumpe".
                Assert.Contains(Rows(main, "nameList"), r => r == "1031 Pumpe");
                Assert.Contains("1031: Pumpe", TreeTexts(main));
                Assert.StartsWith("Event Configurator - *", main.Text);
            });
        }

        [Fact]
        public void AddNameRefusesALangIdThatIsNoNumberOrAlreadyInTheGrid()
        {
            string file = Edit.SavedConfiguration("addname-bad.xml");
            Ui.Run(() =>
            {
                Ui.ResetRegistry();
                Main1 main = Ui.Start("nowiz", file);
                SelectInTree(main, Source(main, 100), EVTCFGEDITOR_ITEMTYPES.ITEM_SOURCE);
                string[] before = Rows(main, "nameList");

                // Each OK is given before the AddName whose refusal it closes: "German" is no
                // integer, and 1031 is already a name of source 100.
                Ui.Click("OK");
                Edit.AddName(main, "German", "Antrieb 2");
                Ui.Click("OK");
                Edit.AddName(main, "1031", "Antrieb 2");
                Assert.Collection(Ui.Shown,
                    s => Assert.Contains("The language ID must be an integer.", s),
                    s => Assert.Contains("An entry for this language ID already exists.", s));
                // The refused entries change neither the grid, the tree nor the title.
                Assert.Equal(before, Rows(main, "nameList"));
                Assert.DoesNotContain(TreeTexts(main), t => t.Contains("Antrieb 2"));
                Assert.DoesNotContain("*", main.Text);
            });
        }

        [Fact]
        public void CopiedNamesMessagesAndUrlsArePastedIntoAnotherItem()
        {
            string file = FourOfEach("paste.xml");
            Ui.Run(() =>
            {
                Ui.ResetRegistry();
                Main1 main = Ui.Start("nowiz", file);

                SelectInTree(main, Source(main, 100), EVTCFGEDITOR_ITEMTYPES.ITEM_SOURCE);
                // Rows 0 and 1 are 1033 Motor and 1031 Antrieb. Source 200 already has 1033 Pump,
                // and they are pasted there as 1034 Motor and 1035 Antrieb, so the pasted entries
                // take new language IDs after the one in use and the existing entry is kept.
                SelectRows(main, "dataGridName", 0, 1);
                ContextMenu(main, "dataGridName", "menuContextCopy");
                SelectInTree(main, Source(main, 200), EVTCFGEDITOR_ITEMTYPES.ITEM_SOURCE);
                ContextMenu(main, "dataGridName", "menuContextPaste");
                Assert.Equal(new[] { "1033 Pump", "1034 Motor", "1035 Antrieb" }, Rows(main, "nameList"));
                Assert.Contains("1034: Motor", TreeTexts(main));
                Assert.Contains("1035: Antrieb", TreeTexts(main));

                SelectInTree(main, Source(main, 100).GetEvent(1).Base, EVTCFGEDITOR_ITEMTYPES.ITEM_EVENT);
                // Messages follow the same pattern: Hot and Heiß arrive as 1034 and 1035, next to
                // Dry at 1033.
                SelectRows(main, "dataGridMessage", 0, 1);
                ContextMenu(main, "dataGridMessage", "menuContextCopy");
                SelectInTree(main, Source(main, 200).GetEvent(1).Base, EVTCFGEDITOR_ITEMTYPES.ITEM_EVENT);
                ContextMenu(main, "dataGridMessage", "menuContextPaste");
                Assert.Equal(new[] { "1033 Dry", "1034 Hot", "1035 Heiß" }, Rows(main, "messageList"));
                Assert.Contains("1034: Hot", TreeTexts(main));
                Assert.Contains("1035: Heiß", TreeTexts(main));

                SelectInTree(main, Source(main, 100).GetEvent(1).GetDocLink("manual").Base, EVTCFGEDITOR_ITEMTYPES.ITEM_DOCLINK);
                // URLs follow it too: they are copied from doc link "manual" and pasted into
                // "help".
                SelectRows(main, "dataGridDok", 0, 1);
                ContextMenu(main, "dataGridDok", "menuContextCopy");
                SelectInTree(main, Source(main, 200).GetEvent(1).GetDocLink("help").Base, EVTCFGEDITOR_ITEMTYPES.ITEM_DOCLINK);
                ContextMenu(main, "dataGridDok", "menuContextPaste");
                Assert.Equal(new[] { "1033 http://example.invalid/h", "1034 http://example.invalid/en", "1035 http://example.invalid/de" }, Rows(main, "dokList"));
                Assert.Contains("1035: http://example.invalid/de", TreeTexts(main));
            });
        }

        [Fact]
        public void ThreeSelectedNamesMessagesAndUrlsAreDeleted()
        {
            string file = FourOfEach("delete.xml");
            Ui.Run(() =>
            {
                Ui.ResetRegistry();
                Main1 main = Ui.Start("nowiz", file);

                SelectInTree(main, Source(main, 100), EVTCFGEDITOR_ITEMTYPES.ITEM_SOURCE);
                // Rows 0, 1 and 3 are 1033, 1031 and 1040, so only 1036 Moteur survives, and the
                // source node's label then shows that remaining name.
                SelectRows(main, "dataGridName", 0, 1, 3);
                ContextMenu(main, "dataGridName", "menuContextDelete");
                Assert.Equal(new[] { "1036 Moteur" }, Rows(main, "nameList"));
                Assert.Equal(new[] { "100 - Moteur", "1036: Moteur", "Events" }, ChildTexts(main, Source(main, 100).Base, EVTCFGEDITOR_ITEMTYPES.ITEM_SOURCE));

                EvtCfgEvent evt = Source(main, 100).GetEvent(1).Base;
                SelectInTree(main, evt, EVTCFGEDITOR_ITEMTYPES.ITEM_EVENT);
                SelectRows(main, "dataGridMessage", 0, 1, 3);
                ContextMenu(main, "dataGridMessage", "menuContextDelete");
                Assert.Equal(new[] { "1036 Chaud" }, Rows(main, "messageList"));
                // On the message list node, ChildTexts gives "Messages" followed by the one
                // message left.
                Assert.Equal(new[] { "Messages", "1036: Chaud" }, ChildTexts(main, evt, EVTCFGEDITOR_ITEMTYPES.ITEM_MSG_LIST));

                EvtCfgDocLink lnk = Source(main, 100).GetEvent(1).GetDocLink("manual").Base;
                SelectInTree(main, lnk, EVTCFGEDITOR_ITEMTYPES.ITEM_DOCLINK);
                SelectRows(main, "dataGridDok", 0, 1, 3);
                ContextMenu(main, "dataGridDok", "menuContextDelete");
                Assert.Equal(new[] { "1036 http://example.invalid/fr" }, Rows(main, "dokList"));
                // On the doc link node the list is the link name, then its remaining URL.
                Assert.Equal(new[] { "manual", "1036: http://example.invalid/fr" }, ChildTexts(main, lnk, EVTCFGEDITOR_ITEMTYPES.ITEM_DOCLINK));
            });
        }

        [Fact]
        public void EachHandlerIsAttachedOnceAfterOpenSaveAndMerge()
        {
            string file = Edit.SavedConfiguration("handlers.xml");
            // A second configuration with one source, 300, to merge into the opened one.
            string other = Ui.TempFile("handlers-merge.xml");
            File.WriteAllText(other,
                "<EventConfiguration><Source Id=\"300\"><Name LangId=\"1033\">Fan</Name>" +
                "<Event Id=\"1\" Class=\"0\" Priority=\"0\" MustConfirm=\"0\"><Message LangId=\"1033\">Stuck</Message></Event></Source></EventConfiguration>");
            // Well-formed XML that is no configuration, so merging it fails.
            string notes = Ui.TempFile("handlers-notes.xml");
            File.WriteAllText(notes, "<notes>no configuration</notes>");
            Ui.Run(() =>
            {
                Ui.ResetRegistry();
                Main1 main = Ui.Start("nowiz");
                // Starting the form without a file already attaches each handler once.
                AssertAttachedOnce(main);

                Ui.Answer(f => Ui.FileDialog(f, file));
                Ui.Menu(main, "mOpen");
                AssertAttachedOnce(main);

                Edit.AddSource(main, "Valve", "Ventil");
                // No answers the activate question after the save.
                Ui.Click("No");
                Ui.Menu(main, "mSave");
                Assert.Contains("Ventil", File.ReadAllText(file));
                AssertAttachedOnce(main);

                Edit.AddSource(main, "Fan", "Lüfter");
                // Yes answers the question raised by opening over unsaved changes. Afterwards the
                // file contains Lüfter and the title has no star, so the changes were saved before
                // the reload.
                Ui.Click("Yes");
                Ui.Answer(f => Ui.FileDialog(f, file));
                Ui.Menu(main, "mOpen");
                Assert.Contains("Lüfter", File.ReadAllText(file));
                Assert.DoesNotContain("*", main.Text);
                AssertAttachedOnce(main);

                Ui.Answer(f => Ui.FileDialog(f, other));
                Ui.Menu(main, "mMerge");
                // Sources 100 and 200 from the file, Valve and Fan added, and 300 merged make five
                // nodes under the root.
                Assert.Equal(5, Edit.Tree(main).Nodes[0].Nodes.Count);
                AssertAttachedOnce(main);

                Ui.Answer(f => Ui.FileDialog(f, notes));
                // Closes the error box of the failed merge; the handlers must still be attached
                // once after a load that failed.
                Ui.Click("OK");
                Ui.Menu(main, "mMerge");
                Assert.Contains(Ui.Shown, t => t.Contains("The file is invalid or could not be loaded"));
                AssertAttachedOnce(main);
            });
        }

        [Fact]
        public void ClickingAMessageOrUrlRowSelectsItInTheTree()
        {
            string file = FourOfEach("select.xml");
            Ui.Run(() =>
            {
                Ui.ResetRegistry();
                Main1 main = Ui.Start("nowiz", file);
                EvtCfgEvent evt = Source(main, 100).GetEvent(1).Base;
                SelectInTree(main, evt, EVTCFGEDITOR_ITEMTYPES.ITEM_EVENT);
                // Row 1 of the message grid is the message with language ID 1031, as the file
                // lists 1033 first and 1031 second. The pump lets the row change reach the form
                // before the tree is read.
                Ui.Get<DataGrid>(main, "dataGridMessage").CurrentRowIndex = 1;
                Ui.Pump();
                Assert.Equal(new EvtCfgEditorNode(evt, EVTCFGEDITOR_ITEMTYPES.ITEM_MSG, 1031), Selected(main));

                EvtCfgDocLink lnk = Source(main, 100).GetEvent(1).GetDocLink("manual").Base;
                SelectInTree(main, lnk, EVTCFGEDITOR_ITEMTYPES.ITEM_DOCLINK);
                Ui.Get<DataGrid>(main, "dataGridDok").CurrentRowIndex = 1;
                Ui.Pump();
                Assert.Equal(new EvtCfgEditorNode(lnk, EVTCFGEDITOR_ITEMTYPES.ITEM_DOCLINK_URL, 1031), Selected(main));
            });
        }

        [Fact]
        public void DeletingTheSelectedSourceSelectsTheFirstRemainingOne()
        {
            string file = Edit.SavedConfiguration("delsource.xml");
            Ui.Run(() =>
            {
                Ui.ResetRegistry();
                Main1 main = Ui.Start("nowiz", file);
                // Kept before the delete because source 200 is expected to be the node selected
                // afterwards.
                EvtCfgSource pump = Source(main, 200).Base;
                SelectInTree(main, Source(main, 100), EVTCFGEDITOR_ITEMTYPES.ITEM_SOURCE);
                DeleteWithTheTreeFocused(main);
                // Edit.Counts gives the numbers of sources, events and doc links; one source is
                // left.
                Assert.Equal("1", Edit.Counts(main)[0]);
                Assert.Equal(new EvtCfgEditorNode(pump, EVTCFGEDITOR_ITEMTYPES.ITEM_SOURCE, 0), Selected(main));
                Assert.Equal(new[] { "1033 Pump" }, Rows(main, "nameList"));

                // Deleting the last source leaves an empty root, no active item, the root node
                // itself selected, Delete disabled and no message box.
                DeleteWithTheTreeFocused(main);
                Assert.Empty(main.cfg.Base.EnumSources());
                Assert.Empty(Edit.Tree(main).Nodes[0].Nodes);
                Assert.Equal(EVTCFGEDITOR_ITEMTYPES.ITEM_NONE, Ui.Get<EVTCFGEDITOR_ITEMTYPES>(main, "ActiveItem"));
                Assert.Equal(EVTCFGEDITOR_ITEMTYPES.ITEM_ALL, Selected(main).Type);
                Assert.False(Ui.Get<ToolStripMenuItem>(main, "mDelete").Enabled);
                Assert.Empty(Ui.Shown);
            });
        }

        [Fact]
        public void DeletingTheSelectedEventShowsTheEventListThatIsSelectedThen()
        {
            string file = Edit.SavedConfiguration("delevent.xml");
            Ui.Run(() =>
            {
                Ui.ResetRegistry();
                Main1 main = Ui.Start("nowiz", file);
                EvtCfgSource motor = Source(main, 100).Base;
                SelectInTree(main, motor.GetEvent(1), EVTCFGEDITOR_ITEMTYPES.ITEM_EVENT);
                // Event 1 of source 100 held the only doc link, so the counts go from 2, 2, 1 to
                // 2, 1, 0.
                DeleteWithTheTreeFocused(main);
                Assert.Equal(new EvtCfgEditorNode(motor, EVTCFGEDITOR_ITEMTYPES.ITEM_EVENT_LIST, 0), Selected(main));
                Assert.True(Ui.Get<Panel>(main, "panel_eventlist").Visible);
                Assert.False(Ui.Get<Panel>(main, "panel_event").Visible);
                Assert.Equal(new[] { "2", "1", "0" }, Edit.Counts(main));

                // With the event list node selected, Delete removes nothing and asks nothing.
                DeleteWithTheTreeFocused(main);
                Assert.Empty(Ui.Shown);
                Assert.Equal(new[] { "2", "1", "0" }, Edit.Counts(main));
            });
        }

        /// <summary>
        /// Source 100 with four names and event 1 with four messages and doc link "manual" with four
        /// URLs (1033, 1031, 1036, 1040); source 200 with one name and event 1 with one message and
        /// doc link "help" with one URL (1033).
        /// </summary>
        static string FourOfEach(string name)
        {
            // Each test passes its own name, so each gets its own file.
            string file = Ui.TempFile(name);
            File.WriteAllText(file,
                "<EventConfiguration>" +
                "<Source Id=\"100\"><Name LangId=\"1033\">Motor</Name><Name LangId=\"1031\">Antrieb</Name><Name LangId=\"1036\">Moteur</Name><Name LangId=\"1040\">Motore</Name>" +
                "<Event Id=\"1\" Class=\"2\" Priority=\"3\" MustConfirm=\"1\"><Message LangId=\"1033\">Hot</Message><Message LangId=\"1031\">Heiß</Message><Message LangId=\"1036\">Chaud</Message><Message LangId=\"1040\">Caldo</Message>" +
                "<DocLink Name=\"manual\"><Url LangId=\"1033\">http://example.invalid/en</Url><Url LangId=\"1031\">http://example.invalid/de</Url><Url LangId=\"1036\">http://example.invalid/fr</Url><Url LangId=\"1040\">http://example.invalid/it</Url></DocLink></Event></Source>" +
                "<Source Id=\"200\"><Name LangId=\"1033\">Pump</Name>" +
                "<Event Id=\"1\" Class=\"0\" Priority=\"0\" MustConfirm=\"0\"><Message LangId=\"1033\">Dry</Message>" +
                "<DocLink Name=\"help\"><Url LangId=\"1033\">http://example.invalid/h</Url></DocLink></Event></Source>" +
                "</EventConfiguration>");
            return file;
        }

        /// <summary>
        /// Returns the wrapper object; tests that need the underlying configuration object use its
        /// Base.
        /// </summary>
        static Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgSourceNET Source(Main1 main, int id)
        {
            return main.cfg.GetSource(id);
        }

        static void SelectInTree(Main1 main, object item, EVTCFGEDITOR_ITEMTYPES type)
        {
            // The editor control is given the underlying source object, so a wrapper is replaced
            // by its Base.
            if (item is Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgSourceNET)
                item = ((Privalix.TwinCAT.VS.Editors.EventConfigurationEditor.EvtCfgSourceNET)item).Base;
            Edit.Tree(main);
            Ui.Get<AxEvtCfgEditor>(main, "axEvtCfgEditor1").SelectItem(item, type, 0);
            // Lets the selection events reach the form before the test reads the grids or the
            // tree.
            Ui.Pump();
        }

        /// <summary>The tree takes the focus, as a click on its node gives it; then Edit > Delete.</summary>
        static void DeleteWithTheTreeFocused(Main1 main)
        {
            Edit.Tree(main).Focus();
            Ui.Pump();
            // The drop-down is opened first because opening the Edit menu is what sets the enabled
            // state of its commands.
            Ui.Get<ToolStripMenuItem>(main, "mEdit").ShowDropDown();
            Ui.Menu(main, "mDelete");
        }

        static EvtCfgEditorNode Selected(Main1 main)
        {
            TreeNode node = Edit.Tree(main).SelectedNode;
            // Every node carries an EvtCfgEditorNode in its Tag; null stands for no selection.
            return node == null ? null : (EvtCfgEditorNode)node.Tag;
        }

        /// <summary>The text of the item's node of that type, then the texts of the nodes under it.</summary>
        static List<string> ChildTexts(Main1 main, object item, EVTCFGEDITOR_ITEMTYPES type)
        {
            List<string> texts = new List<string>();
            foreach (TreeNode n in AllNodes(Edit.Tree(main).Nodes))
            {
                EvtCfgEditorNode key = (EvtCfgEditorNode)n.Tag;
                // Only the item's node of the given type counts, so the same object's other nodes
                // are skipped, and only that node's direct children are added.
                if (key.Item == item && key.Type == type)
                {
                    texts.Add(n.Text);
                    texts.AddRange(n.Nodes.Cast<TreeNode>().Select(c => c.Text));
                }
            }
            return texts;
        }

        /// <summary>
        /// Walks the whole tree depth first, each node before its children.
        /// </summary>
        static IEnumerable<TreeNode> AllNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode n in nodes)
            {
                yield return n;
                foreach (TreeNode c in AllNodes(n.Nodes))
                    yield return c;
            }
        }

        static List<string> TreeTexts(Main1 main)
        {
            return AllNodes(Edit.Tree(main).Nodes).Select(n => n.Text).ToList();
        }

        static string[] Rows(Main1 main, string list)
        {
            // Each row becomes language ID, a space and the text, the form the tests compare
            // against.
            return Ui.Get<NameList>(main, list).Cast<NameRow>().Select(r => r.LangId + " " + r.Name).ToArray();
        }

        static void SelectRows(Main1 main, string grid, params int[] rows)
        {
            DataGrid g = Ui.Get<DataGrid>(main, grid);
            // Each Select adds a row to the grid's selection without clearing the rows selected
            // before.
            foreach (int i in rows)
                g.Select(i);
        }

        /// <summary>Opens the grids' context menu on the grid, as a right click does, and clicks the item.</summary>
        static void ContextMenu(Main1 main, string grid, string item)
        {
            ContextMenu menu = Ui.Get<ContextMenu>(main, "contextMenuDataGrid");
            // The popup handler takes the grid from src_control, and OnPopup sets the enabled
            // state of the menu items before the click.
            Ui.Set(menu, "src_control", Ui.Get<DataGrid>(main, grid));
            Ui.Call(menu, "OnPopup", EventArgs.Empty);
            Ui.Get<MenuItem>(main, item).PerformClick();
            Ui.Pump();
        }

        static void AssertAttachedOnce(Main1 main)
        {
            // Lets pending work of the last command finish before the delegates are read.
            Ui.Pump();
            EvtConfiguration cfg = main.cfg.Base;
            foreach (string name in ChangeEvents)
            {
                // Reads the event's delegate field by name.
                Delegate handlers = Ui.Get<Delegate>(cfg, name);
                Assert.True(handlers != null, name + " has no handler");
                // A second attach would add a second entry to the invocation list, so the list
                // must be exactly the one On handler.
                Assert.Equal(new[] { "On" + name }, handlers.GetInvocationList().Select(d => d.Method.Name));
            }
        }
    }
}
