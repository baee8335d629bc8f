/*
 * Extracts a zip embedded as a resource into a subfolder of the chosen folder on a
 * BackgroundWorker, then offers to start the extracted executable. If a saved location already
 * holds that executable, OnLoad starts it and closes the form before any worker handlers are
 * attached. The Extract button saves the location, swaps in the progress controls and passes the
 * resource stream to worker_DoWork. That method extracts one entry at a time under a lock on
 * extractedFiles and records each top-level name. The progress Cancel button sets pauseWork, asks
 * for confirmation, then cancels the worker and deletes the recorded items while holding the same
 * lock.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Ionic.Zip;
using CymeFen.Properties;

namespace CymeFen
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Volatile so the worker thread's wait loop sees changes made on the UI thread. It stays
        /// true while the cancel confirmation is open, which holds extraction between entries.
        /// </summary>
        private volatile bool pauseWork;
        /// <summary>
        /// Holds full paths of extracted top-level files. It is also the lock object that
        /// extraction and cancel cleanup share.
        /// </summary>
        private HashSet<string> extractedFiles = new HashSet<string>();
        /// <summary>
        /// Holds top-level folders under the unpack directory. Cleanup deletes them recursively,
        /// which also removes every nested entry.
        /// </summary>
        private HashSet<string> extractedFolders = new HashSet<string>();
        private BackgroundWorker worker = new BackgroundWorker();

        public MainForm()
        {
            this.InitializeComponent();
            this.Icon = CymeFen.Properties.Resources.WinFormsIcon;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // When a previous run saved a location and the executable is still there, the demo
            // starts at once and the rest of the setup is skipped.
            if (Settings.Default.LastExtractLocation != string.Empty)
            {
                string examplesMainExe = Path.Combine(Settings.Default.LastExtractLocation, @"Telerik UI for WinForms demos\Examples\Bin\TelerikExamples.exe");
                if (File.Exists(examplesMainExe))
                {
                    this.StartDemoapp(examplesMainExe);
                    return;
                }
            }

            this.customProgressBar1.Visible = false;
            this.progressCancelButton.Visible = false;
            this.openDemoButton.Visible = false;

            // worker_DoWork and openDemoButton_Click read the dialog's SelectedPath, not the text
            // box, so the two start out equal here.
            this.folderBrowserDialog1.SelectedPath = this.textBox1.Text = Application.StartupPath;

            this.worker.WorkerReportsProgress = true;
            this.worker.ProgressChanged += worker_ProgressChanged;

            this.worker.WorkerSupportsCancellation = true;
            this.worker.RunWorkerCompleted += worker_RunWorkerCompleted;

            this.worker.DoWork += worker_DoWork;
        }

        #region UI handlers

        private void openFolderBrowserButton_Click(object sender, EventArgs e)
        {
            this.folderBrowserDialog1.ShowDialog();
            // The path is copied back even if the dialog is dismissed, which leaves the previous
            // path in place.
            this.textBox1.Text = folderBrowserDialog1.SelectedPath;
        }

        private void extractButton_Click(object sender, EventArgs e)
        {
            // Copies any typed path into the dialog, because the worker reads the target folder
            // from there. The path is saved so the next launch can start the demo directly.
            this.folderBrowserDialog1.SelectedPath = this.textBox1.Text;
            Settings.Default.LastExtractLocation = this.textBox1.Text;
            Settings.Default.Save();

            this.ShowProgress();

            Stream zipFileContent = Assembly.GetExecutingAssembly().GetManifestResourceStream(@"CymeFen.QsfAsExe.zip");
            this.worker.RunWorkerAsync(zipFileContent);
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void progressCancelButton_Click(object sender, EventArgs e)
        {
            // Pausing before the message box stops extraction between entries while the user
            // decides. Answering No clears the flag so the loop resumes.
            this.pauseWork = true;
            if (MessageBox.Show("Are you sure you want to cancel the extracting process", "Cancel extracting?", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // CancelAsync only sets CancellationPending. The lock waits for the entry in
                // progress, and the worker's next check inside the lock then sees the flag and
                // stops.
                this.worker.CancelAsync();
                lock (this.extractedFiles)
                {
                    this.DeleteExtractedFilesAndFolders();
                }
                this.Close();
            }
            this.pauseWork = false;
        }

        private void openDemoButton_Click(object sender, EventArgs e)
        {
            var examplesMainExe = Path.Combine(this.folderBrowserDialog1.SelectedPath, @"Telerik UI for WinForms demos\Examples\Bin\TelerikExamples.exe");
            this.StartDemoapp(examplesMainExe);
        }
        #endregion

        #region Background worker

        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // After a cancel, reports still queued are dropped so they do not overwrite the bar
            // that cleanup is counting down.
            if (this.worker.CancellationPending)
            {
                return;
            }

            this.customProgressBar1.Value = e.ProgressPercentage;
            // UserState carries the file name of the entry just extracted.
            this.label1.Text = "Extracting: " + e.UserState.ToString();

            // Only the last entry reports 100. The Open Demo button sits where the progress Cancel
            // button was, so this swap replaces one with the other.
            if (customProgressBar1.Value == 100)
            {
                label1.Text = "Completed.";
                progressCancelButton.Visible = false;
                openDemoButton.Visible = true;
            }
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Cancelled and failed runs, including extraction errors, return to the folder
            // selection controls.
            if (e.Error != null)
            {
                MessageBox.Show("Extracting failed." + Environment.NewLine + Environment.NewLine + "Error details: " + e.Error.Message, "Error occurred");
            }
            // A cancel from an I/O error in worker_DoWork also arrives here as Cancelled and
            // restores the folder controls.
            if (e.Cancelled || e.Error != null)
            {
                this.HideProgress();
            }
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            string unpackDirectory = this.folderBrowserDialog1.SelectedPath + "\\Telerik UI for WinForms demos";
            Stream zipToUnpack = (Stream)e.Argument;

            if (this.worker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            using (ZipFile zip1 = Ionic.Zip.ZipFile.Read(zipToUnpack))
            {
                int progress = 0;

                for (int i = 0; i < zip1.Count; i++)
                {
                    // Waits here while the cancel confirmation is open.
                    while (this.pauseWork) { }

                    try
                    {
                        // Cancel cleanup takes the same lock, so it waits for the entry being
                        // extracted and finds it recorded, and no entry starts after it.
                        lock (this.extractedFiles)
                        {
                            if (this.worker.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }

                            // Existing files at the target are overwritten without prompting.
                            zip1[i].Extract(unpackDirectory, Ionic.Zip.ExtractExistingFileAction.OverwriteSilently);

                            this.SaveForDeletion(zip1[i].FileName, unpackDirectory);
                        }

                        // For example, 4 entries give progress 0, 25 and 50, and then 100 for the
                        // last entry. Forcing 100 lets worker_ProgressChanged detect completion,
                        // since the formula alone would stop at 75.
                        progress = i == zip1.Count - 1 ? 100 : ((int)(i * 100.0 / zip1.Count));

                        this.worker.ReportProgress(progress, Path.GetFileName(zip1[i].FileName));
                    }
                    catch (IOException ex)
                    {
                        MessageBox.Show("Try extracting in another directory." + Environment.NewLine + Environment.NewLine + "Error details: " + ex.Message, "Error occurred");
                        e.Cancel = true;
                        this.worker.CancelAsync();
                        return;
                    }
                    catch (UnauthorizedAccessException ex)
                    {
                        MessageBox.Show("Are you sure demo application isn't already running?" + Environment.NewLine + Environment.NewLine + "Error details: " + ex.Message, "Error occurred");
                        e.Cancel = true;
                        this.worker.CancelAsync();
                        return;
                    }
                }
            }
        }

        #endregion


        #region helper methods

        private void DeleteExtractedFilesAndFolders()
        {
            this.Cursor = Cursors.WaitCursor;

            this.label1.Text = "Cleaning up extracted files...";
            // Cleanup runs on the UI thread, so DoEvents lets the label and bar repaint between
            // deletions.
            Application.DoEvents();
            int extractedCount = this.extractedFolders.Count + this.extractedFiles.Count;
            // Spreads the current bar value over the items. For example, Value 60 with 5 items
            // gives a step of 12. With no items the step is 0, which avoids division by zero.
            int step = extractedCount == 0 ? 0 : this.customProgressBar1.Value / extractedCount;
            foreach (var folder in this.extractedFolders)
            {
                if (Directory.Exists(folder))
                {
                    Directory.Delete(folder, true);

                    // Prevents a negative Value, which ProgressBar rejects with an exception. With
                    // integer steps the bar may stop slightly above zero.
                    if (this.customProgressBar1.Value - step >= 0)
                    {
                        this.customProgressBar1.Value -= step;
                    }
                    Application.DoEvents();
                }
            }

            foreach (var file in this.extractedFiles)
            {
                if (File.Exists(file))
                {
                    File.Delete(file);

                    if (this.customProgressBar1.Value - step >= 0)
                    {
                        this.customProgressBar1.Value -= step;
                    }
                    Application.DoEvents();
                }
            }

            this.Cursor = Cursors.Default;
        }

        private void StartDemoapp(string examplesExe)
        {
            // Uses the executable's own folder as the working directory so it can locate files
            // beside it.
            Process.Start(new ProcessStartInfo()
            {
                ErrorDialog = true,
                FileName = examplesExe,
                WorkingDirectory = Path.GetDirectoryName(examplesExe),
                UseShellExecute = false,
                WindowStyle = ProcessWindowStyle.Normal,
            });

            // Closes the form and ends the message loop, so this application exits once the demo
            // is launched.
            this.Close();
            Application.Exit();
        }

        private void SaveForDeletion(string fileName, string unpackDirectory)
        {
            // Zip entry names use forward slashes. A name such as "Examples/Bin/a.exe" records the
            // unpack directory plus "\Examples" once, so deleting that folder covers every entry
            // beneath it.
            if (fileName.Contains("/"))
            {
                string newFolderName = fileName.Substring(0, fileName.IndexOf("/"));
                if (!extractedFiles.Contains(unpackDirectory + "\\" + newFolderName))
                {
                    this.extractedFolders.Add(unpackDirectory + "\\" + newFolderName);
                }
            }
            else if (!this.extractedFiles.Contains(unpackDirectory + "\\" + fileName))
            {
                this.extractedFiles.Add(unpackDirectory + "\\" + fileName);
            }
        }

        /// <summary>
        /// ShowProgress and HideProgress toggle the same six controls in opposite directions and
        /// leave the Open Demo button unchanged.
        /// </summary>
        private void ShowProgress()
        {
            this.textBox1.Visible = false;
            this.openFolderBrowserButton.Visible = false;
            this.extractButton.Visible = false;
            this.cancelButton.Visible = false;
            this.customProgressBar1.Visible = true;
            this.progressCancelButton.Visible = true;
        }

        private void HideProgress()
        {
            this.textBox1.Visible = true;
            this.openFolderBrowserButton.Visible = true;
            this.extractButton.Visible = true;
            this.cancelButton.Visible = true;
            this.customProgressBar1.Visible = false;
            this.progressCancelButton.Visible = false;
        }

        #endregion
    }
}
