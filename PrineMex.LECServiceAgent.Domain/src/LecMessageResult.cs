/*
 * Carries the acknowledgement for one handled message: the action, the cloud and on-premises ids,
 * the entity name, a success flag and an optional result message. Callers normally build it
 * through the static factories, which differ only in the Success value and in which ids they fill.
 * The plain property setters remain available for direct construction and later changes.
 */
using System;
using PrineMex.Domain.Lec.Enums;

namespace PrineMex.LECServiceAgent.Domain
{
	public class LecMessageResult
	{
		private OnPremToLecMessageAction _action;

		private bool _success;

		private string _resultMessage;

		/// <summary>
		/// Starts as an empty string, but the factories copy their arguments in as given, so null
		/// can replace it.
		/// </summary>
		private string _cloudId = string.Empty;

		private string _onPremId = string.Empty;

		private string _entityName = string.Empty;

		public LecMessageResult()
		{
		}

		public OnPremToLecMessageAction Action
		{
			get
			{
				return _action;
			}
			set
			{
				_action = value;
			}
		}

		public string CloudId
		{
			get
			{
				return _cloudId;
			}
			set
			{
				_cloudId = value;
			}
		}

		public string OnPremId
		{
			get
			{
				return _onPremId;
			}
			set
			{
				_onPremId = value;
			}
		}

		public bool Success
		{
			get
			{
				return _success;
			}
			set
			{
				_success = value;
			}
		}

		public string ResultMessage
		{
			get
			{
				return _resultMessage;
			}
			set
			{
				_resultMessage = value;
			}
		}

		public string EntityName
		{
			get
			{
				return _entityName;
			}
			set
			{
				_entityName = value;
			}
		}

		public static LecMessageResult CreateSuccessAcknowledgement(OnPremToLecMessageAction action, string cloudId, string onPremId, string entityName, string resultMessage = null)
		{
			return new LecMessageResult
			{
				Success = true,
				Action = action,
				CloudId = cloudId,
				OnPremId = onPremId,
				EntityName = entityName,
				ResultMessage = resultMessage
			};
		}

		public static LecMessageResult CreateFailAcknowledgement(OnPremToLecMessageAction action, string cloudId, string onPremId, string entityName, string resultMessage = null)
		{
			return new LecMessageResult
			{
				Success = false,
				Action = action,
				CloudId = cloudId,
				OnPremId = onPremId,
				EntityName = entityName,
				ResultMessage = resultMessage
			};
		}

		/// <summary>
		/// Leaves CloudId, OnPremId and EntityName at their empty-string defaults, unlike the
		/// longer overload, which copies possibly null arguments.
		/// </summary>
		public static LecMessageResult CreateFailAcknowledgement(OnPremToLecMessageAction action, string resultMessage = null)
		{
			return new LecMessageResult
			{
				Success = false,
				Action = action,
				ResultMessage = resultMessage
			};
		}

		/// <summary>
		/// Reports a failure with Action set to Unknown and both ids null rather than empty;
		/// ResultMessage embeds messageId.
		/// </summary>
		public static LecMessageResult CreateUnknownAcknowledgement(string entityName, Guid messageId)
		{
			return new LecMessageResult
			{
				Success = false,
				Action = OnPremToLecMessageAction.Unknown,
				CloudId = null,
				OnPremId = null,
				EntityName = entityName,
				ResultMessage = $"Unknown action received for message Id: {messageId}"
			};
		}
	}
}
