/*
 * Fills the public top bar view model from LS.WS.TopBar.Load on each page load.
 */
using LS.Models.ViewModels;

public partial class MainMaster_TopBar : LS.NoViewStatePage
{
    public TopBarViewModel ViewModel;

    protected void Page_Load(object sender, System.EventArgs e)
    {
        ViewModel = LS.WS.TopBar.Load();
    }
}
