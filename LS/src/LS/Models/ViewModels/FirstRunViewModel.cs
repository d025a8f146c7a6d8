using System.Collections.Generic;

namespace LS.Models.ViewModels
{
    /// <summary>What the first-run wizard (Firstrun/Default.aspx) shows: its steps in order (the page each runs, its
    /// name and FirstRunPages number), the width of a step in the step list and whether the built-in admin's
    /// credentials are set; filled by LS.WS.FirstRun.Load.</summary>
    public class FirstRunViewModel
    {
        public List<FirstRunMenuItem> MenuItems = new List<FirstRunMenuItem>();
        public int MenuItemWidth;
        public bool AreAdminCredentialsFilledIn;
    }

    public class FirstRunMenuItem
    {
        public FirstRunMenuItem(FirstRunPages step, string name, string page)
        {
            ItemNumber = step.ItemNumber;
            Name = name;
            Page = page;
        }

        public int ItemNumber { get; }
        public string Name { get; }
        /// <summary>The step's page, run inside the wizard's form (relative to the site's root).</summary>
        public string Page { get; }
    }
}
