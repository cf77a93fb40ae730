/*
 * Drives the app through one shared Phone, typing into fields and tapping buttons by their visible
 * text, then checks the labels on each tab.
 */
using Xunit;

public class PhoneTests
{
    private static readonly Phone Phone;

    static PhoneTests()
    {
        // The local application data folder follows XDG_DATA_HOME: each run starts with no accounts.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory().FullName);
        Phone = new Phone();
    }

    private static List<string> Labels(string tab) => Phone.Show(tab).OfType<Label>().Select(label => label.Text).ToList();

    private static async Task<string> Encrypt()
    {
        await Phone.Tap("Compose", "Encrypt");
        // Single throws unless exactly one read-only editor is on the tab.
        return Phone.Show("Compose").OfType<Editor>().Single(editor => editor.IsReadOnly).Text;
    }

    [Fact]
    public async Task MessageOpensOnlyWithItsPassphrase()
    {
        const string failed = "Decryption failed. Check the token and passphrase.";
        Phone.Type("Compose", "Type your message", "meet at noon");
        Phone.Type("Compose", "Enter passphrase", "pw");
        var token = await Encrypt();
        // Fresh salt and nonce make a second encryption of the same text differ.
        Assert.NotEqual(token, await Encrypt());

        Phone.Type("View Message", "Paste encrypted token here", token);
        Phone.Type("View Message", "Enter passphrase", "wrong");
        await Phone.Tap("View Message", "Decrypt");
        Assert.Contains(failed, Labels("View Message"));
        Assert.DoesNotContain("meet at noon", Labels("View Message"));

        Phone.Type("View Message", "Enter passphrase", "pw");
        await Phone.Tap("View Message", "Decrypt");
        Assert.Contains("meet at noon", Labels("View Message"));
        Assert.DoesNotContain(failed, Labels("View Message"));
    }

    [Fact]
    public async Task AccountsAreListedOnceEachAndRemoved()
    {
        const string failed = "Account connection failed. Please try again.";
        // A repeated alice sign-in and an empty email (no code) go through Add, and the test
        // expects one alice label, one bob label and no failure message.
        foreach (var email in new[] { "alice@example.com", "bob@example.com", "alice@example.com", "" })
        {
            Phone.SignIn = () => email;
            await Phone.Tap("Accounts", "Add Dropbox Account");
        }
        Assert.Single(Labels("Accounts"), "alice");
        Assert.Single(Labels("Accounts"), "bob");
        Assert.DoesNotContain(failed, Labels("Accounts"));

        // A null email makes the authenticator throw TaskCanceledException, and the test expects
        // the failure message.
        Phone.SignIn = () => null;
        await Phone.Tap("Accounts", "Add Dropbox Account");
        Assert.Contains(failed, Labels("Accounts"));

        // This taps the first Remove button, and the test expects exactly one Remove button to
        // remain.
        await Phone.Tap("Accounts", "Remove");
        Assert.Single(Phone.Show("Accounts").OfType<Button>(), button => button.Text == "Remove");
    }
}
