/*
 * Starts the program at login with no reachable server and checks login's field messages and Tab
 * focus. Then it opens the main menu and shows an experiment card.
 */
using System.Linq;
using Xunit;

namespace WundtsLab.Tests
{
    public class LoginTests
    {
        [Fact]
        public void OfflineLoginChecksItsFieldsAndTabMovesFocus()
        {
            // The usuario table is emptied first, so no stored account is present for this run.
            new SerialUpdateProcess().freeQuery("delete from usuario");
            Assert.Contains("Login/panelLogin/correoIn2020: [campo, foco] \"\"", Lab.Start());
            Assert.False(Lab.Live<Login>().internetAcces);

            // Empty fields give the first message, and an address without @ gives the second.
            Assert.Contains("popUp(Clone)/popText: \"Ingrese la información correspondiente en cada campo.\"", Lab.Run("click Login.loginLoadLicense"));
            Assert.Contains("popUp(Clone)/popText: \"Ingrese el correo de su cuenta Wundt's Lab.\"",
                Lab.Run("type Login.correoIn2020 sin-arroba", "type Login.passwordIn2020 clave", "click Login.loginLoadLicense"));

            Lab.Run("type Login.correoIn2020 ana@lab.example", "key Tab");
            // Tab must move focus from the e-mail field to the password field.
            Assert.True(Lab.Live<Login>().passwordIn2020.isFocused);
        }

        [Fact]
        public void TheMenuOpensAnExperimentCardWithMainMenusTitleAndText()
        {
            Lab.Menu();
            var card = Lab.Run("click MainMenu.showInfoColorVision");
            Assert.Contains("generalInformer(Clone)/title: \"Color Vision\"", card);
            Assert.Contains(card, l => l.StartsWith("generalInformer(Clone)/info: \"Para ejecutar esta prueba, ubíquese frente a la pantalla a 40 centimetros"));
            // Escape closes the card.
            Assert.Contains("generalInformer(Clone): (cerrado)", Lab.Run("key Escape"));
        }
    }
}
