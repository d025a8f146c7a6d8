/*
 * Builds nested HTML tree markup from print items: one itemBlock div per item, with its children's
 * divs inside it, and indentation spacers, vertical guide lines and branch arrows drawn from image
 * files. Both render methods recurse one level deeper per child list. They share three
 * per-instance fields: the previous nesting level, the child count recorded for each level, and
 * how many items at each level have been emitted. Those counts decide whether an ancestor still
 * has siblings to come, and so whether a guide line is drawn. The fields are never reset between
 * calls, so counts carry over from one render to the next on the same instance.
 */
using log4net;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Xml.Linq;

namespace LS.Widgets
{
    public class WidgetBuilder
    {
        /// <summary>
        /// Level of the item emitted just before; compared with the current level to detect a move
        /// back up the tree.
        /// </summary>
        private int previousNestingLevel = 0;
        /// <summary>
        /// Maps a level to the number of children of the latest parent whose children sit at that
        /// level; level 0 is seeded with 1.
        /// </summary>
        private Dictionary<int, int> nestingLevelsWithChildrens = new Dictionary<int, int>();
        /// <summary>
        /// Maps a level to how many items at that level have been emitted since the level was last
        /// cleared.
        /// </summary>
        private Dictionary<int, int> handledChildrensInNestingLevel = new Dictionary<int, int>();

