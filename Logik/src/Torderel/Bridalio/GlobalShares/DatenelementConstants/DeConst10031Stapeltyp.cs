//-----------------------------------------------------------------------------------------------//
// This file is generated.
// Changes to this file may result an unexpected programm behaviour.
//-----------------------------------------------------------------------------------------------//



namespace Torderel.Bridalio.GlobalShares.DatenelementConstants
{
  #region Datenelement 10031, Stapeltyp

  /// <summary>
  /// Konstantenklasse für Datenelemente.
  /// </summary>
  internal class DeConst10031Stapeltyp
  {
    #region Public Members

    /// <summary>
    /// 10031, Stapeltyp
    /// </summary>
    public const int DeId = 10031;

    /// <summary>
    /// 10 (Verarbeitete Belege)
    /// </summary>
    public const short Verarbeitete_Belege = 10;

    /// <summary>
    /// 11 (Importierte Belege)
    /// </summary>
    public const short Importierte_Belege = 11;

    /// <summary>
    /// 12 (Bereitgestellte Belege in bridalio.)
    /// </summary>
    public const short Bereitgestellte_Belege = 12;

    /// <summary>
    /// 13 (Belege aus Programmverbindungen (Lexware))
    /// </summary>
    public const short Belege_Aus_Programmverbindungen = 13;

    /// <summary>
    /// 14 (Vorläufige Belege)
    /// </summary>
    public const short Vorlaeufige_Belege = 14;

    /// <summary>
    /// 20 (Buchungsvorschläge)
    /// </summary>
    public const short Buchungsvorschlaege = 20;

    /// <summary>
    /// 21 (Wiederkehrende Buchungen)
    /// </summary>
    public const short Wiederkehrende_Buchungen = 21;

    /// <summary>
    /// 30 (Opossaldenuebernahmen)
    /// </summary>
    public const short Opossaldenuebernahmen = 30;

    /// <summary>
    /// 31 (Oposumstellungsdifferenzen)
    /// </summary>
    public const short Oposumstellungsdifferenzen = 31;

    /// <summary>
    /// 32 (Opossaldenanpassungen)
    /// </summary>
    public const short Opossaldenanpassungen = 32;

    /// <summary>
    /// 33 (Oposrzgeholt)
    /// </summary>
    public const short Oposrzgeholt = 33;

    /// <summary>
    /// 40 (Ahk-Dash-Werte)
    /// </summary>
    public const short AhkDashWerte = 40;

    /// <summary>
    /// 41 (Vorläufige Ahk-Dash-Werte)
    /// </summary>
    public const short Vorlaeufige_AhkDashWerte = 41;

    /// <summary>
    /// 45 (Naturalbewegungen)
    /// </summary>
    public const short Naturalbewegungen = 45;

    /// <summary>
    /// 50 (Trafodifferenzen)
    /// </summary>
    public const short Trafodifferenzen = 50;

    /// <summary>
    /// 51 (Trafodifferenzen AhkDashWerte)
    /// </summary>
    public const short Trafodifferenzen_AhkDashWerte = 51;

    #endregion Public Members

    #region Construction

    /// <summary>
    /// Private constructor keeps the class from being instantiated; its constants and IsValidValue
    /// are used statically.
    /// </summary>
    private DeConst10031Stapeltyp() {
      // Statische Klasse
    }

    #endregion Construction

    #region Public Methods

    /// <summary>
    /// Gets a value indicating whether the checked value exists in the defined value pool of datenelement Nr. 10031, Stapeltyp.
    /// </summary>
    /// <param name="valueToCheck">Value to check.</param>
    /// <returns>True if the checked zahl exists in the value pool. Otherwise false.</returns>
    public static bool IsValidValue(short valueToCheck) {
      // Every branch below assigns result, so this initial value never reaches the return on its
      // own.
      bool result = false;

      // The accepted set is sixteen values in separate groups: 10 to 14, 20 to 21, 30 to 33, 40 to
      // 41, 45, and 50 to 51; gaps such as 15, 22 or 42 fall through to default and are rejected.
      switch (valueToCheck) {
        // Values 10 to 14 form the document-origin group: processed, imported, provided,
        // program-link and provisional documents.
        case Verarbeitete_Belege:
          // 10 (Verarbeitete Belege
          result = true;
          break;

        case Importierte_Belege:
          // 11 (Importierte Belege
          result = true;
          break;

        case Bereitgestellte_Belege:
          // 12 (Bereitgestellte Belege in bridalio.
          result = true;
          break;

        case Belege_Aus_Programmverbindungen:
          // 13 (Belege aus Programmverbindungen (Lexware)
          result = true;
          break;

        case Vorlaeufige_Belege:
          // 14 (Vorläufige Belege
          result = true;
          break;

        // Values 20 and 21 cover booking proposals and recurring bookings; 22 to 29 are not
        // accepted.
        case Buchungsvorschlaege:
          // 20 (Buchungsvorschläge
          result = true;
          break;

        case Wiederkehrende_Buchungen:
          // 21 (Wiederkehrende Buchungen
          result = true;
          break;

        // Values 30 to 33 form the open-item group: balance takeovers, conversion differences,
        // balance adjustments and Oposrzgeholt.
        case Opossaldenuebernahmen:
          // 30 (Opossaldenuebernahmen
          result = true;
          break;

        case Oposumstellungsdifferenzen:
          // 31 (Oposumstellungsdifferenzen
          result = true;
          break;

        case Opossaldenanpassungen:
          // 32 (Opossaldenanpassungen
          result = true;
          break;

        // 33 closes the open-item group, so 34 to 39 return false.
        case Oposrzgeholt:
          // 33 (Oposrzgeholt
          result = true;
          break;

        // Values 40 and 41 are AhkDashWerte, final and provisional.
        case AhkDashWerte:
          // 40 (Ahk-Dash-Werte
          result = true;
          break;

        case Vorlaeufige_AhkDashWerte:
          // 41 (Vorläufige Ahk-Dash-Werte
          result = true;
          break;

        // 45 is the only value between 42 and 49 that passes.
        case Naturalbewegungen:
          // 45 (Naturalbewegungen
          result = true;
          break;

        // Values 50 and 51 are Trafodifferenzen, the latter tied to AhkDashWerte.
        case Trafodifferenzen:
          // 50 (Trafodifferenzen
          result = true;
          break;

        // 51 is the highest accepted value, so 52 and above return false.
        case Trafodifferenzen_AhkDashWerte:
          // 51 (Trafodifferenzen AhkDashWerte
          result = true;
          break;

        // Anything else, e.g. 0, 15 or a negative short, is outside the value pool of data element
        // 10031.
        default:
          result = false;
          break;
      }

      // A new constant above is only accepted once a matching case is added to this switch.
      return result;
    }

    #endregion Public Methods
  }

  #endregion
}
