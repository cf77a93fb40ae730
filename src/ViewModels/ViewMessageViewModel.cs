/*
 * When Decrypt runs, the bound token and passphrase go to the cipher, and either the plaintext or
 * a failure status comes back; page views and decrypt taps are sent to analytics.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SecureShare.Mobile.Services;

namespace SecureShare.Mobile.ViewModels;

public partial class ViewMessageViewModel : ObservableObject
{
    private readonly MessageCipher _cipher;
    private readonly IAnalyticsService _analytics;

    /// <summary>
    /// The generated public properties raise change notifications; the code reads and sets those,
    /// not the fields.
    /// </summary>
    [ObservableProperty]
    private string _token;

    [ObservableProperty]
    private string _passphrase;

    [ObservableProperty]
    private string _status;

    [ObservableProperty]
    private string _decryptedText;

    public ViewMessageViewModel(MessageCipher cipher, IAnalyticsService analytics)
    {
        _cipher = cipher;
        _analytics = analytics;
        _token = "";
        _passphrase = "";
        _status = "";
        _decryptedText = "";
    }

    public void OnAppearing()
    {
        _analytics.Track("page_view", "ViewMessage");
    }

    [RelayCommand]
    private void Decrypt()
    {
        _analytics.Track("feature_click", "decrypt_message");
        try
        {
            DecryptedText = _cipher.DecryptText(Token, Passphrase);
            Status = "";
        }
        catch
        {
            DecryptedText = "";
            Status = "Decryption failed. Check the token and passphrase.";
        }
    }
}
