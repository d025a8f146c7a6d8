/*
 * Binds ScannedItemInterval to its repository interface; every member comes from RepositoryBase.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;

namespace PrineMex.DL.Repositories;

public class ScannedItemIntervalRepository(IDbContextFactory dbContextFactory)
    : RepositoryBase<ScannedItemInterval>(dbContextFactory), IScannedItemIntervalRepository;
