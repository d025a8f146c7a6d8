using System.Web.UI;

namespace LS
{
    /// <summary>Base of the console's pages that keep no view state: nothing is written into the page, and nothing is read back on a post-back.</summary>
    public class NoViewStatePage : Page
    {
        protected override void SavePageStateToPersistenceMedium(object state)
        {
        }

        protected override object LoadPageStateFromPersistenceMedium()
        {
            return null;
        }
    }
}
