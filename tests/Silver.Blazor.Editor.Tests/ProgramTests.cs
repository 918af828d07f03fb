/*
 * Starts the built editor as a separate dotnet process on the example solution file and a free
 * loopback port. It polls until the page answers, then checks that the search page, the Blazor
 * script and a Font Awesome stylesheet are served.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;

namespace Silver.Blazor.Editor.Tests;

public class ProgramTests
{
    [Fact]
    public async Task The_program_starts_on_a_solution_file_and_serves_the_search_page()
    {
        // Port 0 lets the operating system choose a free port. The listener is stopped right away
        // so the program can bind that port.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var url = $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}";
        listener.Stop();
        var start = new ProcessStartInfo("dotnet") { WorkingDirectory = Path.Combine(Searching.Root, "src") };
        foreach (var argument in new[] { Path.Combine(AppContext.BaseDirectory, "Silver.Blazor.Editor.dll"), "--SolutionFile", Path.Combine(Searching.Root, "example", "solution.json"), "--urls", url })
            start.ArgumentList.Add(argument);
        using var program = Process.Start(start);
        try
        {
            using var client = new HttpClient();
            string page = null;
            // Tries up to 100 times, 200 ms apart, and stops early if the process exits.
            for (var attempt = 0; page == null && !program.HasExited && attempt < 100; attempt++)
            {
                try { page = await client.GetStringAsync(url); }
                catch (HttpRequestException) { await Task.Delay(200); }
            }

            Assert.Contains(">Search</button>", page);
            Assert.Contains("_framework/blazor.web.js", page);
            Assert.Contains("Blazor", await client.GetStringAsync(url + "/_framework/blazor.web.js"));
            Assert.Equal(HttpStatusCode.OK, (await client.GetAsync(url + "/lib/@fortawesome/fontawesome-free/css/all.min.css")).StatusCode);
        }
        finally
        {
            // Kill(true) ends the whole process tree, and it also runs when an assertion has
            // failed.
            program.Kill(true);
        }
    }
}
