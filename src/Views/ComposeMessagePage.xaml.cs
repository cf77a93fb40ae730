/*
 * Binds the compose screen to its view model and calls the view model's OnAppearing after the base
 * appearing handling each time it appears.
 */
using SecureShare.Mobile.ViewModels;

namespace SecureShare.Mobile.Views;

public partial class ComposeMessagePage : ContentPage
{
    private readonly ComposeMessageViewModel _vm;

    public ComposeMessagePage(ComposeMessageViewModel vm)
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
