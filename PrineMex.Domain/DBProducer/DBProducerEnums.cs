/*
 * Enumerations for the DBProducer domain, each hidden from COM. Only RefType is a bit-flag set;
 * every other enum holds a single value.
 */
using System;

namespace PrineMex.Domain.DBProducer
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum CommandExecute
    {
        /// <summary>
        /// Undefined is 0, so an unset CommandExecute field defaults to it.
        /// </summary>
        Undefined,
        DataTable,
        NonQuery,
        NonQuerySchemaChanged
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public enum DateFormat
    {
        None,
        DateTime,
        Date,
        DateTime2
    }


    /// <summary>
    /// The values 1, 2 and 4 may be OR-combined: ReferencedBy | References gives 5. Test them with
    /// a bitwise AND, since None is 0 and HasFlag(None) is always true.
    /// </summary>
    [Flags]
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum RefType
    {
        None = 0x00000000,
        ReferencedBy = 0x00000001,
        RefAndRefBy = 0x00000002,
        References = 0x00000004
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public enum Scope
    {
        Schema,
        SchemaData,
        SchemaDataBlobs,
        SchemaDataAzure,
        DataOnly,
        DataOnlyForSqlServer,
        SchemaDataSQLite,
        SchemaSQLite,
        DataOnlyForSqlServerIgnoreIdentity
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public enum SortOrderEnum
    {
        /// <summary>
        /// ASC is 0, so default(SortOrderEnum) sorts ascending.
        /// </summary>
        ASC,
        DESC
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public enum TriggerEvent
    {
        Delete,
        Update,
        Insert
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public enum TriggerType
    {
        After,
        Before
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public enum YesNoOption
    {
        YES,
        NO
    }
}
