/*
 * Declares an obsolete contract for tables that return their own SELECT statement.
 */
namespace TORDEREL.Customizing
{
    using System;

    public interface IKrlistTable
    {
        [Obsolete("Use build in DataSets")] string CreateSelectCommand();
    }
}
