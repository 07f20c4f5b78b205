/*
 * Declares an obsolete contract for tables that build their own SELECT statement.
 */
namespace TORDEREL.Customizing
{
    using System;

    public interface IKrdzsTable
    {
        [Obsolete("Use build in DataSets")] string CreateSelectCommand();
    }
}
