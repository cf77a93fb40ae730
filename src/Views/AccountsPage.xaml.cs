/*
 * Binds the accounts screen to its view model and calls the view model's OnAppearing after the
 * base appearing handling.
 */
using SecureShare.Mobile.ViewModels;

namespace SecureShare.Mobile.Views;

public partial class AccountsPage : ContentPage
{
    private readonly AccountsViewModel _vm;

    public AccountsPage(AccountsViewModel vm)
    {
        InitializeComponent();
        _vm = vm;
        BindingContext = vm;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        _vm.OnAppearing();
    }
}
