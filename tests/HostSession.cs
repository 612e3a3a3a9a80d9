// Starts the built host as a player's own process and types lines into it.
namespace SydaTia.Tests
{
	using System;
	using System.Diagnostics;
	using System.IO;
	using System.Threading;

	public class HostSession
	{
		public readonly string dataDir;

		public HostSession()
		{
			dataDir = Path.Combine(Path.GetTempPath(), "sydatia-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dataDir);
		}

		public string saveFile
		{
			get { return File.ReadAllText(Path.Combine(dataDir, "GameData.json")); }
		}

		/// <summary>
		/// Types the lines, then quits ("#sleep S" waits S real seconds between lines); returns everything the host printed.
		/// </summary>
		public string Play(params string[] lines)
		{
			string host = typeof(SydaTia.Host.Program).Assembly.Location;
			var info = new ProcessStartInfo("dotnet")
			{
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				WorkingDirectory = Path.GetDirectoryName(host),
			};
			// A zone east of UTC, where local time and UTC differ.
			info.Environment["TZ"] = "Asia/Tokyo";
			info.ArgumentList.Add(host);
			info.ArgumentList.Add("--data");
			info.ArgumentList.Add(dataDir);
			using (var process = Process.Start(info))
			{
				var error = process.StandardError.ReadToEndAsync();
				var output = process.StandardOutput.ReadToEndAsync();
				foreach (string line in lines)
				{
					// "#sleep S" is the player away for S real seconds, not a line for the host.
					if (line.StartsWith("#sleep "))
					{
						Thread.Sleep(TimeSpan.FromSeconds(double.Parse(line.Substring(7))));
						continue;
					}
					process.StandardInput.WriteLine(line);
					process.StandardInput.Flush();
				}
				process.StandardInput.Close();
				if (!process.WaitForExit(300000))
				{
					process.Kill();
				}
				return output.Result + error.Result;
			}
		}
	}
}
