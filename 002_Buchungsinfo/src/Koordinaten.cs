/*
 * Koordinaten-Objekt von FormBuchungen. Die Form legt es an und nutzt es nicht weiter.
 */
namespace Buchungsinfo
{
    internal class Koordinaten
    {
    }
}
