<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" ResponseEncoding="utf-8" Inherits="configrep" CodeFile="configrep.aspx.cs" %>
<%-- 005's configrep page; its code-behind declares nothing, so its content is a placeholder. --%>
<!DOCTYPE html>
<html>
<head><title>[lost: configrep title]</title></head>
<body>
<p>[lost: configrep content]</p>
</body>
</html>
