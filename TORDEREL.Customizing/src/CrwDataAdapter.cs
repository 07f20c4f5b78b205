/*
 * Declares CrwDataAdapter, a public class that has no members.
 */
namespace TORDEREL.Customizing
{
    public class CrwDataAdapter
    {
    }
}
