// Stand-in for the outside servers the app calls, in one ASP.NET Core process on 127.0.0.1. Each
// server is served from a file of its own (Backend.cs: the toll back end; Places.cs: Google Places;
// Tokenizer.cs: the card tokenizer; GoogleSignIn.cs: Google's sign-in). Run it as a program
// (port from --port N or --urls, default 5080) or start it in-process with StartAsync.
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Logging;

namespace Services
{
    public static class ServicesHost
    {
        public static void Main(string[] args)
        {
            var app = Build(args);
            if (app.Configuration["urls"] == null)
            {
                app.Urls.Add($"http://127.0.0.1:{app.Configuration["port"] ?? "5080"}");
            }

            app.Run();
        }

        /// <summary>
        /// Starts the services on 127.0.0.1 at the port (0: any free one) and returns the base
        /// URL, e.g. "http://127.0.0.1:41234".
        /// </summary>
        public static async Task<string> StartAsync(int port = 0)
        {
            var app = Build(Array.Empty<string>());
            app.Urls.Add($"http://127.0.0.1:{port}");
            await app.StartAsync();
            return app.Urls.First();
        }

        private static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            var app = builder.Build();
            Backend.Map(app);
            Places.Map(app);
            Tokenizer.Map(app);
            GoogleSignIn.Map(app);
            return app;
        }
    }
}
