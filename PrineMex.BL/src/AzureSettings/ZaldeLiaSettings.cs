/*
 * Supplies the remote function endpoint address and per-action keys, each read from the
 * application's appSettings with a built-in fallback when the key is absent, plus a compiled-in
 * public key in XML form. Static read-only properties expose the values.
 */
using System.Configuration;

namespace PrineMex.BL.AzureSettings;

public static class ZaldeLiaSettings
{
    /// <summary>
    /// Static readonly fields are set once, when the type is first used, so later configuration
    /// changes are not picked up.
    /// </summary>
    private static readonly string functionUrl = ConfigurationManager.AppSettings["AzureFunctionUrl"] ?? "https://service-functions.example/api/ZaldeLiaFunctions";
    private static readonly string whatToSendKey = ConfigurationManager.AppSettings["AzureActionsWhatToSendKey"] ?? "<what-to-send-function-key>";
    private static readonly string handleResultsKey = ConfigurationManager.AppSettings["AzureActionsHandleResultKey"] ?? "<handle-result-function-key>";
    private static readonly string getNotificationsKey = ConfigurationManager.AppSettings["AzureActionsGetNotificationsKey"] ?? "<get-notifications-function-key>";

    private const string rsaPublicKeyXml =  "";

    public static string FunctionUrl => functionUrl;

    public static string WhatToSendKey => whatToSendKey;

    public static string HandleResultsKey => handleResultsKey;

    public static string GetNotificationsKey => getNotificationsKey;

    public static string RsaPublicKeyXml => rsaPublicKeyXml;
}
