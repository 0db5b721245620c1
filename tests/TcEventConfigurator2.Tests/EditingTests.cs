/*
 * Drives the editor form through its editing commands and checks both the on-screen state and the
 * configuration object behind it. Helpers find tree nodes by a path of label prefixes and select
 * them as a mouse click would. They also run toolbar and Edit menu commands and edit grid cells,
 * each pumping messages so the form's handlers run before the asserts. The tests cover copy and
 * paste with free IDs, cell edits, the panel each node shows and the add commands the selection
 * enables. They also cover applying or discarding event panel changes, the Other IDs dialog,
 * deletes through the tree and F6 focus moves, and each answers the expected message boxes before
 * the action that raises them.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TcEventConfigurator2.Tests
{
    /// <summary>The editing commands of the tree, the panels and the grids.</summary>
    public class EditingTests
    {
        /// <summary>The tree node under the path of node texts, each matched by its start.</summary>
        static TreeNode Node(Main1 main, params string[] path)
        {
            // The walk starts below the root node, and each text picks the first child whose label
            // starts with it; "100" matches a label such as "100 - Motor". First throws when no
            // child matches, so a wrong path stops the test.
            TreeNode node = Edit.Tree(main).Nodes[0];
            foreach (string text in path)
                node = node.Nodes.Cast<TreeNode>().First(n => n.Text.StartsWith(text));
            return node;
        }

        /// <summary>Focuses the tree and selects the node as a mouse click does: Mono's TreeView tells
        /// BeforeSelect the action it keeps in selection_action.</summary>
        static void ClickNode(Main1 main, params string[] path)
        {
            TreeNode node = Node(main, path);
            node.TreeView.Focus();
            // Set before SelectedNode is assigned, since that assignment raises BeforeSelect,
            // which reads the action.
            Ui.Set(node.TreeView, "selection_action", TreeViewAction.ByMouse);
            node.TreeView.SelectedNode = node;
            Ui.Pump();
        }

        static void Toolbar(Main1 main, string button)
        {
            ToolBar bar = Ui.Get<ToolBar>(main, "toolBar1");
            // Calls the toolbar's click handler directly, with the arguments a click on that
            // button passes.
            Ui.Call(main, "toolBar1_ButtonClick", bar, new ToolBarButtonClickEventArgs(Ui.Get<ToolBarButton>(main, button)));
            Ui.Pump();
        }

        static bool Shows(Main1 main, string panel)
        {
            return Ui.Get<Panel>(main, panel).Visible;
        }

        static string Selected(Main1 main)
        {
            return Edit.Tree(main).SelectedNode.Text;
        }

        /// <summary>Opens the Edit menu, which sets its commands, and clicks the item.</summary>
        static void EditMenu(Main1 main, string item)
        {
            Ui.Get<ToolStripMenuItem>(main, "mEdit").ShowDropDown();
            // Hiding it afterwards lets the next call open it again, so the commands' states are
            // set anew each time.
            Ui.Menu(main, item);
            Ui.Get<ToolStripMenuItem>(main, "mEdit").HideDropDown();
        }

        [Fact]
        public void CopyAndPasteInTheTreeTakeAFreeIdOrName()
        {
            string file = Edit.SavedConfiguration("treecopy.xml");
            Ui.Run(() =>
            {
                Ui.ResetRegistry();
                Main1 main = Ui.Start("nowiz", file);
                TCEVENTCONFIGLib.EvtConfiguration cfg = main.cfg.Base;

                // Pasting source 100 gives ID 201, one above the highest source ID 200, and keeps
                // its name and its event's message.
                ClickNode(main, "100");
                EditMenu(main, "mCopy");
                EditMenu(main, "mPaste");
                Assert.Equal("Motor", cfg.GetSource(201).get_Name(1033));
                Assert.Equal("Hot", cfg.GetSource(201).GetEvent(1).get_MsgString(1033));

                // Event 1 pasted into source 200, which already has an event 1, becomes event 2.
                ClickNode(main, "100", "Events", "1");
                EditMenu(main, "mCopy");
                ClickNode(main, "200");
                EditMenu(main, "mPaste");
                Assert.Equal("Hot", cfg.GetSource(200).GetEvent(2).get_MsgString(1033));

                // The doc link pasted into its own event gets a free name, giving the event two
                // doc links. The pasted source and the pasted event each copied "manual", so the
                // totals are 3 sources, 4 events and 4 doc links.
                ClickNode(main, "100", "Events", "1", "Doc links", "manual");
                EditMenu(main, "mCopy");
                ClickNode(main, "100", "Events", "1");
                EditMenu(main, "mPaste");
                Assert.Equal(2, cfg.GetSource(100).GetEvent(1).DocLinkCount);
                Assert.Equal(new[] { "3", "4", "4" }, Edit.Counts(main));
            });
        }

        /// <summary>Edits a cell of the row with that name as the grid does, then leaves the cell.</summary>
        static void EditCell(Main1 main, DataGrid grid, string name, int column, Action<NameRow> edit)
        {
            // The row is found by its text, so that name must occur once in the grid.
            int row = main.nameList.Cast<NameRow>().ToList().FindIndex(r => r.Name == name);
            grid.CurrentCell = new DataGridCell(row, column);
            edit(main.nameList.getNameRow(row));
            // Moving the current cell to another row ends the edit, and the asserts expect it
            // written. Row 0 moves to row 1 and any other row to row 0, so the grid needs two
            // rows.
            grid.CurrentCell = new DataGridCell(row == 0 ? 1 : 0, column);
            Ui.Pump();
        }

        [Fact]
        public void EditingAGridCellWritesTheTextAndRefusesALanguageInUse()
        {
            string file = Edit.SavedConfiguration("celledit.xml");
            Ui.Run(() =>
            {
                Ui.ResetRegistry();
                Main1 main = Ui.Start("nowiz", file);
                TCEVENTCONFIGLib.EvtCfgSource src = main.cfg.Base.GetSource(100);
                DataGrid grid = Ui.Get<DataGrid>(main, "dataGridName");
                ClickNode(main, "100", "1033");

                // Column 1 holds the text, column 0 the language ID.
                EditCell(main, grid, "Motor", 1, r => r.Name = "Engine");
                Assert.Equal("Engine", src.get_Name(1033));

                // Changing the ID moves the name: it is found under 1036, and reading 1033 throws.
                EditCell(main, grid, "Engine", 0, r => r.LangId = 1036);
                Assert.Equal("Engine", src.get_Name(1036));
                Assert.Throws<System.Runtime.InteropServices.COMException>(() => src.get_Name(1033));

                Ui.Shown.Clear();
                Ui.Click("OK");
                // 1031 belongs to Antrieb, so the change is refused and both names stay as they
                // were.
                EditCell(main, grid, "Engine", 0, r => r.LangId = 1031);
                Assert.Contains(Ui.Shown, t => t.EndsWith("An entry for this language ID already exists."));
                Assert.Equal("Engine", src.get_Name(1036));
                Assert.Equal("Antrieb", src.get_Name(1031));
            });
        }

        [Fact]
        public void SelectingTreeNodesShowsTheirPanelsAndGrids()
        {
            string file = Edit.SavedConfiguration("select.xml");
            Ui.Run(() =>
            {
                Ui.ResetRegistry();
                Main1 main = Ui.Start("nowiz", file);
                // The file holds 2 sources, 2 events and 1 doc link; selecting nodes must not
                // change that, as the last assert checks.
                Assert.Equal(new[] { "2", "2", "1" }, Edit.Counts(main));

                ClickNode(main, "100");
                Assert.True(Shows(main, "panel_name"));
                Assert.Equal(new[] { "Motor", "Antrieb" }, main.nameList.Cast<NameRow>().Select(r => r.Name));

                ClickNode(main, "100", "1031");
                Assert.True(Shows(main, "panel_name"));
                // Selecting a name node moves the grid's current row to that name, here row 1.
                Assert.Equal(1, Ui.Get<DataGrid>(main, "dataGridName").CurrentRowIndex);

                ClickNode(main, "100", "Events");
                Assert.True(Shows(main, "panel_eventlist"));
                Assert.False(Shows(main, "panel_name"));

                ClickNode(main, "100", "Events", "1");
                Assert.True(Shows(main, "panel_message") && Shows(main, "panel_event"));
                Assert.Equal(new[] { "Hot", "Heiß" }, main.messageList.Cast<NameRow>().Select(r => r.Name));
                // The event panel shows the event's ID, priority, class and confirm flag from the
                // file.
                Assert.Equal("1", Ui.Get<TextBox>(main, "tEventId").Text);
                Assert.Equal("3", Ui.Get<TextBox>(main, "tEventPriority").Text);
                Assert.Equal(2, Ui.Get<ComboBox>(main, "tEventClass").SelectedIndex);
                Assert.True(Ui.Get<CheckBox>(main, "tQuitRequired").Checked);

                ClickNode(main, "100", "Events", "1", "Messages", "1031");
                Assert.True(Shows(main, "panel_message"));
                Assert.Equal(1, Ui.Get<DataGrid>(main, "dataGridMessage").CurrentRowIndex);

                ClickNode(main, "100", "Events", "1", "Messages");
                Assert.True(Shows(main, "panel_message"));

                ClickNode(main, "100", "Events", "1", "Doc links");
                Assert.True(Shows(main, "panel_doklink") && Shows(main, "panel_event"));
                Assert.Equal(new[] { "http://example.invalid/m" }, main.dokList.Cast<NameRow>().Select(r => r.Name));

                // The message list is selected first, so the doc link panel has to replace the
                // message panel.
                ClickNode(main, "100", "Events", "1", "Messages");
                ClickNode(main, "100", "Events", "1", "Doc links", "manual");
                Assert.True(Shows(main, "panel_doklink"));
                Assert.Equal("manual", main.dokList.DokName);

                ClickNode(main, "100", "Events", "1", "Doc links", "manual", "1033");
                Assert.True(Shows(main, "panel_doklink"));
                Assert.Equal(new[] { "2", "2", "1" }, Edit.Counts(main));
            });
        }

        [Fact]
        public void AGridDrawsTheNewRowsWhenTheirNumberStaysTheSame()
        {
            string file = Edit.SavedConfiguration("samecount.xml");
            Ui.Run(() =>
            {
                Ui.ResetRegistry();
                Main1 main = Ui.Start("nowiz", file);
                ClickNode(main, "100", "Events", "1");
                Edit.AddEventWithMessages(main, "Cold", "Kalt");
                DataGrid grid = Ui.Get<DataGrid>(main, "dataGridMessage");
                Rectangle redrawn = Rectangle.Empty;
                // Collects every area of the grid marked for redrawing from here on.
                grid.Invalidated += (s, e) => redrawn = Rectangle.Union(redrawn, e.InvalidRect);

                // Both events have two messages, so the row count stays 2 and the grid must still
                // redraw the text cells of rows 0 and 1 for the other texts to appear.
                ClickNode(main, "100", "Events", "1");
                Assert.Equal(new[] { "Hot", "Heiß" }, main.messageList.Cast<NameRow>().Select(r => r.Name));
                Assert.True(redrawn.Contains(Rectangle.Union(grid.GetCellBounds(0, 1), grid.GetCellBounds(1, 1))));
            });
        }

        [Fact]
        public void AddCommandsFromTheToolbarAreEnabledByTheSelection()
        {
            Ui.Run(() =>
            {
                Ui.ResetRegistry();
                Main1 main = Ui.Start("nowiz");
                // With an empty configuration nothing is selected, so the commands that add below
                // a source or an event are off.
                Assert.False(Ui.Get<ToolStripMenuItem>(main, "mAddEvent").Enabled);
                Assert.False(Ui.Get<ToolBarButton>(main, "toolBarNewMessage").Enabled);

                Toolbar(main, "toolBarNewSource");
                // A new source in an empty configuration gets ID 0 and is selected.
                Assert.Equal(new[] { "1", "0", "0" }, Edit.Counts(main));
                Assert.Equal("0", Selected(main));
                Assert.True(Ui.Get<ToolBarButton>(main, "toolBarNewEvent").Enabled);
                Assert.False(Ui.Get<ToolStripMenuItem>(main, "mAddMessage").Enabled);
                Assert.False(Ui.Get<ToolBarButton>(main, "toolBarNewURL").Enabled);

                Toolbar(main, "toolBarNewEvent");
                Assert.Equal(new[] { "1", "1", "0" }, Edit.Counts(main));
                Assert.True(Ui.Get<ToolStripMenuItem>(main, "mAddMessage").Enabled);
                Assert.False(Ui.Get<ToolStripMenuItem>(main, "mAddUrl").Enabled);

                // The answer fills the message dialog's language box and text before pressing OK.
                Ui.Click("OK", f => { Ui.Get<ComboBox>(f, "langbox").Text = "1033 - English"; Ui.Get<TextBox>(f, "text").Text = "Started"; });
                Toolbar(main, "toolBarNewMessage");
                Assert.Equal("1033: Started", Selected(main));
                Assert.Equal(new[] { "Started" }, main.messageList.Cast<NameRow>().Select(r => r.Name));

                Ui.Shown.Clear();
                // The second OK closes the refusal, shown because 1033 already has a message.
                Ui.Click("OK", f => { Ui.Get<ComboBox>(f, "langbox").Text = "1033 - English"; Ui.Get<TextBox>(f, "text").Text = "Again"; });
                Ui.Click("OK");
                Toolbar(main, "toolBarNewMessage");
                Assert.Contains(Ui.Shown, t => t.Contains("This entry has already been added."));
                Assert.Equal(new[] { "Started" }, main.messageList.Cast<NameRow>().Select(r => r.Name));

                // New doc links are named by a counter: "New Link 1", then "New Link 2".
                Toolbar(main, "toolBarNewDoklink");
                Assert.Equal("New Link 1", Selected(main));
                Assert.True(Ui.Get<ToolBarButton>(main, "toolBarNewURL").Enabled);
                Toolbar(main, "toolBarNewDoklink");
                Assert.Equal("New Link 2", Selected(main));
                Assert.Equal(new[] { "1", "1", "2" }, Edit.Counts(main));

                // One URL comes from the toolbar and one from the menu, both added with the text
                // "URL".
                Toolbar(main, "toolBarNewURL");
                Ui.Menu(main, "mAddUrl");
                Assert.Equal(new[] { "URL", "URL" }, main.dokList.Cast<NameRow>().Select(r => r.Name));
                Assert.Equal(2, Node(main, "0", "Events", "0", "Doc links", "New Link 2").Nodes.Count);
            });
        }

        [Fact]
        public void UpdateWritesTheEventPanelAndKeepsTheEventSelected()
        {
            string file = Edit.SavedConfiguration("update.xml");
            Ui.Run(() =>
            {
                Ui.ResetRegistry();
                Main1 main = Ui.Start("nowiz", file);
                ClickNode(main, "100", "Events", "1");
                // Update applies all four changes together: ID 1 becomes 7, class 4, priority 9
                // and confirmation off.
                Ui.Get<TextBox>(main, "tEventId").Text = "7";
                Ui.Get<ComboBox>(main, "tEventClass").SelectedIndex = 4;
                Ui.Get<TextBox>(main, "tEventPriority").Text = "9";
                Ui.Get<CheckBox>(main, "tQuitRequired").Checked = false;
                Ui.Get<Button>(main, "tEventUpdate").PerformClick();
                Ui.Pump();

                TCEVENTCONFIGLib.EvtCfgEvent evt = main.cfg.Base.GetSource(100).GetEvent(7);
                Assert.NotNull(evt);
                // The event moves to ID 7, and no event is left under ID 1.
                Assert.Null(main.cfg.Base.GetSource(100).GetEvent(1));
                Assert.Equal(new[] { 4, 9, 0 }, new[] { evt.Class, evt.Priority, evt.MustConfirm });
                // The tree node is relabelled with the new ID and stays selected, and the title
                // gets the unsaved star.
                Assert.Equal("7 - Hot", Selected(main));
                Assert.True(Shows(main, "panel_event"));
                Assert.Equal("7", Ui.Get<TextBox>(main, "tEventId").Text);
                Assert.StartsWith("Event Configurator - *", main.Text);
            });
        }

        [Fact]
        public void UpdateRefusesAnIdInUseAndFieldsThatAreNoNumbers()
        {
            string file = Edit.SavedConfiguration("refuse.xml");
            Ui.Run(() =>
            {
                Ui.ResetRegistry();
                Main1 main = Ui.Start("nowiz", file);
                ClickNode(main, "100", "Events");
                // The new event gets ID 2, the next after event 1.
                Ui.Menu(main, "mAddEvent");
                Assert.Equal("2", Selected(main));

                Ui.Shown.Clear();
                Ui.Get<TextBox>(main, "tEventId").Text = "1";
                Ui.Get<TextBox>(main, "tEventPriority").Text = "5";
                Ui.Click("OK");
                Ui.Get<Button>(main, "tEventUpdate").PerformClick();
                Ui.Pump();
                Assert.Contains("This event ID is already in use.", Ui.Shown.Single());
                // Neither event changes, so the refused update did not write priority 5 to event 2
                // either.
                Assert.Equal(0, main.cfg.Base.GetSource(100).GetEvent(2).Priority);
                Assert.Equal(3, main.cfg.Base.GetSource(100).GetEvent(1).Priority);

                Ui.Shown.Clear();
                Ui.Get<TextBox>(main, "tEventId").Text = "2";
                // The ID is valid now, but a priority that is no integer is refused, and again
                // nothing is written.
                Ui.Get<TextBox>(main, "tEventPriority").Text = "high";
                Ui.Click("OK");
                Ui.Get<Button>(main, "tEventUpdate").PerformClick();
                Ui.Pump();
                Assert.Contains("Event ID, source ID and priority must be integers.", Ui.Shown.Single());
                Assert.Equal(0, main.cfg.Base.GetSource(100).GetEvent(2).Priority);
            });
        }

        [Fact]
        public void LeavingAnEventWithPanelChangesAsksToApplyThem()
        {
            string file = Edit.SavedConfiguration("leave.xml");
            Ui.Run(() =>
            {
                Ui.ResetRegistry();
                Main1 main = Ui.Start("nowiz", file);
                ClickNode(main, "100", "Events");
                Ui.Menu(main, "mAddEvent");
                ClickNode(main, "100", "Events", "1");
                // The panel holds an unapplied priority of 8 for event 1.
                Ui.Get<TextBox>(main, "tEventPriority").Text = "8";
                Ui.Shown.Clear();
                // Yes goes to the question asked when another event is clicked, so 8 is written to
                // event 1 before event 2 is loaded.
                Ui.Click("Yes");
                ClickNode(main, "100", "Events", "2");
                Assert.Equal(new[] { "The event has been changed. Do you want to apply the changes?" }, Ui.Shown);
                Assert.Equal(8, main.cfg.Base.GetSource(100).GetEvent(1).Priority);
                Assert.Equal(0, main.cfg.Base.GetSource(100).GetEvent(2).Priority);

                // Records what the panel shows for event 2, then edits the priority and answers No
                // on leaving.
                string shown = Ui.Get<TextBox>(main, "tEventId").Text;
                string priority = Ui.Get<TextBox>(main, "tEventPriority").Text;
                Ui.Get<TextBox>(main, "tEventPriority").Text = "6";
                Ui.Click("No");
                ClickNode(main, "100");
                // The question is asked a second time. No writes nothing, and the panel's priority
                // text goes back to the stored value.
                Assert.Equal(2, Ui.Shown.Count);
                Assert.Equal(priority, main.cfg.Base.GetSource(100).GetEvent(int.Parse(shown)).Priority.ToString());
                Assert.True(Shows(main, "panel_name"));
                Assert.Equal(priority, Ui.Get<TextBox>(main, "tEventPriority").Text);
            });
        }

        [Fact]
        public void OtherIdsAreAddedCheckedAndRemoved()
        {
            string file = Edit.SavedConfiguration("otherids.xml");
            Ui.Run(() =>
            {
                Ui.ResetRegistry();
                Main1 main = Ui.Start("nowiz", file);
                ClickNode(main, "100");
                Ui.Shown.Clear();
                int[] kept = null;
                // Each OK is set up before the add that is refused: "x" is no integer, 300 is
                // already listed, and 200 is the ID of another source. 301 is accepted.
                Ui.Answer(f =>
                {
                    OtherIds o = (OtherIds)f;
                    AddOtherId(o, "300");
                    Ui.Click("OK");
                    AddOtherId(o, "x");
                    Ui.Click("OK");
                    AddOtherId(o, "300");
                    Ui.Click("OK");
                    AddOtherId(o, "200");
                    AddOtherId(o, "301");
                    // Holds 300 and 301 here; removing the selected first entry leaves only 301.
                    kept = o.otherlist.Items.Cast<int>().ToArray();
                    o.otherlist.SelectedIndex = 0;
                    Ui.Press(o, "Remove");
                    return Ui.Press(o, "OK");
                });
                Ui.Get<Button>(main, "edit_other_ids").PerformClick();
                Ui.Pump();
                Assert.Equal(new[] { 300, 301 }, kept);
                // Only the text after the first line break of each entry is compared.
                Assert.Equal(new[] { "Other IDs", "Only integers are allowed.", "This entry has already been added.", "This source ID is already in use." }, Ui.Shown.Select(t => t.Substring(t.IndexOf('\n') + 1)));
                Assert.Equal(new[] { 301 }, main.cfg.Base.GetSource(100).OtherIDs);
                // The source ID box lists the main ID, then the other IDs.
                Assert.Equal("100, 301", Ui.Get<TextBox>(main, "tEventSourceId").Text);

                Ui.Menu(main, "mAddSource");
                // A new source takes 302, one above 301, which is the highest ID in use once other
                // IDs count.
                Assert.Equal("302", Selected(main));

                // Once 301 is the id of a source, the source refuses an array that keeps 301: the
                // removed id goes back into the list.
                ClickNode(main, "100");
                int[] listed = null;
                Ui.Answer(f =>
                {
                    OtherIds o = (OtherIds)f;
                    AddOtherId(o, "400");
                    // Source 302 takes ID 301 while the dialog is open, so 301 is now both a
                    // source ID and one of source 100's other IDs.
                    main.cfg.Base.GetSource(302).Id = 301;
                    Ui.Click("OK");
                    Ui.Press(o, "Remove");
                    listed = o.otherlist.Items.Cast<int>().ToArray();
                    return Ui.Press(o, "OK");
                });
                Ui.Get<Button>(main, "edit_other_ids").PerformClick();
                Ui.Pump();
                Assert.Equal(new[] { 301, 400 }, listed);
                // Both IDs are stored, as the list showed.
                Assert.Equal(new[] { 301, 400 }, main.cfg.Base.GetSource(100).OtherIDs);
            });
        }

        [Fact]
        public void SelectAllAndDeleteWithTheTreeOnAMessageOrNameActOnItsGrid()
        {
            string file = Edit.SavedConfiguration("treedelete.xml");
            Ui.Run(() =>
            {
                Ui.ResetRegistry();
                Main1 main = Ui.Start("nowiz", file);
                TCEVENTCONFIGLib.EvtCfgSource src = main.cfg.Base.GetSource(100);
                // With a message node selected, Delete removes that message from the grid and from
                // the event, so reading it afterwards throws.
                ClickNode(main, "100", "Events", "1", "Messages", "1031");
                Ui.Menu(main, "mDelete");
                Assert.Equal(new[] { "Hot" }, main.messageList.Cast<NameRow>().Select(r => r.Name));
                Assert.Throws<System.Runtime.InteropServices.COMException>(() => src.GetEvent(1).get_MsgString(1031));

                ClickNode(main, "100", "1033");
                // Select All on a name node selects every row of the name grid, so Delete removes
                // both names and the source has no default name left.
                Ui.Menu(main, "mSelect");
                Assert.True(Ui.Get<DataGrid>(main, "dataGridName").IsSelected(1));
                Ui.Menu(main, "mDelete");
                Assert.Empty(main.nameList);
                Assert.Null(src.GetDefaultName());
            });
        }

        /// <summary>Apply after a doc link of another event, or after Other IDs, writes the selected event.</summary>
        [Fact]
        public void ApplyWritesTheSelectedEventAfterADocLinkOrOtherIds()
        {
            string file = Edit.SavedConfiguration("panelevent.xml");
            Ui.Run(() =>
            {
                Ui.ResetRegistry();
                Main1 main = Ui.Start("nowiz", file);
                ClickNode(main, "100", "Events");
                Ui.Menu(main, "mAddEvent");
                // Visiting event 2's messages and then a doc link of event 1 must not change which
                // event Update writes.
                ClickNode(main, "100", "Events", "2", "Messages");
                ClickNode(main, "100", "Events", "1", "Doc links", "manual");
                ClickNode(main, "100", "Events", "2");
                Ui.Get<TextBox>(main, "tEventPriority").Text = "7";
                Ui.Get<Button>(main, "tEventUpdate").PerformClick();
                Ui.Pump();
                // Only event 2 gets 7; event 1 keeps its 3.
                Assert.Equal(7, main.cfg.Base.GetSource(100).GetEvent(2).Priority);
                Assert.Equal(3, main.cfg.Base.GetSource(100).GetEvent(1).Priority);

                ClickNode(main, "200", "Events", "1");
                ClickNode(main, "200");
                Ui.Answer(f =>
                {
                    // Adds 201 as another ID of source 200.
                    AddOtherId((OtherIds)f, "201");
                    return Ui.Press(f, "OK");
                });
                Ui.Get<Button>(main, "edit_other_ids").PerformClick();
                Ui.Pump();
                ClickNode(main, "200", "Events", "1");
                // The panel reloads the source IDs after the dialog.
                Assert.Equal("200, 201", Ui.Get<TextBox>(main, "tEventSourceId").Text);
                Ui.Get<TextBox>(main, "tEventPriority").Text = "4";
                Ui.Get<Button>(main, "tEventUpdate").PerformClick();
                Ui.Pump();
                // Update writes event 1 of source 200 and creates no event 0.
                Assert.Equal(4, main.cfg.Base.GetSource(200).GetEvent(1).Priority);
                Assert.Null(main.cfg.Base.GetSource(200).GetEvent(0));
            });
        }

        /// <summary>Event 1 of another source, directly or after its source node, is another event.</summary>
        [Fact]
        public void TheSameEventIdInAnotherSourceLoadsThePanelAndAsks()
        {
            string file = Edit.SavedConfiguration("sameid.xml");
            Ui.Run(() =>
            {
                Ui.ResetRegistry();
                Main1 main = Ui.Start("nowiz", file);
                // Joins the panel's source ID text and priority, to tell which event the panel
                // shows.
                Func<string> panel = () => Ui.Get<TextBox>(main, "tEventSourceId").Text + " " + Ui.Get<TextBox>(main, "tEventPriority").Text;
                ClickNode(main, "100", "Events", "1");
                // Same event ID, other source: the panel must reload instead of keeping source
                // 100's values.
                ClickNode(main, "200", "Events", "1");
                Assert.Equal("200 0", panel());
                // Going through the source node first must also reload event 1 of source 100.
                ClickNode(main, "100");
                ClickNode(main, "100", "Events", "1");
                Assert.Equal("100 3", panel());
                Ui.Get<TextBox>(main, "tEventPriority").Text = "8";
                Ui.Shown.Clear();
                // The question is asked because event 1 of source 200 is another event; No
                // discards the 8, and the panel loads that event.
                Ui.Click("No");
                ClickNode(main, "200", "Events", "1");
                Assert.Equal(new[] { "The event has been changed. Do you want to apply the changes?" }, Ui.Shown);
                Assert.Equal("200 0", panel());
            });
        }

        static void AddOtherId(OtherIds o, string id)
        {
            o.addtext.Text = id;
            Ui.Press(o, "Add");
            // Runs the messages that the Add press queued before the next step.
            Application.DoEvents();
        }

        /// <summary>Needs a window manager that activates the window, as the README's test command
        /// starts one: the keys go to the active window.</summary>
        [Fact]
        public void F6AndShiftF6MoveTheFocusForwardAndBack()
        {
            Ui.Run(() =>
            {
                Ui.ResetRegistry();
                Main1 main = Ui.Start("nowiz");
                // Adding a source selects it and shows the panel with the name fields that F6
                // moves between.
                Ui.Menu(main, "mAddSource");
                TextBox langid = Ui.Get<TextBox>(main, "AddNameLangid");
                langid.Focus();

                Ui.Key("F6");
                Assert.True(Ui.Get<TextBox>(main, "AddNameName").Focused);
                Ui.Key("shift+F6");
                Assert.True(langid.Focused);
            });
        }
    }
}
