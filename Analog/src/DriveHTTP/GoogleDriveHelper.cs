namespace DriveHTTP
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Google.Apis.Download;
    using Google.Apis.Drive.v2;

    /// <summary>
    /// Lists and downloads the files of a Google Drive account (AutoUpdate's fallback update source).
    /// </summary>
    public class GoogleDriveHelper
    {
        /// <summary>
        /// All files of the drive, page by page; search is a Drive query or null for all files.
        /// </summary>
        public static IList<Google.Apis.Drive.v2.Data.File> GetFiles(DriveService service, string search)
        {
            IList<Google.Apis.Drive.v2.Data.File> files = new List<Google.Apis.Drive.v2.Data.File>();
            FilesResource.ListRequest list = service.Files.List();
            list.MaxResults = 1000;
            if (search != null)
            {
                list.Q = search;
            }
            Google.Apis.Drive.v2.Data.FileList page = list.Execute();
            while (page.Items != null)
            {
                foreach (Google.Apis.Drive.v2.Data.File item in page.Items)
                {
                    files.Add(item);
                }
                if (page.NextPageToken == null)
                {
                    break;
                }
                list.PageToken = page.NextPageToken;
                page = list.Execute();
            }
            return files;
        }

        /// <summary>
        /// Downloads file into saveTo; false if it has no content to download or the download fails.
        /// </summary>
        public static bool downloadFile(DriveService service, Google.Apis.Drive.v2.Data.File file, string saveTo)
        {
            if (string.IsNullOrEmpty(file.DownloadUrl))
            {
                Console.WriteLine("File " + file.Title + " has no content to download");
                return false;
            }
            IDownloadProgress progress;
            using (FileStream stream = new FileStream(saveTo, FileMode.Create))
            {
                progress = service.Files.Get(file.Id).Download(stream);
            }
            if (progress.Status != DownloadStatus.Completed)
            {
                Console.WriteLine(progress.Exception);
                return false;
            }
            return true;
        }
    }
}
