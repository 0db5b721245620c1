/*
 * Checks that a configuration reaches the event logger's active configuration file only when the
 * user agrees. A save followed by Yes copies the saved file there and No leaves it alone; the
 * Activate command copies the opened file; with no file it shows an error and changes nothing.
 * Each test runs inside WithActiveConfiguration, which writes a known active file first and
 * restores the earlier one afterwards, and inside Ui.Run. Answers to message boxes are given
 * before the command that raises them.
 */
using System;
using System.IO;
using TCEVENTCONFIGLib;
using Xunit;

namespace TcEventConfigurator2.Tests
{
    /// <summary>File > Activate, and the activate question after a save: the event logger's active configuration.</summary>
    public class ActivateTests
    {
        static string Active
        {
            get { return EventLoggerStandIn.ActiveConfigurationFile; }
        }

        /// <summary>Runs the body with a known active configuration, and puts back what was there before.</summary>
        static void WithActiveConfiguration(Action body)
        {
            string dir = Path.GetDirectoryName(Active);
            bool hadDir = Directory.Exists(dir);
            // Null records that no active file existed, so the cleanup deletes the test's file
            // instead of writing old bytes back.
            byte[] before = File.Exists(Active) ? File.ReadAllBytes(Active) : null;
            try
            {
                Directory.CreateDirectory(dir);
                // A known content lets the last test prove that a failed activation left the file
                // untouched.
                File.WriteAllText(Active, "<EventConfiguration />");
                body();
            }
            finally
            {
                if (before != null)
                    File.WriteAllBytes(Active, before);
                else
                    File.Delete(Active);
                // The folder is removed only if the test created it and nothing else is in it now.
                if (!hadDir && Directory.GetFileSystemEntries(dir).Length == 0)
                    Directory.Delete(dir);
            }
        }

        [Fact]
        public void SaveThenYesActivatesTheSavedFileAndNoLeavesTheActiveOne()
        {
            string file = Edit.SavedConfiguration("activate-save.xml");
            WithActiveConfiguration(() => Ui.Run(() =>
            {
                Ui.ResetRegistry();
                Main1 main = Ui.Start("nowiz", file);
                Edit.AddSource(main, "Valve", "Ventil");
                // Answers the activate question that the save below asks.
                Ui.Click("Yes");
                Ui.Menu(main, "mSave");
                Assert.Contains("Do you want to activate the configuration in TwinCAT now?", Ui.Shown);
                Assert.Contains("Ventil", File.ReadAllText(file));
                Assert.Equal(File.ReadAllText(file), File.ReadAllText(Active));

                // Snapshot of what Yes activated, compared again after the save answered with No.
                string active = File.ReadAllText(Active);
                Edit.AddSource(main, "Fan", "Lüfter");
                Ui.Click("No");
                Ui.Menu(main, "mSave");
                Assert.Contains("Lüfter", File.ReadAllText(file));
                Assert.Equal(active, File.ReadAllText(Active));
                Assert.True(main.Enabled);
            }));
        }

        [Fact]
        public void ActivateHandsTheOpenedFileToTheEventLogger()
        {
            string file = Edit.SavedConfiguration("activate-open.xml");
            WithActiveConfiguration(() => Ui.Run(() =>
            {
                Ui.ResetRegistry();
                Main1 main = Ui.Start("nowiz");
                Ui.Answer(f => Ui.FileDialog(f, file));
                Ui.Menu(main, "mOpen");
                // Clears the entries left from opening, so that only the activate question remains
                // to compare.
                Ui.Shown.Clear();
                Ui.Click("Yes");
                Ui.Menu(main, "mActivate");
                Assert.Equal(new[] { "Do you want to activate the configuration in TwinCAT now?" }, Ui.Shown);
                Assert.Equal(File.ReadAllText(file), File.ReadAllText(Active));
            }));
        }

        [Fact]
        public void ActivateRightAfterStartWithoutAFileGivesTheErrorAndKeepsTheActiveConfiguration()
        {
            WithActiveConfiguration(() => Ui.Run(() =>
            {
                Ui.ResetRegistry();
                Main1 main = Ui.Start("nowiz");
                // Yes goes to the activate question and OK to the error that follows, so Shown[1]
                // is the error.
                Ui.Click("Yes");
                Ui.Click("OK");
                Ui.Menu(main, "mActivate");
                Assert.Equal(2, Ui.Shown.Count);
                Assert.Contains("does not exist", Ui.Shown[1]);
                Assert.Equal("<EventConfiguration />", File.ReadAllText(Active));
                Assert.True(main.Enabled);
            }));
        }
    }
}
