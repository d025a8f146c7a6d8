using System;
using System.Collections.Generic;
using LS;
using LS.Controllers;
using LS.Enums;
using LS.Models;

/// <summary>
/// Code-behind of configuration/Translations/Translations.aspx (the configuration menu's "Translations"): the
/// console's languages (TranslationController.GetAllLanguages: enabled first) and the default one. The page's edits go to
/// TranslationActions.aspx, LS.CF.TranslationActions' page.
/// </summary>
public class configuration_Translations_Translations : NoViewStatePage
{
    public Dictionary<int, LanguageModel> Languages;
    public LanguageModel DefaultLanguage;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.EditConfiguration);
        Languages = TranslationController.GetAllLanguages();
        DefaultLanguage = TranslationController.GetDefaultLanguage();
    }
}

/// <summary>
/// Code-behind of configuration/Translations/TranslationActions.aspx: the translations page's posts, which
/// LS.CF.TranslationActions.Load answers by their "action" (getTranslation, tblTranslations, enableLanguage,
/// getDefaultLanguage, updateDefaultLanguage).
/// </summary>
public class configuration_Translations_TranslationActions : NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.CF.TranslationActions.Load(sender, e);
    }
}
