/*
 * Declares one removal that takes a DateTime and a context and returns an int; three recognition
 * repositories extend it.
 */
using Ralvorix.EF.Toolkit;
using System;

namespace PrineMex.IDL.Recognition;

public interface ICanRemoveOldAndUnlinked
{
	int RemoveOldAndUnlinked(DateTime dateTimeToDelete, IDbContext context);
}
