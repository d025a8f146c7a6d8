<%@ Page Language="C#" EnableViewState="false" %>
<%-- The e-mail capture overlay: the main master runs this page at the top of every page, and the first-run
     wizard shows #emailCaptureOverlay at its Unlock step (FirstRun.js clicks its #btnSubmitKey on Next).
     The overlay is hidden and empty. --%>
<div id="emailCaptureOverlay" style="display: none;"></div>
