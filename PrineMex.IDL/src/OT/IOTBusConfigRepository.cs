/*
 * Adds to the generic bus config repository a single lookup by Guid id and a list lookup by main
 * module Guid.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.OT;
using PrineMex.IDL.Base;
using System;
using System.Collections.Generic;

namespace PrineMex.IDL.OT;

public interface IOTBusConfigRepository : IRepositoryBase<BusConfig>
{
	BusConfig GetById(Guid busConfigId, IDbContext context);
	List<BusConfig> GetByMainModuleId(Guid mainModuleId, IDbContext context);
}
