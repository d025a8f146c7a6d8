/*
 * Holds the endpoints and authentication settings for one region, with IsMain flagging the main
 * region. Values are fixed at construction because every setter is private; JsonInclude lets
 * System.Text.Json use those private setters when deserializing.
 */
using System.Text.Json.Serialization;

namespace PrineMex.LECServiceAgent.Domain
{
	public class MultiregionConfig
	{
		private string _region;

		private bool _isMain;

		private string _edgeGrpcUrl;

		private string _edgeGraphQLUrl;

		private string _authenticationUrl;

		private string _authenticationAudience;

		private string _installersVersionApiUrl;

		/// <summary>
		/// Without JsonInclude, System.Text.Json would skip this property because its setter is not
		/// public, leaving Region unset after deserialization.
		/// </summary>
		[JsonInclude]
		public string Region
		{
			get
			{
				return _region;
			}
			private set
			{
				_region = value;
			}
		}

		[JsonInclude]
		public bool IsMain
		{
			get
			{
				return _isMain;
			}
			private set
			{
				_isMain = value;
			}
		}

		[JsonInclude]
		public string EdgeGrpcUrl
		{
			get
			{
				return _edgeGrpcUrl;
			}
			private set
			{
				_edgeGrpcUrl = value;
			}
		}

		[JsonInclude]
		public string EdgeGraphQLUrl
		{
			get
			{
				return _edgeGraphQLUrl;
			}
			private set
			{
				_edgeGraphQLUrl = value;
			}
		}

		[JsonInclude]
		public string AuthenticationUrl
		{
			get
			{
				return _authenticationUrl;
			}
			private set
			{
				_authenticationUrl = value;
			}
		}

		[JsonInclude]
		public string AuthenticationAudience
		{
			get
			{
				return _authenticationAudience;
			}
			private set
			{
				_authenticationAudience = value;
			}
		}

		[JsonInclude]
		public string InstallersVersionApiUrl
		{
			get
			{
				return _installersVersionApiUrl;
			}
			private set
			{
				_installersVersionApiUrl = value;
			}
		}

		/// <summary>
		/// Copies every argument without checks, so null or empty URLs are stored as given; nothing
		/// in this class changes them afterward.
		/// </summary>
		public MultiregionConfig(string region, bool isMain, string edgeGrpcUrl, string edgeGraphQLUrl, string authenticationUrl, string authenticationAudience, string installersVersionApiUrl)
		{
			Region = region;
			IsMain = isMain;
			EdgeGrpcUrl = edgeGrpcUrl;
			EdgeGraphQLUrl = edgeGraphQLUrl;
			AuthenticationUrl = authenticationUrl;
			AuthenticationAudience = authenticationAudience;
			InstallersVersionApiUrl = installersVersionApiUrl;
		}
	}
}
