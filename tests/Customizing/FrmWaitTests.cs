/*
 * Shows frmWait over an owner form and checks that showing disables the owner and that only hiding
 * with that same owner enables it again; a Hide with another form leaves the owner disabled.
 */
using System.Windows.Forms;
using TORDEREL.Customizing;
using Xunit;

namespace Tests.Customizing
{
    public class FrmWaitTests
    {
        [Fact]
        public void Show_DisablesOwner_HideReenablesIt()
        {
            using (var owner = new Form())
            using (var wait = new frmWait())
            {
                owner.Show();
                // The form brings its own icon without any setup.
                Assert.NotNull(wait.Icon);

                wait.MsgText = "Belege werden geladen ...";
                wait.Show(owner);
                Assert.True(wait.Visible);
                Assert.False(owner.Enabled);
                Assert.Equal("Belege werden geladen ...", wait.MsgText);

                // Hiding with an unrelated form leaves the real owner disabled.
                wait.Hide(new Form());
                Assert.False(owner.Enabled);

                wait.Show(owner);
                wait.Hide(owner);
                Assert.True(owner.Enabled);
                Assert.False(wait.Visible);
            }
        }
    }
}
