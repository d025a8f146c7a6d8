<%@ Page Language="C#" CodeFile="AdminCredentials.aspx.cs" Inherits="Firstrun_AdminCredentials" %>
<%-- The wizard's "Configure login" step, the overlay FirstRun.js shows
     (#builtInCredentialsOverlay, focusing #adminAccountUsername) with the fields and messages its style sheet
     (css/firstrun-admincredentials.css.aspx) lays out, and the button the wizard's Next clicks
     (#builtInCredentialsModal #btnAdminCredentialSubmitKey). --%>
<div id="builtInCredentialsOverlay" style="display: none;">
    <div id="builtInCredentialsModal">
        <div class="builtInCredentialsHeader"><span>Configure login</span></div>
        <div id="builtInCredentialsModal_screen1">
            <fieldset>
                <legend class="titles">Built-in admin account of <%: ServerName %></legend>
                <div class="adminCredentialDiv">
                    <input type="text" id="adminAccountUsername" name="adminAccountUsername" class="stylishbuiltInCredentialsOverlay" placeholder="Username" autocomplete="off" />
                    <span id="usernameError"></span>
                    <input type="password" id="adminAccountPassword" name="adminAccountPassword" class="stylishbuiltInCredentialsOverlay" placeholder="Password" autocomplete="off" />
                    <span id="showPasswordButton">SHOW</span>
                    <span id="passwordError"></span>
                    <ul>
                        <li><img id="reqUppercaseImg" alt="" />An uppercase letter</li>
                        <li><img id="reqLowercaseImg" alt="" />A lowercase letter</li>
                        <li><img id="reqNumberImg" alt="" />A number</li>
                        <li><img id="reqLengthImg" alt="" />[lost: password length rule]</li>
                    </ul>
                </div>
            </fieldset>
        </div>
        <div id="builtInCredentialsModal_screen2" style="display: none;">
            <fieldset>
                <legend class="titles">Windows account</legend>
                <input type="text" id="winUsername" name="winUsername" class="stylishbuiltInCredentialsOverlay" placeholder="DOMAIN\username" autocomplete="off" />
                <span id="winUsernameError"></span>
            </fieldset>
        </div>
        <div class="errorBlock"><span id="globalAdminCredsError"></span></div>
        <input type="button" id="btnAdminCredentialSubmitKey" class="orangeBtn" value="Save" />
    </div>
</div>
