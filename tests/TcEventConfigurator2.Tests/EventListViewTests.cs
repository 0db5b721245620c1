/*
 * Tests of the event list that the program shows for source 100. Each test writes a small
 * configuration with Orders, starts the program on it with "nowiz" inside Ui.Run, and brings the
 * list up with ShowEventList before acting on it. The helpers drive the list in two ways: by
 * calling its protected handlers directly (Press, Type, ContextMenu and the WndProc key) or by
 * real input on the screen (Ui.Mouse, xdotool in RightPress, and Pixel reading the screen back).
 * Results are checked in the list's cells and columns and in main.cfg, and a "*" in the window
 * title shows whether the configuration counts as changed.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TcEventConfigurator2.Tests
{
    /// <summary>The event list of a source: showing, editing, adding and deleting events.</summary>
    public class EventListViewTests
    {
        /// <summary>Source 100 with events in 1033 only, in 1031 and 1033, and in 1033 and 1031.</summary>
        static string Orders(string name)
        {
            string file = Ui.TempFile(name);
            // Event 1 has no 1031 message, and events 2 and 3 hold their two messages in opposite
            // orders, so a column must not depend on where a message sits inside its event.
            File.WriteAllText(file,
                "<EventConfiguration><Source Id=\"100\"><Name LangId=\"1033\">Motor</Name>" +
                "<Event Id=\"1\" Class=\"0\" Priority=\"0\" MustConfirm=\"0\"><Message LangId=\"1033\">Hot</Message></Event>" +
                "<Event Id=\"2\" Class=\"0\" Priority=\"0\" MustConfirm=\"0\"><Message LangId=\"1031\">Kalt</Message><Message LangId=\"1033\">Cold</Message></Event>" +
                "<Event Id=\"3\" Class=\"0\" Priority=\"0\" MustConfirm=\"0\"><Message LangId=\"1033\">Dry</Message><Message LangId=\"1031\">Trocken</Message></Event>" +
                "</Source></EventConfiguration>");
            return file;
        }

        static AxTCEVENTCONFIGLib.AxEvtCfgEditor Editor(Main1 main)
        {
            return Ui.Get<AxTCEVENTCONFIGLib.AxEvtCfgEditor>(main, "axEvtCfgEditor1");
        }

        /// <summary>Opens the file and selects the "Events" node of source 100 in the tree.</summary>
        static EditableListView ShowEventList(Main1 main)
        {
            // The list is read from the form only after Ui.Pump, so the selection has taken effect
            // before the test touches the list.
            Editor(main).SelectItem(main.cfg.GetSourceBase(100), TCEVENTCONFIGLib.EVTCFGEDITOR_ITEMTYPES.ITEM_EVENT_LIST, -1);
            Ui.Pump();
            return Ui.Get<EditableListView>(main, "listView1");
        }

        static string Cell(EditableListView list, string evt, string lang)
        {
            // Items are keyed by the event id text, and the sub-item index is the position of the
            // language id string in list.columns. The id column is the empty string at index 0, so
            // Cell(list, "1", "") reads the id itself.
            return list.Items[evt].SubItems[list.columns.IndexOf(lang)].Text;
        }

        /// <summary>A left press on the cell, as Mono's list hands it on: through MouseDown.</summary>
        static void Press(EditableListView list, string evt, string lang)
        {
            // The press lands in the middle of the cell's bounds, so it falls inside the cell
            // whatever its size.
            System.Drawing.Rectangle r = list.Items[evt].SubItems[list.columns.IndexOf(lang)].Bounds;
            // The protected OnMouseDown is called directly with one left click and no wheel delta,
            // instead of a real mouse event.
            Ui.Call(list, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, r.X + r.Width / 2, r.Y + r.Height / 2, 0));
            Ui.Pump();
        }

        /// <summary>Opens the cell for typing with two presses, types the text and presses Enter.</summary>
        static void Type(EditableListView list, string evt, string lang, string text)
        {
            Press(list, evt, lang);
            Press(list, evt, lang);
            EditBox(list).Text = text;
            // Enter is delivered through the edit box's OnKeyUp, the same path the Escape test
            // uses to undo an edit.
            Ui.Call(EditBox(list), "OnKeyUp", new KeyEventArgs(Keys.Enter));
            Ui.Pump();
        }

        static TextBox EditBox(EditableListView list)
        {
            return Ui.Get<TextBox>(list, "editBox");
        }

        /// <summary>Opens the list's context menu and clicks its item with that text.</summary>
        static void ContextMenu(EditableListView list, string item)
        {
            // OnPopup is raised by hand before the click, so the menu is in its popped-up state
            // when the item is clicked. First throws when no item carries that text, which fails
            // the test.
            Ui.Call(list.ContextMenu, "OnPopup", EventArgs.Empty);
            list.ContextMenu.MenuItems.Cast<MenuItem>().First(m => m.Text == item).PerformClick();
            Ui.Pump();
        }

        /// <summary>A right press on the cell with the mouse; the menu it opens gets the keys.</summary>
        static void RightPress(EditableListView list, string evt, string lang, string keys)
        {
            Rectangle r = list.Items[evt].SubItems[list.columns.IndexOf(lang)].Bounds;
            // The handler starts xdotool when the menu pops up, so the keys reach the open menu.
            // It is detached once Ui.Mouse returns, so later popups send nothing.
            EventHandler answer = (s, e) => System.Diagnostics.Process.Start("xdotool", "key " + keys);
            list.ContextMenu.Popup += answer;
            Ui.Mouse(list, new Point(r.X + r.Width / 2, r.Y + r.Height / 2), 3);
            list.ContextMenu.Popup -= answer;
        }

        /// <summary>The colour on the screen at the point of the control.</summary>
        static Color Pixel(Control c, Point p)
        {
            using (Bitmap b = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(b))
            {
                // CopyFromScreen copies the single pixel at the control point, converted to screen
                // coordinates, so the result is what is actually drawn there.
                g.CopyFromScreen(c.PointToScreen(p), Point.Empty, new Size(1, 1));
                return b.GetPixel(0, 0);
            }
        }

        [Fact]
        public void EventsInAnyLanguageOrderShowInTheirColumns()
        {
            string file = Orders("orders.xml");
            Ui.Run(() =>
            {
                Ui.ResetRegistry();
                Main1 main = Ui.Start("nowiz", file);
                EditableListView list = ShowEventList(main);
                Assert.True(list.Visible);
                // Languages get columns in the order they are first met: 1033 from event 1, then
                // 1031 from event 2. Event 3's reverse order adds no column.
                Assert.Equal(new[] { "", "1033", "1031" }, list.columns.Cast<string>());
                Assert.Equal(new[] { "1", "2", "3" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                Assert.Equal("Hot", Cell(list, "1", "1033"));
                // An event with no message in a language shows an empty cell, not a missing one.
                Assert.Equal("", Cell(list, "1", "1031"));
                Assert.Equal("Cold", Cell(list, "2", "1033"));
                Assert.Equal("Kalt", Cell(list, "2", "1031"));
                Assert.Equal("Dry", Cell(list, "3", "1033"));
                Assert.Equal("Trocken", Cell(list, "3", "1031"));
            });
        }

        [Fact]
        public void ClickClickTypeEnterChangesTheMessage()
        {
            string file = Orders("listedit.xml");
            Ui.Run(() =>
            {
                Ui.ResetRegistry();
                Main1 main = Ui.Start("nowiz", file);
                EditableListView list = ShowEventList(main);
                // The title carries no "*" before any edit, so the later check shows that the edit
                // is what marked the configuration as changed.
                Assert.DoesNotContain("*", main.Text);

                // The first press highlights the cell read-only, the second opens it for typing.
                Press(list, "2", "1031");
                Assert.True(EditBox(list).Visible);
                Assert.True(EditBox(list).ReadOnly);
                Assert.Equal("Kalt", EditBox(list).Text);
                Press(list, "2", "1031");
                Assert.False(EditBox(list).ReadOnly);

                EditBox(list).Text = "Eisig";
                Ui.Call(EditBox(list), "OnKeyUp", new KeyEventArgs(Keys.Enter));
                Ui.Pump();
                // Only the edited language changes: the 1031 message becomes "Eisig" while the
                // 1033 message of the same event stays "Cold".
                Assert.Equal("Eisig", main.cfg.GetSourceBase(100).GetEvent(2).get_MsgString(1031));
                Assert.Equal("Cold", main.cfg.GetSourceBase(100).GetEvent(2).get_MsgString(1033));
                Assert.Equal("Eisig", Cell(list, "2", "1031"));
                Assert.StartsWith("Event Configurator - *", main.Text);

                // Selecting the event in the editor shows that the message grid and the tree were
                // updated too, not only the list.
                Editor(main).SelectItem(main.cfg.GetSourceBase(100).GetEvent(2));
                Ui.Pump();
                NameList messages = main.messageList;
                Assert.Equal("Eisig", messages.getNameRow(messages.IndexOfLangId(1031)).Name);
                // Nodes[0].Nodes[0] is the source node. In its "Events" node, Nodes[1] is event 2,
                // whose first child holds the messages as "language: text".
                TreeNode events = Edit.Tree(main).Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text == "Events");
                Assert.Contains(events.Nodes[1].Nodes[0].Nodes.Cast<TreeNode>(), n => n.Text == "1031: Eisig");
            });
        }

        [Fact]
        public void EscapeAndAnUnchangedTextWriteNothing()
        {
            string file = Orders("listescape.xml");
            Ui.Run(() =>
            {
                Ui.ResetRegistry();
                Main1 main = Ui.Start("nowiz", file);
                EditableListView list = ShowEventList(main);

                Press(list, "3", "1033");
                Press(list, "3", "1033");
                EditBox(list).Text = "Wet";
                Ui.Call(EditBox(list), "OnKeyUp", new KeyEventArgs(Keys.Escape));
                Ui.Pump();
                // Escape puts both the edit box and the cell back to the old text, "Dry".
                Assert.Equal("Dry", EditBox(list).Text);
                Assert.Equal("Dry", Cell(list, "3", "1033"));

                Press(list, "3", "1033");
                // Enter with the text unchanged writes nothing: the message stays "Dry" and the
                // title stays without "*".
                Ui.Call(EditBox(list), "OnKeyUp", new KeyEventArgs(Keys.Enter));
                Ui.Pump();
                Assert.Equal("Dry", main.cfg.GetSourceBase(100).GetEvent(3).get_MsgString(1033));
                Assert.DoesNotContain("*", main.Text);

                // A press on the id column selects the row and opens no editor.
                Press(list, "1", "");
                Assert.False(EditBox(list).Visible);
                Assert.Equal(new[] { "1" }, list.SelectedItems.Cast<ListViewItem>().Select(i => i.Text));

                // Enter with another row selected opens that row's first message.
                list.Items["1"].Selected = false;
                list.Items["2"].Selected = true;
                // 0x0100 is the Windows WM_KEYDOWN message, sent straight to WndProc with Enter.
                // With row 2 selected, the box opens on its first message column, 1033, so it
                // shows "Cold" rather than "Kalt".
                Ui.Call(list, "WndProc", Message.Create(list.Handle, 0x0100, (IntPtr)Keys.Enter, IntPtr.Zero));
                Assert.Equal("Cold", EditBox(list).Text);
            });
        }

        [Fact]
        public void NewEventAddsARowWithTheNextFreeId()
        {
            string file = Orders("listnew.xml");
            Ui.Run(() =>
            {
                Ui.ResetRegistry();
                Main1 main = Ui.Start("nowiz", file);
                EditableListView list = ShowEventList(main);
                // updateRow is handed an event with id 9 that is not in the configuration. The ids
                // afterwards are 1 to 4, so the new event gets 4, one past the highest id in the
                // source, and no row 9 is left.
                list.updateRow(new TCEVENTCONFIGLib.EvtCfgEventClass { Id = 9 });
                ContextMenu(list, "New Event");
                Assert.Equal(new[] { "1", "2", "3", "4" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                // The new event exists in main.cfg as well as in the list, and the title is marked
                // as changed.
                Assert.NotNull(main.cfg.GetSourceBase(100).GetEvent(4));
                Assert.StartsWith("Event Configurator - *", main.Text);

                // The new event's first message is typed into its empty cell.
                Type(list, "4", "1033", "Wet");
                Assert.Equal("Wet", main.cfg.GetSourceBase(100).GetEvent(4).get_MsgString(1033));
            });
        }

        [Fact]
        public void NewLanguageAddsTheColumnPickedOnceOnly()
        {
            string file = Orders("listlang.xml");
            Ui.Run(() =>
            {
                Ui.ResetRegistry();
                Main1 main = Ui.Start("nowiz", file);
                EditableListView list = ShowEventList(main);

                // Ui.Click is set up before the menu opens the language dialog. That dialog is
                // then answered by setting langbox to French and pressing OK.
                Ui.Click("OK", f => Ui.Get<ComboBox>(f, "langbox").Text = "1036 - French");
                ContextMenu(list, "New Language");
                Assert.Equal(new[] { "", "1033", "1031", "1036" }, list.columns.Cast<string>());
                // The new column is the fourth, and every row starts with an empty cell in it.
                Assert.All(list.Items.Cast<ListViewItem>(), i => Assert.Equal("", i.SubItems[3].Text));

                Ui.Shown.Clear();
                // German is already a column. The first OK answers the language dialog and the
                // second answers the "already been added" message, so the column count stays at 4.
                Ui.Click("OK", f => Ui.Get<ComboBox>(f, "langbox").Text = "1031 - German");
                Ui.Click("OK");
                ContextMenu(list, "New Language");
                Assert.Contains(Ui.Shown, s => s.Contains("This entry has already been added."));
                Assert.Equal(4, list.columns.Count);

                // A message typed into the new column is written in that language.
                Type(list, "1", "1036", "Chaud");
                Assert.Equal("Chaud", main.cfg.GetSourceBase(100).GetEvent(1).get_MsgString(1036));
            });
        }

        [Fact]
        public void SelectAllInvertAndDeleteRemoveTheEvents()
        {
            string file = Orders("listdelete.xml");
            Ui.Run(() =>
            {
                Ui.ResetRegistry();
                Main1 main = Ui.Start("nowiz", file);
                EditableListView list = ShowEventList(main);

                ContextMenu(list, "Select All");
                // Select All selects all three rows. Clearing row 1 and inverting then leaves only
                // row 1 selected.
                Assert.Equal(3, list.SelectedItems.Count);
                list.Items["1"].Selected = false;
                ContextMenu(list, "Invert Selection");
                Assert.Equal(new[] { "1" }, list.SelectedItems.Cast<ListViewItem>().Select(i => i.Text));

                ContextMenu(list, "Delete Selected Events");
                // Deleting removes the row and also the event in main.cfg, and marks the title as
                // changed.
                Assert.Equal(new[] { "2", "3" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                Assert.Null(main.cfg.GetSourceBase(100).GetEvent(1));
                Assert.StartsWith("Event Configurator - *", main.Text);

                // The Delete key removes the selected events, from the end, each once.
                ContextMenu(list, "Select All");
                // The Delete key comes through OnKeyUp. It removes both remaining events, leaving
                // the list empty and EventCount at 0.
                Ui.Call(list, "OnKeyUp", new KeyEventArgs(Keys.Delete));
                Ui.Pump();
                Assert.Empty(list.Items);
                Assert.Equal(0, main.cfg.GetSourceBase(100).EventCount);
            });
        }

        [Fact]
        public void APressOnAMessageShowsTheHighlightOverTheCell()
        {
            string file = Orders("listshown.xml");
            Ui.Run(() =>
            {
                Ui.ResetRegistry();
                Main1 main = Ui.Start("nowiz", file);
                EditableListView list = ShowEventList(main);

                // Right of the text, where only the highlight box covers the row.
                Rectangle r = list.Items["2"].SubItems[list.columns.IndexOf("1031")].Bounds;
                // The point is 4 pixels inside the right edge of the cell, past the short text, so
                // only the highlight box can colour it.
                Point p = new Point(r.Right - 4, r.Y + r.Height / 2);
                Ui.Mouse(list, p, 1);
                // ARGB values are compared because Color equality also compares how the colour was
                // named, not only its value.
                Assert.Equal(SystemColors.Highlight.ToArgb(), Pixel(list, p).ToArgb());
            });
        }

        [Fact]
        public void PressesOnAnIdOpenNoEditor()
        {
            string file = Orders("listid.xml");
            Ui.Run(() =>
            {
                Ui.ResetRegistry();
                Main1 main = Ui.Start("nowiz", file);
                EditableListView list = ShowEventList(main);

                // On the id's text, where a press on a selected row could start a label editor.
                Rectangle r = list.Items["2"].SubItems[0].Bounds;
                // Two real presses on the id text are followed by typing "x 7 Return". The ids
                // stay 1, 2, 3, so no editor took the keys and renamed the row.
                Point p = new Point(r.X + 4, r.Y + r.Height / 2);
                Ui.Mouse(list, p, 1);
                Ui.Mouse(list, p, 1);
                Ui.Key("x 7 Return");
                Assert.Equal(new[] { "1", "2", "3" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
            });
        }

        [Fact]
        public void SelectAllThenDeleteSelectedFromTheMenuDeleteEveryEvent()
        {
            string file = Orders("listmenu.xml");
            Ui.Run(() =>
            {
                Ui.ResetRegistry();
                Main1 main = Ui.Start("nowiz", file);
                EditableListView list = ShowEventList(main);

                // The third entry is Select All, the last Delete Selected Events.
                RightPress(list, "2", "1031", "Down Down Down Return");
                Assert.Equal(3, list.SelectedItems.Count);
                // Up from the freshly opened menu goes to the last entry, Delete Selected Events,
                // which removes every event from both the list and main.cfg.
                RightPress(list, "2", "1031", "Up Return");
                Assert.Empty(list.Items);
                Assert.Equal(0, main.cfg.GetSourceBase(100).EventCount);
            });
        }
    }
}
