using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;
using Microsoft.EntityFrameworkCore;
using PrineMex.DL.Workers;
using Ralvorix.EF.Toolkit;
