using System.IO;
using System.Windows.Forms;

namespace TcEventConfigurator2.Tests
{
    /// <summary>Edits a configuration through the main window's commands, as a user does.</summary>
    static class Edit
    {
        /// <summary>Edit > Add source, then two names with the source panel's Add button.</summary>
        public static void AddSource(Main1 main, string english, string german)
        {
            Ui.Menu(main, "mAddSource");
            AddName(main, "1033", english);
            AddName(main, "1031", german);
        }

        public static void AddName(Main1 main, string lang, string name)
        {
            Ui.Get<TextBox>(main, "AddNameLangid").Text = lang;
            Ui.Get<TextBox>(main, "AddNameName").Text = name;
            Ui.Get<Button>(main, "AddNameButton").PerformClick();
            Ui.Pump();
        }

        /// <summary>Edit > Add event, then Add message in 1033 and 1031 through the language dialog.</summary>
        public static void AddEventWithMessages(Main1 main, string english, string german)
        {
            Ui.Menu(main, "mAddEvent");
            AddMessage(main, "1033 - English", english);
            AddMessage(main, "1031 - German", german);
        }

        public static void AddMessage(Main1 main, string language, string text)
        {
            Ui.Click("OK", f =>
            {
                Ui.Get<ComboBox>(f, "langbox").Text = language;
                Ui.Get<TextBox>(f, "text").Text = text;
            });
            Ui.Menu(main, "mAddMessage");
        }

        /// <summary>Edit > Add doc link, then a URL in 1033 with the doc-link panel's Add button.</summary>
        public static void AddDocLinkWithUrl(Main1 main, string url)
        {
            Ui.Menu(main, "mAddDoklink");
            Ui.Get<TextBox>(main, "AddDoklinkLangid").Text = "1033";
            Ui.Get<TextBox>(main, "AddDoklinkText").Text = url;
            Ui.Get<Button>(main, "AddDoklinkButton").PerformClick();
            Ui.Pump();
        }

        /// <summary>The status bar's counts of sources, events and doc links.</summary>
        public static string[] Counts(Main1 main)
        {
            StatusBar bar = Ui.Get<StatusBar>(main, "statusBar1");
            return new[] { bar.Panels[1].Text, bar.Panels[2].Text, bar.Panels[3].Text };
        }

        public static TreeView Tree(Main1 main)
        {
            Ui.Pump();
            foreach (TreeView t in Ui.All<TreeView>(Ui.Get<Control>(main, "axEvtCfgEditor1")))
                return t;
            return null;
        }

        /// <summary>A file with sources 100 (one event with a doc link) and 200 (one event).</summary>
        public static string SavedConfiguration(string name)
        {
            string file = Ui.TempFile(name);
            File.WriteAllText(file,
                "<EventConfiguration>" +
                "<Source Id=\"100\"><Name LangId=\"1033\">Motor</Name><Name LangId=\"1031\">Antrieb</Name>" +
                "<Event Id=\"1\" Class=\"2\" Priority=\"3\" MustConfirm=\"1\"><Message LangId=\"1033\">Hot</Message><Message LangId=\"1031\">Heiß</Message>" +
                "<DocLink Name=\"manual\"><Url LangId=\"1033\">http://example.invalid/m</Url></DocLink></Event></Source>" +
                "<Source Id=\"200\"><Name LangId=\"1033\">Pump</Name>" +
                "<Event Id=\"1\" Class=\"0\" Priority=\"0\" MustConfirm=\"0\"><Message LangId=\"1033\">Dry</Message></Event></Source>" +
                "</EventConfiguration>");
            return file;
        }
    }
}
