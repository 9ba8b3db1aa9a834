/*
 * Copies every file below a source folder into a destination on background threads. Each file is
 * hashed with MD5 while it is copied, then the copy is read back and the two hashes are compared.
 * The caller calls createWorkerThread once per worker, sets Status to IN_PROCESS (nothing here
 * does), then calls BeginOffloadingFiles from the thread that should get reports. Offload checks
 * space and writability, runs the workers and sets the final status. Workers share the file list
 * through an interlocked index, and reports return through the SynchronizationContext captured at
 * the start.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace ShotPut_Pro
{
    /// <summary>
    /// COMPLETE, FAILED and CANCELED all count as finished for processingTaskIsOver. Workers stop
    /// once the status leaves IN_PROCESS, which is how a status set by another thread ends the
    /// copying.
    /// </summary>
    public enum OffloadStatus
    {
        READY_FOR_PROCESSING,
        IN_PROCESS,
        COMPLETE,
        FAILED,
        CANCELED
    }

    public enum OffloadType
    {
        /// <summary>
        /// SINGLE_THREAD_OFFLOAD runs only the first worker created; MULTI_THREAD_OFFLOAD runs all
        /// of them.
        /// </summary>
        SINGLE_THREAD_OFFLOAD,
        MULTI_THREAD_OFFLOAD
    }

    /// <summary>
    /// One file of an offload, as the file details list it.
    /// </summary>
    public class OffloadFile
    {
        /// <summary>
        /// Destination and both checksums stay null until a worker reaches the file. State goes
        /// from Waiting to Copying, then to Verified or Failed.
        /// </summary>
        public string Source { get; set; }
        public string Destination { get; set; }
        public long Size { get; set; }
        public string SourceChecksum { get; set; }
        public string DestinationChecksum { get; set; }
        public string State { get; set; }
    }

    /// <summary>
    /// One verified copy of one source folder into one destination.
    /// </summary>
    public class OffloadInstance
    {
        public delegate void ReportVerificationComplete(OffloadInstance instance);
        public delegate void UpdateOffloadProgress(OffloadInstance instance);
        public delegate bool SufficientOffloadSpace(OffloadInstance instance);

        /// <summary>
        /// sufficientSpaceFunction is called directly on the coordinating thread; the other two go
        /// through Report to the captured context.
        /// </summary>
        public ReportVerificationComplete reportVerificationFunction;
        public UpdateOffloadProgress updateProgressFunction;
        public SufficientOffloadSpace sufficientSpaceFunction;

        /// <summary>
        /// Each thread runs CopyFiles. A Thread can be started only once, so an instance offloads
        /// only once.
        /// </summary>
        private readonly List<Thread> workers = new List<Thread>();
        private readonly StringBuilder log = new StringBuilder();
        /// <summary>
        /// Holds the index of the next file to claim. Interlocked.Increment minus one gives each
        /// worker a distinct index, so no file is copied twice.
        /// </summary>
        private int nextFile;
        /// <summary>
        /// Counts bytes of verified files only. It is touched only through Interlocked, so a 64-bit
        /// value is read whole even in a 32-bit process.
        /// </summary>
        private long bytesCopied;
        private DateTime started;
        /// <summary>
        /// The field is volatile, so a worker sees a failure or cancel set by another thread at its
        /// next loop test.
        /// </summary>
        private volatile OffloadStatus status = OffloadStatus.READY_FOR_PROCESSING;
        // The thread that began the offload (the main window's) receives the reports.
        private SynchronizationContext reportContext;

        public OffloadInstance()
        {
            this.AllFiles = new List<OffloadFile>();
        }

        /// <summary>
        /// Every file below the source is listed recursively up front, which fixes the file list
        /// and SourceByteCount before copying; files added to the source later are not copied.
        /// FullOffloadPath starts as the destination itself.
        /// </summary>
        public OffloadInstance(string source, string destination) : this()
        {
            this.OffloadSource = new DirectoryInfo(source);
            this.OffloadDirectory = new DirectoryInfo(destination);
            this.FullOffloadPath = this.OffloadDirectory;
            // The probe has a fixed name in the destination folder, so a file of that name already
            // there would be overwritten and then deleted.
            this.ProbeFilePath = Path.Combine(destination, "ShotPutPro.probe");

            foreach (FileInfo file in this.OffloadSource.GetFiles("*", SearchOption.AllDirectories))
            {
                this.AllFiles.Add(new OffloadFile { Source = file.FullName, Size = file.Length, State = "Waiting" });
                // Totals use the sizes from this listing, so a file that changes size later keeps
                // its listed size here.
                this.SourceByteCount += file.Length;
            }

            this.AddToLog("Queued {0} files ({1} bytes) of {2} for {3}", this.AllFiles.Count, this.SourceByteCount, source, destination);
        }

        public OffloadStatus Status
        {
            get { return this.status; }
            set { this.status = value; }
        }

        public OffloadType OffloadMode { get; set; }

        public DirectoryInfo OffloadSource { get; private set; }

        public DirectoryInfo OffloadDirectory { get; private set; }

        /// <summary>
        /// The folder below OffloadDirectory that the files go into.
        /// </summary>
        public DirectoryInfo FullOffloadPath { get; set; }

        /// <summary>
        /// The file written into the destination, and removed again, to prove it writable.
        /// </summary>
        public string ProbeFilePath { get; set; }

        public long SourceByteCount { get; private set; }

        public long BytesCopied
        {
            get { return Interlocked.Read(ref this.bytesCopied); }
        }

        public List<OffloadFile> AllFiles { get; private set; }

        public string Log
        {
            get
            {
                lock (this.log)
                {
                    return this.log.ToString();
                }
            }
        }

        public void createWorkerThread()
        {
            this.workers.Add(new Thread(this.CopyFiles) { IsBackground = true });
        }

        public void BeginOffloadingFiles()
        {
            this.started = DateTime.Now;
            // With no current context, a plain SynchronizationContext runs each report
            // synchronously on the thread that sends it.
            this.reportContext = SynchronizationContext.Current ?? new SynchronizationContext();
            // A separate coordinating thread leaves the caller free while Offload waits on the
            // workers.
            new Thread(this.Offload) { IsBackground = true }.Start();
        }

        private void Offload()
        {
            try
            {
                if (this.sufficientSpaceFunction != null && !this.sufficientSpaceFunction(this))
                {
                    throw new IOException(String.Format("Insufficient space for {0} bytes on {1}", this.SourceByteCount, this.OffloadDirectory.FullName));
                }

                // Writing and deleting the probe throws if the destination is missing or not
                // writable. The catch then sets FAILED before any worker starts.
                File.WriteAllText(this.ProbeFilePath, "");
                File.Delete(this.ProbeFilePath);
                this.AddToLog("Destination {0} is writable", this.FullOffloadPath.FullName);

                // With no worker created, nothing is copied: a non-empty source then ends FAILED,
                // and an empty one ends COMPLETE.
                List<Thread> running = this.OffloadMode == OffloadType.MULTI_THREAD_OFFLOAD ? this.workers : this.workers.Take(1).ToList();
                running.ForEach(worker => worker.Start());
                // Every worker starts before any join, so they run in parallel, and Offload waits
                // for all of them before judging the result.
                running.ForEach(worker => worker.Join());

                // A status already moved away from IN_PROCESS, to FAILED by a worker or to
                // CANCELED by another thread, is kept as it is.
                if (this.Status == OffloadStatus.IN_PROCESS)
                {
                    // A file still Waiting also blocks COMPLETE, so any failure, or any file never
                    // reached, gives FAILED.
                    this.Status = this.AllFiles.All(file => file.State == "Verified") ? OffloadStatus.COMPLETE : OffloadStatus.FAILED;
                }
            }
            catch (Exception error)
            {
                this.AddToLog("Offload failed: {0}", error.Message);
                this.Status = OffloadStatus.FAILED;
            }

            // The end is logged and reported once, here, after every worker has returned. The
            // verification report comes before the final progress update.
            this.AddToLog("Offload {0}", this.statusDescription());
            this.Report(this.reportVerificationFunction);
            this.Report(this.updateProgressFunction);
        }

        /// <summary>
        /// A worker: copies the next file of the shared list, reads the copy back and compares the
        /// checksums, until the list is done or the offload is no longer in process.
        /// </summary>
        private void CopyFiles()
        {
            int index;
            // The status is tested before an index is claimed, so a stopped offload claims no more
            // files. With nextFile at 3, Increment returns 4 and the worker takes file 3.
            while (this.Status == OffloadStatus.IN_PROCESS && (index = Interlocked.Increment(ref this.nextFile) - 1) < this.AllFiles.Count)
            {
                OffloadFile file = this.AllFiles[index];
                try
                {
                    // The destination mirrors the source tree: with source C:\Card and file
                    // C:\Card\CLIP\A001.MOV, the relative path is CLIP\A001.MOV. The trim removes
                    // the separator left after the prefix.
                    string relativePath = file.Source.Substring(this.OffloadSource.FullName.Length).TrimStart('/', '\\');
                    file.Destination = Path.Combine(this.FullOffloadPath.FullName, relativePath);
                    // This creates the file's subfolders, and FullOffloadPath itself if it is
                    // missing.
                    Directory.CreateDirectory(Path.GetDirectoryName(file.Destination));
                    file.State = "Copying";

                    // The source hash is computed from the same bytes as they are written, so the
                    // source is read only once.
                    using (MD5 md5 = MD5.Create())
                    using (FileStream input = File.OpenRead(file.Source))
                    using (FileStream output = File.Create(file.Destination))
                    {
                        byte[] buffer = new byte[1 << 20];
                        int read;
                        while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            md5.TransformBlock(buffer, 0, read, null, 0);
                            output.Write(buffer, 0, read);
                        }
                        // The final block of zero bytes completes the hash so that md5.Hash can be
                        // read.
                        md5.TransformFinalBlock(buffer, 0, 0);
                        // BitConverter gives hex pairs joined by dashes, such as 0A-FF, which
                        // become 0AFF.
                        file.SourceChecksum = BitConverter.ToString(md5.Hash).Replace("-", "");
                    }

                    // The copy is reopened after its output stream has closed, so its hash covers
                    // what the file system returns for the written file.
                    using (MD5 md5 = MD5.Create())
                    using (FileStream copy = File.OpenRead(file.Destination))
                    {
                        file.DestinationChecksum = BitConverter.ToString(md5.ComputeHash(copy)).Replace("-", "");
                    }

                    if (file.DestinationChecksum != file.SourceChecksum)
                    {
                        throw new IOException("the copy's checksum differs from the source's");
                    }

                    file.State = "Verified";
                    // Only verified files add to the total, so progress and the time estimate
                    // count only bytes that passed the check.
                    Interlocked.Add(ref this.bytesCopied, file.Size);
                    this.AddToLog("Verified {0} (MD5 {1})", relativePath, file.SourceChecksum);
                }
                catch (Exception error)
                {
                    file.State = "Failed";
                    this.AddToLog("Failed {0}: {1}", file.Source, error.Message);
                    // One failed file stops every worker at its next loop test. Files that other
                    // workers are already copying still finish.
                    this.Status = OffloadStatus.FAILED;
                }

                // Every file, verified or failed, sends a progress report. After a failure the
                // status test in Report drops it.
                this.Report(this.updateProgressFunction, true);
            }
        }

        /// <summary>
        /// Sends a report to the thread that began the offload; a worker's report only while the offload is
        /// in process there, as Offload() alone reports the end.
        /// </summary>
        private void Report(Delegate function, bool onlyInProcess = false)
        {
            if (function != null)
            {
                // Send blocks the worker until the callback has run on the report thread.
                this.reportContext.Send(state =>
                {
                    // The status is tested on the report thread when the report is delivered, not
                    // when it was sent.
                    if (!onlyInProcess || this.Status == OffloadStatus.IN_PROCESS)
                    {
                        // DynamicInvoke passes this instance as the single argument that each
                        // report delegate takes.
                        function.DynamicInvoke(this);
                    }
                }, null);
            }
        }

        /// <summary>
        /// Each line is prefixed with the local time. The lock, also taken by Log, keeps lines from
        /// different threads from interleaving.
        /// </summary>
        private void AddToLog(string format, params object[] args)
        {
            lock (this.log)
            {
                this.log.AppendFormat("{0:yyyy-MM-dd HH:mm:ss}  ", DateTime.Now).AppendFormat(format, args).AppendLine();
            }
        }

        public bool processingTaskHasBegun()
        {
            return this.Status != OffloadStatus.READY_FOR_PROCESSING;
        }

        public bool processingTaskIsOver()
        {
            return this.Status == OffloadStatus.COMPLETE || this.Status == OffloadStatus.FAILED || this.Status == OffloadStatus.CANCELED;
        }

        public string statusDescription()
        {
            switch (this.Status)
            {
                case OffloadStatus.READY_FOR_PROCESSING:
                    return "Ready";
                case OffloadStatus.IN_PROCESS:
                    // The percentage is truncated: 999 of 1000 bytes shows 99%, and an empty
                    // source shows 0%.
                    return String.Format("Offloading {0}%", this.SourceByteCount == 0 ? 0 : this.BytesCopied * 100 / this.SourceByteCount);
                case OffloadStatus.COMPLETE:
                    return "Complete";
                case OffloadStatus.FAILED:
                    return "Failed";
            }
            // Only CANCELED reaches this line.
            return "Canceled";
        }

        /// <summary>
        /// The time left, from the bytes copied so far and the time that took.
        /// </summary>
        public string findEstimatedTime()
        {
            long copied = this.BytesCopied;
            // Outside IN_PROCESS the estimate reads zero time once complete and is blank
            // otherwise.
            if (this.Status != OffloadStatus.IN_PROCESS)
            {
                return this.Status == OffloadStatus.COMPLETE ? "00:00:00" : "";
            }
            if (copied == 0)
            {
                return "Calculating";
            }
            // Elapsed time is scaled by remaining bytes over copied bytes. For 60 s at 250 of 1000
            // bytes, 60 × 750 / 250 = 180 s, shown as 00:03:00. The hh format drops whole days.
            double secondsLeft = (DateTime.Now - this.started).TotalSeconds * (this.SourceByteCount - copied) / copied;
            return TimeSpan.FromSeconds(Math.Round(secondsLeft)).ToString(@"hh\:mm\:ss");
        }

        /// <summary>
        /// Writes the log as an RTF file.
        /// </summary>
        public void SaveLogFileToPath(string path)
        {
            StringBuilder rtf = new StringBuilder(@"{\rtf1\ansi ");
            // Carriage returns are dropped, so each line break written by AppendLine becomes
            // exactly one \par.
            foreach (char c in this.Log.Replace("\r", ""))
            {
                // Backslash and braces are RTF control characters, so each is escaped with a
                // backslash.
                if (c == '\\' || c == '{' || c == '}')
                {
                    rtf.Append('\\').Append(c);
                }
                else if (c == '\n')
                {
                    rtf.Append(@"\par").AppendLine();
                }
                else if (c > 127)
                {
                    rtf.AppendFormat(@"\u{0}?", (short)c);
                }
                else
                {
                    rtf.Append(c);
                }
            }
            // A failed write is recorded in the log itself and not thrown, so the caller sees no
            // exception.
            try
            {
                File.WriteAllText(path, rtf.Append('}').ToString());
            }
            catch (Exception error)
            {
                this.AddToLog("The log could not be saved to {0}: {1}", path, error.Message);
            }
        }
    }
}
