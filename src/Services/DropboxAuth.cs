/*
 * Runs a Dropbox PKCE authorization-code sign-in through the system browser and returns a
 * DropboxAccount, or null when no code or refresh token comes back. The one PKCEOAuthFlow instance
 * builds the authorize URI and later exchanges the code, so both steps share its code verifier.
 */
using Dropbox.Api;
using Microsoft.Maui.Authentication;
using System;
using System.Threading.Tasks;

namespace SecureShare.Mobile.Services
{
    /// <summary>
    /// PKCE OAuth for Dropbox using MAUI WebAuthenticator.
    /// app_secret is intentionally omitted — PKCE prevents interception attacks.
    /// </summary>
    public static class DropboxAuth
    {
        private const string AppKey = "your-app-key";
        private const string RedirectUri = "db-your-app-key://1/connect";

        public static async Task<DropboxAccount?> AuthenticateAsync()
        {
            var pkce = new PKCEOAuthFlow();
            var state = Guid.NewGuid().ToString("N");

            // Offline access asks Dropbox to issue a refresh token, which the result check below
            // requires.
            var authorizeUri = pkce.GetAuthorizeUri(
                OAuthResponseType.Code,
                AppKey,
                RedirectUri,
                state,
                tokenAccessType: TokenAccessType.Offline);

            var callbackUri = new Uri(RedirectUri);
            var result = await WebAuthenticator.AuthenticateAsync(authorizeUri, callbackUri);

            if (!result.Properties.TryGetValue("code", out var code) || string.IsNullOrEmpty(code))
                return null;

            // Uses the verifier held by this same pkce instance.
            var response = await pkce.ProcessCodeFlowAsync(code, AppKey, RedirectUri);

            if (string.IsNullOrEmpty(response.RefreshToken))
                return null;

            var displayName = response.Uid ?? "Unknown";
            // A failed account lookup is swallowed, leaving the UID or "Unknown" as the name.
            try
            {
                using var tempClient = new DropboxClient(response.AccessToken);
                var info = await tempClient.Users.GetCurrentAccountAsync();
                displayName = info.Name?.DisplayName ?? info.Email ?? response.Uid ?? "Unknown";
            }
            catch { /* use UID as fallback */ }

            // Without a UID, a new random GUID becomes the primary key, so repeat sign-ins store
            // separate rows.
            return new DropboxAccount
            {
                AccountId = response.Uid ?? Guid.NewGuid().ToString(),
                DisplayName = displayName,
                RefreshToken = response.RefreshToken
            };
        }
    }
}
