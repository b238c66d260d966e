// Stand-in for the site's web server (JSON feeds, login, sync with web) and SendGrid's mail endpoint (POST /v3/mail/send).
// dotnet run --project stubs/ApiServer -- --urls http://127.0.0.1:5080 [--data DIR]
using System;
using Microsoft.Extensions.Hosting;

string Arg(string name) => Array.IndexOf(args, name) is var i and >= 0 && i + 1 < args.Length ? args[i + 1] : null;

var (app, address) = ApiServer.Server.Start(Arg("--data") ?? ApiServer.Server.DefaultDataDir, Arg("--urls") ?? "http://127.0.0.1:5080");
Console.WriteLine($"ApiServer listening on {address}");
app.WaitForShutdown();
