using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace QuaviZa.Tests
{
    /// <summary>
    /// All tests are of this one collection, so they run one at a time: they share QuaviZa's static
    /// state (GlobalVar) and the routers' stand-in, which goes down after the last of them.
    /// </summary>
    [CollectionDefinition("QuaviZa")]
    public class QuaviZaCollection : ICollectionFixture<QuaviZaCollection.RoutersDown>
    {
        public sealed class RoutersDown : IDisposable
        {
            public void Dispose()
            {
                Harness.Shell("stubs/router/down.sh");
            }
        }
    }

    /// <summary>
    /// Runs the tests' window work on one UI thread, answers the modal dialogs that the program
    /// opens, and brings up the routers' stand-in (stubs/router/up.sh) with a settings file.
    /// </summary>
    static class Harness
    {
        public const string PcInterface = "qz-pc";
        public const string DefaultPassword = "DEFAULT_PASSWORD_PLACEHOLDER";
        public static readonly string Root = FindRoot();
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        static Harness()
        {
            Thread ui = new Thread(() => { foreach (Action action in work.GetConsumingEnumerable()) action(); });
            ui.IsBackground = true;
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
        }

        static string FindRoot()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(folder, "stubs", "router", "up.sh")))
            {
                folder = Path.GetDirectoryName(folder.TrimEnd('/'));
            }
            return folder;
        }

        public static void Shell(string command)
        {
            Process process = Process.Start(new ProcessStartInfo("bash", "-c \"" + command + "\"")
            {
                WorkingDirectory = Root,
                UseShellExecute = false
            });
            process.WaitForExit();
            Assert.Equal(0, process.ExitCode);
        }

        /// <summary>Starts the routers' stand-in anew with a settings file of tests/routers, or its own.</summary>
        public static void Routers(string settings = null)
        {
            Shell("stubs/router/up.sh " + (settings == null ? "" : "tests/routers/" + settings));
        }

        /// <summary>
        /// Half a second later, another PC on the stand-in's network (MAC 02:AA:00:00:00:01) sends
        /// its own device-info broadcast, so that the routers' replies to it pass the PC's
        /// interface while a job waits for replies of its own.
        /// </summary>
        public static void OtherPcSearches()
        {
            Process.Start(new ProcessStartInfo("python3", "-c \"import socket, time; time.sleep(0.5); " +
                "s = socket.socket(socket.AF_PACKET, socket.SOCK_RAW); s.bind(('" + PcInterface + "', 0)); " +
                "s.send(bytes.fromhex('ffffffffffff02aa00000001890e01000100') + bytes(42))\"") { UseShellExecute = false });
        }

        /// <summary>Runs the action on the UI thread and hands on what it throws.</summary>
        public static void OnUi(Action action)
        {
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try { action(); }
                    catch (Exception e) { error = e; }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        /// <summary>The real main window, loaded, with the stand-in's interface picked unless told not to.</summary>
        public static MainWindow Open(bool pick = true)
        {
            MainWindow window = new MainWindow();
            window.Show();
            if (pick)
            {
                window.cmbBoxNetworkInterfaces.SelectedItem = Interface(window);
            }
            return window;
        }

        public static string Interface(MainWindow window)
        {
            return window.cmbBoxNetworkInterfaces.Items.Cast<string>().Single(line => line.StartsWith(PcInterface + ": "));
        }

        /// <summary>Runs the action while the dialogs it opens get the answers given; returns their messages.</summary>
        public static List<string> Answering(Action action, params Action<Form>[] answers)
        {
            using (Dialogs dialogs = new Dialogs(answers))
            {
                action();
                if (dialogs.Error != null)
                {
                    ExceptionDispatchInfo.Capture(dialogs.Error).Throw();
                }
                return dialogs.Seen;
            }
        }

        public static List<string> Search(MainWindow window, params Action<Form>[] answers)
        {
            return Answering(() => Click(window, "btnSearchRouter"), answers);
        }

        public static void Click(Form form, string button)
        {
            ((Button)form.Controls.Find(button, true)[0]).PerformClick();
        }

        public static void Type(Form form, string box, string text)
        {
            form.Controls.Find(box, true)[0].Text = text;
        }

        public static object Call(object target, string method, params object[] arguments)
        {
            Type type = target as Type ?? target.GetType();
            try
            {
                return type.GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance)
                    .Invoke(target is Type ? null : target, arguments);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>QuaviZa's internal class functions.</summary>
        public static Type Functions
        {
            get { return typeof(MainWindow).Assembly.GetType("QuaviZa.functions"); }
        }

        public static string[] Row(MainWindow window, int index)
        {
            return window.listviewRouter.Items[index].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray();
        }

        public static void DoubleClick(MainWindow window, int row)
        {
            window.listviewRouter.FocusedItem = window.listviewRouter.Items[row];
            Call(window, "listviewRouter_MouseDoubleClick", window.listviewRouter, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
        }
    }

    /// <summary>
    /// Answers each modal dialog that opens while it lives, in turn, from a forms timer: the next
    /// answer given, else it closes the dialog. Seen holds each dialog's message (or title).
    /// </summary>
    sealed class Dialogs : IDisposable
    {
        public readonly List<string> Seen = new List<string>();
        /// <summary>What an answer threw, such as an exception of the program's handler that it pressed.</summary>
        public Exception Error;
        readonly Queue<Action<Form>> answers;
        readonly HashSet<Form> answered = new HashSet<Form>();
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };

        public Dialogs(params Action<Form>[] answers)
        {
            this.answers = new Queue<Action<Form>>(answers);
            timer.Tick += delegate
            {
                foreach (Form form in new ArrayList(Application.OpenForms))
                {
                    if (!form.Modal || !answered.Add(form))
                    {
                        continue;
                    }
                    FieldInfo message = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    Seen.Add(message != null ? (string)message.GetValue(form) : form.Text);
                    // answered after this tick, so that the dialogs that the answer opens are answered too
                    Action<Form> answer = this.answers.Count > 0 ? this.answers.Dequeue() : f => f.Close();
                    form.BeginInvoke((Action)(() =>
                    {
                        try { answer(form); }
                        catch (Exception e) { Error = Error ?? e; form.Close(); }
                    }));
                }
            };
            timer.Start();
        }

        /// <summary>Fills the "Change IP address" dialog, presses "Set new IP address", then closes it.</summary>
        public static Action<Form> ChangeIP(string ip, string mask, string password)
        {
            return form =>
            {
                Harness.Type(form, "txtboxNewIP", ip);
                Harness.Type(form, "txtboxNewSubnet", mask);
                Harness.Type(form, "txtboxPassword", password);
                Harness.Click(form, "btnSetNewIP");
                // an entry that the dialog refuses leaves it open
                form.Close();
            };
        }

        /// <summary>Enters a password in the password dialog and presses Retry.</summary>
        public static Action<Form> Retry(string password)
        {
            return form =>
            {
                Harness.Type(form, "txtPasswordNameLocationRequest", password);
                Harness.Click(form, "btnRetryNameLocationRequest");
            };
        }

        public static void Skip(Form form)
        {
            Harness.Click(form, "btnCancelNameLocationRequest");
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
