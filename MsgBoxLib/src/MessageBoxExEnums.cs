/*
 * Enumerations of the extended message box. A button's value is the DialogResult it closes the box
 * with, so Show can hand back the clicked button's name. OK is also written Ok by some callers; both
 * names stand for the same button.
 */
using System.Windows.Forms;

namespace Tools.MsgBoxLib
{
    public enum MessageBoxExButtons
    {
        OK = DialogResult.OK,
        Ok = OK,
        Yes = DialogResult.Yes,
        No = DialogResult.No
    }

    public enum MessageBoxExIcon
    {
        Information,
        Error,
        Question
    }

    /// <summary>
    /// The dialog a status or placement call refers to.
    /// </summary>
    public enum CurrentDialog
    {
        VorlaeufeView,
        Buchungen
    }
}
