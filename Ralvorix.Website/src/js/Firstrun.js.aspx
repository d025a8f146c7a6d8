<%@ Page Language="C#" Inherits="js_firstrun_js_aspx" %><%-- The page is its class (033's js_firstrun_js_aspx writes the first-run wizard's script); Firstrun/Default.aspx loads it. --%>
