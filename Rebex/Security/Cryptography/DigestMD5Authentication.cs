using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// HMAC-MD5 computed by the managed .NET implementation.
	/// </summary>
	internal sealed class HMACMD5Managed : HMACMD5
	{
		public HMACMD5Managed(byte[] key) : base(key) { }
	}

	/// <summary>
	/// Client side of the SASL DIGEST-MD5 mechanism (RFC 2831, qop "auth"): answers the server's
	/// base64 challenge and checks its rspauth.
	/// </summary>
	internal sealed class DigestMD5Authentication
	{
		private readonly Dictionary<string, string> _challenge;
		private readonly string _service;
		private string _expectedRspAuth;

		public DigestMD5Authentication(string challenge, string service)
		{
			_service = service;
			_challenge = Parse(Encoding.UTF8.GetString(Convert.FromBase64String(challenge.Trim())));
			if (!_challenge.ContainsKey("nonce"))
				throw new CryptographicException("DIGEST-MD5 challenge has no nonce.");
		}

		/// <summary>
		/// The base64 digest-response for the given user and password.
		/// </summary>
		public string GetResponse(string userName, string password)
		{
			string realm;
			_challenge.TryGetValue("realm", out realm);
			realm = realm ?? string.Empty;
			string nonce = _challenge["nonce"];
			string cnonce = Convert.ToBase64String(RandomNumberGenerator.GetBytes(16));
			const string nc = "00000001";
			const string qop = "auth";
			string host;
			if (!_challenge.TryGetValue("host", out host) || string.IsNullOrEmpty(host))
				host = realm.Length > 0 ? realm : "localhost";
			string digestUri = _service + "/" + host;

			byte[] a1Head = MD5.HashData(Encoding.UTF8.GetBytes(userName + ":" + realm + ":" + password));
			byte[] a1Tail = Encoding.UTF8.GetBytes(":" + nonce + ":" + cnonce);
			var a1 = new byte[a1Head.Length + a1Tail.Length];
			Buffer.BlockCopy(a1Head, 0, a1, 0, a1Head.Length);
			Buffer.BlockCopy(a1Tail, 0, a1, a1Head.Length, a1Tail.Length);
			string ha1 = Hex(MD5.HashData(a1));

			string response = Hex(MD5.HashData(Encoding.UTF8.GetBytes(ha1 + ":" + nonce + ":" + nc + ":" + cnonce + ":" + qop + ":" + Hex(MD5.HashData(Encoding.UTF8.GetBytes("AUTHENTICATE:" + digestUri))))));
			_expectedRspAuth = Hex(MD5.HashData(Encoding.UTF8.GetBytes(ha1 + ":" + nonce + ":" + nc + ":" + cnonce + ":" + qop + ":" + Hex(MD5.HashData(Encoding.UTF8.GetBytes(":" + digestUri))))));

			var sb = new StringBuilder();
			sb.Append("charset=utf-8,username=\"").Append(userName).Append('"');
			if (realm.Length > 0)
				sb.Append(",realm=\"").Append(realm).Append('"');
			sb.Append(",nonce=\"").Append(nonce).Append('"');
			sb.Append(",nc=").Append(nc);
			sb.Append(",cnonce=\"").Append(cnonce).Append('"');
			sb.Append(",digest-uri=\"").Append(digestUri).Append('"');
			sb.Append(",response=").Append(response);
			sb.Append(",qop=").Append(qop);
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(sb.ToString()));
		}

		/// <summary>
		/// True when the server's base64 reply carries the rspauth this client expects.
		/// </summary>
		public bool VerifyServerResponse(string reply)
		{
			if (_expectedRspAuth == null || reply == null)
				return false;
			string rspauth;
			try
			{
				Parse(Encoding.UTF8.GetString(Convert.FromBase64String(reply.Trim()))).TryGetValue("rspauth", out rspauth);
			}
			catch (FormatException)
			{
				return false;
			}
			return rspauth == _expectedRspAuth;
		}

		private static string Hex(byte[] data)
		{
			return Convert.ToHexString(data).ToLower(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Parses a comma-separated list of name=value or name="quoted value" pairs.
		/// </summary>
		private static Dictionary<string, string> Parse(string text)
		{
			var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			int i = 0;
			while (i < text.Length)
			{
				while (i < text.Length && (text[i] == ',' || char.IsWhiteSpace(text[i]))) i++;
				int eq = text.IndexOf('=', i);
				if (eq < 0) break;
				string name = text.Substring(i, eq - i).Trim();
				i = eq + 1;
				var value = new StringBuilder();
				if (i < text.Length && text[i] == '"')
				{
					i++;
					while (i < text.Length && text[i] != '"')
					{
						if (text[i] == '\\' && i + 1 < text.Length) i++;
						value.Append(text[i++]);
					}
					i++;
				}
				else
				{
					while (i < text.Length && text[i] != ',') value.Append(text[i++]);
				}
				if (!result.ContainsKey(name))
					result[name] = value.ToString().Trim();
			}
			return result;
		}
	}
}
