/*
 * One receipt of a host call: its ID, its date as given (dd.MM.yyyy, may be empty) and whether it
 * is the receipt to start with.
 */
namespace Beleginfo
{
    internal class Beleg
    {
        internal string guid;
        internal string datum;
        internal bool isStart;

        internal Beleg(string guid, string datum, bool isStart)
        {
            this.guid = guid;
            this.datum = datum;
            this.isStart = isStart;
        }
    }
}
