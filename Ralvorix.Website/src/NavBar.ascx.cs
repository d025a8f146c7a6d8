/*
 * Page_Load runs the site access check, then loads the navigation bar's view model into the public
 * ViewModel field; Profile and ApplicationInstance cast context objects to their typed forms.
 */
using System;

public partial class MainMaster_NavBar : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState {
	
	public LS.Models.ViewModels.NavBarViewModel ViewModel;
	protected System.Web.Profile.DefaultProfile Profile {
        get {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }
    protected ASP.global_asax ApplicationInstance {
        get {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }
	
	
	protected void Page_Load(object sender, EventArgs e) {
		LS.General.CheckWebsiteAccess();
		
		// Assigned on every load, after the access check, and replaces any earlier model.
		ViewModel = LS.WS.NavBar.Load();
	}
	
}
