using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

/// <summary>
/// The menu's stats call and pub, with the stats stand-in as the game's HTTP proxy.
/// </summary>
public class StatsTests : GameTest
{
	const string appUrl = "http://www.stats.example/heli/app";
	// A PNG header of a 3x2 image, unlike the 8x8 placeholder img/pubicon.
	static readonly byte[] icon = { 0x89, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 3, 0, 0, 0, 2 };

	static int FreePort()
	{
		var l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	/// <summary>
	/// A start of the game as in a new process: Config and PlayerPrefs read again, stats call sent.
	/// </summary>
	void StartGame(int proxyPort)
	{
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + proxyPort);
		Config.isInitailzed = Config.StatOnce = false;
		Config.pub_image = null;
		Config.pub_line1 = Config.pub_url = "";
		Config.DEBUG = true; // the menu then logs the stats answers
		Application.persistentDataPath = dataPath;
		Application.LoadLevelNow("Menu");
		Host.Frames(3);
	}

	[Fact]
	public void ReplySavesThePubAndDownloadsItsImageOnce()
	{
		string data = Directory.CreateDirectory(Path.Combine(dataPath, "server")).FullName;
		File.WriteAllText(Path.Combine(data, "version.txt"), "2\n5\nRescue heli\nHover\nFree\n" + appUrl + "\nhttp://www.stats.example/heli/pubicon.png");
		File.WriteAllBytes(Path.Combine(data, "pubicon.png"), icon);
		string image = Path.Combine(dataPath, "airdroid_5.png");
		int port = FreePort();
		using var server = new StatsStandIn.StatsServer(port, data);
		server.Start();

		StartGame(port);
		Assert.Contains("Stat Ok : FirstLaunch", Debug.logged);
		Assert.Equal(2, server.Requests);
		Assert.Equal(new[] { "Rescue heli", "Hover", "Free", appUrl },
			new[] { "pub_line1", "pub_line2", "pub_line3", "pub_url" }.Select(k => PlayerPrefs.GetString(k)));
		Assert.Equal(5, PlayerPrefs.GetInt("pub_version"));
		Assert.Equal(2, PlayerPrefs.GetInt("pubprovider"));
		Assert.Equal(2, Config.PubProvider);
		Assert.Equal(appUrl, Config.pub_url);
		Assert.Equal(icon, File.ReadAllBytes(image));
		Assert.Equal(3, Config.pub_image.width);

		// Same version with the file present: only the version call; lines and image read back.
		StartGame(port);
		Assert.Contains("Stat Ok : ReLaunch", Debug.logged);
		Assert.Equal(3, server.Requests);
		Assert.Equal("Rescue heli", Config.pub_line1);
		Assert.Equal(appUrl, Config.pub_url);
		Assert.Equal(3, Config.pub_image.width);

		// Same version, file gone: downloaded again.
		File.Delete(image);
		StartGame(port);
		Assert.Equal(5, server.Requests);
		Assert.Equal(icon, File.ReadAllBytes(image));
	}

	[Fact]
	public void WithoutServerNothingIsSaved()
	{
		StartGame(FreePort());
		Assert.Contains(Debug.logged, l => l.StartsWith("Stat Error : "));
		Assert.Equal(0, PlayerPrefs.GetInt("pub_version"));
		Assert.Equal("", PlayerPrefs.GetString("pub_url"));
		Assert.Empty(Directory.GetFiles(dataPath, "airdroid_*"));
		Assert.Same(Resources.Load("img/pubicon"), Config.pub_image);
	}

	[Fact]
	public void PubDialogYesOpensThePubUrl()
	{
		PlayerPrefs.SetString("pub_line1", "Rescue heli");
		PlayerPrefs.SetString("pub_url", appUrl);
		Application.LoadLevelNow("Menu");
		Run("frames 2");

		Click("helipubBT");
		Run("frames 1");
		Assert.Single(Drawn("Rescue heli for FREE !"));
		Click("NO");
		Run("frames 1");
		Assert.Empty(Application.openedURLs);
		Assert.Single(Drawn("OptionBT"));

		Click("helipubBT");
		Run("frames 1");
		Click("YES");
		Run("frames 1");
		Assert.Equal(new[] { appUrl }, Application.openedURLs);
		Assert.Single(Drawn("OptionBT"));
	}
}
