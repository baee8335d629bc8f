/*
 * Checks MainForm end to end by starting the real program through Launcher and working its
 * controls: the folder screen, unpacking the embedded package, cancel prompts, an unpack error,
 * and starting the unpacked demo. Each test gets a fresh temp folder, made by the field
 * initializer and deleted in Dispose. The constructor clears the saved extract location so one
 * test's run cannot change which screen the next one sees. StartExtracting is the shared first
 * step of most tests. Launcher.Answer is started before the click that shows a dialog, since that
 * click does not return while the dialog stays open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using CymeFen.Properties;
using Ionic.Zip;
using Xunit;

namespace CymeFen.Tests
{
    public class MainFormTests : IDisposable
    {
        // The unpack folder that MainForm names.
        const string DemosFolder = "Telerik UI for WinForms demos";

        /// <summary>
        /// xUnit builds a new instance for each test, so every test unpacks into its own uniquely
        /// named folder.
        /// </summary>
        readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

        public MainFormTests()
        {
            // Settings.Default is shared by every test in the process, so a location saved by an
            // earlier run is cleared here.
            Settings.Default.LastExtractLocation = string.Empty;
        }

        public void Dispose()
        {
            // Recursive, so everything unpacked into the folder goes with it.
            Directory.Delete(this.folder, true);
        }

        /// <summary>
        /// Where the demo executable lands after unpacking, for example
        /// tempFolder/DemosFolder/Examples/Bin.
        /// </summary>
        string DemoBin => Path.Combine(this.folder, DemosFolder, "Examples", "Bin");

        /// <summary>
        /// The demo prints its working directory, so matching this line proves it ran and was
        /// started in DemoBin.
        /// </summary>
        string DemoLine => "Demo application stand-in started in " + this.DemoBin;

        /// <summary>
        /// The same zip the program embeds, so tests compare against exactly what it unpacks; each
        /// read opens a new stream.
        /// </summary>
        static Stream DemoPackage => typeof(MainForm).Assembly.GetManifestResourceStream("CymeFen.QsfAsExe.zip");

        void StartExtracting(MainForm form)
        {
            form.Find<TextBox>("textBox1").Text = this.folder;
            form.Find<Button>("extractButton").PerformClick();
        }

        [Fact]
        public void StartShowsTheFolderScreen()
        {
            Launcher.Run(form =>
            {
                Assert.Equal("Extract to:", form.Find<Label>("label1").Text);
                Assert.Equal(Application.StartupPath, form.Find<TextBox>("textBox1").Text);
                Assert.True(form.Find<Button>("openFolderBrowserButton").Visible);
                Assert.True(form.Find<Button>("extractButton").Visible);
                Assert.True(form.Find<Button>("cancelButton").Visible);
                Assert.False(form.Find<ProgressBar>("customProgressBar1").Visible);
                Assert.False(form.Find<Button>("progressCancelButton").Visible);
                Assert.False(form.Find<Button>("openDemoButton").Visible);
                Assert.NotNull(form.Icon);
                form.Close();
            });
        }

        [Fact]
        public void FolderBrowserFillsTheBoxOnOkAndCancel()
        {
            Launcher.Run(form =>
            {
                var box = form.Find<TextBox>("textBox1");
                foreach (var answer in new[] { "OK", "Cancel" })
                {
                    box.Text = "typed";
                    // The returned task is not awaited; the click below blocks until this answer
                    // closes the folder dialog.
                    Launcher.Answer(answer);
                    form.Find<Button>("openFolderBrowserButton").PerformClick();
                    // The typed text is replaced by StartupPath whether the dialog was answered OK
                    // or Cancel.
                    Assert.Equal(Application.StartupPath, box.Text);
                }
                form.Close();
            });
        }

        [Fact]
        public void CancelClosesTheWindow()
        {
            // Launcher.Run returns only when the message loop ends, so the test passes only if
            // this click closes the window.
            Launcher.Run(form => form.Find<Button>("cancelButton").PerformClick());
        }

        [Fact]
        public void ExtractUnpacksEveryEntryAndOffersTheDemo()
        {
            var labels = new List<string>();
            Launcher.Run(form =>
            {
                var label = form.Find<Label>("label1");
                // The label text changes once per entry while unpacking, so every value is
                // recorded for the check after the run.
                label.TextChanged += (sender, e) => labels.Add(label.Text);
                this.StartExtracting(form);
                Assert.Equal(this.folder, Settings.Default.LastExtractLocation);
                Assert.True(form.Find<ProgressBar>("customProgressBar1").Visible);
                Assert.False(form.Find<Button>("extractButton").Visible);

                // WaitFor pumps messages, letting the background progress and completion reach the
                // form.
                Launcher.WaitFor(() => form.Find<Button>("openDemoButton").Visible);
                Assert.Equal("Completed.", label.Text);
                Assert.Equal(100, form.Find<ProgressBar>("customProgressBar1").Value);
                Assert.False(form.Find<Button>("progressCancelButton").Visible);
                form.Close();
            });
            Assert.Contains("Extracting: README.txt", labels);
            using (var zip = ZipFile.Read(DemoPackage))
            {
                foreach (var entry in zip)
                {
                    Assert.True(File.Exists(Path.Combine(this.folder, DemosFolder, entry.FileName)), entry.FileName);
                }
            }
        }

        [Fact]
        public void ExtractionErrorShowsTheMessageAndBringsBackTheFolderScreen()
        {
            // A plain file takes the demos folder's name, so creating that folder must fail.
            File.WriteAllText(Path.Combine(this.folder, DemosFolder), "a file where the demos folder goes");
            Launcher.Run(form =>
            {
                // Started before Extract because the error dialog may show as soon as unpacking
                // fails.
                var answered = Launcher.Answer("OK");
                this.StartExtracting(form);
                Launcher.WaitFor(() => form.Find<Button>("extractButton").Visible);
                // Result blocks until Answer has found and clicked the dialog.
                Assert.Equal("Error occurred", answered.Result);
                Assert.True(form.Find<TextBox>("textBox1").Visible);
                Assert.False(form.Find<ProgressBar>("customProgressBar1").Visible);
                Assert.False(form.Find<Button>("progressCancelButton").Visible);
                form.Close();
            });
        }

        [Fact]
        public void CancelDuringExtractionAnsweredNoLetsItFinish()
        {
            Launcher.Run(form =>
            {
                this.StartExtracting(form);
                var answered = Launcher.Answer("No");
                form.Find<Button>("progressCancelButton").PerformClick();
                Assert.Equal("Cancel extracting?", answered.Result);
                Launcher.WaitFor(() => form.Find<Button>("openDemoButton").Visible);
                form.Close();
            });
            // Answering No lets unpacking run through, so the demo executable exists.
            Assert.True(File.Exists(Path.Combine(this.DemoBin, "TelerikExamples.exe")));
        }

        [Fact]
        public void CancelDuringExtractionAnsweredYesDeletesWhatWasUnpackedAndCloses()
        {
            string unpacked = Path.Combine(this.folder, DemosFolder);
            Launcher.Run(form =>
            {
                this.StartExtracting(form);
                // Waits without handling the window's messages, so the progress Cancel stays shown.
                Assert.True(SpinWait.SpinUntil(() => Directory.Exists(unpacked) && Directory.GetFileSystemEntries(unpacked).Length > 0, TimeSpan.FromSeconds(30)));
                // Armed only now, after unpacking is known to have started.
                var answered = Launcher.Answer("Yes");
                form.Find<Button>("progressCancelButton").PerformClick();
                Assert.Equal("Cancel extracting?", answered.Result);
            });
            // After Yes the demos folder itself remains, but it is empty.
            Assert.Empty(Directory.GetFileSystemEntries(unpacked));
        }

        [Fact]
        public void OpenDemoStartsTheDemoInItsFolderAndCloses()
        {
            // Standard output goes to a file for the whole run, so the demo's line is captured
            // too.
            Launcher.ExpectChildOutput(this.DemoLine, () => Launcher.Run(form =>
            {
                this.StartExtracting(form);
                Launcher.WaitFor(() => form.Find<Button>("openDemoButton").Visible);
                // No Close here; the test hangs until Run times out unless this click closes the
                // window.
                form.Find<Button>("openDemoButton").PerformClick();
            }));
        }

        [Fact]
        public void LaterStartRunsAnUnpackedDemoAtOnceOrShowsTheFolderScreen()
        {
            // A saved location without an unpacked demo still shows the folder screen.
            Settings.Default.LastExtractLocation = this.folder;
            Launcher.Run(form =>
            {
                Assert.True(form.Find<Button>("extractButton").Visible);
                form.Close();
            });

            using (var zip = ZipFile.Read(DemoPackage))
            {
                zip.ExtractAll(Path.Combine(this.folder, DemosFolder));
            }
            // With the demo unpacked at the saved location, the demo starts and the drive action
            // must never run, since Launcher calls it only once a MainForm is visible.
            Launcher.ExpectChildOutput(this.DemoLine, () => Launcher.Run(form => Assert.True(false, "the folder screen showed")));
        }
    }
}
