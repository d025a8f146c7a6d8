using System;
using System.Reflection;
using System.Web.UI;
using LS.Exceptions;
using LS.WS.Exclude;

namespace LS
{
    /// <summary>
    /// Base of the action pages whose handlers are private methods named after the "action" request
    /// value (letter case ignored, as the config tables post their table ids and CHK-prefixed ids).
    /// A GET calls "Load" + action to fill what the dialog markup reads; a POST calls the action's
    /// handler and writes its JsReturnObject as the reply, errors included as the Echo actions page does.
    /// </summary>
    public class PageBase : Page
    {
        private string _reply;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            string action = Request["action"];
            if (string.IsNullOrEmpty(action))
            {
                return;
            }

            if (Request.HttpMethod != "POST")
            {
                FindHandler("Load" + action, typeof(void))?.Invoke(this, null);
                return;
            }

            MethodInfo handler = FindHandler(action, typeof(JsReturnObject));
            if (handler == null)
            {
                return;
            }

            JsReturnObject jso;
            try
            {
                jso = (JsReturnObject)handler.Invoke(this, null) ?? new JsReturnObject();
            }
            catch (TargetInvocationException ex)
            {
                Exception e1 = ex.InnerException ?? ex;
                if (e1.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(e1);
                }
                jso = new JsReturnObject { Error = true, Emsg = e1.Message };
            }
            _reply = jso.GetJson();
        }

        /// <summary>After a POST action only its JSON reply is written, not the page's markup.</summary>
        protected override void Render(HtmlTextWriter writer)
        {
            if (_reply == null)
            {
                base.Render(writer);
                return;
            }
            Response.Clear();
            Response.Write(_reply);
        }

        /// <summary>
        /// The handlers are private to the code-behind, which the compiled markup's page class derives from, and take
        /// nothing: a dialog's loader returns nothing, an action returns its JsReturnObject. No other method is called.
        /// </summary>
        private MethodInfo FindHandler(string name, Type returnType)
        {
            for (Type type = GetType(); type != typeof(PageBase); type = type.BaseType)
            {
                MethodInfo handler = type.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.IgnoreCase | BindingFlags.DeclaredOnly,
                    null, Type.EmptyTypes, null);
                if (handler != null && handler.IsPrivate && !handler.IsSpecialName && handler.ReturnType == returnType)
                {
                    return handler;
                }
            }
            return null;
        }
    }
}
