//-----------------------------------------------------------------------------------------------//
// This file is generated.
// Changes to this file may result an unexpected programm behaviour.
//-----------------------------------------------------------------------------------------------//



namespace Torderel.Bridalio.GlobalShares.DatenelementConstants
{
  #region Datenelement 10118, Stapelsubtyp

  /// <summary>
  /// Konstantenklasse für Datenelemente.
  /// </summary>
  internal class DeConst10118Stapelsubtyp
  {
    #region Public Members

    /// <summary>
    /// 10118, Stapelsubtyp
    /// </summary>
    public const int DeId = 10118;

    /// <summary>
    /// Mögliche Datenelementwerte: Standardbelege.
    /// </summary>
    public const short Standardbelege = 1;

    /// <summary>
    /// Mögliche Datenelementwerte: Offene Posten EB-Belege.
    /// </summary>
    public const short OposDashEbDashBelege = 2;

    #endregion Public Members

    #region Construction

    /// <summary>
    /// Private constructor keeps the class from being instantiated; its constants and IsValidValue
    /// are used statically.
    /// </summary>
    private DeConst10118Stapelsubtyp() {
      // Statische Klasse
    }

    #endregion Construction

    #region Public Methods

    /// <summary>
    /// Gets a value indicating whether the checked value exists in the defined value pool of datenelement Nr. 10118, Stapelsubtyp.
    /// </summary>
    /// <param name="valueToCheck">Value to check.</param>
    /// <returns>True if the checked zahl exists in the value pool. Otherwise false.</returns>
    public static bool IsValidValue(short valueToCheck) {
      // Every branch below assigns result, so this initial value never reaches the return on its
      // own.
      bool result = false;

      // Only 1 (standard documents) and 2 (open-item EB documents) pass; e.g. 0 or 3 go to default
      // and return false.
      switch (valueToCheck) {
        case Standardbelege:
          // 1 (Standardbelege
          result = true;
          break;

        case OposDashEbDashBelege:
          // 2 (Offene Posten EB-Belege
          result = true;
          break;

        // Any other short, negatives included, lies outside the value pool of data element 10118.
        default:
          result = false;
          break;
      }

      // A value added to the constants above is only accepted once it also gets a case here.
      return result;
    }

    #endregion Public Methods
  }

  #endregion
}
