/*
 * Loads a whole file into memory, either from a local drive path or over the web, and reports
 * progress and the final bytes through the same two events. DownloadOrCopyDataAsyncInitialize must
 * run first: it picks the mode and, for web addresses, creates and wires the WebClient that
 * DownloadOrCopyDataAsyncBegin uses.
 */
using System.Net;
using System.Threading;

namespace UpdateServer
{
    public class DownloadOrCopyProgressChangedArgs : System.EventArgs
    {   
        public long BytesReceived { get; private set; }
        public DownloadOrCopyProgressChangedArgs(long BytesReceived)
        {
            this.BytesReceived = BytesReceived;
        }
    }
    public class DownloadOrCopyProgressCompletedArgs : System.EventArgs
    {
        public byte[] Result { get; private set; }

        public DownloadOrCopyProgressCompletedArgs(byte[] result)
        {
            Result = result;
        }
    }
    public class FileDownloaderAndCopier
    {
        public event DownloadOrCopyProgressChangedEventHandler DownloadOrCopyProgressChanged;

        public event DownloadOrCopyDataCompletedEventHandler DownloadOrCopyDataCompleted;
        WebClient wClient;

        public void DownloadOrCopyDataAsyncBegin()
        {
            if (isCopy)
            {
                // Copy mode reads 1 MiB chunks on a new thread, so both events are raised on that
                // thread. Progress carries the running total, not the chunk size.
                new Thread(() => 
                {
                    System.IO.FileStream fs = new System.IO.FileStream(address, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    System.IO.MemoryStream ms = new System.IO.MemoryStream();
                    while (true)
                    {
                        byte[] b = new byte[1024 * 1024];
                        int r = fs.Read(b, 0, b.Length);
                        if (r <= 0)
                            break;
                        ms.Write(b, 0, r);
                        DownloadOrCopyProgressChanged?.Invoke(this, new DownloadOrCopyProgressChangedArgs(ms.Length));
                    }
                    fs.Close();
                    DownloadOrCopyDataCompleted?.Invoke(this, new DownloadOrCopyProgressCompletedArgs(ms.ToArray()));
                }).Start();
            }
            else
            {
                wClient.DownloadDataAsync(new System.Uri(address));
            }
        }
        string address = "";
        bool finished = false;
        bool isCopy = false;
        public void DownloadOrCopyDataAsyncInitialize(string address, string tempDir)
        {
            this.address = address;
            // A colon as the second character marks a drive path such as 'C:\pkg.zip', which is
            // copied; any other address is downloaded. An address shorter than two characters
            // throws here.
            if (address[1] == ':')
            {
                isCopy = true;
            }
            else
            {
                isCopy = false;
                wClient = new WebClient();
                // The WebClient is passed on as sender, so in web mode handlers see it rather than
                // this object.
                wClient.DownloadProgressChanged += (sender, e) => DownloadOrCopyProgressChanged?.Invoke(sender, new DownloadOrCopyProgressChangedArgs(e.BytesReceived));
                wClient.DownloadDataCompleted += (sender, e) => DownloadOrCopyDataCompleted?.Invoke(sender, new DownloadOrCopyProgressCompletedArgs(e.Result));
            }
        }
    }
}
