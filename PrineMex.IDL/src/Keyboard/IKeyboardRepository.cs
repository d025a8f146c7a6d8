/*
 * Declares a keyboard repository that reports which layouts are missing, given the layouts already
 * present.
 */
using System.Collections.Generic;
using PrineMex.Domain.Keyboard;
using Ralvorix.EF.Toolkit;
using PrineMex.IDL.Base;
using System;

namespace PrineMex.IDL.Keyboard;

/// <summary>
/// The global:: qualifier is needed because, inside the PrineMex.IDL.Keyboard namespace, a bare
/// Keyboard name would be ambiguous with that namespace segment.
/// </summary>
[CLSCompliant(false)]
public interface IKeyboardRepository : IRepositoryBase<global::PrineMex.Domain.Keyboard.Keyboard>
{
    List<string> GetMissingLayouts(IDbContext context, IEnumerable<string> existingLayouts);
}
