/*
 * Shows the three injected pages as tabs in this order and puts that same tabbed page in each
 * window it creates.
 */
using SecureShare.Mobile.Views;

namespace SecureShare.Mobile;

public class App : Application
{
    private readonly TabbedPage _tabs;

    public App(AccountsPage accounts, ComposeMessagePage compose, ViewMessagePage viewMessage)
    {
        _tabs = new TabbedPage { Children = { accounts, compose, viewMessage } };
    }

    protected override Window CreateWindow(IActivationState? activationState) => new(_tabs);
}
