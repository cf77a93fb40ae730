/*
 * Hosts the message view, binding it to its injected view model and passing each appearance on so
 * the model can refresh.
 */
using SecureShare.Mobile.ViewModels;

namespace SecureShare.Mobile.Views;

public partial class ViewMessagePage : ContentPage
{
    private readonly ViewMessageViewModel _vm;

    public ViewMessagePage(ViewMessageViewModel vm)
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
