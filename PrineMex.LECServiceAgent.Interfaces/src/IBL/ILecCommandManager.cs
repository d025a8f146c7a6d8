/*
 * Declares handling one LEC command for a scanning server, where the database connection is
 * optional and defaults to null.
 */
namespace PrineMex.LECServiceAgent.Interfaces.IBL;

using System.Data;

using Domain.LecListener;

using PrineMex.Domain.Lec;

using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;

public interface ILecCommandManager
{
    void HandleMessage(LecCommand commandMessage, string scanningServer, IDbConnection? dbConnection = null);
}
