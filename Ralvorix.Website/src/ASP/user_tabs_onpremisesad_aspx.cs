namespace ASP
{
    // The user page's on-premises AD tab pages (the audit tab's precompiled file, 026, names their classes in its
    // object factory), on the code-behinds of Ralvorix.Website/src/User/OnPremisesAdTabs.cs, which render them.

    public class user_tabs_onpremisesad_general_aspx : global::User_Tabs_OnPremisesAd_General
    {
        public user_tabs_onpremisesad_general_aspx() { AppRelativeVirtualPath = "~/User/Tabs/OnPremisesAd/General.aspx"; }
    }

    public class user_tabs_onpremisesad_address_aspx : global::User_Tabs_OnPremisesAd_Address
    {
        public user_tabs_onpremisesad_address_aspx() { AppRelativeVirtualPath = "~/User/Tabs/OnPremisesAd/Address.aspx"; }
    }

    public class user_tabs_onpremisesad_phones_aspx : global::User_Tabs_OnPremisesAd_Phones
    {
        public user_tabs_onpremisesad_phones_aspx() { AppRelativeVirtualPath = "~/User/Tabs/OnPremisesAd/Phones.aspx"; }
    }

    public class user_tabs_onpremisesad_organization_aspx : global::User_Tabs_OnPremisesAd_Organization
    {
        public user_tabs_onpremisesad_organization_aspx() { AppRelativeVirtualPath = "~/User/Tabs/OnPremisesAd/Organization.aspx"; }
    }

    public class user_tabs_onpremisesad_extensionattributes_aspx : global::User_Tabs_OnPremisesAd_ExtensionAttributes
    {
        public user_tabs_onpremisesad_extensionattributes_aspx() { AppRelativeVirtualPath = "~/User/Tabs/OnPremisesAd/ExtensionAttributes.aspx"; }
    }
}
