/*
 * Drives an edit form for a stored credential through ref controls, using the page's postback
 * state to choose the mode. On a first request with a CredID it reads the tsysCredentials row into
 * the fields, shows a masked password and picks an icon and label from the credential type. On
 * postback it updates the row and encodes any new password with the application-wide
 * CredentialEncryption object. It then refreshes credential mappings and writes the posted form
 * back as JSON.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data;
using LS.Controllers;

namespace LS.CF
{
    public static class EditCredentials
    {
        public static void Load(
            ref HtmlInputText name,
            ref HtmlInputText login,
            ref HtmlGenericControl lblType,
            ref HtmlInputHidden txtCredID,
            ref HtmlInputText password1,
            ref HtmlInputText password2,
            ref HtmlImage credImage)
        {
            // The current handler is cast to Page to read IsPostBack, so this method can only run
            // inside a WebForms page request.
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext c = HttpContext.Current;
            if (!page.IsPostBack)
            {
                if (c.Request.QueryString["CredID"] != null)
                {
                    string credID = c.Request.QueryString["CredID"];

                    DataTable dt = DB.ExecuteDataset("Select * FROM tsysCredentials WHERE CredID=@p1", DB.NewDBParameter("@p1", credID));
                    name.Value = dt.Rows[0]["Credname"].ToString();
                    login.Value = dt.Rows[0]["Username"].ToString();
                    lblType.InnerText = "Type: ";
                    txtCredID.Value = credID;
                    // The "*****" mask is shown in place of the stored password. The postback
                    // branch treats that exact text as "password unchanged".
                    password1.Value = "*****";
                    password1.Attributes["type"] = "password";
                    password2.Value = "*****";
                    password2.Attributes["type"] = "password";

                    // Each known credential type sets its own icon and label. For an unknown type
                    // the label stays "Type: " and the image is left as it was.
                    switch ((int)dt.Rows[0]["Credtype"])
                    {
                        case (int)Enums.CredentialType.Windows:
                            credImage.Src = General.PathPrefix() + "images/windows48.png";
                            lblType.InnerText = "Type: Windows";
                            break;
                        case (int)Enums.CredentialType.SNMP:
                            credImage.Src = General.PathPrefix() + "images/deviceserver48.png";
                            lblType.InnerText = "Type: SNMP";
                            break;
                        case (int)Enums.CredentialType.SSH:
                            credImage.Src = General.PathPrefix() + "images/linux48.png";
                            lblType.InnerText = "Type: SSH";
                            break;
                        case (int)Enums.CredentialType.VMware:
                            credImage.Src = General.PathPrefix() + "images/vmware48.png";
                            lblType.InnerText = "Type: VMware";
                            break;
                        default:
                            break;
                    }
                }
            }
            else
            {
                try
                {
                    // The encoder and key hash come from the shared CredentialEncryption object in
                    // application state. The key hash is stored with a new password so it is known
                    // which key encoded it.
                    PasswordEncryption passwordHasher = ((CredentialEncryption)c.Application["CredentialEncryption"]).CredentialEncryptionAlgorithm;
                    int? keyHash = ((CredentialEncryption)c.Application["CredentialEncryption"]).credentialEncryptionHash;
                    int credID = int.Parse(c.Request.Form["txtCredID"]);
                    var cname = c.Request.Form["name"];
                    var logino = c.Request.Form["login"];
                    // If either field still holds the mask, only the name and username are written
                    // and the stored password stays as it is.
                    if (c.Request.Form["password1"] == "*****" ||
                        c.Request.Form["password2"] == "*****")
                    {
                        DB.ExecuteDataset("UPDATE tsysCredentials SET Credname=@p2, Username=@p3 WHERE CredID=@p1",
                                          DB.NewDBParameter("@p1", credID),
                                          DB.NewDBParameter("@p2", cname),
                                          DB.NewDBParameter("@p3", logino));
                    }
                    else if (c.Request.Form["password1"] == c.Request.Form["password2"])
                    {
                        const string sql_update = "UPDATE tsysCredentials SET Credname=@p2, Username=@p3,Password=@p4,Blank=@p5, KeyHash = @hash WHERE CredID=@p1";
                        string password = "";

                        int blank = 1;
                        if (c.Request.Form["password1"] != "")
                        {
                            blank = 0;
                            password = passwordHasher.EncodePassword(c.Request.Form["password1"]);
                        }

                        DB.ExecuteDataset(sql_update, DB.NewDBParameter("@p1", credID),
                                                      DB.NewDBParameter("@p2", cname),
                                                      DB.NewDBParameter("@p3", logino),
                                                      DB.NewDBParameter("@p4", password),
                                                      DB.NewDBParameter("@p5", blank),
                                                      DB.NewDBParameter("@hash", keyHash));
                    }
                    // Every posted form field, including the raw password fields, is echoed back
                    // as the JSON reply.
                    var parameters = c.Request.Form.AllKeys.ToDictionary(key => key, key => c.Request.Form[key]);

                    CredentialMappingsController.UpdateMappingWithCredential(credID);

                    // Clearing the response first drops any buffered page output, so the body
                    // holds only the JSON.
                    c.Response.Clear();
                    c.Response.Write(JSONHelper.ToJSON(parameters));
                }
                catch (Exception ex)
                {
                    // "error" is written to the response, and the full exception text is then
                    // raised again as a new Exception.
                    c.Response.Write("error");
                    throw new Exception(ex.ToString());
                }
            }
        }
    }
}
