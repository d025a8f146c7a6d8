using System;
using System.Web.SessionState;

namespace LS
{
    /// <summary>
    /// A page that shows a view model (e.g. Assets.aspx): Preload runs before the page's own pre-load (sign-in and
    /// permission checks, which end the request when refused), then the page fills ViewModel for its markup.
    /// </summary>
    public abstract class ViewModelPage<TViewModel> : NoViewStatePage, IRequiresSessionState where TViewModel : new()
    {
        public TViewModel ViewModel { get; } = new TViewModel();

        protected abstract void Preload();

        protected override void OnPreLoad(EventArgs e)
        {
            Preload();
            base.OnPreLoad(e);
        }
    }
}
