/*
 * Runs the built example under script so it has a terminal, types raw keys after its prompt and
 * checks all later output: the echo, the terminal's \r\n line ends and the summary line.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace TrixiTweet
{
	/// <summary>
	/// Tests of the jobs, through the example run in a pseudo-terminal
	/// </summary>
	public class ExampleTests
	{
		private static string Run(string args, string keys)
		{
			var start = new ProcessStartInfo("script", new[] { "-qec", "dotnet Example.dll " + args, "/dev/null" })
			{
				WorkingDirectory = AppContext.BaseDirectory,
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
			};
			using var process = Process.Start(start);
			var screen = new StringBuilder();
			var prompted = Task.Run(() =>
			{
				int c;
				// Stops as soon as the prompt is on screen, so the rest of the output stays unread
				// for ReadToEndAsync; -1 means the stream ended first.
				while (!screen.ToString().EndsWith("Password: ", StringComparison.Ordinal) && (c = process.StandardOutput.Read()) != -1)
				{
					screen.Append((char)c);
				}
			});
			Assert.True(prompted.Wait(TimeSpan.FromSeconds(30)), "no prompt");
			Thread.Sleep(500);
			process.StandardInput.Write(keys);
			process.StandardInput.Flush();
			// Reading starts before waiting for exit, so a full output pipe cannot keep the child
			// from exiting.
			var rest = process.StandardOutput.ReadToEndAsync();
			if (!process.WaitForExit(30000))
			{
				process.Kill(true);
				Assert.Fail("the example hung");
			}
			return rest.Result;
		}

		[Fact]
		public void CapturesPasswordEchoingAsterisks()
		{
			Assert.Equal("***\r\nCaptured 3 characters: abc\r\n", Run("", "abc\r"));
		}

		[Theory]
		[InlineData("-1 '#'", "###")]
		[InlineData("-1 none", "abc")]
		public void EchoesCallersMaskOrKeysAsTyped(string args, string echo)
		{
			Assert.Equal(echo + "\r\nCaptured 3 characters: abc\r\n", Run(args, "abc\r"));
		}

		[Fact]
		public void KeysPastMaxLengthAreNeitherKeptNorEchoed()
		{
			Assert.Equal("**\r\nCaptured 2 characters: ab\r\n", Run("2", "abc\r"));
			var refused = Assert.Throws<ArgumentOutOfRangeException>(() => ConsoleUtility.CapturePassword("", -2));
			Assert.Equal("maxLength", refused.ParamName);
		}

		[Fact]
		public void BackspaceRemovesLastKeyAndErasesItsMask()
		{
			// Delete, sent for Backspace, does nothing visible on an empty password; after abc,
			// one erases a mask with \b \b and d adds one, giving abd.
			Assert.Equal("***\b \b*\r\nCaptured 3 characters: abd\r\n", Run("", "\u007fabc\u007fd\r"));
		}
	}
}
