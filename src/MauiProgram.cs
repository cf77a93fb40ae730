/*
 * Builds the app, registering each service, view model and page as a singleton, so each page and
 * its view model exist once and are shared.
 */
using SecureShare.Mobile.Services;
using SecureShare.Mobile.ViewModels;
using SecureShare.Mobile.Views;

namespace SecureShare.Mobile;

public static class MauiProgram
{
    public static MauiApp CreateMauiApp()
    {
        var builder = MauiApp.CreateBuilder();
        builder.UseMauiApp<App>();

        // The folder is created if absent, and the token store is constructed here, so its
        // database file is opened when the app is built and not on first use.
        var dataFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
        builder.Services
            .AddSingleton<ITokenStore>(new SqliteTokenStore(Path.Combine(dataFolder, "accounts.db3")))
            .AddSingleton<IAnalyticsService, ConsoleAnalyticsService>()
            .AddSingleton<MessageCipher>()
            .AddSingleton<AccountsViewModel>()
            .AddSingleton<ComposeMessageViewModel>()
            .AddSingleton<ViewMessageViewModel>()
            .AddSingleton<AccountsPage>()
            .AddSingleton<ComposeMessagePage>()
            .AddSingleton<ViewMessagePage>();

        return builder.Build();
    }
}
