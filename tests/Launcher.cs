using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace CymeFen.Tests
{
    /// <summary>
    /// Starts the program through its own entry point and drives its window. Every start runs on
    /// one thread, since Mono's Windows Forms hands BackgroundWorker events to the first UI thread.
    /// </summary>
    static class Launcher
    {
        static readonly BlockingCollection<Action> starts = new BlockingCollection<Action>();

        static Launcher()
        {
            var thread = new Thread(() =>
            {
                foreach (var start in starts.GetConsumingEnumerable())
                {
                    start();
                }
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        /// <summary>
        /// Runs Program.Main; <paramref name="drive"/> runs on the UI thread once the window shows.
        /// Returns when the program's message loop has ended.
        /// </summary>
        public static void Run(Action<MainForm> drive)
        {
            Exception failure = null;
            var ended = new ManualResetEventSlim();
            starts.Add(() =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (sender, e) =>
                {
                    // A window closed while loading stays listed under Mono, hidden.
                    var form = Application.OpenForms.OfType<MainForm>().FirstOrDefault(f => f.Visible);
                    if (form == null)
                    {
                        return;
                    }
                    timer.Stop();
                    try
                    {
                        drive(form);
                    }
                    catch (Exception ex)
                    {
                        failure = ex;
                        form.Close();
                    }
                };
                timer.Start();
                try
                {
                    typeof(MainForm).Assembly.EntryPoint.Invoke(null, null);
                }
                catch (Exception ex)
                {
                    failure = failure ?? ex;
                }
                timer.Dispose();
                ended.Set();
            });
            Assert.True(ended.Wait(TimeSpan.FromSeconds(60)), "the window did not close");
            if (failure != null)
            {
                throw new Exception("driving the window failed", failure);
            }
        }

        public static T Find<T>(this Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Clicks the button of the next dialog that shows, from whichever thread shows it. The task
        /// gives the dialog's caption.
        /// </summary>
        public static Task<string> Answer(string buttonText)
        {
            var answered = new TaskCompletionSource<string>();
            new Thread(() =>
            {
                for (int tries = 0; tries < 300; tries++)
                {
                    Thread.Sleep(100);
                    foreach (var dialog in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        var button = dialog.Controls.OfType<Button>().FirstOrDefault(b => b.Text == buttonText);
                        if (button != null && dialog.Visible && !(dialog is MainForm))
                        {
                            answered.SetResult(dialog.Text);
                            dialog.Invoke((Action)button.PerformClick);
                            return;
                        }
                    }
                }
                answered.SetException(new TimeoutException("no dialog with " + buttonText));
            }) { IsBackground = true }.Start();
            return answered.Task;
        }

        [DllImport("libc")]
        static extern int dup(int fd);

        [DllImport("libc")]
        static extern int dup2(int fd, int fd2);

        [DllImport("libc")]
        static extern int close(int fd);

        /// <summary>
        /// Runs <paramref name="start"/> with standard output going to a file, so that a program it
        /// starts writes there too, and waits for that program's <paramref name="line"/>.
        /// </summary>
        public static void ExpectChildOutput(string line, Action start)
        {
            string file = Path.GetTempFileName();
            using (var output = new FileStream(file, FileMode.Append))
            {
                int saved = dup(1);
                dup2((int)output.SafeFileHandle.DangerousGetHandle(), 1);
                try
                {
                    start();
                }
                finally
                {
                    dup2(saved, 1);
                    close(saved);
                }
            }
            SpinWait.SpinUntil(() => File.ReadAllText(file).Contains(line), TimeSpan.FromSeconds(30));
            Assert.Contains(line, File.ReadAllText(file));
            File.Delete(file);
        }

        /// <summary>Waits until <paramref name="condition"/> holds, letting the window handle its messages.</summary>
        public static void WaitFor(Func<bool> condition)
        {
            for (int tries = 0; tries < 300 && !condition(); tries++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            Assert.True(condition());
        }
    }
}
