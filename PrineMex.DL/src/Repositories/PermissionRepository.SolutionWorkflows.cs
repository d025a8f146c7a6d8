/*
 * Reads which users hold which permission roles on the workflows of one solution, using raw SQL
 * run through a context obtained from the repository's context factory. Both methods run the same
 * UNION query: one streams every row asynchronously, the other groups rows per user and keeps only
 * the workflow IDs. Both are iterators, so nothing runs until enumeration starts, and the context
 * stays open until enumeration ends or the enumerator is disposed.
 */
using Ralvorix.EF.Toolkit;
using Ralvorix.EF.Toolkit.EFCore;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Principal;

namespace PrineMex.DL.Repositories
{
    public partial class PermissionRepository : RepositoryBase<Permission>, IPermissionRepository
    {
        public async IAsyncEnumerable<UserPermissionInfo> GetAllUserPermissions(int solutionId)
        {
            using ContextManager cm = new(this.DbContextFactory, false);
            // A relation row with SolutionWorkflowID 0 joins every workflow of the solution,
            // because that branch matches SolutionWorkflow on SolutionID alone; for three
            // workflows it yields three rows. The second branch matches stored workflow IDs only
            // when they belong to the solution. The inner join on WorkflowUserRelation drops
            // relations whose role has no matching row there. UNION removes duplicate rows,
            // including those the role join multiplies.
            var query = @"
                        SELECT 
                            wu.UserID, 
                            sw.ID AS SolutionWorkflowID, 
                            swrr.PermissionRoleID
                        FROM [dbo].[SolutionWorkflowRoleRelation] swrr
                                INNER JOIN [dbo].[WorkflowUserRelation] wur ON wur.RoleID = swrr.UserRoleID
                                INNER JOIN [dbo].[WorkflowUsers] wu ON swrr.WorkflowUserID = wu.ID
                                INNER JOIN [dbo].[SolutionWorkflow] sw ON sw.SolutionID = @SolutionID
                        WHERE swrr.SolutionWorkflowID = 0
                        UNION 
                            SELECT 
                                wu.UserID, 
                                sw.ID AS SolutionWorkflowID, 
                                swrr.PermissionRoleID
                            FROM [dbo].[SolutionWorkflowRoleRelation] swrr
                                    INNER JOIN [dbo].[WorkflowUserRelation] wur ON wur.RoleID = swrr.UserRoleID
                                    INNER JOIN [dbo].[WorkflowUsers] wu ON swrr.WorkflowUserID = wu.ID
                                    INNER JOIN [dbo].[SolutionWorkflow] sw ON swrr.SolutionWorkflowID = sw.ID AND sw.SolutionID = @SolutionID
                            WHERE swrr.SolutionWorkflowID <> 0
                        ";

            // Passing the ID as a SqlParameter keeps it out of the SQL text.
            var sqlResult = cm.Context.Database.SqlQueryRaw<UserPermissions>(query, new SqlParameter("@SolutionID", solutionId));

            // Rows are mapped one at a time as they arrive, with no buffering.
            await foreach (var row in sqlResult.AsAsyncEnumerable())
            {
                yield return new UserPermissionInfo(row.UserId,
                    row.SolutionWorkflowId,
                    row.PermissionRoleId
                );
            };
        }

        public IEnumerable<UserPermissionInfo> GetUsersPermissions(int solutionId)
        {
            using ContextManager cm = new(this.DbContextFactory, false);
            var query = @"
                        SELECT 
                            wu.UserID, 
                            sw.ID AS SolutionWorkflowID, 
                            swrr.PermissionRoleID
                        FROM [dbo].[SolutionWorkflowRoleRelation] swrr
                                INNER JOIN [dbo].[WorkflowUserRelation] wur ON wur.RoleID = swrr.UserRoleID
                                INNER JOIN [dbo].[WorkflowUsers] wu ON swrr.WorkflowUserID = wu.ID
                                INNER JOIN [dbo].[SolutionWorkflow] sw ON sw.SolutionID = @SolutionID
                        WHERE swrr.SolutionWorkflowID = 0
                        UNION 
                            SELECT 
                                wu.UserID, 
                                sw.ID AS SolutionWorkflowID, 
                                swrr.PermissionRoleID
                            FROM [dbo].[SolutionWorkflowRoleRelation] swrr
                                    INNER JOIN [dbo].[WorkflowUserRelation] wur ON wur.RoleID = swrr.UserRoleID
                                    INNER JOIN [dbo].[WorkflowUsers] wu ON swrr.WorkflowUserID = wu.ID
                                    INNER JOIN [dbo].[SolutionWorkflow] sw ON swrr.SolutionWorkflowID = sw.ID AND sw.SolutionID = @SolutionID
                            WHERE swrr.SolutionWorkflowID <> 0
                        ";

            var sqlResult = cm.Context.Database.SqlQueryRaw<UserPermissions>(query, new SqlParameter("@SolutionID", solutionId));

            // Rows are grouped by UserId, so rows (5,10,2) and (5,11,3) become one group keyed 5.
            var groups = sqlResult
                .GroupBy(group => group.UserId);

            foreach (var group in groups)
            {
                // Only workflow IDs are kept per user, and PermissionRoleId is dropped, so the
                // group above yields (5, [10, 11]).
                yield return new UserPermissionInfo(group.Key, group
                    .Select(group => group.SolutionWorkflowId)
                    .ToList()
                    );
            };
        }
    }
}
