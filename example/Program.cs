// A host app driving the library: read the licence state, activate a key, read the state again.
// Usage: dotnet run --project example -- <licensing server URL> <licence key> <email>
using SOLMEVIO.Tools;

var options = new AppLicenseOptions
{
    ProductKey = "ExampleApp",
    LicenseFilePath = () => Path.Combine(Environment.CurrentDirectory, "ExampleApp.license.json"),
    ApiUrlOverride = () => args[0],
};
var license = new AppLicenseCore(options);
license.Initialize();
Console.WriteLine(license.StatusText());

var (ok, message) = await license.ActivateAsync(args[1], args[2], line => Console.WriteLine("... " + line));
Console.WriteLine($"Activated: {ok} {message}");
Console.WriteLine(license.StatusText());
