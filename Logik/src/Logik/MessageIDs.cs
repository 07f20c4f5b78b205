/*
 * Holds fixed German message texts as static fields; the private constructor prevents instances,
 * so callers read them through the class name.
 */
namespace Logik
{
	/// <summary>
	/// Zusammenfassung für MessageIDs.
	/// </summary>
	internal class MessageIDs
	{
		internal static string KEIN_EXCEL_VORHANDEN = "Die Applikation Microsoft Excel wurde nicht gefunden. \n Zur Ausgabe wird diese benötigt.";
        internal static string SMARTCARD_ERFORDERLICH = "Für diese Aktion wird die SmartCard benötigt! \n\nHaben Sie Ihre SmartCard in den Leser gesteckt?";

        private MessageIDs()
        {
        }
	}
}
