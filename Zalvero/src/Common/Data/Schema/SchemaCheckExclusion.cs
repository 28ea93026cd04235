using System;


namespace Zalvero.Common.Data.Schema
{
    /// <summary>
    /// Exclusions for the Schema check method <see cref="DatabaseSchema.CheckVorhandensein(System.Data.IDbConnection)"/>
    /// </summary>
    [Flags]
    public enum SchemaCheckExclusion
    {
        /// <summary>
        /// Flags values combine bitwise, so Indexes | PrimaryKey (3) skips both checks; None (0)
        /// checks everything.
        /// </summary>
        None = 0,
        Indexes = 1,
        PrimaryKey = 2,
        ColumnDataTypes = 4
    }
}
