/*
 * Adds to the generic risk insight repository a count per CpeType; it is marked as not
 * CLS-compliant.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Recognition;
using PrineMex.IDL.Base;
using System;

namespace PrineMex.IDL.Recognition;

[CLSCompliant(false)]
public interface IRiskInsightRepository : IRepositoryBase<RiskInsight>
{

	public int GetCountByType(CpeType type, IDbContext context);

}
