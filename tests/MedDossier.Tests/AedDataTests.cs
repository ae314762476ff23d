/*
 * Starts the AedServer build as a separate dotnet process on a free loopback port. It then points
 * the HTTP proxy at that server and checks what AEDData.Get returns for a point and a box size:
 * the AEDs the server gives, nearest first, with names, addresses, opening times and distances.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace MedDossier.Tests
{
	public class AedDataTests
	{
		[Fact]
		public void GetGivesTheAedsInTheBoxNearestFirst()
		{
			// Port 0 lets the OS choose a free port. The listener is stopped straight away so that
			// the server can bind to the same port.
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			string url = "http://127.0.0.1:" + port;
			var server = Process.Start(new ProcessStartInfo("dotnet") { ArgumentList = { Path.Combine(AppContext.BaseDirectory, "AedServer.dll"), "--urls", url }, RedirectStandardOutput = true });
			try
			{
				for (int i = 0; ; i++)
				{
					// Tries to connect every 100 ms, up to 150 times. Once i reaches 150, the
					// filter no longer catches the SocketException, so it fails the test.
					try { using (new TcpClient("127.0.0.1", port)) break; }
					catch (SocketException) when (i < 150) { Thread.Sleep(100); }
				}
				// With the no-proxy lists cleared, requests that go through the default proxy
				// reach the local server, whatever host they name.
				Environment.SetEnvironmentVariable("no_proxy", null);
				Environment.SetEnvironmentVariable("NO_PROXY", null);
				Environment.SetEnvironmentVariable("http_proxy", url);

				var aeds = AEDData.Get(52.09, 5.115, 0.01);

				Assert.Equal(new[] { "AED Utrecht Centraal", "AED Domkerk" }, aeds.Select(a => a.name));
				Assert.Equal(new[] { "Stationsplein 10", "Achter de Dom 1" }, aeds.Select(a => a.address));
				// Each AED's opening times are joined as day, start and end per slot, so every
				// expected string holds two slots.
				Assert.Equal(new[] { "1 00:00-24:00 7 00:00-24:00", "2 10:00-17:00 6 10:00-15:30" },
					aeds.Select(a => string.Join(" ", a.availability.Select(t => t.day + " " + t.start + "-" + t.end))));
				// The distances are compared as exact doubles.
				Assert.Equal(new[] { 0.341, 0.52 }, aeds.Select(a => a.distance));
			}
			finally
			{
				// The finally block kills the server and waits for it to exit, even when an
				// assertion fails.
				server.Kill();
				server.WaitForExit();
			}
		}
	}
}
