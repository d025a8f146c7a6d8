/*
 * Writes the add-email-account dialog straight to an HtmlTextWriter in one fixed top-to-bottom
 * pass. The dialog has three tab panels: general, incoming and outgoing. Literal HTML is
 * interleaved with image paths built from LS.General.PathPrefix(), two writes of
 * GraphTooltipContent, and fifteen child controls taken by index from the container passed in.
 * Their positions in the markup depend only on those indexes, so the container's child order and
 * this method must agree. A second method creates the popup HtmlForm, stores it in the Form2 field
 * and sends the rendering of its children to __RenderForm2.
 */
using System.Linq;
using System.Web;

namespace ASP {
public partial class configuration_helpdeskemail_helpdeskemailactions_aspx : global::configuration_HelpdeskEmail_HelpdeskEmailActions, System.Web.IHttpHandler {
    /// <summary>
    /// Matches the System.Web.UI.RenderMethod signature (writer plus container), so it can be
    /// registered with SetRenderMethodDelegate. parameterContainer is then the control whose
    /// children it places. It reads Controls[0] through Controls[14], so the container needs at
    /// least fifteen children. With fewer, the ControlCollection indexer throws
    /// ArgumentOutOfRangeException at the first missing index, after all earlier markup has already
    /// been written to __w, which leaves a partial dialog in the output.
    /// </summary>
    private void __Renderaddemailaccountfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
        // Opens the tab strip. Each tab div has an id emailacctab1 to emailacctab3, and each panel
        // div below carries a rel attribute with the same tab id, which is how a tab and its panel
        // are paired. Only tab 1 starts with class selectedtab; tabs 2 and 3 start as
        // unselectedtab.
        __w.Write(@"
       
       <div class=""scanningblock"" style=""width:100%;"">
        <div id=""SelectServerTab"" style=""margin-top: 0px;width:100%"">
            <div class=""menubar"">
                <div id=""menuheader"">
                    <div>
                        <div id=""selectserverd"">
                            <div style=""width: 2px;"">
                            </div>

                            <div style=""float: left; margin-bottom: 2px;"" id=""emailacctab1"" class=""selectedtab"">
                                <div style=""float: left; margin-left: 4px;"">
                                    <img src=""");
        // The prefix is written directly in front of a relative path, so the final src is the
        // prefix followed by "images/tablw.png". For example, a prefix of "../" would give
        // "../images/tablw.png", and an empty prefix leaves the path relative to the current page.
        __w.Write(LS.General.PathPrefix());
        // The selected tab uses the white image set (tablw, tabbackw, tabrw) with a white bottom
        // border, while the unselected tabs below use tabl, tabback and tabr with a #cccccc
        // border.
        __w.Write(@"images/tablw.png"" style=""border-bottom: 1px solid #FFFFFF;"" height=""21""
                                        width=""3""></div>
                                <div style=""float: left; height: 18px; background-image: url(");
        // The prefix lands inside the CSS url( ... ) of a style attribute, so the style attribute
        // is only closed by the next literal; any text written between them becomes part of the
        // CSS value.
        __w.Write(LS.General.PathPrefix());
        __w.Write(@"images/tabbackw.png); border-bottom: 1px solid #FFFFFF; padding: 3px 5px 0px 5px;"">
                                    <a href=""#""><img alt="""" src=""");
        __w.Write(LS.General.PathPrefix());
        __w.Write(@"images/email_edit.png"" align=""absbottom""/>&nbsp;General settings</a>
                                </div>
                                <div style=""float: left;"">
                                    <img src=""");
        __w.Write(LS.General.PathPrefix());
        __w.Write(@"images/tabrw.png"" style=""border-bottom: 1px solid #FFFFFF;""></div>
                            </div>

                            <div style=""float: left; margin-bottom: 2px;"" id=""emailacctab2"" class=""unselectedtab"">
                                <div style=""float: left; margin-left: 4px;"">
                                    <img src=""");
        __w.Write(LS.General.PathPrefix());
        __w.Write(@"images/tabl.png"" style=""border-bottom: 1px solid #cccccc;"" height=""21"" width=""3""></div>
                                <div style=""float: left; height: 18px; background-image: url(");
        __w.Write(LS.General.PathPrefix());
        __w.Write(@"images/tabback.png); border-bottom: 1px solid #cccccc; padding: 3px 5px 0px 5px;"">
                                    <a href=""#""><img alt="""" src=""");
        __w.Write(LS.General.PathPrefix());
        __w.Write(@"images/email_come.png"" align=""absbottom""/>&nbsp;Incoming</a>
                                </div>
                                <div style=""float: left;"">
                                    <img src=""");
        __w.Write(LS.General.PathPrefix());
        __w.Write(@"images/tabr.png"" style=""border-bottom: 1px solid #cccccc;""></div> 
                            </div>

                            <div style=""float: left; margin-bottom: 2px;"" id=""emailacctab3"" class=""unselectedtab"">
                                <div style=""float: left; margin-left: 4px;"">
                                    <img src=""");
        __w.Write(LS.General.PathPrefix());
        __w.Write(@"images/tabl.png"" style=""border-bottom: 1px solid #cccccc;"" height=""21"" width=""3""></div>
                                <div style=""float: left; height: 18px; background-image: url(");
        __w.Write(LS.General.PathPrefix());
        __w.Write(@"images/tabback.png); border-bottom: 1px solid #cccccc; padding: 3px 5px 0px 5px;"">
                                    <a href=""#""><img alt="""" src=""");
        __w.Write(LS.General.PathPrefix());
        __w.Write(@"images/email_go.png"" align=""absbottom""/>&nbsp;Outgoing</a>
                                </div>
                                <div style=""float: left;"">
                                    <img src=""");
        __w.Write(LS.General.PathPrefix());
        __w.Write(@"images/tabr.png"" style=""border-bottom: 1px solid #cccccc;""></div>
                            </div>

                        </div>
                        <div>
                            <img align=""absmiddle"" class=""infoImageBalloon2"" style=""cursor: help; margin-top: 2px; margin-left: 5px;"" src=""");
        __w.Write(LS.General.PathPrefix());
        // The rel value holds an HTML table of port numbers per protocol and encryption mode. Its
        // inner attributes use single quotes, because the rel attribute itself is delimited by
        // double quotes (written as doubled quotes inside the verbatim string); a bare double
        // quote in that text would end the attribute early.
        __w.Write(@"images/unknown16.png"" width=""16"" height=""16"" rel=""1<table class='configtable' style='white-space: nowrap;'><thead><tr><th>Protocol</th><th>No encryption port</th><th>TLS/SSL Explicit port</th><th>TLS/SSL Implicit port</th></tr></thead><tbody><tr><td>POP3</td><td>110</td><td>110</td><td>995</td></tr><tr><td>IMAP</td><td>143</td><td>143</td><td>993</td></tr><tr><td>SMTP</td><td>25 or 587</td><td>25 or 587</td><td>465</td></tr></tbody></table>""/>
                        </div>
                    </div>
                    <div class=""clearall"">
                    </div>
                </div>
            </div>
        </div>
    </div>
    <br class=""clear""/>
    <br/>
       
    <div class=""emailacctabdiv"" id=""emailacctab1div"" rel=""emailacctab1"" style=""margin-left: 10px;"">
        <table cellpadding=""1"" cellspacing=""0"">
            <tr>
                <td valign=""top""><label>Displayname:&nbsp;</label></td>
                <td valign=""top"">");
        // Child 0 is placed in the Displayname cell and child 1 in the E-mail address cell.
        // Reordering the container's children moves values between labels without any error.
        parameterContainer.Controls[0].RenderControl(__w);
        __w.Write(@"</td>
            </tr>
            <tr>
                <td valign=""top""><label>E-mail address:&nbsp;</label></td>
                <td valign=""top"">");
        // Second and last server control of the General panel; the next control used is index 2 in
        // the Incoming panel.
        parameterContainer.Controls[1].RenderControl(__w);
        __w.Write(@"</td>
            </tr>
        </table>
    </div>
       
    <div class=""emailacctabdiv"" id=""emailacctab2div"" rel=""emailacctab2"" style=""position: absolute; left: -9999px; margin-left: 10px;"">
        <table>
            <tr>
                <td><input type=""checkbox"" id=""noincomingmail"" name=""noincomingmail""/></td>
                <td><label for=""noincomingmail"">No incoming mailserver</label></td>
            </tr>
        </table>
        <table id=""noincomingmailmsg"" style=""display: none; padding: 7px;"" class=""ui-state-highlight ui-corner-all"">
            <tr>
                <td><img alt="""" src=""");
        // Warning icon for the noincomingmailmsg box; like every other image here, it gets the
        // same prefix.
        __w.Write(LS.General.PathPrefix());
        __w.Write(@"images/warning.gif"" width=""16"" height=""16""/></td>
                <td>Mails to this E-mail account won't be processed.</td>
            </tr>
        </table>
        <br/>
        <div id=""incomingmaildata"">
            <a href=""#"" id=""standardconfigparent"" class=""btn""><img alt="""" src=""");
        // Button for the preset list. The list itself (standardconfig) starts hidden and is
        // positioned absolutely at top -15px inside a relatively positioned wrapper, so it
        // overlays the form below instead of pushing it down.
        __w.Write(LS.General.PathPrefix());
        __w.Write(@"images/spanner_email.png"" align=""absbottom"" width=""16"" height=""16""/>&nbsp;Select standard configuration</a>
            <img id=""gmaillesssecure"" align=""absmiddle"" class=""infoImageBalloon2"" style=""cursor: help; margin-top: 2px; margin-left: 5px; display: none;"" src=""");
        __w.Write(LS.General.PathPrefix());
        // The balloon text in rel embeds an img tag whose src is built from the prefix written
        // next. That src sits between single quotes inside the double-quoted rel value, so the
        // prefix text becomes part of the balloon HTML.
        __w.Write(@"images/unknown16.png"" width=""16"" height=""16"" rel=""1When using Gmail, 2-Step Verification needs to be enabled and you need to use an app password.<br/>Please follow <a href='https://support.example/knowledgebase/gmail-configuration' target='_blank'>this link</a> to learn more.<br/><br/><img width='600' alt='' src='");
        __w.Write(LS.General.PathPrefix());
        __w.Write(@"images/google-app-password.png'/>""/>
            <br/>
            <br class=""clear""/>

            <div style=""position: relative;"">
                <div id=""standardconfig"" style=""display: none; position: absolute; left: 0px; top: -15px; background-color: #ffffff; box-shadow: 1px 5px 5px #aaa; padding: 5px;  border: 1px solid rgb(223, 223, 223);"">
                    <ul style=""list-style: none; padding: 0px; margin: 0px;"">
                        <li data-id=""1""><img alt="""" src=""");
        __w.Write(LS.General.PathPrefix());
        __w.Write(@"images/gmail.png"" align=""absbottom"" width=""16"" height=""16""/>&nbsp;Gmail</li>
                        <li data-id=""5""><img alt="""" src=""");
        __w.Write(LS.General.PathPrefix());
        __w.Write(@"images/Exchange.jpg"" align=""absbottom"" width=""16"" height=""16""/>&nbsp;Local Exchange (EWS)</li>
                        <li data-id=""4""><img alt="""" src=""");
        __w.Write(LS.General.PathPrefix());
        __w.Write(@"images/office365.png"" align=""absbottom"" width=""16"" height=""16""/>&nbsp;");
        // HtmlEncode is applied to a fixed string that contains no characters needing escape, so
        // the text written is unchanged.
        __w.Write(HttpUtility.HtmlEncode("Microsoft 365"));
        __w.Write(@" / Outlook.com</li>
                        <li data-id=""3""><img alt="""" src=""");
        __w.Write(LS.General.PathPrefix());
        __w.Write(@"images/yahoo.png"" align=""absbottom"" width=""16"" height=""16""/>&nbsp;Yahoo! Mail</li>
                        <li data-id=""6""><img alt="""" src=""");
        __w.Write(LS.General.PathPrefix());
        __w.Write(@"images/yahoo.png"" align=""absbottom"" width=""16"" height=""16""/>&nbsp;Yahoo! Mail Plus</li>
                    </ul>
                </div>
            </div>

            <table cellspacing=""0"" cellpadding=""1"">
                <tr>
                    <td valign=""top""><label>Protocol:</label></td>
                    <td valign=""top"">
                        <select id=""protocol"" name=""protocol"">
                            <option value=""1"">POP3</option>
                            <option value=""2"" selected=""selected"">IMAP</option>
                            <option value=""3"">Exchange (EWS)</option>
                            <option value=""4"">Microsoft Graph (REST)</option>
                        </select>
                        <img id=""graphTooltipIncoming"" class=""graphTooltip""  width=""16"" height=""16"" align=""absmiddle"" title=""");
        // GraphTooltipContent is written inside the double-quoted title attribute of
        // graphTooltipIncoming, which starts hidden. The same property is written again for the
        // outgoing tooltip, so both tooltips always show the same text.
        __w.Write(GraphTooltipContent);
        __w.Write(@""" src=""");
        __w.Write(LS.General.PathPrefix());
        __w.Write(@"images/unknown16.png"" style=""cursor: help; display: none"" >
                    </td>
                </tr>
                <tr id=""incomingMailServerRow"">
                    <td valign=""top""><label>Incoming mail server:</label></td>
                    <td valign=""top"">
                        ");
        // Children 2 and 3 are rendered next to each other in the same Incoming mail server cell.
        parameterContainer.Controls[2].RenderControl(__w);
        __w.Write(@"
                        ");
        parameterContainer.Controls[3].RenderControl(__w);
        __w.Write(@"
                        <img align=""absmiddle"" class=""infoImageBalloon2"" id=""exchangeIMAP"" style=""cursor: help; margin-top: 2px; margin-left: 5px; display: none"" src=""");
        // Hidden info icon (exchangeIMAP) next to the server inputs; its balloon lists the
        // accepted kinds of value.
        __w.Write(LS.General.PathPrefix());
        __w.Write(@"images/unknown16.png"" width=""16"" height=""16"" rel=""1This field requires one of these values:<ul><li>Server name</li><li>Server IP</li></ul>""/>
                    </td>
                </tr>
                <tr id=""securityRow"">
                    <td valign=""top""><label>Security:</label></td>
                    <td valign=""top"" style=""height: 30px"">
                        <select id=""ssl"" name=""ssl"">
                            <option value=""0"">No security</option>
                            <option value=""1"">Explicit TLS/SSL</option>
                            <option value=""2"">Implicit TLS/SSL</option>
                        </select>
                    </td>
                </tr>
                <tr class=""basicAuthenticationIncomingRow"">
                    <td valign=""top"">Authentication:&nbsp;</td>
                    <td valign=""top"">");
        // Child 4 goes into the authentication cell. Both rows of the basic authentication block
        // share the class basicAuthenticationIncomingRow, so selecting by that class reaches the
        // user and password rows together.
        parameterContainer.Controls[4].RenderControl(__w);
        __w.Write(@"</td>
                </tr>
                <tr class=""basicAuthenticationIncomingRow"">
                    <td valign=""top""></td>
                    <td valign=""top""><table border=""0"" cellspacing=""2"" cellpadding=""0"" id=""tblauth"">
                        <tr>
                            <td>User:</td>
                            <td>");
        // Child 5 is the user field and child 6, written next, is the password field of the
        // incoming block.
        parameterContainer.Controls[5].RenderControl(__w);
        __w.Write(@"</td>
                            <td>&nbsp;</td>
                        </tr>
                        <tr>
                            <td>Password:&nbsp;</td>
                            <td>");
        parameterContainer.Controls[6].RenderControl(__w);
        __w.Write(@"</td>
                            <td class=""frmerrorcontainer"" style=""display: none;"">
                                <input type=""checkbox"" class=""togglePasswordMode"" id=""togglepassword""/>
                                <label for=""togglepassword"">Show password</label>
                            </td>
                        </tr>
                    </table></td>
                </tr>
                <tr class=""display-none msGraphIncomingRow"">
                    <td valign=""top"" class=""padding-top-8"">Authentication:&nbsp;</td>
                    <td valign=""top"">
                        <table border=""0"" cellspacing=""2"" cellpadding=""0"">
                            <tr>
                                <td>Application (client) ID:&nbsp;</td>
                                <td><input type=""text"" name=""clientIdIncoming"" class=""required""/></td>
                                <td></td>
                            </tr>
                            <tr>
                                <td>Directory (tenant) ID:&nbsp;</td>
                                <td><input type=""text"" name=""tenantIdIncoming"" class=""required""/></td>
                                <td></td>
                            </tr>
                            <tr>
                                <td>Client Secret:&nbsp;</td>
                                <td><input type=""password"" id=""clientSecretIncoming"" name=""clientSecretIncoming"" class=""required"" autocomplete=""off""/></td>
                                <td>
                                    <input type=""checkbox"" class=""togglePasswordModeMsGraph"" id=""togglepassword""/>
                                    <label for=""togglepassword"">Show password</label>
                                </td>
                            </tr>
                        </table>
                    </td>
                </tr>
                <tr class=""extraimapconfig"">
                    <td valign=""top""><label>Inbox folders:&nbsp;<br/>(separated with ';')</label></td>
                    <td valign=""top"">
                        ");
        // Child 7 is the inbox folders field; per its label, several folders are given in one
        // value separated by ';'.
        parameterContainer.Controls[7].RenderControl(__w);
        __w.Write(@"
                        <img id=""inboxFoldersInfo"" class=""infoImageBalloon2"" style=""cursor: help; margin-top: 2px; margin-left: 5px; display: none;"" src=""/images/unknown16.png"" rel=""1Use a normal slash to declare subfolders (not a backslash), ex: <b>Inbox/Subfolder</b>."" align=""absmiddle"" width=""16"" height=""16"">
                    </td>
                </tr>
                <tr class=""extraimapconfig"">
                    <td><label>Archive folder:&nbsp;</label></td>
                    <td>
                        ");
        // Child 8 is the archive folder field.
        parameterContainer.Controls[8].RenderControl(__w);
        __w.Write(@"
                    </td>
                </tr>
                <tr class=""extraimapconfig"">
                    <td valign=""top""><label>Ignored folder:&nbsp;</label></td>
                    <td valign=""top"">
                        ");
        // Child 9 is the ignored folder field and the last child used in the Incoming panel.
        parameterContainer.Controls[9].RenderControl(__w);
        __w.Write(@"
                    </td>
                </tr>
                <tr>
                    <td valign=""top"">
                        <label>Aliases:&nbsp;</label>
                        <br/>
                        <a href=""#"" class=""btn"" id=""addalias"" style=""margin-left: -3px; margin-top: 7px;""><img alt="""" src=""");
        // Add button for the aliases table, which starts with exactly one empty row.
        __w.Write(LS.General.PathPrefix());
        __w.Write(@"images/plus.png"" align=""absbottom"" width=""10"" height=""10"" style=""padding-top: 2px;""/>&nbsp;Add</a>
                    </td>
                    <td valign=""top"">
                        <table id=""aliasestable"">
                            <thead>
                                <tr>
                                    <th>Displayname</th>
                                    <th>Email address</th>
                                </tr>
                            </thead>
                            <tbody>
                                <tr>
                                    <td>
                                        <input class=""emaildisplayname"" type=""text"" style=""width: 160px; float: left;"" name=""aliasemailname0"" id=""aliasemailname0""/>
                                    </td>
                                    <td>
                                        <input class=""email"" type=""text"" style=""width: 160px; float: left;"" name=""aliasemail0"" id=""aliasemail0""/>
                                    </td>
                                </tr>
                            </tbody>
                        </table>
                        <br class=""clear""/>
                        <input type=""hidden"" id=""aliasteller"" name=""aliasteller"" value=""0""/>
                    </td>
                </tr>
            </table>
        </div>
    </div>
    
    <div class=""emailacctabdiv"" id=""emailacctab3div"" rel=""emailacctab3"" style=""position: absolute; left: -9999px; margin-left: 10px;"">
        <table>
            <tr>
                <td><input type=""checkbox"" id=""nooutgoingmail"" name=""nooutgoingmail""/></td>
                <td><label for=""nooutgoingmail"">No outgoing mailserver</label></td>
            </tr>
        </table>
        <table id=""nooutgoingmailmsg"" style=""display: none; padding: 7px;"" class=""ui-state-highlight ui-corner-all"">
            <tr>
                <td><img alt="""" src=""");
        __w.Write(LS.General.PathPrefix());
        __w.Write(@"images/warning.gif"" width=""16"" height=""16""/></td>
                <td>No mails will be sent from this E-mail account.</td>
            </tr>
        </table>
        <br/>
        <div id=""outgoingmaildata"">
            <a href=""#"" id=""standardconfigparent2"" class=""btn""><img alt="""" src=""");
        // Opens the outgoing preset button and list (standardconfigparent2, standardconfig2). The
        // list uses the same data-id values and order as the incoming list.
        __w.Write(LS.General.PathPrefix());
        __w.Write(@"images/spanner_email.png"" align=""absbottom"" width=""16"" height=""16""/>&nbsp;Select standard configuration</a>
            <br/>
            <br class=""clear""/>

            <div style=""position: relative;"">
                <div id=""standardconfig2"" style=""display: none; position: absolute; left: 0px; top: -15px; background-color: #ffffff; box-shadow: 1px 5px 5px #aaa; padding: 5px;  border: 1px solid rgb(223, 223, 223);"">
                    <ul style=""list-style: none; padding: 0px; margin: 0px;"">
                        <li data-id=""1""><img alt="""" src=""");
        __w.Write(LS.General.PathPrefix());
        __w.Write(@"images/gmail.png"" align=""absbottom"" width=""16"" height=""16""/>&nbsp;Gmail</li>
                        <li data-id=""5""><img alt="""" src=""");
        __w.Write(LS.General.PathPrefix());
        __w.Write(@"images/Exchange.jpg"" align=""absbottom"" width=""16"" height=""16""/>&nbsp;Local Exchange (EWS)</li>
                        <li data-id=""4""><img alt="""" src=""");
        __w.Write(LS.General.PathPrefix());
        __w.Write(@"images/office365.png"" align=""absbottom"" width=""16"" height=""16""/>&nbsp;");
        __w.Write(HttpUtility.HtmlEncode("Microsoft 365"));
        __w.Write(@" / Outlook</li>
                        <li data-id=""3""><img alt="""" src=""");
        __w.Write(LS.General.PathPrefix());
        __w.Write(@"images/yahoo.png"" align=""absbottom"" width=""16"" height=""16""/>&nbsp;Yahoo! Mail</li>
                        <li data-id=""6""><img alt="""" src=""");
        __w.Write(LS.General.PathPrefix());
        __w.Write(@"images/yahoo.png"" align=""absbottom"" width=""16"" height=""16""/>&nbsp;Yahoo! Mail Plus</li>
                    </ul>
                </div>
            </div>

            <table cellspacing=""0"" cellpadding=""1"">
                <tr>
                    <td valign=""top""><label>Protocol:</label></td>
                    <td valign=""top"">
                        <select id=""protocol2"" name=""protocol2"">
                            <option value=""1"">SMTP</option>
                            <option value=""2"">Exchange (EWS)</option>
                            <option value=""3"">Microsoft Graph (REST)</option>
                        </select>
                        <img id=""graphTooltipOutgoing"" class=""graphTooltip""  width=""16"" height=""16"" align=""absmiddle"" title=""");
        // Second write of GraphTooltipContent, this time into the title of graphTooltipOutgoing.
        __w.Write(GraphTooltipContent);
        __w.Write(@""" src=""");
        __w.Write(LS.General.PathPrefix());
        __w.Write(@"images/unknown16.png"" style=""cursor: help; display: none"" >
                    </td>
                </tr>
                <tr id=""smtpServerRow"">
                    <td valign=""top""><label>SMTP server:</label></td>
                    <td valign=""top"">
                        ");
        // Children 10 and 11 are rendered next to each other in the SMTP server cell, matching
        // children 2 and 3 on the incoming side.
        parameterContainer.Controls[10].RenderControl(__w);
        __w.Write(@"
                        ");
        parameterContainer.Controls[11].RenderControl(__w);
        __w.Write(@"
                        <img align=""absmiddle"" class=""infoImageBalloon2"" id=""exchangeSMTP"" style=""cursor: help; margin-top: 2px; margin-left: 5px; display: none"" src=""");
        __w.Write(LS.General.PathPrefix());
        __w.Write(@"images/unknown16.png"" width=""16"" height=""16"" rel=""1This field requires one of these values:<ul><li>Server name</li><li>Server IP</li></ul>""/>
                    </td>
                </tr>
                <tr id=""securityRow2"">
                    <td valign=""top""><label>Security:</label></td>
                    <td valign=""top"" style=""height: 30px"">
                        <select id=""ssl2"" name=""ssl2"">
                            <option value=""0"">No security</option>
                            <option value=""1"">Explicit TLS/SSL</option>
                            <option value=""2"">Implicit TLS/SSL</option>
                        </select>
                    </td>
                </tr>
                <tr class=""basicAuthenticationOutgoingRow"">
                    <td valign=""top"">Authentication:&nbsp;</td>
                    <td valign=""top"">");
        // Child 12 goes into the outgoing authentication cell. Child 13 (user) and child 14
        // (password) follow, and 14 is the highest index this method reads.
        parameterContainer.Controls[12].RenderControl(__w);
        __w.Write(@"</td>
                </tr>
                <tr class=""basicAuthenticationOutgoingRow"">
                    <td valign=""top""></td>
                    <td valign=""top""><table border=""0"" cellspacing=""2"" cellpadding=""0"" id=""tblauth2"">
                        <tr>
                            <td>User:</td>
                            <td>");
        parameterContainer.Controls[13].RenderControl(__w);
        __w.Write(@"</td>
                            <td>&nbsp;</td>
                        </tr>
                        <tr>
                            <td>Password:&nbsp;</td>
                            <td>");
        // Last control taken from the container; everything written after it is literal markup.
        parameterContainer.Controls[14].RenderControl(__w);
        __w.Write(@"</td>
                            <td class=""frmerrorcontainer"" style=""display: none;"">
                                <input type=""checkbox"" class=""togglePasswordMode2"" id=""togglepassword2""/>
                                <label for=""togglepassword2"">Show password</label>
                            </td>
                        </tr>
                    </table></td>
                </tr>
                <tr class=""display-none msGraphOutgoingRow"">
                    <td valign=""top"" class=""padding-top-8""><label>Authentication:</label></td>
                    <td valign=""top"">
                        <table border=""0"" cellspacing=""2"" cellpadding=""0"">
                            <tr>
                                <td>Application (client) ID:&nbsp;</td>
                                <td><input type=""text"" name=""clientIdOutgoing"" class=""required""/></td>
                                <td></td>
                            </tr>
                            <tr>
                                <td>Directory (tenant) ID:&nbsp;</td>
                                <td><input type=""text"" name=""tenantIdOutgoing"" class=""required""/></td>
                                <td></td>
                            </tr>
                            <tr>
                                <td>Client Secret:&nbsp;</td>
                                <td><input type=""password"" id=""clientSecretOutgoing"" name=""clientSecretOutgoing"" class=""required"" autocomplete=""off""/></td>
                                <td>
                                    <input type=""checkbox"" class=""togglePasswordModeMsGraph"" id=""togglepassword2""/>
                                    <label for=""togglepassword2"">Show password</label>
                                </td>
                            </tr>
                        </table>
                    </td>
                </tr>
                
            </table>
        </div>
    </div>
        <input type=""hidden"" id=""teams"" name=""teams""/>
   ");
    }
    /// <summary>
    /// Creates the popup form, stores it in the Form2 field and returns it. Rendering of the form's
    /// children goes through __RenderForm2 instead of the default child rendering. The
    /// DebuggerNonUserCode attribute makes the debugger treat the method as non-user code and step
    /// over it.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    private global::System.Web.UI.HtmlControls.HtmlForm __BuildControlForm2() {
        global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
        @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
        // Form2 is assigned before the form is configured. The field and the returned value are
        // the same object, so later setup through either reference affects the one form.
        this.Form2 = @__ctrl;
        @__ctrl.ID = "Form2";
        // The class frmConfigPopup and the fixed 520px width with a 450px minimum height size the
        // form as a popup. The height is auto, so content taller than 450px makes the form grow.
        @__ctrl.Attributes["class"] = "frmConfigPopup";
        @__ctrl.Attributes["style"] = "width:520px; height: auto;  min-height: 450px;";
        // After this call, rendering the form's children invokes __RenderForm2 with the writer and
        // this form as the container. The form's Controls collection is therefore what that method
        // sees as its parameters.
        @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderForm2));
        return @__ctrl;
    }
}
}
