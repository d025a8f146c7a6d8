using System;

namespace Rebex.TerminalEmulation
{
	/// <summary>
	/// Detects password prompts at the end of the host output.
	/// </summary>
	/// <exclude/>
	internal class PasswordChallengeDetector
	{
		private readonly string[] passwordChallenges;

		private readonly EscapeSequenceRecognizer parser;

		/// <summary>
		/// Ctor.
		/// </summary>
		/// <param name="options">Terminal options.</param>
		/// <param name="passwordChallenges">Prompts requesting password.</param>
		private PasswordChallengeDetector(TerminalOptions options, string[] passwordChallenges)
		{
			// The copy decouples the detector from later changes to the caller's array; the
			// strings themselves are shared.
			this.parser = new EscapeSequenceRecognizer(options);
			this.passwordChallenges = new string[passwordChallenges.Length];
			for (int i = 0; i < this.passwordChallenges.Length; i++)
			{
				string text = passwordChallenges[i];
				this.passwordChallenges[i] = text;
			}
		}

		/// <summary>
		/// Creates a new instance of <see cref="PasswordChallengeDetector" />, or returns null when there are no prompts.
		/// </summary>
		public static PasswordChallengeDetector Create(TerminalOptions options, string[] passwordChallenges)
		{
			if (passwordChallenges != null && passwordChallenges.Length > 0)
			{
				return new PasswordChallengeDetector(options, passwordChallenges);
			}
			return null;
		}

		/// <summary>
		/// Gets a value indicating whether <paramref name="response"/> ends with password request.
		/// </summary>
		/// <param name="response">String where password requests are searched.</param>
		/// <returns>Whether the response ends with a password request.</returns>
		public bool EndsWithPasswordChallenge(string response)
		{
			// Each prompt is matched at its last occurrence only, so a prompt that appears earlier
			// and again later is judged by the later one.
			for (int i = 0; i < this.passwordChallenges.Length; i++)
			{
				string value = this.passwordChallenges[i];
				int num;
				if ((num = response.LastIndexOf(value)) >= 0)
				{
					// The parser is reset before each trailing scan so state from an earlier
					// candidate does not leak into this one.
					this.parser.Reset();
					int j;
					// Only line breaks and characters the parser consumes may follow the prompt;
					// any other character means the prompt is not at the end.
					for (j = num + value.Length; j < response.Length && (response[j] == '\r' || response[j] == '\n' || this.parser.ProcessChar(response[j])); j++)
					{
					}
					// An empty tail also counts, so output ending exactly with the prompt returns
					// true.
					if (j >= response.Length)
					{
						return true;
					}
				}
			}
			return false;
		}
	}
}
