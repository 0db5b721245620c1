/*
 * Tests File > Merge by opening configuration A and merging B into it, then reads the result
 * directly through main.cfg.Base. FileA and FileB write fixed XML to temporary files, and OpenA
 * resets the stored settings, opens A without the wizard and clears Shown so that Asked counts
 * only questions raised by the merge. Going by the counts asserted, a question comes for each
 * source and each event id found in both files, and for each message language they share with
 * different text. Each reply (Merge, Skip, Overwrite, the close box or Always) sets how much of B
 * is taken at that level.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TCEVENTCONFIGLib;
using Xunit;

namespace TcEventConfigurator2.Tests
{
    /// <summary>File > Merge: a file merged into the open configuration, conflicts answered in FrmMergeAction.</summary>
    public class MergeTests
    {
        /// <summary>A: source 100 "Motor" with event 1 (Hot, a doc link) and event 3 (Stalled).</summary>
        static string FileA()
        {
            // A has one source, two events and one doc link, so the failed merge expects the
            // counts 1, 2, 1.
            string file = Ui.TempFile("merge-a.xml");
            File.WriteAllText(file,
                "<EventConfiguration>" +
                "<Source Id=\"100\"><Name LangId=\"1033\">Motor</Name>" +
                "<Event Id=\"1\" Class=\"2\" Priority=\"3\" MustConfirm=\"1\"><Message LangId=\"1033\">Hot</Message>" +
                "<DocLink Name=\"manual\"><Url LangId=\"1033\">http://example.invalid/m</Url></DocLink></Event>" +
                "<Event Id=\"3\" Class=\"0\" Priority=\"0\" MustConfirm=\"0\"><Message LangId=\"1033\">Stalled</Message></Event></Source>" +
                "</EventConfiguration>");
            return file;
        }

        /// <summary>
        /// B: a new source 200 with two events; source 100 with a German name, event 1 in English
        /// (other text) and German, a new event 2 and event 3 (other text).
        /// </summary>
        static string FileB()
        {
            // Only source 100 and its events 1 and 3 clash with A; source 200, event 2, the German
            // name and event 1's German message are additions that need no question.
            string file = Ui.TempFile("merge-b.xml");
            File.WriteAllText(file,
                "<EventConfiguration>" +
                "<Source Id=\"200\"><Name LangId=\"1033\">Pump</Name><OtherId>201</OtherId>" +
                "<Event Id=\"1\" Class=\"0\" Priority=\"0\" MustConfirm=\"0\"><Message LangId=\"1033\">Dry</Message></Event>" +
                "<Event Id=\"2\" Class=\"1\" Priority=\"1\" MustConfirm=\"0\"><Message LangId=\"1033\">Leak</Message><Message LangId=\"1031\">Leck</Message>" +
                "<DocLink Name=\"sheet\"><Url LangId=\"1033\">http://example.invalid/p</Url></DocLink></Event></Source>" +
                "<Source Id=\"100\"><Name LangId=\"1031\">Antrieb</Name>" +
                "<Event Id=\"1\" Class=\"2\" Priority=\"3\" MustConfirm=\"1\"><Message LangId=\"1033\">Warm</Message><Message LangId=\"1031\">Heiß</Message></Event>" +
                "<Event Id=\"2\" Class=\"0\" Priority=\"0\" MustConfirm=\"0\"><Message LangId=\"1033\">Cold</Message></Event>" +
                "<Event Id=\"3\" Class=\"0\" Priority=\"0\" MustConfirm=\"0\"><Message LangId=\"1033\">Blocked</Message></Event></Source>" +
                "</EventConfiguration>");
            return file;
        }

        static Main1 OpenA()
        {
            Ui.ResetRegistry();
            Main1 main = Ui.Start("nowiz", FileA());
            // Clearing Shown after the open makes Asked count only the questions of the merge.
            Ui.Shown.Clear();
            return main;
        }

        /// <summary>File > Merge of the file; answers queues the replies to the questions that follow.</summary>
        static void Merge(Main1 main, string file, Action answers)
        {
            // The file dialog reply goes in first, then the conflict replies in the order the
            // questions come.
            Ui.Answer(f => Ui.FileDialog(f, file));
            answers();
            Ui.Menu(main, "mMerge");
        }

        /// <summary>
        /// Passed with a reply so that checkAlways is ticked before the button is pressed.
        /// </summary>
        static Action<Form> Always = f => Ui.Get<CheckBox>(f, "checkAlways").Checked = true;

        /// <summary>How many times FrmMergeAction asked.</summary>
        static int Asked()
        {
            return Ui.Shown.Count(s => s == "Merge");
        }

        static IEvtCfgSource Source(Main1 main, int id)
        {
            return main.cfg.Base.GetSource(id);
        }

        static string Msg(Main1 main, int sourceId, int eventId, int lcid)
        {
            // A missing event gives null from GetEvent, so the call on it throws and is caught; a
            // missing event or language therefore shows up as null.
            try { return Source(main, sourceId).GetEvent(eventId).get_MsgString(lcid); }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// Merge on source 100 and event 1 joins their parts: the German texts come in, Skip keeps
        /// A's English "Hot", and closing event 3's window keeps "Stalled" just as Skip would.
        /// </summary>
        [Fact]
        public void MergeAddsNewSourcesEventsAndLanguagesAndKeepsTheOwnTexts()
        {
            Ui.Run(() =>
            {
                Main1 main = OpenA();
                Merge(main, FileB(), () =>
                {
                    Ui.Click("Merge");          // source 100
                    Ui.Click("Merge");          // event 1 of source 100
                    Ui.Click("Skip");           // its English message
                    Ui.Answer(f => { f.Close(); return true; });   // event 3, closed with the close box
                });
                // Four questions: source 100, its event 1, that event's English message, and event
                // 3.
                Assert.Equal(4, Asked());

                IEvtCfgSource pump = Source(main, 200);
                Assert.Equal("Pump", pump.get_Name(1033));
                // The whole new source comes in, with its other id 201, both events, the German
                // message and the doc link.
                Assert.Equal(new[] { 201 }, pump.OtherIDs);
                Assert.Equal(2, pump.EventCount);
                Assert.Equal("Leck", Msg(main, 200, 2, 1031));
                Assert.Equal("http://example.invalid/p", pump.GetEvent(2).GetDocLink("sheet").get_Link(1033));

                IEvtCfgSource motor = Source(main, 100);
                Assert.Equal("Motor", motor.get_Name(1033));
                Assert.Equal("Antrieb", motor.get_Name(1031));
                Assert.Equal(3, motor.EventCount);
                Assert.Equal("Hot", Msg(main, 100, 1, 1033));
                Assert.Equal("Heiß", Msg(main, 100, 1, 1031));
                // A's doc link on event 1 survives, since B's event 1 has none.
                Assert.Equal("http://example.invalid/m", motor.GetEvent(1).GetDocLink("manual").get_Link(1033));
                Assert.Equal("Cold", Msg(main, 100, 2, 1033));
                Assert.Equal("Stalled", Msg(main, 100, 3, 1033));

                Assert.Equal(2, Edit.Tree(main).Nodes[0].Nodes.Count);
                Assert.True(main.Enabled);

                // 2 sources, 5 events (two from 200, three in 100) and 2 doc links.
                Assert.Equal(new[] { "2", "5", "2" }, Edit.Counts(main));
                Ui.Get<ToolStripMenuItem>(main, "mFile").ShowDropDown();
                Ui.Click("No");                 // activate
                Ui.Menu(main, "mSave");
                Ui.Get<ToolStripMenuItem>(main, "mFile").HideDropDown();
                // Save writes into A's file, so a text that only B had now appears there.
                Assert.Contains("Leck", File.ReadAllText(Ui.TempFile("merge-a.xml")));
            });
        }

        /// <summary>
        /// Skip on source 100 takes nothing from B for it but still adds source 200; Overwrite
        /// replaces source 100 with B's version; Merge followed by Skip with Always keeps A's
        /// events yet adds the new event 2.
        /// </summary>
        [Fact]
        public void SkipKeepsTheSourceOverwriteReplacesItAndAlwaysAsksNoMore()
        {
            Ui.Run(() =>
            {
                Main1 main = OpenA();
                Merge(main, FileB(), () => Ui.Click("Skip"));
                Assert.Equal(1, Asked());
                Assert.Equal("Hot", Msg(main, 100, 1, 1033));
                Assert.Null(Msg(main, 100, 1, 1031));
                // Skip also keeps B's new event 2 out of source 100.
                Assert.Null(Source(main, 100).GetEvent(2));
                Assert.Equal("Stalled", Msg(main, 100, 3, 1033));
                Assert.Equal(2, Source(main, 200).EventCount);

                Ui.Click("No");                 // save the merged configuration
                Ui.Menu(main, "mNew");
                // A is opened again by path so each part of the test starts from the same
                // configuration.
                Ui.Call(main, "menuOpen_Click", FileA(), EventArgs.Empty);
                Ui.Pump();
                Ui.Shown.Clear();
                Merge(main, FileB(), () => Ui.Click("Overwrite"));
                // Overwrite on the source settles its events too, so no further question comes.
                Assert.Equal(1, Asked());
                Assert.Equal("Antrieb", Source(main, 100).get_Name(1031));
                Assert.Equal("Warm", Msg(main, 100, 1, 1033));
                Assert.Equal("Blocked", Msg(main, 100, 3, 1033));
                // No doc link is left on event 1, which shows the source was replaced rather than
                // merged.
                Assert.Equal(0, Source(main, 100).GetEvent(1).DocLinkCount);

                Ui.Click("No");                 // save the merged configuration
                Ui.Menu(main, "mNew");
                Ui.Call(main, "menuOpen_Click", FileA(), EventArgs.Empty);
                Ui.Pump();
                Ui.Shown.Clear();
                Merge(main, FileB(), () =>
                {
                    Ui.Click("Merge");              // source 100
                    Ui.Click("Skip", Always);       // event 1, and every further event of source 100
                });
                // Only source 100 and event 1 are asked; Always settles event 3 without a
                // question.
                Assert.Equal(2, Asked());
                Assert.Equal("Hot", Msg(main, 100, 1, 1033));
                Assert.Null(Msg(main, 100, 1, 1031));
                Assert.Equal("Cold", Msg(main, 100, 2, 1033));
                Assert.Equal("Stalled", Msg(main, 100, 3, 1033));
            });
        }

        [Fact]
        public void AFileThatIsNoConfigurationGivesTheErrorAndKeepsTheConfiguration()
        {
            string notes = Ui.TempFile("merge-notes.xml");
            File.WriteAllText(notes, "<notes>no configuration</notes>");
            Ui.Run(() =>
            {
                Main1 main = OpenA();
                Merge(main, notes, () => Ui.Click("OK"));
                Assert.Contains(Ui.Shown, s => s.Contains("The file is invalid or could not be loaded"));
                // B never came in: the only source is still A's, with its texts and counts
                // unchanged, and the window is enabled again.
                Assert.Single(main.cfg.Base.EnumSources());
                Assert.Equal("Hot", Msg(main, 100, 1, 1033));
                Assert.Equal(2, Source(main, 100).EventCount);
                Assert.Equal(new[] { "1", "2", "1" }, Edit.Counts(main));
                Assert.True(main.Enabled);
            });
        }
    }
}
