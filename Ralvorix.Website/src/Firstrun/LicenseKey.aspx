<%@ Page Language="C#" CodeFile="LicenseKey.aspx.cs" Inherits="Firstrun_LicenseKey" %>

<div id="firstrunLicenseKey" style="display: none; text-align: center;" class="firstrunTopic">
    <h3>You’re almost there!</h3>
    <p style="text-align: center; color: grey;">
        <span id="keyRequired2">You'll need a product key to unlock your installation.</span><br />
        Copy-paste or drag-and-drop your key in the box below and you're all set.
    </p>
    <div align="center" style="margin-top: 40px;">
        <img id="licenseUnlockIcon" class="unlockIcon" src="<%=LS.General.PathPrefix()%>images/Unlock_icon.png" alt="lock"/>
    </div>
    <fieldset>            
        <textarea id="licenseArea" name="license" spellcheck="false"></textarea>
    </fieldset>
    <div class="errorBlock">
        <div style="text-align: center; color: #ff0000; font-weight: 400; margin-bottom: 10px; height: 45px;">
        </div>
    </div>
    <p style="text-align: center; color: grey; margin-top: 10px;">
        Don't have one? Check your inbox, we probably sent you one already.<br />
        If you can't find it <a href="https://www.vendor.example/first-run-unlock/" target="_blank" id="keyRequestLink">request a new key</a> or contact <a href="mailto:sales@vendor.example" id="maillink">sales@vendor.example</a>.
    </p>
</div>