        /// <summary>
        /// Emits the display tree for printItems at nestingLevel and, through recursion, all their
        /// descendants; item values are HTML- or URL-encoded where they enter the markup.
        /// </summary>
        public string RenderDisplayPrintItems(List<DisplayPrintItem> printItems, int nestingLevel = 0)
        {
            StringBuilder stringBuilder = new StringBuilder();
            int i = 0;
            
            // Level 0 counts as having one child, and no call ever replaces that entry, so the top
            // level never draws guide lines.
            if (nestingLevelsWithChildrens.Count == 0)
            {
                nestingLevelsWithChildrens.Add(0, 1);
            }
            
            foreach (DisplayPrintItem item in printItems)
            {
                // Counts this item at its level and, when the previous item was deeper, drops the
                // deeper levels' entries so the next subtree at those levels starts from zero.
                FillHandledChildrensInNestingLevel(nestingLevel);
                EditNestingLevelsWithChildrensAndHandledChildrensInNestingLevel(previousNestingLevel, nestingLevel);
                // Recursive calls overwrite this field, so after a child list returns, the next
                // sibling sees a deeper previous level.
                previousNestingLevel = nestingLevel;
                i++;

                // Hidden items are still emitted, only styled with display: none.
                stringBuilder.Append("<div class='itemBlock " + HttpUtility.HtmlEncode(item.Name) + "' style='" + (!item.Show ? "display: none;" : string.Empty) + "'>");

                if (nestingLevel > 0)
                {
                    // One spacer per ancestor level; k is always below nestingLevel inside this
                    // loop.
                    for (int k = 0; k < nestingLevel; k++)
                    {
                        int childrenoflevel = 0;
                        nestingLevelsWithChildrens.TryGetValue(k, out childrenoflevel);
                        if (k <= nestingLevel && childrenoflevel > 1)
                        {
                            // An ancestor level with more children recorded than emitted still has
                            // siblings below, so a vertical line is drawn; for example 3 recorded
                            // and 2 emitted gives ar4 plus a 32-pixel blank, while 3 and 3 gives a
                            // 48-pixel blank.
                            if (nestingLevelsWithChildrens.ContainsKey(k) && handledChildrensInNestingLevel.ContainsKey(k) && nestingLevelsWithChildrens[k] > handledChildrensInNestingLevel[k])
                            {
                                stringBuilder.Append("<img src='" + General.PathPrefix() + "images/ar4.gif' width='16' height='16'/>"
                                                + "<img src='" + General.PathPrefix() + "images/blank.png' width='" + 32 + "' height='16'/>");
                            } else
                            {
                                stringBuilder.Append("<img src='" + General.PathPrefix() + "images/blank.png' width='" + 48 + "' height='16'/>");
                            }

                        } else if(k == nestingLevel && childrenoflevel == 1)
                        {
                            stringBuilder.Append("<img src='" + General.PathPrefix() + "images/blank.png' width='" + 38 + "' height='16'/> ");
                        } else
                        {
                            // Width is 48 when some level deeper than the last multi-child
                            // ancestor before k has exactly one child, otherwise 32; level 0
                            // always gets 32.
                            int marginfix = k > 0 ? nestingLevelsWithChildrens.Where(x => x.Key > GetPreviousNestingLevelWithChildrens(k) && x.Value == 1).Count() > 0 ? 48 : 32 : 32;
                            stringBuilder.Append("<img src='" + General.PathPrefix() + "images/blank.png' width='" + marginfix + "' height='16'/>");
                        }
                        
                    }

                    // i counts items already emitted in this list, so only the last one gets ar3
                    // and the others ar1.
                    stringBuilder.Append(i < printItems.Count ? 
                        "<img src='" + General.PathPrefix() + "images/ar1.gif' width='16' height='16' style='vertical-align: middle '/>" : 
                        "<img src='" + General.PathPrefix() + "images/ar3.gif' width='16' height='16' style='vertical-align: middle '/>");
                } 

                // Recorded before recursing so the children's indentation can see how many
                // siblings they have; it replaces any count left for that level.
                FillNestingLevelsWithChildrens(item.Children.Count, nestingLevel);

                if (item.Children.Count > 0)
                {
                    // IsToggleOpen only picks the icon and its data-collapsed value.
                    if (item.IsToggleOpen)
                    {
                        stringBuilder.Append("<img src='" + General.PathPrefix() + "images/collapse.gif' width='9' height='9' class='collapseRegion' data-collapsed='false' style='vertical-align: middle;margin: 2px;'>");
                    }
                    else
                    {
                        stringBuilder.Append("<img src='" + General.PathPrefix() + "images/expand.gif' width='9' height='9' class='collapseRegion' data-collapsed='true' style='vertical-align: middle;margin: 2px;'>");
                    }
                } else if(printItems.Count > 1)
                {
                    // A leaf gets a small spacer only when some sibling has a toggle, keeping
                    // icons aligned across the list.
                    if(printItems.Where(x => x.Children.Count > 0).Count() > 0)
                        stringBuilder.Append("<img src='" + General.PathPrefix() + "images/ar2_small.gif' width='9' height='9' style='margin-left: 2px; margin-right:2px'/>");
                }

                stringBuilder.Append("<img src='" + General.PathPrefix() + "images/" + HttpUtility.HtmlEncode(item.IconPath) + "' width='16' height='16' style='vertical-align: middle;margin: 2px;'>");

                if (item.IsAsset)
                {
                    stringBuilder.Append("<a href='" + General.PathPrefix() + "asset.aspx?AssetId=" + HttpUtility.UrlEncode(item.AssetId.ToString()) + "' class='popup' rel='" + HttpUtility.HtmlEncode(item.AssetId) + "'>" + HttpUtility.HtmlEncode(item.Text) + "</a>");
                }
                else if (!string.IsNullOrEmpty(item.ReportTitle) && !string.IsNullOrEmpty(item.ReportName))
                {
                    // With both variable and value the value is sent; with only the variable the
                    // item text is sent as its value; otherwise the link carries only det and
                    // title.
                    if (!string.IsNullOrEmpty(item.ReportVariable) && !string.IsNullOrEmpty(item.ReportValue))
                    {
                        stringBuilder.Append("<a href='" + General.PathPrefix() + "Report/report.aspx?det=" + HttpUtility.UrlEncode(item.ReportName) + "&title=" + HttpUtility.UrlEncode(item.ReportTitle) + "&" + HttpUtility.UrlEncode(item.ReportVariable) + "=" + HttpUtility.UrlEncode(item.ReportValue) + "'>"
                                            + HttpUtility.HtmlEncode(item.Text) + "</a>");
                    }
                    else if (!string.IsNullOrEmpty(item.ReportVariable))
                    {
                        stringBuilder.Append("<a href='" + General.PathPrefix() + "Report/report.aspx?det=" + HttpUtility.UrlEncode(item.ReportName) + "&title=" + HttpUtility.UrlEncode(item.ReportTitle) + "&" + HttpUtility.UrlEncode(item.ReportVariable) + "=" + HttpUtility.UrlEncode(item.Text) + "'>"
                                            + HttpUtility.HtmlEncode(item.Text) + "</a>");
                    }
                    else
                    {
                        stringBuilder.Append("<a href='" + General.PathPrefix() + "Report/report.aspx?det=" + HttpUtility.UrlEncode(item.ReportName) + "&title=" + HttpUtility.UrlEncode(item.ReportTitle) + "'>"
                                            + HttpUtility.HtmlEncode(item.Text) + "</a>");
                    }
                } else
                {
                    stringBuilder.Append("<span>" + HttpUtility.HtmlEncode(item.Text) + "</span>");
                }

                // The children's markup goes inside this item's div, before it is closed.
                stringBuilder.Append(RenderDisplayPrintItems(item.Children, nestingLevel + 1));
                stringBuilder.Append("</div>");
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Emits the configuration tree with a checkbox per item; disableCheckbox is passed down,
        /// so once an item is unchecked or disabled every descendant is disabled and shown
        /// unchecked.
        /// </summary>
        public string RenderConfigurationPrintItems(List<ConfigurationPrintItem> printItems, int nestingLevel = 0, bool disableCheckbox = false)
        {
            StringBuilder stringBuilder = new StringBuilder();
            int marginLeft;
            int inner;
            int i = 0;

            if (nestingLevelsWithChildrens.Count == 0)
            {
                nestingLevelsWithChildrens.Add(0, 1);
            }

            foreach (ConfigurationPrintItem item in printItems)
            {
                // Starts at 16 pixels per level below 1 and grows 16 per ancestor; at level 0 it
                // is -16 but never used, since no spacer is drawn there.
                marginLeft = 16 * (nestingLevel - 1);
                FillHandledChildrensInNestingLevel(nestingLevel);
                EditNestingLevelsWithChildrensAndHandledChildrensInNestingLevel(previousNestingLevel, nestingLevel);
                previousNestingLevel = nestingLevel;
                i++;

                stringBuilder.Append("<div class='itemBlock " + HttpUtility.HtmlEncode(item.Name) + "'>");
                stringBuilder.Append("<input type='checkbox' class='showCheckbox' name='" + HttpUtility.HtmlEncode(item.Name) + "' style='vertical-align: middle' " + (item.IsChecked && !disableCheckbox ? "checked" : string.Empty) + " " + (disableCheckbox ? "disabled" : string.Empty) + ">");

                for (inner = 0; inner < nestingLevel; inner++)
                {
                    int childrenoflevel = 0;
                    nestingLevelsWithChildrens.TryGetValue(inner, out childrenoflevel);
                    if (inner <= nestingLevel && childrenoflevel > 1)
                    {
                        // Example at level 2 where level 1 recorded 3 children and 1 was emitted:
                        // marginLeft starts at 16 and becomes 32 after level 0. Level 1 then draws
                        // a 16-pixel blank and ar4 and resets to 0, then 16, so the item gets a
                        // 16-pixel blank before its arrow.
                        if (nestingLevelsWithChildrens.ContainsKey(inner) && handledChildrensInNestingLevel.ContainsKey(inner) && nestingLevelsWithChildrens[inner] > handledChildrensInNestingLevel[inner])
                        {
                            stringBuilder.Append("<img src='" + General.PathPrefix() + "images/blank.png' width='" + (marginLeft - 16) + "' height='16' style='margin:2px;' />"
                                        + "<img src='" + General.PathPrefix() + "images/ar4.gif' width='16' height='16' style='vertical-align: middle;margin:2px;'/>");
                            // Reset so the remaining width counts only the levels after the drawn
                            // line.
                            marginLeft = 0;
                        }
                    }
                    marginLeft += 16;
                }
                if (nestingLevel > 0)
                {
                    stringBuilder.Append(i < printItems.Count ?
                            "<img src='" + General.PathPrefix() + "images/blank.png' width='" + marginLeft + "' height='16' style='margin:2px;' />"
                                        + "<img src='" + General.PathPrefix() + "images/ar1.gif' width='16' height='16' style='vertical-align: middle;margin:2px;'/>" :
                            "<img src='" + General.PathPrefix() + "images/blank.png' width='" + marginLeft + "' height='16' style='margin:2px;' />"
                                        + "<img src='" + General.PathPrefix() + "images/ar3.gif' width='16' height='16' style='vertical-align: middle;margin:2px;'/>");
                }

                FillNestingLevelsWithChildrens(item.Children.Count, nestingLevel);

                stringBuilder.Append("<img src='" + General.PathPrefix() + "images/" + HttpUtility.HtmlEncode(item.IconPath) + "' width='16' height='16' style='vertical-align: middle;margin: 2px;'>");
                stringBuilder.Append("<span>" + HttpUtility.HtmlEncode(item.Text) + "</span>");


                // A child is disabled when this item is unchecked or is itself disabled.
                stringBuilder.Append(RenderConfigurationPrintItems(item.Children, nestingLevel + 1, (!item.IsChecked || disableCheckbox)));
                stringBuilder.Append("</div>");
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Returns the key of the last entry below currentNestingLevel with more than one child, in
        /// dictionary enumeration order, or 0 when none matches, since LastOrDefault then yields a
        /// default pair.
        /// </summary>
        private int GetPreviousNestingLevelWithChildrens(int currentNestingLevel)
        {
            int returnValue = 0;
            var parents = nestingLevelsWithChildrens.Where(x => x.Key < currentNestingLevel && x.Value > 1);

            if(parents != null)
            {
                returnValue = parents.LastOrDefault().Key;
            }

            return returnValue;
        }

        private int CountPreviousNestingLevelsWithMultipleChildrens(int currentNestingLevel)
        {            
            return nestingLevelsWithChildrens.Where(x => x.Key < currentNestingLevel && x.Value > 1).Count();
        }

        private void FillHandledChildrensInNestingLevel(int nestingLevel)
        {
            if (handledChildrensInNestingLevel.ContainsKey(nestingLevel))
            {
                handledChildrensInNestingLevel[nestingLevel]++;
            }
            else
            {
                handledChildrensInNestingLevel.Add(nestingLevel, 1);
            }
        }

        /// <summary>
        /// Zero children leaves the level's entry untouched; otherwise the entry is removed first
        /// because Add throws on an existing key.
        /// </summary>
        private void FillNestingLevelsWithChildrens(int printItemChildrenCount, int nestingLevel)
        {
            if (printItemChildrenCount > 0)
            {
                if (nestingLevelsWithChildrens.ContainsKey(nestingLevel + 1))
                {
                    nestingLevelsWithChildrens.Remove(nestingLevel + 1);
                }
                nestingLevelsWithChildrens.Add(nestingLevel + 1, printItemChildrenCount);
            }
        }

        /// <summary>
        /// Runs only when moving up; for example, going from level 3 to 1 clears levels 3 and 2
        /// from both maps.
        /// </summary>
        private void EditNestingLevelsWithChildrensAndHandledChildrensInNestingLevel(int previousNestingLevel, int nestingLevel)
        {
            if (previousNestingLevel > nestingLevel)
            {
                for (int i = previousNestingLevel; i > nestingLevel; i--)
                {
                    nestingLevelsWithChildrens.Remove(i);
                    handledChildrensInNestingLevel.Remove(i);
                }
            }
        }
    }
}
