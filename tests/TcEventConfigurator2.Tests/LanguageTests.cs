/*
 * Tests of the Language menu. Picking German or English asks to restart, saves the file, stores
 * the choice as "Language" under Ui.KeyPath in the current user's registry, and starts a new
 * instance with the same "nowiz" and file arguments. A stored "1031" makes a newly started window
 * show German texts. Each test runs inside WithCultures, which puts the thread cultures and the
 * settings key back so that the next test starts from a fresh key whatever was stored. Restarted
 * spots the new instance through /proc, ends it and returns its arguments. Dialog answers are set
 * up with Ui.Click, Ui.Answer or Press before the action that opens the dialog.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace TcEventConfigurator2.Tests
{
    /// <summary>Language > German / English: the stored choice, the restart and the German texts.</summary>
    public class LanguageTests
    {
        [Fact]
        public void GermanSavesAndRestartsTheProgramWithoutTheWizardOnTheSameFile()
        {
            string file = Edit.SavedConfiguration("language-restart.xml");
            Ui.Run(() => WithCultures(() =>
            {
                Ui.ResetRegistry();
                Main1 main = Ui.Start("nowiz", file);
                Edit.AddSource(main, "Valve", "Ventil");
                // Shown is cleared so that Shown[0] is the restart question. Two dialogs are then
                // answered Yes in turn, and the file holding "Ventil" afterwards shows that the
                // unsaved source was written.
                Ui.Shown.Clear();
                Ui.Click("Yes");
                Ui.Click("Yes");
                string[] args = Restarted(file, () => Ui.Menu(main, "germanToolStripMenuItem"));
                Assert.Equal("The program must be restarted to change the language. Restart now?", Ui.Shown[0]);
                Assert.Contains("Ventil", File.ReadAllText(file));
                Assert.Equal("1031", Key().GetValue("Language"));
                // The old window is either disposed or hidden once the restart has been started.
                Assert.True(main.IsDisposed || !main.Visible);
                Assert.Equal(new[] { "nowiz", file }, args);
            }));
        }

        [Fact]
        public void TheGermanChoiceGivesGermanTextsAndEnglishBringsEnglishBack()
        {
            string file = Edit.SavedConfiguration("language-texts.xml");
            Ui.Run(() => WithCultures(() =>
            {
                Ui.ResetRegistry();
                // The language is stored before Start, so this instance comes up in German.
                Key().SetValue("Language", "1031");
                Main1 main = Ui.Start("nowiz", file);
                Assert.Equal("&Datei", Ui.Get<ToolStripMenuItem>(main, "mFile").Text);
                Assert.Equal("&Englisch", Ui.Get<ToolStripMenuItem>(main, "englishToolStripMenuItem").Text);
                Assert.Equal("Hinzufügen", Ui.Get<Button>(main, "AddNameButton").Text);
                Assert.Equal("Quelle", Ui.Get<ToolBar>(main, "toolBar1").Buttons.Cast<ToolBarButton>().First(b => b.ToolTipText == "Quelle hinzufügen").Text);
                DataGridColumnStyle[] names = Columns(main, "dataGridName");
                Assert.Equal(new[] { "Sprach-ID", "Name" }, names.Select(c => c.HeaderText));
                // Only the header texts are translated: MappingName stays "Name", the data column
                // the grids bind to.
                Assert.Equal("Name", names[1].MappingName);
                Assert.Equal("Name", Columns(main, "dataGridDok")[1].MappingName);

                Edit.AddSource(main, "Valve", "Ventil");
                Ui.Click("Cancel");
                Ui.Menu(main, "mNew");
                Assert.Contains("Die Konfiguration wurde geändert. Möchten Sie die Änderungen speichern?", Ui.Shown);
                Ui.Click("Abbrechen");
                Ui.Menu(main, "mWizard");
                Assert.Contains("Assistent für neue Ereignisse", Ui.Shown);

                Ui.Shown.Clear();
                // Each Press answers one dialog with whichever of its two labels that dialog
                // shows, so the answers work whatever language the dialog is in.
                Press("Yes", "Ja");
                Press("No", "Nein");
                string[] args = Restarted(file, () => Ui.Menu(main, "englishToolStripMenuItem"));
                Assert.Equal("Zum Wechseln der Sprache muss das Programm neu gestartet werden. Jetzt neu starten?", Ui.Shown[0]);
                Assert.Equal("1033", Key().GetValue("Language"));
                Assert.Equal(new[] { "nowiz", file }, args);

                // A new window in the same process reads the stored 1033 and shows English texts
                // again.
                Main1 english = Ui.Start("nowiz", file);
                Assert.Equal("&File", Ui.Get<ToolStripMenuItem>(english, "mFile").Text);
                Assert.Equal(new[] { "Language ID", "Name" }, Columns(english, "dataGridName").Select(c => c.HeaderText));
            }));
        }

        [Fact]
        public void AFileSavedInGermanOpensInEnglishAndTheOtherWayRound()
        {
            string german = Ui.TempFile("language-saved-de.xml");
            string english = Ui.TempFile("language-saved-en.xml");
            Ui.Run(() => WithCultures(() =>
            {
                Ui.ResetRegistry();
                foreach (string[] run in new[] { new[] { "1031", german }, new[] { "1033", english } })
                {
                    Key().SetValue("Language", run[0]);
                    // The target file is deleted first, so File.Exists proves that Save As wrote
                    // it in this run.
                    File.Delete(run[1]);
                    Main1 main = Ui.Start("nowiz");
                    Edit.AddSource(main, "Motor", "Antrieb");
                    Edit.AddEventWithMessages(main, "Overheated", "Überhitzt");
                    Ui.Answer(f => Ui.FileDialog(f, run[1]));
                    Press("No", "Nein");
                    Ui.Menu(main, "mSaveAs");
                    Assert.True(File.Exists(run[1]));
                    main.Dispose();
                }
                // The languages are swapped: the file saved in German opens in English and the
                // other way round. The counts and tree texts must match in both cases.
                foreach (string[] run in new[] { new[] { "1033", german }, new[] { "1031", english } })
                {
                    Key().SetValue("Language", run[0]);
                    Main1 main = Ui.Start("nowiz", run[1]);
                    Assert.Equal(new[] { "1", "1", "0" }, Edit.Counts(main));
                    TreeNode source = Edit.Tree(main).Nodes[0].Nodes[0];
                    Assert.Equal(new[] { "1033: Motor", "1031: Antrieb" }, source.Nodes.Cast<TreeNode>().Take(2).Select(n => n.Text));
                    TreeNode messages = source.Nodes[2].Nodes[0].Nodes[0];
                    Assert.Equal(new[] { "1033: Overheated", "1031: Überhitzt" }, messages.Nodes.Cast<TreeNode>().Select(n => n.Text));
                    main.Dispose();
                }
            }));
        }

        /// <summary>The next dialog is answered with the first of these buttons it has.</summary>
        static void Press(params string[] buttons)
        {
            // Ui.Press reports whether it found the button, and Any stops at the first one found,
            // so at most one button is pressed.
            Ui.Answer(f => buttons.Any(b => Ui.Press(f, b)));
        }

        static Microsoft.Win32.RegistryKey Key()
        {
            // The key is opened writable so that tests can store a language before starting the
            // program.
            return Microsoft.Win32.Registry.CurrentUser.OpenSubKey(Ui.KeyPath, true);
        }

        static DataGridColumnStyle[] Columns(Main1 main, string grid)
        {
            return Ui.Get<DataGrid>(main, grid).TableStyles[0].GridColumnStyles.Cast<DataGridColumnStyle>().ToArray();
        }

        /// <summary>Runs the body and gives the thread back its cultures and a fresh settings key.</summary>
        static void WithCultures(Action body)
        {
            // Both cultures are saved before the body runs, so they can be restored even when it
            // throws.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            CultureInfo ui = Thread.CurrentThread.CurrentUICulture;
            try { body(); }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = ui;
                // Resetting the key in finally stops a stored language from reaching the next
                // test, even when this one fails.
                Ui.ResetRegistry();
            }
        }

        /// <summary>
        /// Runs the action and gives the arguments of the program instance it starts on the file,
        /// which is then ended; null when none starts. Under the test host the instance is the
        /// host's executable (Application.ExecutablePath), which ends soon by itself, so the
        /// processes are watched while the action runs.
        /// </summary>
        static string[] Restarted(string file, Action action)
        {
            // Only the file name of the executable is compared, because a command line may carry
            // it with or without a path.
            string exe = Path.GetFileName(Application.ExecutablePath);
            string[] found = null;
            Thread watch = new Thread(() =>
            {
                Stopwatch clock = Stopwatch.StartNew();
                // The scan repeats until an instance is found or 10 seconds pass. found is written
                // on this thread and read only after Join.
                while (found == null && clock.ElapsedMilliseconds < 10000)
                {
                    foreach (string dir in Directory.GetDirectories("/proc"))
                    {
                        int pid;
                        string[] args;
                        // Only the numeric directories under /proc belong to processes.
                        if (!int.TryParse(Path.GetFileName(dir), out pid))
                            continue;
                        // cmdline holds the arguments separated by NUL characters. A process that
                        // ends during the read is skipped.
                        try { args = File.ReadAllText(Path.Combine(dir, "cmdline")).Split(new[] { '\0' }, StringSplitOptions.RemoveEmptyEntries); }
                        catch (Exception) { continue; }
                        int at = Array.FindIndex(args, a => Path.GetFileName(a) == exe);
                        // A process matches only when it runs the same executable and its
                        // arguments include both "nowiz" and this file.
                        if (at < 0 || !args.Contains("nowiz") || !args.Contains(file))
                            continue;
                        // Killing can fail when the instance has already exited, which is ignored.
                        try { Process.GetProcessById(pid).Kill(); }
                        catch (Exception) { }
                        // Only the arguments after the executable are returned, for example {
                        // "nowiz", file }.
                        found = args.Skip(at + 1).ToArray();
                        break;
                    }
                    Thread.Sleep(2);
                }
            });
            watch.Start();
            action();
            // The action may return before the instance appears, so Join waits for the scan, for
            // up to 10 seconds.
            watch.Join();
            return found;
        }
    }
}
