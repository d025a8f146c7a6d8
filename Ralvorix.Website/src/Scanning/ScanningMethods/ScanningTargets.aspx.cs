/*
 * Page that loads scanning-target data and paging values into public fields on each request. It
 * also offers helpers that turn boolean text into HTML checked or disabled attributes.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Collections.Generic;
using System.Data;

using LS.Controllers;
using LS.CF;
using LS.Enums;

public partial class Scanning_ScanningMethods_ScanningTargets : Page
{
    /// <summary>
    /// Read from the cache as each page object is built; a cached item of another type makes the
    /// cast throw.
    /// </summary>
    public LS.License LsLicense = (LS.License)CacheController.GetFromCache(CacheItem.LSLICENSE);
    public readonly List<ScanningTargetType> FeatureGatedTargets = new List<ScanningTargetType>() {
        ScanningTargetType.APPLE, ScanningTargetType.PS3, ScanningTargetType.EPSON, ScanningTargetType.HP,
        ScanningTargetType.SONY, ScanningTargetType.XEROX, ScanningTargetType.RICOH, ScanningTargetType.OKI,
        ScanningTargetType.DELL
    };

    public string Scanserver;
    public DataTable Targets;
    public int enabled;
    public int type;
    public string target;
    public string description;
    public int selected;
    public int page;
    public int amount;

    protected void Page_Load(object sender, EventArgs e)
    {
        ScanningTargets.Load(sender, e, ref Scanserver, ref Targets, ref enabled, ref type, ref target, ref description, ref selected, ref page, ref amount);
    }

    public string ConvertChecked(string s)
    {
        if (ConvertBoolean(s))
        {
            return "checked='checked'";
        }
        else
        {
            return "";
        }
    }

    /// <summary>
    /// Inverse of ConvertChecked: text that is not true, including unparseable text, yields the
    /// disabled attribute.
    /// </summary>
    public string ConvertDisabled(string s)
    {
        if (!ConvertBoolean(s))
        {
            return "disabled='disabled'";
        }
        else
        {
            return "";
        }
    }

    /// <summary>
    /// Parsing ignores case, so "True" gives true, while null, "" or "1" make bool.Parse throw and
    /// the catch returns false.
    /// </summary>
    public bool ConvertBoolean(string s)
    {
        try
        {
            return bool.Parse(s);
        }
        catch
        {
            return false;
        }
    }
}
