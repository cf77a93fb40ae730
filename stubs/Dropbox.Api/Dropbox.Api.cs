// Stand-in for the Dropbox SDK and its sign-in and account servers: the code sent back by the
// browser is the email signed in with, and the tokens and account are made from it.
namespace Dropbox.Api;

public enum OAuthResponseType { Code }

public enum TokenAccessType { Offline }

public record OAuth2Response(string AccessToken, string RefreshToken, string Uid);

public record Name(string DisplayName);

public record FullAccount(Name Name, string Email);

public class PKCEOAuthFlow
{
    public Uri GetAuthorizeUri(OAuthResponseType responseType, string clientId, string redirectUri, string state, TokenAccessType tokenAccessType) =>
        new($"https://www.dropbox.com/oauth2/authorize?client_id={clientId}&redirect_uri={Uri.EscapeDataString(redirectUri)}&state={state}");

    public Task<OAuth2Response> ProcessCodeFlowAsync(string code, string appKey, string redirectUri) =>
        Task.FromResult(new OAuth2Response(code, Guid.NewGuid().ToString("N"), "dbid:" + code));
}

public class DropboxClient(string accessToken) : IDisposable
{
    public DropboxClient Users => this;

    public Task<FullAccount> GetCurrentAccountAsync() =>
        Task.FromResult(new FullAccount(new Name(accessToken.Split('@')[0]), accessToken));

    public void Dispose() { }
}
