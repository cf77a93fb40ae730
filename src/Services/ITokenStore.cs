/*
 * Lists, saves and removes stored accounts, removal keyed by id.
 */
namespace SecureShare.Mobile.Services
{
    public interface ITokenStore
    {
        IEnumerable<DropboxAccount> All();
        void Save(DropboxAccount account);
        void Remove(string accountId);
    }
}
