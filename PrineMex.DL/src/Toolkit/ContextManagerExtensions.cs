/*
 * Runs work against a context inside a new transaction scope with a timeout, reporting failure
 * through a ServiceResult instead of throwing.
 */
using System;
using System.Transactions;
using Ralvorix.EF.Toolkit;
using PrineMex.Utilities;
using PrineMex.Utilities.Exceptions;

namespace PrineMex.DL.Toolkit
{
    public static class ContextManagerExtensions
    {
        public static ServiceResult ExecuteInTransactionScope(this ContextManager contextManager, double timeoutInSeconds, Action<IDbContext> action)
        {
            // Only the context owner may run this, because completing the scope commits the work.
            if (!contextManager.IsContextOwner)
                throw new ContextException(typeof(ContextManagerExtensions), "Only the owner of a context, i.e. the creator of the context, can commit the changes.");

            var result = new ServiceResult();
            // RequiresNew starts a separate transaction even when an ambient one exists, so this
            // work commits or rolls back on its own.
            using (var scope = new TransactionScope(TransactionScopeOption.RequiresNew, TimeSpan.FromSeconds(timeoutInSeconds)))
            {
                try
                {
                    action(contextManager.Context);
                    scope.Complete();
                }
                catch (Exception ex)
                {
                    // Complete is never reached on an exception, so disposing the scope rolls the
                    // transaction back and only the message is returned.
                    result.ErrorMessage = ex.Message;
                }
            }
            return result;
        }
    }
}
