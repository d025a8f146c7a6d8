/*
 * An ASP.NET page that reads cloud configuration and shows it through a full-window iframe in the
 * master page's head content. FrameworkInitialize sets the master page and registers the head
 * template. Page_Load then fills CloudConfig. Rendering happens later, and the render delegate
 * reads CloudConfig, so Page_Load must run first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS.Controllers;
using LS.DAL;
using Newtonsoft.Json;

public class configuration_CloudOptions_Default : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Returns Profile object (read-only)
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)base.Context.Profile; }
    }

    /// <summary>
    /// Returns loosely-typed ApplicationInstance object (read-only)
    /// </summary>
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)base.Context.ApplicationInstance; }
    }

    public DataTable CloudConfig;

    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        MasterPageFile = "~/main.master";
        AddContentTemplate("HeadContent", new CompiledTemplateBuilder(BuildHeadContent));
        // Marks the request collections so that ASP.NET validates them when they are read.
        Request.ValidateInput();
    }

    protected void Page_Load(object sender, EventArgs e)
    {

        CloudConfigurationController configController = new CloudConfigurationController(new CloudConfigurationRepository());
        CloudConfig = configController.GetBasicConfiugrationInfo();
    }

    private void BuildHeadContent(Control container)
    {
        // Registers a delegate that writes the markup when the container renders, which is after
        // Page_Load.
        container.SetRenderMethodDelegate(RenderHeadContent);
    }

    private void RenderHeadContent(HtmlTextWriter writer, Control container)
    {
        writer.Write("\n    ");
        string json = "";
        // For an empty table, json stays "" and its Base64 form is also "".
        if (CloudConfig.Rows.Count > 0)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            foreach (DataRow row in CloudConfig.Rows)
            {
                foreach (DataColumn column in CloudConfig.Columns)
                {
                    // Keys are column names, so the result is one flat JSON object, such as
                    // {"Name":value}.
                    values.Add(column.ColumnName, row[column]);
                }
            }
            json = JsonConvert.SerializeObject(values);
        }

        // The JSON text is UTF-8 encoded and then Base64 encoded, so it travels as a single query
        // value.
        string query = Convert.ToBase64String(Encoding.UTF8.GetBytes(json));
        writer.Write("\n<iframe src=\"http://cloud-frontend.example/activate-user?query=");
        writer.Write(HttpUtility.HtmlEncode(query));
        writer.Write("\" style=\"position:fixed; top:70px; left:0px; bottom:0px; right:0px; width:100%; height:100%; border:none; margin:0; padding:0; overflow:hidden;\">\n    Your browser doesn't support iframes\n</iframe>\n");
    }
}
