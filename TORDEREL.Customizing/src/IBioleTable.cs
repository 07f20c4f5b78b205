/*
 * Declares an obsolete contract for types that produce their own SELECT statement.
 */
namespace TORDEREL.Customizing
{
    using System;

    public interface IBioleTable
    {
        [Obsolete("use build-in DataSets")] string CreateSelectCommand();
    }
}
