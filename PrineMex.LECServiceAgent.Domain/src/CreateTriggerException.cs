/*
 * Exception for a failed trigger creation on a database table, naming the table and wrapping the
 * underlying error.
 */
using System;

namespace PrineMex.LECServiceAgent.Domain
{
    public class CreateTriggerException : Exception
    {
        public CreateTriggerException(string tableName, Exception innerException) : base($"Something went wrong when trying to create trigger on table '{tableName}'.{Environment.NewLine}", innerException)
        { 
        }
    }
}
