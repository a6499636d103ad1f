using Ionic.Zip;
using System.IO.Compression;
using System.Security.Cryptography;

namespace UpdateServer
{
    /// <summary>
    /// Handler signatures for download or copy completion and progress events.
    /// </summary>
    public delegate void DownloadOrCopyDataCompletedEventHandler(object sender, DownloadOrCopyProgressCompletedArgs args);
    public delegate void DownloadOrCopyProgressChangedEventHandler(object sender, DownloadOrCopyProgressChangedArgs args);
}
