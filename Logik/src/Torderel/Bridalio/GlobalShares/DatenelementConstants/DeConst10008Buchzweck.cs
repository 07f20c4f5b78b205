//-----------------------------------------------------------------------------------------------//
// This file is generated.
// Changes to this file may result an unexpected programm behaviour.
//-----------------------------------------------------------------------------------------------//



namespace Torderel.Bridalio.GlobalShares.DatenelementConstants
{
  #region Datenelement 10008, Buchzweck

  /// <summary>
  /// Konstantenklasse für Datenelemente.
  /// </summary>
  internal class DeConst10008Buchzweck
  {
    #region Public Members

    /// <summary>
    /// 10008, Buchzweck
    /// </summary>
    public const int DeId = 10008;

    /// <summary>
    /// 1 (Buchungen des Geschäftsbetriebs)
    /// </summary>
    public const short Buchungen_Des_LfdFullstop_Geschaeftsbetriebs = 1;

    /// <summary>
    /// 2 (Abschlussbuchungen)
    /// </summary>
    public const short Abschlussbuchungen = 2;

    #endregion Public Members

    #region Construction

    /// <summary>
    /// Private constructor keeps the class from being instantiated; its constants and IsValidValue
    /// are used statically.
    /// </summary>
    private DeConst10008Buchzweck() {
      // Statische Klasse
    }

    #endregion Construction

    #region Public Methods

    /// <summary>
    /// Gets a value indicating whether the checked value exists in the defined value pool of datenelement Nr. 10008, Buchzweck.
    /// </summary>
    /// <param name="valueToCheck">Value to check.</param>
    /// <returns>True if the checked zahl exists in the value pool. Otherwise false.</returns>
    public static bool IsValidValue(short valueToCheck) {
      // Every branch below assigns result, so this initial value never reaches the return on its
      // own.
      bool result = false;

      // Cases use the class's own constants, so the accepted set is exactly 1 and 2; e.g. 0 or 3
      // reach default and return false.
      switch (valueToCheck) {
        // Adding a constant above does not make it valid unless a matching case is added to this
        // switch.
        case Buchungen_Des_LfdFullstop_Geschaeftsbetriebs:
          // 1 (Buchungen des Geschäftsbetriebs
          result = true;
          break;

        case Abschlussbuchungen:
          // 2 (Abschlussbuchungen
          result = true;
          break;

        // Any other short, including 0 and negatives, is outside the value pool of data element
        // 10008.
        default:
          result = false;
          break;
      }

      // True only for the two constants declared above.
      return result;
    }

    #endregion Public Methods
  }

  #endregion
}
