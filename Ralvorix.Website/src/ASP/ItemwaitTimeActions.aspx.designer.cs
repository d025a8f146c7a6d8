namespace ASP {
    public partial class scanning_itemwaittime_itemwaittimeactions_aspx {
    }
}
