// Opens the tab named by the first argument and applies each later argument as a step, then prints
// each label, input and button on that tab.
var phone = new Phone();
var tab = args[0];
foreach (var step in args[1..])
{
    var equals = step.IndexOf('=');
    // A step like "Enter passphrase=pw" types into that placeholder; a step with no '=', or
    // starting with one, is a button tap.
    if (equals > 0)
        phone.Type(tab, step[..equals], step[(equals + 1)..]);
    else
        await phone.Tap(tab, step);
}

foreach (var view in phone.Show(tab))
{
    var line = view switch
    {
        Label label => label.Text,
        Entry { IsPassword: true } entry => $"{entry.Placeholder}: {new string('*', entry.Text?.Length ?? 0)}",
        InputView input => $"{input.Placeholder}: {input.Text}",
        Button button => $"[{button.Text}]",
        _ => null
    };
    if (line is not null)
        Console.WriteLine(line);
}
