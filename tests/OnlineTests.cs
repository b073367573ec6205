// Records and network points, against the game
// server stand-in (ScoreServer.dll, built beside the tests) started on a free port for each test.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class OnlineTests : IDisposable
{
    public OnlineTests() { World.Reset(); }

    /// <summary>
    /// xUnit calls Dispose after every test, and clearing http_proxy keeps later tests from sending
    /// requests to a port that is gone.
    /// </summary>
    public void Dispose() { Environment.SetEnvironmentVariable("http_proxy", null); }

    /// <summary>The server stand-in as a child process, with http_proxy pointed at it; it keeps the
    /// lines the server prints for each post.</summary>
    private sealed class Server : IDisposable
    {
        private readonly Process process;
        /// <summary>
        /// The background reader task and Posts both use this list, so every access takes the lock.
        /// </summary>
        private readonly List<string> lines = new List<string>();

        public Server(string face = "0", string twit = "0")
        {
            // stdout is redirected so the port the server picks can be read from its first line.
            var info = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, UseShellExecute = false };
            // Passing port 0 makes the server pick a free port, so tests can run side by side
            // without clashing.
            foreach (string a in new[] { Path.Combine(AppContext.BaseDirectory, "ScoreServer.dll"), "--port", "0", "--face", face, "--twit", twit })
                info.ArgumentList.Add(a);
            process = Process.Start(info);
            // The text after the first colon is taken as the port, for example "port:5123" gives
            // "5123".
            string port = process.StandardOutput.ReadLine().Split(':')[1];
            // The rest of the output is read in the background until the stream closes, which
            // happens when the process is killed.
            Task.Run(() => { string line; while ((line = process.StandardOutput.ReadLine()) != null) lock (lines) lines.Add(line); });
            // The game's HTTP requests are routed through http_proxy, so they reach this server.
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
        }

        public string[] Posts(int waitMs = 0)
        {
            // The optional wait lets posts that arrive late show up before the copy is taken.
            Thread.Sleep(waitMs);
            lock (lines) return lines.ToArray();
        }

        public void Dispose()
        {
            // The test waits for the process to exit so the server is gone before the next test
            // starts.
            process.Kill();
            process.WaitForExit();
        }
    }

    /// <summary>http_proxy at a port nothing listens on: every request is refused.</summary>
    private static void ServerDown()
    {
        // Binding to port 0 gets a free port; stopping the listener leaves nothing on it, so
        // connections are refused.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
    }

    [Fact]
    public void RecordsScreenShowsTheThreeListsAndTheConfirmedScoreComesBackInItsShipsList()
    {
        using var server = new Server();
        PlayerPrefs.SetString("userName", "Ace");
        DadosSys sys = World.Sistema();
        sys.myShip = PlayerShips.Bluebird;
        Host.Frames(1);
        // The score 1234.9 shows up in the list as 1234.
        sys.SetPontos(1234.9);
        GameObject faseDados = World.FaseDados("Recordes", typeof(RecordesDAO), typeof(GUIrecordes));
        var dao = (RecordesDAO)faseDados.GetComponent(typeof(RecordesDAO));
        // The third argument picks the list: 1 is the list shown first, 2 is BLUEBIRD's and 3 is
        // LASERMARK's, as the later checks show.
        dao.StartCoroutine(dao.postScore("Bo", 900, 1));
        dao.StartCoroutine(dao.postScore("Cy", 2000, 2));
        dao.StartCoroutine(dao.postScore("Di", 70, 3));
        Host.Frames(3);
        Assert.Contains("Bo 900", Host.Texts("Box"));
        Host.Click("LASERMARK");
        Host.Frames(2);
        Assert.Contains("Di 70", Host.Texts("Box"));

        // The typed text is added to the stored user name, and CONFIRM saves both the score and
        // the extended name.
        Host.Type(" R");
        Host.Click("CONFIRM");
        Host.Frames(3);
        Host.Click("BLUEBIRD");
        Host.Frames(2);
        // The new score appears below 2000 in the Bluebird list, the list of the ship set on
        // sys.myShip.
        Assert.Contains("Cy 2000\nAce R 1234", Host.Texts("Box"));
        Assert.Contains("RECORD SAVED!", Host.Texts("Button"));
        Assert.Equal("Ace R", PlayerPrefs.GetString("userName"));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void WithTheServerDownEveryListReadsDatabaseConnectionFailed()
    {
        ServerDown();
        World.Sistema();
        World.FaseDados("Recordes", typeof(RecordesDAO), typeof(GUIrecordes));
        Host.Frames(3);
        foreach (string ship in new[] { "BATTLERAY", "BLUEBIRD", "LASERMARK" })
        {
            Host.Click(ship);
            Host.Frames(2);
            Assert.Contains("Database connection failed.", Host.Texts("Box"));
        }
    }

    [Theory]
    [InlineData(false, "BuyNow")]
    [InlineData(true, "StartWindow")]
    public void ExitLeavesTheRecordsForBuyNowInTheTrial(bool full, string scene)
    {
        ServerDown();
        // In the trial (full false) EXIT loads BuyNow; in the full version it loads StartWindow.
        World.Sistema().fullVersion = full;
        World.FaseDados("Recordes", typeof(RecordesDAO), typeof(GUIrecordes));
        Host.Frames(3);
        Host.Click("EXIT");
        Host.Frames(1);
        Assert.Equal(scene, Application.loadedLevelName);
    }

    [Fact]
    public void NetworkPointsInTheTrialAreFetchedClampedSummedSavedAndShownAndKeptAfterBack()
    {
        // The expected 1700 is less than 700 + 1500, which the test name puts down to clamping
        // before the sum.
        using var server = new Server("700", "1500");
        Host.RegisterScene("StartWindow", () => World.FaseDados("StartWindow"));
        DadosSys sys = World.Sistema();
        World.FaseDados("RedesSociais", typeof(GUIredesSociais), typeof(RedesSociaisDAO));
        Host.Frames(3);
        // The total must also be saved to PlayerPrefs under networkPoints.
        Assert.Equal(1700f, sys.GetNetworkPoints());
        Assert.Equal(1700f, PlayerPrefs.GetFloat("networkPoints"));
        Assert.Contains("NETWORK POINTS: 1700", Host.Texts("Box"));

        // The link buttons have empty text, so they are found that way and clicked one pixel
        // inside their rect's corner; the order of the URLs then follows the drawing order.
        foreach (GuiRecord link in Host.drawn.Where(d => d.kind == "Button" && d.text == "").ToList())
        {
            Host.Click(link.rect.xMin + 1, link.rect.yMin + 1);
            Host.Frames(1);
        }
        Assert.Equal(new[] { "http://www.twitter.com/@ExampleGameStudio", "https://play.google.com/store/apps/details?id=YOUR_APP_ID",
            "http://www.facebook.com/pages/ExampleGameStudio/YOUR_PAGE_ID" }, Host.openedUrls);
        Host.Click("BACK");
        // After BACK leads to StartWindow within 2.2 seconds, the points must be unchanged.
        World.RunUntilScene("StartWindow", 2.2f);
        Assert.Equal(1700f, sys.GetNetworkPoints());
        Assert.Empty(Host.errors);
    }

    // An unparsable count counts 1; with no server both count 1 and a saved total is restored whole.
    [Theory]
    [InlineData("x", "300", 0f, 301f)]
    [InlineData(null, null, 0f, 2f)]
    [InlineData(null, null, 2000f, 2000f)]
    public void NetworkPointsFallBackToOneEach(string face, string twit, float saved, float points)
    {
        using Server server = face == null ? null : new Server(face, twit);
        // With no server, each count falls back to 1, giving 2, unless a saved total exists, as in
        // the third row where 2000 is kept whole.
        if (face == null) ServerDown();
        if (saved > 0) PlayerPrefs.SetFloat("networkPoints", saved);
        DadosSys sys = World.Sistema();
        World.FaseDados("RedesSociais", typeof(GUIredesSociais), typeof(RedesSociaisDAO));
        Host.Frames(3);
        Assert.Equal(points, sys.GetNetworkPoints());
        Assert.Contains("NETWORK POINTS: " + points, Host.Texts("Box"));
    }

    [Fact]
    public void InTheFullVersionNothingIsFetched()
    {
        using var server = new Server("5", "5");
        DadosSys sys = World.Sistema();
        sys.fullVersion = true;
        World.FaseDados("RedesSociais", typeof(GUIredesSociais), typeof(RedesSociaisDAO));
        Host.Frames(3);
        Assert.Contains("FULL VERSION", Host.Texts("Box"));
        Assert.Equal(2000f, sys.GetNetworkPoints());
        // Posts waits 200 milliseconds, so even a late request from the full version would be
        // caught.
        Assert.Empty(server.Posts(200));
    }
}
