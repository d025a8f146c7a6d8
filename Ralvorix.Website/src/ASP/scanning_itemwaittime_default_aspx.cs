namespace ASP {
    public partial class scanning_itemwaittime_default_aspx {
    }
}
