namespace valnelia
{
    using System;
    using System.IO;
    using System.Net;

    /// <summary>
    /// Raised during a download with the bytes written so far and the length the server announced.
    /// </summary>
    public delegate void bytesDownloadedEventHandler(ByteArgs e);

    /// <summary>
    /// Downloads files over HTTP (AutoUpdate's Dropbox update source).
    /// </summary>
    public class webdata
    {
        /// <summary>
        /// Raised on the downloading thread after each block is written.
        /// </summary>
        public static event bytesDownloadedEventHandler bytesDownloaded;

        /// <summary>
        /// Downloads URL into targetFolder/file; false if the request, the transfer or the writing fails.
        /// </summary>
        public static bool downloadFromWeb(string URL, string file, string targetFolder)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(URL);
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (Stream input = response.GetResponseStream())
                using (FileStream output = new FileStream(Path.Combine(targetFolder, file), FileMode.Create))
                {
                    ByteArgs args = new ByteArgs();
                    args.total = (int)response.ContentLength;
                    byte[] buffer = new byte[4096];
                    int read;
                    while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        output.Write(buffer, 0, read);
                        args.downloaded += read;
                        if (bytesDownloaded != null)
                        {
                            bytesDownloaded(args);
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Download of " + URL + " failed: " + ex.Message);
                return false;
            }
        }
    }
}
