// Stand-in for the site's web server (JSON feeds, login, sync with web) and SendGrid's mail endpoint: the app-building code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace ApiServer
{
    public static class Server
    {
        const string LoginPath = "/miviren_users_v2/app/api.php";
        const string SyncWithWebPath = "/miviren_users_v2/apple_to_daldefen.php";
        const string MailSendPath = "/v3/mail/send";

        static int mailCount;

        // stubs/ApiServer/data, found upwards from the running binary (the server's own or the tests'; their output holds
        // only a partial copy: the Web SDK copies the .json files).
        public static string DefaultDataDir { get; } = FindDataDir();

        static string FindDataDir()
        {
            for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            {
                var candidate = Path.Combine(dir.FullName, "stubs", "ApiServer", "data");
                if (Directory.Exists(candidate))
                {
                    return candidate;
                }
            }
            throw new DirectoryNotFoundException("No stubs/ApiServer/data above " + AppContext.BaseDirectory);
        }

        // Starts the server over dataDir on url (port 0: a free port); returns it with the address it listens on.
        public static (WebApplication App, string Address) Start(string dataDir, string url = "http://127.0.0.1:0")
        {
            var root = Path.TrimEndingDirectorySeparator(Path.GetFullPath(dataDir));
            var builder = WebApplication.CreateSlimBuilder(new WebApplicationOptions { ContentRootPath = root });
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.WebHost.UseUrls(url);
            var app = builder.Build();

            app.MapPost(LoginPath, async context =>
            {
                var ok = await CheckCredentialsAsync(context.Request, root);
                await context.Response.WriteAsJsonAsync(new
                {
                    success = ok,
                    messages = new[] { new { success = ok, message = ok ? "You are now logged in." : "Invalid email or password." } },
                    data = Array.Empty<object>()
                });
            });
            app.MapPost(SyncWithWebPath, async context =>
            {
                var ok = await CheckCredentialsAsync(context.Request, root);
                await context.Response.WriteAsJsonAsync(new
                {
                    success = ok,
                    message = ok ? "Your subscription is now linked to your web account." : "Invalid email or password."
                });
            });
            // Every request is answered 202 and its body, whatever it holds, is written unread to
            // a new file in outbox, so no mail goes out. SendGrid's endpoint also answers 202 when
            // it accepts a message, but first rejects a request whose API key is missing or wrong
            // (401) or whose body is invalid (400); neither check is made here.
            app.MapPost(MailSendPath, async context =>
            {
                var outbox = Directory.CreateDirectory(Path.Combine(root, "outbox")).FullName;
                var name = $"{DateTime.UtcNow:yyyyMMddHHmmssfff}-{Interlocked.Increment(ref mailCount)}.json";
                using (var file = File.Create(Path.Combine(outbox, name)))
                {
                    await context.Request.Body.CopyToAsync(file);
                }
                context.Response.StatusCode = StatusCodes.Status202Accepted;
            });
            app.MapGet("/{**path}", async context =>
            {
                var file = Path.GetFullPath(Path.Combine(root, context.Request.Path.Value.TrimStart('/')));
                if (!file.StartsWith(root + Path.DirectorySeparatorChar) || !File.Exists(file))
                {
                    context.Response.StatusCode = StatusCodes.Status404NotFound;
                    return;
                }
                context.Response.ContentType = "application/json; charset=utf-8"; // .json, the .js feeds and the extensionless puzzles
                await context.Response.SendFileAsync(file);
            });

            app.StartAsync().GetAwaiter().GetResult();
            return (app, app.Urls.First());
        }

        // True when the body's email and password match a user in users.json.
        static async Task<bool> CheckCredentialsAsync(HttpRequest request, string root)
        {
            Dictionary<string, JsonElement> body;
            try
            {
                body = await JsonSerializer.DeserializeAsync<Dictionary<string, JsonElement>>(request.Body);
            }
            catch (JsonException)
            {
                return false;
            }
            string Field(string name) => body?.FirstOrDefault(p => string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase)).Value is { ValueKind: JsonValueKind.String } v ? v.GetString() : null;
            var email = Field("email");
            var password = Field("password");
            var users = JsonSerializer.Deserialize<List<User>>(File.ReadAllText(Path.Combine(root, "users.json")));
            return email != null && users.Any(u => string.Equals(u.email, email, StringComparison.OrdinalIgnoreCase) && u.password == password);
        }

        class User
        {
            public string email { get; set; }
            public string password { get; set; }
        }
    }
}
