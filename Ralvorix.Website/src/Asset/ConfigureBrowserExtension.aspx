<%@ Page Language="C#" AutoEventWireup="false" %>
<p>
    This action cannot be run due to a web browser configuration issue.
</p>
<p>
    Make sure that you are using a supported web browser and that the browser is properly configured for action use. More info can be found in <a href="https://kb.example/compatible-web-browsers-for-viewing-the-console/" target="_blank">this knowledge base article</a>.
</p>
