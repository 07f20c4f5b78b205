/*
 * Defines the logging contract: the output targets, the numbered severity levels and the ILogger
 * interface, whose Log overloads combine an optional level (as a plain int or as LevTypes), an
 * optional message and an optional exception. Only the contract is defined here; how Level,
 * Enabled and DefaultTraceLevel interact is left to the implementing class.
 */
namespace TORDEREL.BEDI
{
	using System;

	/// <summary>
	/// Definiert die Ausgabeziele für Log-Einträge
	/// </summary>
	public enum Writers
	{
		/// <summary>
		/// Members have no explicit values, so they number 0, 1 and 2 in order; DebugTrace is the
		/// default value of an uninitialised Writers, and inserting a member earlier would renumber
		/// any stored integers.
		/// </summary>
		DebugTrace,
		File,
		EventLog
	};

	/// <summary>
	/// Definiert die Debug-Levels, die gemäß Ticket 7620400 verwendet werden sollen
	/// </summary>
	public enum LevTypes
	{
		/// <summary>
		/// Zero is also default(LevTypes), so an unassigned LevTypes field or variable reads as
		/// Off.
		/// </summary>
		Off = 0,
		/// <summary>
		/// The named levels are spaced ten apart, and the int overloads of Log accept any integer,
		/// so a value such as 25 lies numerically between Warning and Information without needing
		/// an enum member.
		/// </summary>
		Error = 10,
		Warning = 20,
		Information = 30,
		Debug = 40,
		/// <summary>
		/// Far above Debug, leaving the range from 1000 up to Max free of named levels for integers
		/// passed through the int overloads.
		/// </summary>
		UserBase = 1000,
		/// <summary>
		/// int.MaxValue is the largest possible int, so no integer level passed to Log can exceed
		/// this value.
		/// </summary>
		Max = int.MaxValue
	}


	/// <summary>
	/// ILogger: Interface für eine Log-Implementierung, die den Torderel-spezifischen Trace-Logging Guidelines genügt.
	/// Im Unterschied zur log4net-Schnittstelle werden die sieben Debuglevel Über Zahlen anstatt über Wörte repräsentiert
	/// </summary>
	public interface ILogger
	{
		/// <summary>
		/// Level-Property: Liefert den im Parameter übergebenen Wert zurück
		/// </summary>
		int Level { get; }

		/// <summary>
		/// Enabled-Property: Liefert ein Boolean zurück, ob der im Parameter übergebene Wert verwendet werden kann, bzw. falls der übergebene Wert Null ist, der im Property Level gespeicherte Wert verwendet werden kann
		/// Im Unterschied zur log4net-Schnittstelle muss der Wert 0, der einem internen debug-Level ohne trace-Ausgaben („off“), gespeichert werden
		/// </summary>
		bool Enabled { get; }

		/// <summary>
		/// Definiert in welchem Trace-Level trace-Ausgaben wenn sie nicht explizit angegeben wurden ausgeführt werden sollen
		/// </summary>
		int DefaultTraceLevel { get; set; }

		/// <summary>
		/// Erstellt einen Log-Eintrag mit dem internen Debug-Level 10 "error" und einem leeren Meldungstext
		/// </summary>
		void Log();

		/// <summary>
		/// Erstellt einen Log-Eintrag mit dem internen Debug-Level 10 und einem Meldungstext
		/// </summary>
		/// <param name="sMsg">Meldung Meldungstext</param>
		void Log(string sMsg);

		/// <summary>
		/// Erstellt einen Log-Eintrag mit dem im Parameter übergebenen Debug-Level und einem leeren Meldungstext
		/// </summary>
		/// <param name="iLevel">Integer dem Debug-Level</param>
		void Log(int iLevel);

		/// <summary>
		/// Erstellt einen Log-Eintrag mit dem im Parameter übergebenen Debug-Level und dem übergebenen Meldungstext
		/// </summary>
		/// <param name="iLevel">Debug-Level</param>
		/// <param name="sMsg">Meldung Meldungstext</param>
		void Log(int iLevel, string sMsg);

		/// <summary>
		/// Erstellt einen Log-Eintrag mit dem Parameter übergebenen Debug-Level und dem übergebenen Meldungstext
		/// </summary>
		/// <param name="Level">Debug-Level</param>
		/// <param name="sMsg">Meldung Meldungstext</param>
		void Log(LevTypes Level, string sMsg);

		/// <summary>
		/// Erstellt einen Log-Eintrag mit dem internen Debug-Level 10 plus der übergebenen exception-Informationen
		/// </summary>
		/// <param name="ex">Exception</param>
		void Log(System.Exception ex);

		/// <summary>
		/// Erstellt einen Log-Eintrag mit dem internen Debug-Level 10, einem Meldungstext und den übergebenen exception-Informationen
		/// </summary>
		/// <param name="sMsg">Meldung Meldungstext</param>
		/// <param name="ex">Exception</param>
		void Log(string sMsg, System.Exception ex);

		/// <summary>
		/// Erstellt einen Log-Eintrag mit dem im Parameter übergebenen Debug-Level, dem übergebenen Meldungstext und den übergebenen exception-Informationen
		/// </summary>
		/// <param name="iLevel">Debug-Level</param>
		/// <param name="sMsg">Meldung Meldungstext</param>
		/// <param name="ex">Exception</param>
		void Log(int iLevel, string sMsg, System.Exception ex);

		/// <summary>
		/// Erstellt einen Log-Eintrag mit dem Parameter übergebenen Debug-Level, dem übergebenen Meldungstext und den übergebenen exception-Informationen
		/// </summary>
		/// <param name="Level">Debug-Level</param>
		/// <param name="sMsg">Meldung Meldungstext</param>
		/// <param name="ex">Exception</param>
		void Log(LevTypes Level, string sMsg, System.Exception ex);
	}
}
