/*
 * Coordinates object of FormBuchungen. The form creates it and does not use it further.
 */
namespace Buchungsinfo
{
    internal class Koordinaten
    {
    }
}
