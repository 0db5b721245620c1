/*
 * Drives the New Event Wizard page by page: each test passes Ui.Answer a function that fills the
 * pages, presses Next and returns whether the wizard ended with OK, and then checks the tree and
 * the counts of the main window. Judging by the steps, a first page is passed with Next, page2
 * takes a new source id or a source picked from SourceList, page3 takes the event id and the
 * message languages, and page4 the texts, with a source-name box per language only for a new
 * source. Next, AddLanguage, Fill and Existing hold the repeated steps, Page names the visible
 * panel, and Source and Texts read the tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TcEventConfigurator2.Tests
{
    /// <summary>Edit > Wizard: a new event for a new or an existing source, its page checks and the start-up setting.</summary>
    public class WizardTests
    {
        [Fact]
        public void ANewSourceGetsItsNamesAndTheEventItsMessages()
        {
            Ui.Run(() =>
            {
                Ui.ResetRegistry();
                Main1 main = Ui.Start("nowiz");
                Ui.Answer(f =>
                {
                    Next(f);
                    ((Wizard)f).SourceId.Text = "300";
                    Next(f);
                    Ui.Get<TextBox>(f, "eventid").Text = "5";
                    // 1033 is already listed, so adding 1031 gives two languages and page4 two
                    // rows.
                    AddLanguage(f, "1031");
                    Next(f);
                    Fill(f, new[] { "Hot", "Heiß" }, new[] { "Motor", "Antrieb" });
                    Next(f);
                    return f.DialogResult == DialogResult.OK;
                });
                Ui.Menu(main, "mWizard");
                Assert.Equal(new[] { "1", "1", "0" }, Edit.Counts(main));
                TreeNode source = Source(main, "300");
                Assert.Equal("300 - Motor", source.Text);
                // A source node lists one child per name language and then the Events node.
                Assert.Equal(new[] { "1033: Motor", "1031: Antrieb", "Events" }, Texts(source));
                // Nodes[2] is Events, after the two name nodes; the first child of the event node
                // holds its messages.
                TreeNode evt = source.Nodes[2].Nodes[0];
                Assert.Equal("5 - Hot", evt.Text);
                Assert.Equal(new[] { "1033: Hot", "1031: Heiß" }, Texts(evt.Nodes[0]));
            });
        }

        [Fact]
        public void AnExistingSourceGetsTheEventAndKeepsItsNamesButNotAnIdInUse()
        {
            string file = Edit.SavedConfiguration("wizard-existing.xml");
            Ui.Run(() =>
            {
                Ui.ResetRegistry();
                Main1 main = Ui.Start("nowiz", file);
                Ui.Answer(f => Existing(f, "100", "2", "Cold"));
                Ui.Menu(main, "mWizard");
                // The events rise from 2 to 3, while the names of the source stay as they were.
                Assert.Equal(new[] { "2", "3", "1" }, Edit.Counts(main));
                TreeNode source = Source(main, "100");
                Assert.Equal(new[] { "1033: Motor", "1031: Antrieb", "Events" }, Texts(source));
                Assert.Equal(new[] { "1 - Hot", "2 - Cold" }, Texts(source.Nodes[2]));
                Assert.Equal(new[] { "1033: Cold" }, Texts(source.Nodes[2].Nodes[1].Nodes[0]));

                Ui.Shown.Clear();
                Ui.Answer(f => Existing(f, "200", "1", "Wet"));
                // OK closes the id-in-use error; the wizard then ends without adding anything, as
                // the unchanged counts show.
                Ui.Click("OK");
                Ui.Menu(main, "mWizard");
                Assert.Contains(Ui.Shown, s => s.EndsWith("This event ID is already in use."));
                Assert.Equal(new[] { "2", "3", "1" }, Edit.Counts(main));
                // Source 200 has one name, so its Events node comes second, and its event 1 still
                // reads "Dry".
                Assert.Equal(new[] { "1033: Dry" }, Texts(Source(main, "200").Nodes[1].Nodes[0].Nodes[0]));

                // A message typed for an existing source, then back to a new source: the message
                // page is built again with the new source's names.
                Ui.Answer(f =>
                {
                    Next(f);
                    ((Wizard)f).SourceList.SelectedIndex = 0;
                    Next(f);
                    Next(f);
                    // An existing source has no name boxes, so a single null name is passed.
                    Fill(f, new[] { "Warm" }, new string[1]);
                    // OnKeyDown is raised on the first message box through reflection, as typing a
                    // key would raise it.
                    Ui.Call(Ui.Get<TextBox[]>(f, "MessageArr")[0], "OnKeyDown", new KeyEventArgs(Keys.W));
                    // Two Back presses lead from page4 to page2.
                    Ui.Get<Button>(f, "m_backButton").PerformClick();
                    Ui.Get<Button>(f, "m_backButton").PerformClick();
                    Ui.Get<RadioButton>(f, "new_source").Checked = true;
                    ((Wizard)f).SourceId.Text = "300";
                    Next(f);
                    Next(f);
                    // The rebuilt page now has a name box for the new source, filled with "Fan".
                    Fill(f, new[] { "Warm" }, new[] { "Fan" });
                    Next(f);
                    return f.DialogResult == DialogResult.OK;
                });
                Ui.Menu(main, "mWizard");
                // The event id box was left untouched, and the event is found under id 1.
                Assert.Equal("Fan", main.cfg.Base.GetSource(300).get_Name(1033));
                Assert.Equal("Warm", main.cfg.Base.GetSource(300).GetEvent(1).get_MsgString(1033));
            });
        }

        /// <summary>
        /// Started with a file and no "nowiz", the wizard appears at start, already listing the
        /// file's source ids 100 and 200, and refuses 200 as a new id.
        /// </summary>
        [Fact]
        public void AtStartWithAFileTheWizardListsItsSourcesAndRefusesTheirIds()
        {
            string file = Edit.SavedConfiguration("wizard-start.xml");
            Ui.Run(() =>
            {
                Ui.ResetRegistry();
                int[] listed = null;
                Ui.Answer(f =>
                {
                    listed = ((Wizard)f).SourceIDs.Cast<int>().ToArray();
                    Next(f);
                    Ui.Get<RadioButton>(f, "new_source").Checked = true;
                    ((Wizard)f).SourceId.Text = "200";
                    Next(f);
                    return Ui.Press(f, "Cancel");
                });
                Main1 main = Ui.Start(file);
                Assert.Equal(new[] { 100, 200 }, listed);
                // Shown[0] is the wizard itself, so the error follows at index 1.
                Assert.EndsWith("This source ID is already in use.", Ui.Shown[1]);
                Assert.Equal(new[] { "2", "2", "1" }, Edit.Counts(main));
                Assert.True(main.Enabled);
            });
        }

        /// <summary>
        /// Each invalid entry gives its message and leaves the wizard on the same page, which Page
        /// records after every failed Next.
        /// </summary>
        [Fact]
        public void EachPageCheckGivesItsMessageAndKeepsTheWizardOpen()
        {
            string file = Edit.SavedConfiguration("wizard-checks.xml");
            Ui.Run(() =>
            {
                Ui.ResetRegistry();
                Main1 main = Ui.Start("nowiz", file);
                List<string> pages = new List<string>();
                Ui.Answer(f =>
                {
                    Next(f);
                    Ui.Get<RadioButton>(f, "new_source").Checked = true;
                    ((Wizard)f).SourceId.Text = "100";
                    Next(f);
                    pages.Add(Page(f));
                    ((Wizard)f).SourceId.Text = "abc";
                    Next(f);
                    pages.Add(Page(f));
                    ((Wizard)f).SourceId.Text = "300";
                    Next(f);
                    Ui.Get<TextBox>(f, "eventid").Text = "x";
                    Next(f);
                    pages.Add(Page(f));
                    Ui.Get<TextBox>(f, "eventid").Text = "7";
                    Ui.Get<ListBox>(f, "message_language_list").SelectedIndex = 0;
                    // Removing the only language leaves the list empty.
                    Ui.Get<Button>(f, "message_remove_LangId").PerformClick();
                    Next(f);
                    pages.Add(Page(f));
                    AddLanguage(f, "1033");
                    // The first Next passes page3 with 1033 back; the second finds page4 empty.
                    Next(f);
                    Next(f);
                    pages.Add(Page(f));
                    // The message is filled but the new source's name is left empty.
                    Fill(f, new[] { "Hot" }, new[] { "" });
                    Next(f);
                    pages.Add(Page(f));
                    Ui.Get<Button>(f, "m_cancelButton").PerformClick();
                    return true;
                });
                Ui.Menu(main, "mWizard");
                // Skip(1) drops the wizard entry, and each message keeps only what follows its
                // first newline; a message without one stays whole, since IndexOf gives -1 and the
                // cut starts at 0.
                Assert.Equal(new[]
                {
                    "This source ID is already in use.",
                    "Please enter a valid source ID (an integer) or select an existing source.",
                    "Please enter a valid event ID (an integer).",
                    "Please add at least one language ID.",
                    "Please enter a message for every language.",
                    "Please enter a source name for every language.",
                }, Ui.Shown.Skip(1).Select(m => m.Substring(m.IndexOf('\n') + 1)));
                Assert.Equal(new[] { "page2", "page2", "page3", "page3", "page4", "page4" }, pages);
                Assert.Equal(new[] { "2", "2", "1" }, Edit.Counts(main));
            });
        }

        /// <summary>
        /// Unticking show_on_startup in the wizard shown at start is stored, so the next Start
        /// shows nothing; the menu wizard then shows the box unticked, and ticking it brings the
        /// wizard back at the following start.
        /// </summary>
        [Fact]
        public void ShowOnStartUpUntickedStopsTheWizardAtStartAndTickedBringsItBack()
        {
            Ui.Run(() =>
            {
                Ui.ResetRegistry();
                Ui.Answer(f =>
                {
                    Ui.Get<CheckBox>(f, "show_on_startup").Checked = false;
                    return Ui.Press(f, "Cancel");
                });
                Ui.Start().Dispose();
                Assert.Equal(new[] { "New Event Wizard" }, Ui.Shown);

                Ui.Shown.Clear();
                Main1 main = Ui.Start();
                Assert.Empty(Ui.Shown);
                bool unticked = false;
                Ui.Answer(f =>
                {
                    CheckBox show = Ui.Get<CheckBox>(f, "show_on_startup");
                    unticked = !show.Checked;
                    show.Checked = true;
                    return Ui.Press(f, "Cancel");
                });
                Ui.Menu(main, "mWizard");
                Assert.True(unticked);
                main.Dispose();

                Ui.Shown.Clear();
                Ui.Click("Cancel");
                Ui.Start();
                Assert.Equal(new[] { "New Event Wizard" }, Ui.Shown);
            });
        }

        static void Next(Form f)
        {
            Ui.Get<Button>(f, "m_nextButton").PerformClick();
        }

        /// <summary>Picks the language in the box and adds it to the list.</summary>
        static void AddLanguage(Form f, string id)
        {
            ComboBox box = Ui.Get<ComboBox>(f, "message_LangId");
            // The match needs the id followed by a space, so "1031" cannot pick an item that
            // starts with "10310".
            box.SelectedItem = box.Items.Cast<object>().First(x => x.ToString().StartsWith(id + " "));
            Ui.Get<Button>(f, "message_add_LangId").PerformClick();
        }

        /// <summary>Types the messages, and the source names where the page has them.</summary>
        static void Fill(Form f, string[] messages, string[] names)
        {
            TextBox[] message = Ui.Get<TextBox[]>(f, "MessageArr");
            TextBox[] name = Ui.Get<TextBox[]>(f, "SourceNameArr");
            // The loop follows messages, so names must be at least as long; a null name box, as on
            // the page for an existing source, is skipped.
            for (int i = 0; i < messages.Length; i++)
            {
                message[i].Text = messages[i];
                if (name[i] != null)
                    name[i].Text = names[i];
            }
        }

        /// <summary>An event in 1033 for the existing source picked from the list.</summary>
        static bool Existing(Form f, string source, string eventId, string message)
        {
            Next(f);
            Wizard w = (Wizard)f;
            // The index comes from SourceIDs, which assumes SourceList lists the sources in the
            // same order.
            w.SourceList.SelectedIndex = w.SourceIDs.IndexOf(int.Parse(source));
            Next(f);
            Ui.Get<TextBox>(f, "eventid").Text = eventId;
            Next(f);
            Fill(f, new[] { message }, new string[1]);
            Next(f);
            return f.DialogResult == DialogResult.OK;
        }

        static string Page(Form f)
        {
            // First of the three panels that is visible; First throws if none of them is.
            return new[] { "page2", "page3", "page4" }.First(p => Ui.Get<Panel>(f, p).Visible);
        }

        static TreeNode Source(Main1 main, string id)
        {
            // Matches the id alone or the id followed by " - ", so "100" does not match a node
            // "1000 - Fan".
            return Edit.Tree(main).Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text == id || n.Text.StartsWith(id + " - "));
        }

        static string[] Texts(TreeNode node)
        {
            return node.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
        }
    }
}
