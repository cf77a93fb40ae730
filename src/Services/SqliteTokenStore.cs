/*
 * Opens one connection, creates the account table if missing, then lists, upserts and deletes
 * accounts through it.
 */
using SQLite;

namespace SecureShare.Mobile.Services
{
    /// <summary>
    /// Keeps the connected Dropbox accounts in a local SQLite database.
    /// </summary>
    public class SqliteTokenStore : ITokenStore
    {
        private readonly SQLiteConnection _db;

        public SqliteTokenStore(string databasePath)
        {
            _db = new SQLiteConnection(databasePath);
            _db.CreateTable<DropboxAccount>();
        }

        /// <summary>
        /// ToList reads all rows at once, so callers get a list rather than a live query.
        /// </summary>
        public IEnumerable<DropboxAccount> All() => _db.Table<DropboxAccount>().ToList();

        /// <summary>
        /// A row with the same primary key is replaced, so saving again keeps one row.
        /// </summary>
        public void Save(DropboxAccount account) => _db.InsertOrReplace(account);

        public void Remove(string accountId) => _db.Delete<DropboxAccount>(accountId);
    }
}
