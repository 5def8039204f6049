/*
 * Checks the more-games ad against a local Python HTTP server that serves the stubs/moregame
 * folder. Without the server the ad stays hidden. With it, the restarted scene shows one of two
 * listed games with that game's icon size, and clicking opens that game's link.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine.UI;
using Xunit;

public class MoreGamesTests
{
    /// <summary>
    /// Tries a TCP connect to the ad port; a refused connection throws SocketException and counts
    /// as not listening yet.
    /// </summary>
    static bool Listening()
    {
        try
        {
            using var client = new TcpClient("127.0.0.1", Scene.adsPort);
            return true;
        }
        catch (SocketException)
        {
            return false;
        }
    }

    [Fact]
    public void With_the_server_the_ad_shows_a_listed_game_and_opens_its_link_and_without_it_stays_hidden()
    {
        using var game = new Game();
        game.Do("wait 2");
        Assert.False(Scene.json.showads.activeSelf);

        string folder = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../stubs/moregame"));
        using var server = Process.Start(new ProcessStartInfo("python3", $"-m http.server {Scene.adsPort} --bind 127.0.0.1 --directory {folder}") { RedirectStandardError = true });
        try
        {
            // Waits up to 100 tries of 100 ms for the server, then restarts so the new run starts
            // while the server is up.
            for (int i = 0; i < 100 && !Listening(); i++) Thread.Sleep(100);
            game.Restart();
            game.Do("wait 1.5");
            Assert.True(Scene.json.showads.activeSelf);
            string name = Scene.json.showads.transform.Find("name").GetComponent<Text>().text;
            // The shown name picks which link and icon size to expect; any other name falls to the
            // second pair and then fails the next assert.
            var (link, width, height) = name == "Brick Breaker" ? ("brickbreaker", 64, 64) : ("spacepilot", 48, 32);
            Assert.Contains(name, new[] { "Brick Breaker", "Space Pilot" });
            var icon = Scene.json.showads.GetComponent<Image>().sprite.texture;
            Assert.Equal((width, height), (icon.width, icon.height));
            Assert.Contains("open URL http://127.0.0.1:8765/" + link, game.Do("click ads"));
        }
        finally
        {
            // The server is killed in finally, so a failing assert does not leave the port taken.
            server.Kill();
        }
    }
}
