<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" ResponseEncoding="utf-8" Inherits="Wizard" CodeFile="wizard.aspx.cs" %>
<%-- 005's wizard page (uncached, for users with website access); its code-behind
     declares no controls, so its steps are a placeholder. --%>
<!DOCTYPE html>
<html>
<head><title>[lost: wizard title]</title></head>
<body>
<p>[lost: wizard content]</p>
</body>
</html>
