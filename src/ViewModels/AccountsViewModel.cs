/*
 * Shows the Dropbox accounts held in the token store and lets the user add or remove them, sending
 * an analytics event on page view and on each command. Every change goes through the store first
 * and then reloads the whole list from it, so the bound collection is replaced rather than edited
 * in place.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SecureShare.Mobile.Services;

namespace SecureShare.Mobile.ViewModels;

public partial class AccountsViewModel : ObservableObject
{
    private readonly ITokenStore _tokenStore;
    private readonly IAnalyticsService _analytics;

    [ObservableProperty]
    private ObservableCollection<DropboxAccount> _accounts;

    [ObservableProperty]
    private string _status;

    public AccountsViewModel(ITokenStore tokenStore, IAnalyticsService analytics)
    {
        _tokenStore = tokenStore;
        _analytics = analytics;
        _accounts = new ObservableCollection<DropboxAccount>();
        _status = "";
    }

    public void OnAppearing()
    {
        _analytics.Track("page_view", "Accounts");
        LoadAccounts();
    }

    private void LoadAccounts()
    {
        // Assigning a new collection raises a property change for Accounts, so bindings switch to
        // the fresh instance.
        Accounts = new ObservableCollection<DropboxAccount>(_tokenStore.All());
    }

    [RelayCommand]
    private async Task AddAccount()
    {
        _analytics.Track("feature_click", "add_account");
        try
        {
            DropboxAccount? account = await DropboxAuth.AuthenticateAsync();
            // A null result saves nothing and leaves the list and Status as they were.
            if (account is not null)
            {
                _tokenStore.Save(account);
                LoadAccounts();
                Status = "";
            }
        }
        catch
        {
            // This catches any exception from authenticating, saving or reloading; the message
            // stays until a later successful add clears it.
            Status = "Account connection failed. Please try again.";
        }
    }

    [RelayCommand]
    private void RemoveAccount(DropboxAccount account)
    {
        _analytics.Track("feature_click", "remove_account");
        _tokenStore.Remove(account.AccountId);
        LoadAccounts();
    }
}
