// Stand-in for Google.Apis.Drive.v2 (Google Drive, a sign-in and storage service that is not reachable here).
// The drive is a local folder: each file in it is one Drive file, its name is the Id and the Title.
namespace Google.Apis.Drive.v2
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Google.Apis.Download;
    using Google.Apis.Drive.v2.Data;
    using File = Google.Apis.Drive.v2.Data.File;

    /// <summary>
    /// The drive of one signed-in account, kept in Folder.
    /// </summary>
    public class DriveService
    {
        public DriveService(string folder)
        {
            this.Folder = folder;
            this.Files = new FilesResource(this);
        }

        public string Folder { get; private set; }

        public FilesResource Files { get; private set; }
    }

    /// <summary>
    /// The "files" collection: List() pages through the folder, Get(id).Download(stream) copies one file.
    /// </summary>
    public class FilesResource
    {
        private readonly DriveService service;

        public FilesResource(DriveService service)
        {
            this.service = service;
        }

        public ListRequest List()
        {
            return new ListRequest(this.service);
        }

        public GetRequest Get(string fileId)
        {
            return new GetRequest(this.service, fileId);
        }

        public class ListRequest
        {
            private readonly DriveService service;

            public ListRequest(DriveService service)
            {
                this.service = service;
            }

            public int? MaxResults { get; set; }

            public string PageToken { get; set; }

            /// <summary>
            /// Search query; the stand-in has no search and refuses one.
            /// </summary>
            public string Q { get; set; }

            /// <summary>
            /// One page of files by name; NextPageToken is the index of the next page's first file.
            /// A missing folder is an empty drive.
            /// </summary>
            public FileList Execute()
            {
                if (this.Q != null)
                {
                    throw new NotSupportedException("The stand-in drive has no search (Q).");
                }
                string[] paths = Directory.Exists(this.service.Folder) ? Directory.GetFiles(this.service.Folder) : new string[0];
                Array.Sort(paths, StringComparer.Ordinal);
                int start = (this.PageToken == null) ? 0 : int.Parse(this.PageToken);
                int end = Math.Min(paths.Length, start + (this.MaxResults ?? 100));
                FileList list = new FileList();
                list.Items = new List<File>();
                for (int i = start; i < end; i++)
                {
                    File file = new File();
                    file.Id = Path.GetFileName(paths[i]);
                    file.Title = file.Id;
                    file.MimeType = "application/octet-stream";
                    file.FileSize = new FileInfo(paths[i]).Length;
                    file.DownloadUrl = new Uri(Path.GetFullPath(paths[i])).AbsoluteUri;
                    list.Items.Add(file);
                }
                list.NextPageToken = (end < paths.Length) ? end.ToString() : null;
                return list;
            }
        }

        public class GetRequest
        {
            private readonly DriveService service;
            private readonly string fileId;

            public GetRequest(DriveService service, string fileId)
            {
                this.service = service;
                this.fileId = fileId;
            }

            /// <summary>
            /// Copies the file's content into stream; a failure is reported in the progress, not thrown.
            /// </summary>
            public IDownloadProgress Download(Stream stream)
            {
                DownloadProgress progress = new DownloadProgress();
                try
                {
                    using (FileStream input = new FileStream(Path.Combine(this.service.Folder, this.fileId), FileMode.Open, FileAccess.Read))
                    {
                        input.CopyTo(stream);
                        progress.BytesDownloaded = input.Length;
                    }
                    progress.Status = DownloadStatus.Completed;
                }
                catch (Exception ex)
                {
                    progress.Status = DownloadStatus.Failed;
                    progress.Exception = ex;
                }
                return progress;
            }
        }
    }
}

namespace Google.Apis.Drive.v2.Data
{
    using System.Collections.Generic;

    public class File
    {
        public string Id { get; set; }

        public string Title { get; set; }

        public string MimeType { get; set; }

        public long? FileSize { get; set; }

        public string DownloadUrl { get; set; }
    }

    public class FileList
    {
        public IList<File> Items { get; set; }

        public string NextPageToken { get; set; }
    }
}

namespace Google.Apis.Download
{
    using System;

    public enum DownloadStatus { NotStarted, Downloading, Completed, Failed }

    public interface IDownloadProgress
    {
        DownloadStatus Status { get; }

        long BytesDownloaded { get; }

        Exception Exception { get; }
    }

    internal class DownloadProgress : IDownloadProgress
    {
        public DownloadStatus Status { get; set; }

        public long BytesDownloaded { get; set; }

        public Exception Exception { get; set; }
    }
}
