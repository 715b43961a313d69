namespace LanvoLia.Model
{
    /// <summary>
    /// the result of the last check or update
    /// </summary>
    public static class UpdateStatus
    {
        public enum UpdateResult
        {
            NewVersionAvailable,
            NewVersionUnavailable,
            InternetConnFail,
            DownloadFileFailed,
            UpdateSuccess,
        };

        public static UpdateResult Result;
    }
}
