using System;
using System.Security;

namespace TrixiTweet
{
	/// <summary>
	/// Utility functions regarding the console
	/// </summary>
	public static class ConsoleUtility
	{
	    /// <summary>
        /// Captures user's password.
        /// </summary>
        /// <returns></returns>
        public static SecureString CapturePassword()
        {
            return CapturePassword(null, -1, true, '*');
        }

	    /// <summary>
        /// Captures user's password.
        /// </summary>
        /// <param name="prompt"></param>
        /// <returns></returns>
        public static SecureString CapturePassword(string prompt)
        {
            return CapturePassword(prompt, -1, true, '*');
        }

	    /// <summary>
        /// Captures user's password.
        /// </summary>
        /// <param name="prompt"></param>
        /// <param name="useMask"></param>
        /// <returns></returns>
        public static SecureString CapturePassword(string prompt, bool useMask)
        {
            return CapturePassword(prompt, -1, useMask, '*');
        }

	    /// <summary>
        /// Captures user's password.
        /// </summary>
        /// <param name="prompt"></param>
        /// <param name="mask"></param>
        /// <returns></returns>
        public static SecureString CapturePassword(string prompt, bool useMask, char mask)
        {
            return CapturePassword(prompt, -1, useMask, mask);
        }

	    /// <summary>
        /// Captures user's password.
        /// </summary>
        /// <param name="prompt"></param>
        /// <param name="maxLength"></param>
        /// <returns></returns>
        public static SecureString CapturePassword(string prompt, int maxLength)
        {
            return CapturePassword(prompt, maxLength, true, '*');
        }

	    /// <summary>
        /// Captures user's password.
        /// </summary>
        /// <param name="prompt"></param>
        /// <param name="maxLength"></param>
        /// <param name="useMask"></param>
        /// <returns></returns>
        public static SecureString CapturePassword(string prompt, int maxLength, bool useMask)
        {
            return CapturePassword(prompt, maxLength, useMask, '*');
        }

	    /// <summary>
        /// Captures user's password.
        /// </summary>
        /// <param name="prompt"></param>
        /// <param name="maxLength"></param>
        /// <param name="mask"></param>
        /// <returns></returns>
        public static SecureString CapturePassword(string prompt, int maxLength, bool useMask, char mask)
        {
            // A maxLength of -1 means no limit, and anything below -1 is rejected. A maxLength of
            // 0 accepts no characters, so only Enter and Backspace have any effect.
            if (maxLength < -1)
            {
                throw new ArgumentOutOfRangeException(nameof(maxLength));
            }

            SecureString password = new SecureString();

            Console.Write(prompt);

            while (true)
            {
                // The key is read with intercept set, so the console does not echo it. The mask or
                // the plain character is written below instead.
                var keyInfo = Console.ReadKey(true);

                if (keyInfo.Key == ConsoleKey.Enter)
                {
                    break;
                }
                else if (keyInfo.Key == ConsoleKey.Backspace)
                {
                    // With nothing typed, Backspace is ignored so the cursor never moves back into
                    // the prompt.
                    if (password.Length > 0)
                    {
                        password.RemoveAt(password.Length - 1);
                        // erases asterisk
                        Console.Write('\b');
                        // The backspace steps back, the space overwrites the echoed character, and
                        // the second backspace puts the cursor where the next key should land.
                        Console.Write(' ');
                        Console.Write('\b');
                    }
                }
                else
                {
                    if (maxLength == -1 || password.Length < maxLength)
                    {
                        password.AppendChar(keyInfo.KeyChar);
                        Console.Write(useMask ? mask : keyInfo.KeyChar);
                    }
                }
            }

            // Enter is intercepted and never echoed, so the line break is written here.
            Console.WriteLine();

            // The caller receives a read-only string it cannot append to.
            password.MakeReadOnly();
            return password;
        }
	}
}
