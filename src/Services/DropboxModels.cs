using SQLite;

namespace SecureShare.Mobile.Services
{
    /// <summary>
    /// Represents a Dropbox account stored in local SQLite.
    /// </summary>
    public class DropboxAccount
    {
        /// <summary>
        /// AccountId is the primary key, so saving an account again with the same id refers to the
        /// existing row.
        /// </summary>
        [PrimaryKey]
        public string AccountId { get; set; } = "";
        public string DisplayName { get; set; } = "";
        /// <summary>
        /// Holds the long-lived refresh token returned by the offline sign-in flow.
        /// </summary>
        public string RefreshToken { get; set; } = "";
    }

    /// <summary>
    /// Represents a file or folder entry in a Dropbox-linked folder.
    /// </summary>
    public class DropboxFileEntry
    {
        public string Name { get; set; } = "";
        public string PathLower { get; set; } = "";
        public bool IsFolder { get; set; }
        public long Size { get; set; }
    }
}
