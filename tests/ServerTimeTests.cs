/*
 * Points the scene's web requests at local servers through WWW_PROXY. It checks how ServerTime and
 * DailyChallengeSystem handle a normal day, a new day, a stopped server and a bad answer. Servers
 * are stopped in finally, so a failing assertion leaves no listener open.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class ServerTimeTests : SceneTest
{
	/// <summary>
	/// Counts whole 86400-second days from the constant to now, shifted by shiftDays; today(1) is
	/// the next day's count.
	/// </summary>
	private static int today(int shiftDays)
	{
		return (int)((DateTimeOffset.UtcNow.ToUnixTimeSeconds() + shiftDays * 86400L - 1394539200) / 86400);
	}

	/// <summary>
	/// Rebuilds the scene so its requests go through the proxy on this port.
	/// </summary>
	private static void startScene(int port)
	{
		Environment.SetEnvironmentVariable("WWW_PROXY", "http://127.0.0.1:" + port);
		Engine.Reset();
		SceneBuilder.Build(Scenes.GAME);
	}

	[Fact]
	public void DailyWordComesFromTheServersDayAndLettersResetOnANewDay()
	{
		ServerTimeServer server = new ServerTimeServer(0, 0);
		ServerTimeServer tomorrow = new ServerTimeServer(0, 1);
		try
		{
			startScene(server.port);
			// lastDayPlayed 5 is not today, so currentLetter resets to 0 and the word index
			// follows the server's day.
			Run("pref currentLetter 3", "pref lastDayPlayed 5", "frames 2");
			Assert.Equal(CONNECTION_STATE.SUCCESS, ServerTime.instance.conState);
			Assert.Equal(today(0) % DailyChallengeSystem.WORDS_LIST.Length, DailyChallengeSystem.instance.currentWordIndex);
			Assert.Equal(0, PlayerPrefs.GetInt("currentLetter"));
			Assert.Equal(today(0), Configuration.lastDayPlayed());

			// A refresh on the same day keeps the letter.
			Run("pref currentLetter 2", "send DailyChallengeSystem refresh", "frames 2");
			Assert.Equal(2, PlayerPrefs.GetInt("currentLetter"));

			Environment.SetEnvironmentVariable("WWW_PROXY", "http://127.0.0.1:" + tomorrow.port);
			Run("send DailyChallengeSystem refresh", "frames 2");
			Assert.Equal(today(1) % DailyChallengeSystem.WORDS_LIST.Length, DailyChallengeSystem.instance.currentWordIndex);
			Assert.Equal(0, PlayerPrefs.GetInt("currentLetter"));

			// With the server gone, the state is FAILED and the index is −1.
			tomorrow.Stop();
			Run("send DailyChallengeSystem refresh", "frames 2");
			Assert.Equal(CONNECTION_STATE.FAILED, ServerTime.instance.conState);
			Assert.Equal(-1, DailyChallengeSystem.instance.currentWordIndex);
		}
		finally
		{
			server.Stop();
			tomorrow.Stop();
		}
	}

	[Fact]
	public void DailyWordWaitsWhileTheRequestIsPendingAndABadAnswerFailsIt()
	{
		TcpListener bad = new TcpListener(IPAddress.Loopback, 0);
		bad.Start();
		// Reads request lines up to the blank one that ends the headers, then answers 200 with a
		// 29-byte body whose time is not a number.
		Task answer = Task.Run(() => {
			using (TcpClient client = bad.AcceptTcpClient())
			{
				StreamReader reader = new StreamReader(client.GetStream());
				while (!string.IsNullOrEmpty(reader.ReadLine()))
				{
				}
				StreamWriter writer = new StreamWriter(client.GetStream());
				writer.Write("HTTP/1.1 200 OK\r\nContent-Length: 29\r\nConnection: close\r\n\r\n<serverTime>soon</serverTime>");
				writer.Flush();
			}
		});
		try
		{
			startScene(((IPEndPoint)bad.LocalEndpoint).Port);
			Run("frames 1");
			Assert.Equal(CONNECTION_STATE.PENDING, ServerTime.instance.conState);
			Run("frames 5");
			Assert.Equal(CONNECTION_STATE.FAILED, ServerTime.instance.conState);
			Assert.Equal(-1, DailyChallengeSystem.instance.currentWordIndex);
		}
		finally
		{
			bad.Stop();
		}
	}
}
