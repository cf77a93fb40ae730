// Stands in for the phone: the UI thread, the browser of the Dropbox sign-in, and the screen.
using System.Reflection;
using CommunityToolkit.Mvvm.Input;
using SecureShare.Mobile;

/// <summary>
/// Runs the app in-process without a device: it registers itself as the dispatcher and web
/// authenticator before the app is built, runs every dispatched action at once on the calling
/// thread, and answers sign-in from SignIn.
/// </summary>
public class Phone : IDispatcherProvider, IDispatcher, IWebAuthenticator
{
    private readonly TabbedPage _tabs;

    // The email signed in with; null closes the browser, "" declines.
    public Func<string?> SignIn { get; set; } = Console.ReadLine;

    public Phone()
    {
        DispatcherProvider.SetCurrent(this);
        // WebAuthenticator exposes no public setter, so its non-public static SetDefault is
        // invoked by reflection to make later sign-ins reach this object.
        typeof(WebAuthenticator).GetMethod("SetDefault", BindingFlags.NonPublic | BindingFlags.Static)!.Invoke(null, [this]);
        var app = MauiProgram.CreateMauiApp().Services.GetRequiredService<IApplication>();
        // The app is created with no activation state, and the cast requires the window's page to
        // be a TabbedPage.
        _tabs = (TabbedPage)((Window)app.CreateWindow(null)).Page!;
        _tabs.SendAppearing();
    }

    public IReadOnlyCollection<IVisualTreeElement> Show(string tab)
    {
        // First throws InvalidOperationException when no tab has that exact title.
        _tabs.CurrentPage = _tabs.Children.First(page => page.Title == tab);
        return _tabs.CurrentPage.GetVisualTreeDescendants();
    }

    public void Type(string tab, string placeholder, string text) =>
        Show(tab).OfType<InputView>().First(view => view.Placeholder == placeholder).Text = text;

    public async Task Tap(string tab, string text)
    {
        var button = Show(tab).OfType<Button>().First(button => button.Text == text);
        // Async commands are awaited so the caller sees their results; other commands run
        // synchronously.
        if (button.Command is IAsyncRelayCommand command)
            await command.ExecuteAsync(button.CommandParameter);
        else
            button.Command.Execute(button.CommandParameter);
    }

    public Task<WebAuthenticatorResult> AuthenticateAsync(WebAuthenticatorOptions options, CancellationToken cancellationToken)
    {
        var email = SignIn() ?? throw new TaskCanceledException();
        var query = email == "" ? "" : "?code=" + Uri.EscapeDataString(email);
        return Task.FromResult(new WebAuthenticatorResult(new Uri(options.CallbackUrl + query)));
    }

    public Task<WebAuthenticatorResult> AuthenticateAsync(WebAuthenticatorOptions options) => AuthenticateAsync(options, default);

    public IDispatcher GetForCurrentThread() => this;

    public bool IsDispatchRequired => false;

    public bool Dispatch(Action action) { action(); return true; }

    /// <summary>
    /// The delay is ignored and the action runs at once.
    /// </summary>
    public bool DispatchDelayed(TimeSpan delay, Action action) => Dispatch(action);

    public IDispatcherTimer CreateTimer() => throw new NotSupportedException();
}
