/*
 * Encrypts the bound message with the bound passphrase into a bindable token, and reports page
 * views and encrypt clicks to analytics.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SecureShare.Mobile.Services;

namespace SecureShare.Mobile.ViewModels;

public partial class ComposeMessageViewModel : ObservableObject
{
    private readonly MessageCipher _cipher;
    private readonly IAnalyticsService _analytics;

    [ObservableProperty]
    private string _message;

    [ObservableProperty]
    private string _passphrase;

    [ObservableProperty]
    private string _encryptedToken;

    public ComposeMessageViewModel(MessageCipher cipher, IAnalyticsService analytics)
    {
        _cipher = cipher;
        _analytics = analytics;
        // Start as empty strings so nothing bound here is null before the view sets it.
        _message = "";
        _passphrase = "";
        _encryptedToken = "";
    }

    public void OnAppearing()
    {
        _analytics.Track("page_view", "Compose");
    }

    [RelayCommand]
    private void Encrypt()
    {
        _analytics.Track("feature_click", "encrypt_message");
        // Assigning the generated property raises change notification, so the view shows the new
        // token.
        EncryptedToken = _cipher.EncryptText(Message, Passphrase);
    }
}
