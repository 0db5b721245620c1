using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TcEventConfigurator2;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TcEventConfigurator2.Tests
{
    /// <summary>
    /// Runs the program's forms on a thread of their own with a Windows Forms message queue, and
    /// answers the modal dialogs they open as a user would, by clicking their buttons.
    /// </summary>
    static class Ui
    {
        public const string KeyPath = "SOFTWARE\\Privalix\\TcEventConfig";
        static readonly Queue<Func<Form, bool>> answers = new Queue<Func<Form, bool>>();
        public static readonly List<string> Shown = new List<string>();
        /// <summary>The dialogs whose answers run: a timer tick during an answer leaves them alone.</summary>
        static readonly HashSet<Form> answering = new HashSet<Form>();

        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        static Thread thread;

        /// <summary>
        /// Runs the body on the one thread that holds every window of the tests: Mono's Windows
        /// Forms posts to the thread that first used it.
        /// </summary>
        public static void Run(Action body)
        {
            if (thread == null)
            {
                thread = new Thread(() =>
                {
                    SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                    foreach (Action a in work.GetConsumingEnumerable())
                        a();
                });
                thread.IsBackground = true;
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
            }
            Exception error = null;
            Shown.Clear();
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                work.Add(() =>
                {
                    ThreadExceptionEventHandler thrown = (s, e) => { if (error == null) error = e.Exception; };
                    Application.ThreadException += thrown;
                    System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
                    timer.Tick += (s, e) => Respond();
                    timer.Start();
                    try { body(); }
                    catch (Exception ex) { if (error == null) error = ex; }
                    finally
                    {
                        Application.ThreadException -= thrown;
                        timer.Stop();
                        answers.Clear();
                        foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                        {
                            Set(f, "changestatus", false);
                            f.Dispose();
                        }
                        done.Set();
                    }
                });
                done.WaitOne();
            }
            if (error != null)
                throw new Exception(error.ToString(), error);
        }

        /// <summary>A fresh settings key, as the installer leaves it.</summary>
        public static void ResetRegistry()
        {
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(KeyPath, false);
            Microsoft.Win32.Registry.CurrentUser.CreateSubKey(KeyPath).Close();
        }

        public static Main1 Start(params string[] args)
        {
            Main1 main = new Main1(args);
            main.Show();
            Pump();
            return main;
        }

        public static void Pump()
        {
            for (int i = 0; i < 10; i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>Presses the keys (xdotool's names) on the active window and runs a message loop
        /// for a while: Mono hands keys to shortcuts and dialog keys in the loop of Application.Run,
        /// not in DoEvents.</summary>
        public static void Key(string keys)
        {
            Xdotool("key " + keys);
        }

        /// <summary>Clicks the mouse button (1 left, 3 right) at the point of the control and runs a
        /// message loop as Key does.</summary>
        public static void Mouse(Control c, System.Drawing.Point p, int button)
        {
            p = c.PointToScreen(p);
            Xdotool("mousemove " + p.X + " " + p.Y + " click " + button);
        }

        static void Xdotool(string command)
        {
            System.Diagnostics.Process.Start("xdotool", command).WaitForExit();
            ApplicationContext loop = new ApplicationContext();
            using (System.Windows.Forms.Timer stop = new System.Windows.Forms.Timer { Interval = 500 })
            {
                stop.Tick += (s, e) => loop.ExitThread();
                stop.Start();
                Application.Run(loop);
            }
        }

        /// <summary>The next modal dialog is handed to act, which returns false when it could not answer.</summary>
        public static void Answer(Func<Form, bool> act)
        {
            answers.Enqueue(act);
        }

        /// <summary>The next modal dialog is answered with the button of that text.</summary>
        public static void Click(string button, Action<Form> fill = null)
        {
            Answer(f =>
            {
                if (fill != null) fill(f);
                return Press(f, button);
            });
        }

        static void Respond()
        {
            Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !answering.Contains(f));
            if (modal == null)
                return;
            Shown.Add(DialogText(modal));
            if (answers.Count == 0)
            {
                if (!Press(modal, "Cancel"))
                    modal.DialogResult = DialogResult.Cancel;
                return;
            }
            // A dialog that the answer opens gets its answer from a timer of its own: Mono ticks
            // no timer again while this one's handler runs.
            System.Windows.Forms.Timer nested = new System.Windows.Forms.Timer { Interval = 50 };
            nested.Tick += (s, e) => Respond();
            nested.Start();
            bool answered;
            answering.Add(modal);
            try { answered = answers.Dequeue()(modal); }
            finally { nested.Dispose(); answering.Remove(modal); }
            if (!answered)
            {
                Shown.Add("unanswered");
                modal.DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>The text of a message box, or the title of another dialog.</summary>
        public static string DialogText(Form f)
        {
            FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return text != null ? (string)text.GetValue(f) : f.Text;
        }

        public static bool Press(Control root, string text)
        {
            Button b = All<Button>(root).FirstOrDefault(x => x.Text.Replace("&", "") == text && x.Visible);
            if (b == null)
                return false;
            b.PerformClick();
            return true;
        }

        /// <summary>Types the path into an open or save file dialog and confirms it.</summary>
        public static bool FileDialog(Form f, string path)
        {
            ComboBox name = All<ComboBox>(f).FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
            if (name == null)
                return false;
            name.Text = path;
            return Press(f, "Open") || Press(f, "Save");
        }

        public static IEnumerable<T> All<T>(Control root) where T : Control
        {
            foreach (Control c in root.Controls)
            {
                if (c is T)
                    yield return (T)c;
                foreach (T x in All<T>(c))
                    yield return x;
            }
        }

        public static T Get<T>(object o, string name)
        {
            return (T)Field(o.GetType(), name).GetValue(o);
        }

        public static void Set(object o, string name, object value)
        {
            FieldInfo f = Field(o.GetType(), name);
            if (f != null)
                f.SetValue(o, value);
        }

        static FieldInfo Field(Type t, string name)
        {
            for (; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null)
                    return f;
            }
            return null;
        }

        public static object Call(object o, string name, params object[] args)
        {
            MethodInfo m = o.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .First(x => x.Name == name && x.GetParameters().Length == args.Length);
            try { return m.Invoke(o, args); }
            catch (TargetInvocationException ex) { throw ex.InnerException; }
        }

        /// <summary>Runs a menu command's click handler as the menu item does.</summary>
        public static void Menu(Main1 main, string item)
        {
            Get<ToolStripMenuItem>(main, item).PerformClick();
            Pump();
        }

        public static string TempFile(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "evtcfg-tests");
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }
    }
}
