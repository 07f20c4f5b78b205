/*
 * Exercises MessageBoxExtended end to end. The box is registered by name in MessageBoxExManager,
 * configured, and shown modally while a Windows Forms timer works the open dialog, ticking its
 * checkbox and clicking No. Afterwards the test checks the returned string, SaveResponse and the
 * recorded control texts, and that deleting by name clears the manager entry.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Tools.MsgBoxLib;
using Xunit;

namespace Tests.MsgBoxLib
{
    public class MessageBoxExtendedTests
    {
        /// <summary>
        /// Set up as the forms do it; a timer on the dialog's message loop reads the box, ticks
        /// "don't show again" and clicks "Nein". After 5 s it closes every form, so the test cannot hang.
        /// </summary>
        [Fact]
        public void Show_ReturnsClickedButtonAndSaveResponse_ManagerFindsAndDeletesByName()
        {
            MessageBoxExtended box = MessageBoxExManager.CreateMessageBox("frage");
            Assert.Same(box, MessageBoxExManager.GetMessageBox("frage"));
            box.Caption = "Buchungssatz-Anzeige Test";
            box.Text = "Möchten Sie unter einem anderen Datenpfad suchen?";
            box.Icon = MessageBoxExIcon.Question;
            box.AddButton(MessageBoxExButtons.Yes);
            box.AddButton(MessageBoxExButtons.No);
            box.AllowSaveResponse = true;
            box.UseSavedResponse = false;
            box.SaveResponseText = "&Diese Meldung nicht mehr anzeigen";

            List<string> shown = new List<string>();
            bool iconShown = false;
            int ticks = 0;
            // A Windows Forms timer ticks on the UI thread, so its Tick handler runs inside the
            // message loop that Show starts and can reach the dialog while Show still blocks.
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                // The dialog is found by its caption, so no other open form may share that
                // caption.
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == box.Caption);
                if (dialog != null)
                {
                    // The timer is stopped before the click so that a later tick cannot act on the
                    // dialog again while it closes.
                    timer.Stop();
                    shown.AddRange(dialog.Controls.Cast<Control>().Select(c => c.Text));
                    iconShown = dialog.Controls.OfType<PictureBox>().Single().Image != null;
                    dialog.Controls.OfType<CheckBox>().Single().Checked = true;
                    dialog.Controls.OfType<Button>().Single(b => b.Text == "&Nein").PerformClick();
                }
                else if (++ticks > 50)
                {
                    timer.Stop();
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Close();
                }
            };
            timer.Start();

            string response = box.Show(null);
            timer.Dispose();

            // Show returns the name of the clicked button's DialogResult as a string, which is No
            // here.
            Assert.Equal(DialogResult.No.ToString(), response);
            Assert.True(box.SaveResponse);
            Assert.True(iconShown);
            Assert.Contains(box.Text, shown);
            Assert.Contains("&Ja", shown);
            Assert.Contains("&Diese Meldung nicht mehr anzeigen", shown);

            MessageBoxExManager.DeleteMessageBox("frage");
            Assert.Null(MessageBoxExManager.GetMessageBox("frage"));
        }
    }
}
