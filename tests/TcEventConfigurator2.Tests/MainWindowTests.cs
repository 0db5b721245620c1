/*
 * Drives the main window through its menus and start-up arguments, then checks the title, the
 * status-bar counts, the editor tree and the files written. Each window test runs inside Ui.Run
 * and starts with Ui.ResetRegistry, so settings stored by an earlier test cannot change what
 * appears at start. Replies to message boxes and file dialogs are set up before the call that
 * shows them. One test instead launches the built program under mono as a separate process with a
 * HOME of its own, and answers its message box with keystrokes sent through xdotool.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TcEventConfigurator2.Tests
{
    /// <summary>Start, About, New, Open, Save and the unsaved-changes question.</summary>
    public class MainWindowTests
    {
        /// <summary>
        /// With no arguments the wizard appears during Start, so the Cancel reply has to be in
        /// place before Start is called; with "nowiz" nothing may be shown at all.
        /// </summary>
        [Fact]
        public void StartShowsTheMainWindowAndTheWizardUnlessNowiz()
        {
            Ui.Run(() =>
            {
                // The reset keeps the show-on-startup setting at its default, because an earlier
                // test that unticked it would otherwise keep the wizard from appearing.
                Ui.ResetRegistry();
                Ui.Click("Cancel");
                Main1 main = Ui.Start(new string[0]);
                Assert.Contains("New Event Wizard", Ui.Shown);
                Assert.Equal("Event Configurator - Default", main.Text);
                Assert.Equal("0", Ui.Get<StatusBar>(main, "statusBar1").Panels[1].Text);
                Assert.True(Ui.Get<Control>(main, "axEvtCfgEditor1").Visible);
                main.Dispose();

                // Clearing Shown here makes the empty check below cover only the second start.
                Ui.Shown.Clear();
                Ui.Start("nowiz");
                Assert.Empty(Ui.Shown);
            });
        }

        [Fact]
        public void WithoutTheRegistryKeyTheErrorIsShownAndTheProgramEnds()
        {
            // A fresh HOME gives mono an empty registry, so the program starts without its key.
            string home = Path.Combine(Path.GetTempPath(), "evtcfg-nokey");
            Directory.CreateDirectory(home);
            // The quotes keep a space in the base directory from splitting the path into two
            // arguments.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TcEventConfigurator2.exe") + "\"");
            start.UseShellExecute = false;
            // Environment variables can be set only when UseShellExecute is false.
            start.EnvironmentVariables["HOME"] = home;
            using (Process program = Process.Start(start))
            {
                // With --sync, xdotool waits until a window titled exactly "Event Configurator"
                // exists; the first window id in its output is the one used.
                string window = Run("xdotool", "search --sync --name \"^Event Configurator$\"").Split('\n')[0];
                // The program has to still be running while its error is on screen.
                Assert.False(program.HasExited);
                // Return is sent up to ten times, each after a wait of up to two seconds, so a key
                // that arrives before the box has focus is sent again; the program gets about 20
                // seconds in all to exit.
                for (int i = 0; i < 10 && !program.WaitForExit(2000); i++)
                    Run("xdotool", "windowfocus --sync " + window + " key Return");
                Assert.True(program.HasExited);
                // Ending after the error still has to give exit code 0.
                Assert.Equal(0, program.ExitCode);
            }
            // Ending on the missing key must not create that key in the mono registry under the
            // test HOME.
            Assert.False(Directory.Exists(Path.Combine(home, ".mono", "registry", "CurrentUser", "software", "privalix", "tceventconfig")));
        }

        /// <summary>
        /// Reads all of standard output before waiting, so a full pipe cannot stall the tool; the
        /// test fails if the tool runs longer than 20 seconds, and the output comes back trimmed.
        /// </summary>
        static string Run(string file, string args)
        {
            ProcessStartInfo start = new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process p = Process.Start(start))
            {
                string output = p.StandardOutput.ReadToEnd();
                Assert.True(p.WaitForExit(20000));
                return output.Trim();
            }
        }

        [Fact]
        public void AboutOpensAndClosesWithOk()
        {
            Ui.Run(() =>
            {
                Ui.ResetRegistry();
                Main1 main = Ui.Start("nowiz");
                // Shown is cleared after start so the single entry counted is the About box.
                Ui.Shown.Clear();
                Ui.Click("OK");
                Ui.Menu(main, "mAbout");
                Assert.Single(Ui.Shown);
                // After OK no About form may remain among the open forms.
                Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is About);
            });
        }

        /// <summary>
        /// In these tests the three counts follow sources, events and doc links: two sources with
        /// one event each, plus one link, read 2, 2, 1 after reopening.
        /// </summary>
        [Fact]
        public void SaveAsWritesTheConfigurationAndOpenBringsItBack()
        {
            Ui.Run(() =>
            {
                Ui.ResetRegistry();
                Main1 main = Ui.Start("nowiz");
                Edit.AddSource(main, "Motor", "Antrieb");
                Edit.AddEventWithMessages(main, "Overheated", "Überhitzt");
                Edit.AddDocLinkWithUrl(main, "http://example.invalid/motor");
                Edit.AddSource(main, "Pump", "Pumpe");
                Edit.AddEventWithMessages(main, "Dry run", "Trockenlauf");
                string file = Ui.TempFile("saveas.xml");
                // Deleting first makes the read below check only what this Save As wrote.
                File.Delete(file);

                Ui.Answer(f => Ui.FileDialog(f, file));
                Ui.Click("No");
                Ui.Menu(main, "mSaveAs");
                // After Save As the title shows the saved path and no longer "Default".
                Assert.Equal("Event Configurator - " + file, main.Text);
                string xml = File.ReadAllText(file);
                // The German texts with umlauts must come through unchanged in the written XML.
                foreach (string text in new[] { "Motor", "Antrieb", "Pump", "Pumpe", "Overheated", "Überhitzt", "Trockenlauf", "http://example.invalid/motor" })
                    Assert.Contains(text, xml);

                Ui.Menu(main, "mNew");
                Assert.Equal(new[] { "0", "0", "0" }, Edit.Counts(main));
                // After New, the root node of the tree has no source nodes left.
                Assert.Empty(Edit.Tree(main).Nodes[0].Nodes);

                Ui.Answer(f => Ui.FileDialog(f, file));
                Ui.Menu(main, "mOpen");
                Assert.Equal(new[] { "2", "2", "1" }, Edit.Counts(main));
                Assert.Equal(2, Edit.Tree(main).Nodes[0].Nodes.Count);
                // Opening a file puts its path first in the recent list.
                Assert.Equal(file, Ui.Get<ToolStripMenuItem>(main, "mRecent").DropDownItems[0].Text);
                Assert.Equal("Event Configurator - " + file, main.Text);
            });
        }

        [Fact]
        public void OpenFromTheCommandLineAndTheRecentList()
        {
            // This saved configuration holds two sources, two events and one doc link, as the 2,
            // 2, 1 counts show.
            string file = Edit.SavedConfiguration("recent.xml");
            Ui.Run(() =>
            {
                Ui.ResetRegistry();
                // A path given after "nowiz" is opened at start.
                Main1 main = Ui.Start("nowiz", file);
                Assert.Equal(new[] { "2", "2", "1" }, Edit.Counts(main));
                Ui.Menu(main, "mNew");
                Assert.Equal(new[] { "0", "0", "0" }, Edit.Counts(main));

                // The first recent entry loads the file again without any file dialog.
                Ui.Get<ToolStripMenuItem>(main, "mRecent").DropDownItems[0].PerformClick();
                Ui.Pump();
                Assert.Equal(new[] { "2", "2", "1" }, Edit.Counts(main));
                Assert.Equal("Event Configurator - " + file, main.Text);
            });
        }

        [Fact]
        public void AFileThatIsNoConfigurationGivesTheErrorAndKeepsTheConfiguration()
        {
            string file = Ui.TempFile("notes.xml");
            File.WriteAllText(file, "<notes>no configuration</notes>");
            Ui.Run(() =>
            {
                Ui.ResetRegistry();
                Main1 main = Ui.Start("nowiz");
                Edit.AddSource(main, "Motor", "Antrieb");
                Ui.Shown.Clear();
                // No answers the unsaved-changes question raised by the added source; OK closes
                // the load error.
                Ui.Click("No");
                Ui.Click("OK");
                // The path is passed as the sender of menuOpen_Click, so no file dialog needs a
                // reply.
                Ui.Call(main, "menuOpen_Click", file, EventArgs.Empty);
                Ui.Pump();
                Assert.Contains(Ui.Shown, s => s.Contains("The file is invalid or could not be loaded"));
                // The unsaved source is still there after the failed load, and the window is
                // enabled again.
                Assert.Equal(new[] { "1", "0", "0" }, Edit.Counts(main));
                Assert.True(main.Enabled);
            });
        }

        [Fact]
        public void UnsavedChangesAskBeforeNewAndExit()
        {
            string file = Edit.SavedConfiguration("unsaved.xml");
            Ui.Run(() =>
            {
                Ui.ResetRegistry();
                Main1 main = Ui.Start("nowiz", file);
                Edit.AddSource(main, "Valve", "Ventil");
                // A change adds "*" after the dash in the title.
                Assert.StartsWith("Event Configurator - *", main.Text);

                Ui.Click("Cancel");
                Ui.Menu(main, "mNew");
                // Cancel stops New: the file's two sources plus Valve still give 3.
                Assert.Equal("3", Edit.Counts(main)[0]);

                Ui.Click("Yes");
                Ui.Menu(main, "mNew");
                Assert.Equal("0", Edit.Counts(main)[0]);
                // Yes saved to the file the configuration was opened from before New cleared it.
                Assert.Contains("Ventil", File.ReadAllText(file));

                Edit.AddSource(main, "Gate", "Tor");
                Ui.Click("Cancel");
                Ui.Menu(main, "mExit");
                // Cancel on exit leaves the window open.
                Assert.True(main.Visible);
                string exit = Ui.TempFile("unsaved-exit.xml");
                File.Delete(exit);
                Ui.Click("Yes");
                // After New the configuration has no file name, so Yes needs a save dialog, which
                // is answered with the exit path.
                Ui.Answer(f => Ui.FileDialog(f, exit));
                Ui.Menu(main, "mExit");
                Assert.Contains("Tor", File.ReadAllText(exit));
                // Either a disposed or a hidden window counts as closed.
                Assert.True(main.IsDisposed || !main.Visible);
            });
        }

        /// <summary>
        /// Here the save dialog gets no reply, which the test name calls cancelled; New must then
        /// not run, so Valve stays.
        /// </summary>
        [Fact]
        public void YesWithACancelledSaveDialogCancelsAndALaterSaveAsOnlySaves()
        {
            string file = Ui.TempFile("cancelled.xml");
            File.Delete(file);
            Ui.Run(() =>
            {
                Ui.ResetRegistry();
                Main1 main = Ui.Start("nowiz");
                Edit.AddSource(main, "Valve", "Ventil");
                Ui.Click("Yes");
                Ui.Menu(main, "mNew");
                Assert.Equal("1", Edit.Counts(main)[0]);

                Ui.Answer(f => Ui.FileDialog(f, file));
                Ui.Click("No");
                Ui.Menu(main, "mSaveAs");
                // Save As writes the file but, unlike Yes before New, leaves the configuration
                // loaded.
                Assert.Contains("Ventil", File.ReadAllText(file));
                Assert.Equal("1", Edit.Counts(main)[0]);
            });
        }
    }
}
