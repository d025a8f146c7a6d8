/*
 * Exposes KeyboardLayout entities through the generic RepositoryBase operations only.
 * CLSCompliant(false) marks the type as outside the CLS rules.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Keyboard;
using PrineMex.IDL.Keyboard;
using System;
using IDbContextFactory = Ralvorix.EF.Toolkit.IDbContextFactory;


namespace PrineMex.DL.Repositories.Keyboard
{
    [CLSCompliant(false)]
    public class KeyboardLayoutRepository(IDbContextFactory dbContextFactory)
        : RepositoryBase<KeyboardLayout>(dbContextFactory), IKeyboardLayoutRepository
    {
    }
}
