/*
 * Picks a CapturePassword overload from the arguments, then prints how many characters were
 * captured and the password as plain text.
 */
using System;
using System.Net;
using System.Security;

namespace TrixiTweet
{
	/// <summary>
	/// Example: captures a password, then writes back its length and characters.
	/// Arguments: [maxLength] [mask|none]
	/// </summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			SecureString password;
			// A second argument of none turns masking off, and any other supplies its first
			// character as the mask; int.Parse throws on a non-numeric first argument.
			if (args.Length == 0)
			{
				password = ConsoleUtility.CapturePassword("Password: ");
			}
			else if (args.Length == 1)
			{
				password = ConsoleUtility.CapturePassword("Password: ", int.Parse(args[0]));
			}
			else if (args[1] == "none")
			{
				password = ConsoleUtility.CapturePassword("Password: ", int.Parse(args[0]), false);
			}
			else
			{
				password = ConsoleUtility.CapturePassword("Password: ", int.Parse(args[0]), true, args[1][0]);
			}

			Console.WriteLine("Captured {0} characters: {1}", password.Length, new NetworkCredential("", password).Password);
		}
	}
}
