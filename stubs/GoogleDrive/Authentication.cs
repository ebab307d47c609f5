// Stand-in for DriveHTTP.Authentication, the Google service-account sign-in (over HTTP, with a .p12 key).
// There is no sign-in here: the account's drive is the folder "GoogleDrive" beside the key file.
namespace DriveHTTP
{
    using System.IO;
    using Google.Apis.Drive.v2;

    public static class Authentication
    {
        /// <summary>
        /// The drive of the service account whose key is keyFilePath (the key itself is not read).
        /// </summary>
        public static DriveService AuthenticateServiceAccount(string serviceAccountEmail, string keyFilePath)
        {
            string folder = Path.GetDirectoryName(keyFilePath.Replace('\\', '/'));
            return new DriveService(Path.Combine(folder, "GoogleDrive"));
        }
    }
}
