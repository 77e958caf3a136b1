/*
 * Runs the login screen from a fresh start with Lab.Start, signs in by typing an email and
 * password and pressing keypad Enter, and checks the local usuario and license tables through
 * SerialUpdateProcess along with the services' jsonl files. The tests cover refused sign-ins, how
 * the password is stored, the licence card ending in a return to login, greeting and forgetting a
 * known user, and the card waiting while offline. Each test empties usuario first so the start
 * shows the new-user form.
 */
using System;
using System.IO;
using System.Linq;
using WundtsLab.Host;
using Xunit;

namespace WundtsLab.Tests
{
    /// <summary>Sign-in and the licence card from the start, against the services stand-in (which never grants a licence).</summary>
    public class SignInTests : IClassFixture<Services>
    {
        private readonly SerialUpdateProcess sql = new SerialUpdateProcess();

        private static void SignIn(string email, string password)
        {
            Lab.Run("type Login.correoIn2020 " + email, "type Login.passwordIn2020 " + password, "key KeypadEnter");
        }

        [Fact]
        public void FirstSignInRefusesMistakesThenStoresTheUserAndTheCardWalksToTheRefusal()
        {
            sql.freeQuery("delete from usuario");
            Lab.Start();
            SignIn("ana.perez@lab.example", "mala");
            // The popup may appear among the sign-in's own changes or only on the next show, so
            // both are searched.
            Assert.Contains("popUp(Clone)/popText: \"Contraseña incorrecta.\"", Lab.Shell.Changes().Concat(Lab.Run("show")));
            SignIn("nadie@lab.example", "Clave2024");
            Assert.Contains("popUp(Clone)/popText: \"El usuario no existe. Intente nuevamente.\"", Lab.Run("show"));
            // Neither failed attempt stores a user.
            Assert.Empty(sql.selectFrom("usuario"));

            SignIn("ana.perez@lab.example", "Clave2024");
            var user = sql.selectFrom("usuario").Single();
            Assert.Equal(new[] { "ana.perez@lab.example", "Ana María", "Pérez Gómez" }, user.Take(3));
            // The stored password is not the typed one; it is encrypted with a key read from a
            // file under local application data, and decrypting with that key gives the typed
            // password back.
            Assert.NotEqual("Clave2024", user[3]);
            // The key is this installation's own, kept apart from the program and its database
            string key = File.ReadAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Sample Lab", "clave"));
            Assert.Equal("Clave2024", sql.DecryptString(key, user[3]));
            Assert.Contains("Login/seleccionLicencia/numero_licencia: \"Obteniendo información. Por favor espere...\"", Lab.Run("show"));

            // Thirty seconds let the card finish its exchange with the services, which grant no
            // licence: it reports the workstation as registered, offers a return to login and
            // keeps the main menu hidden, while the workstation record carries location and IP
            // fields.
            var card = Lab.Run("wait 30");
            Assert.Contains("Login/seleccionLicencia/numero_licencia: \"El puesto de trabajo se encuentra registrado.\" [color RGBA(0, 0, 0, 255)]", card);
            Assert.Contains("Login/seleccionLicencia/buttonContinuarText: \"Volver a login\"", card);
            Assert.False(Scene.MainMenuObject.activeSelf);
            string workspace = File.ReadAllLines(Path.Combine(Services.Data, "workspaces.jsonl")).Single();
            Assert.Contains("\"pais_pc\":\"Colombia\",\"ciudad_pc\":\"Bogotá D.C.\"", workspace);
            Assert.Contains("\"ip_global_inicial\":\"127.0.0.1\"", workspace);

            // Continuing from the refusal clears both usuario and license.
            Lab.Run("click LicenseManager.accionContinuar");
            Assert.True(Lab.Live<Login>().panelLogin.activeSelf);
            Assert.Empty(sql.selectFrom("usuario"));
            Assert.Empty(sql.selectFrom("license"));
        }

        [Fact]
        public void AKnownUserIsGreetedOnTheNextStartAndCanBeForgotten()
        {
            sql.freeQuery("delete from usuario");
            Lab.Start();
            SignIn("luis.rojas@lab.example", "secreto");
            // Restarting after a successful sign-in shows the stored user's name instead of the
            // form.
            Assert.Contains("Login/loginLogged/userNameLastName: \"Luis Rojas\"", Lab.Start());

            Lab.Run("click Login.loginAsKnownUser", "wait 30");
            Assert.Equal("El puesto de trabajo se encuentra registrado.", Lab.Live<LicenseManager>().numero_licencia.text);

            Lab.Start();
            // Register opens the web page, and choosing a new user forgets the stored one, which
            // empties usuario.
            Assert.Contains("* URL abierta: https://wlab.example/Wundts-lab/registerNewUser.php", Lab.Run("click Login.goToRegisterUser"));
            Lab.Run("click Login.loginAsNewUser");
            Assert.True(Lab.Live<Login>().panelLogin.activeSelf);
            Assert.Empty(sql.selectFrom("usuario"));
        }

        [Fact]
        public void OfflineAKnownUserWithoutALicenceRowWaitsOnTheCard()
        {
            sql.freeQuery("delete from usuario");
            Lab.Start();
            SignIn("luis.rojas@lab.example", "secreto");
            // Offline, the known-user path finds no licence row, so the card stays on its waiting
            // text with continue disabled.
            Environment.SetEnvironmentVariable("WUNDTSLAB_SERVER", Lab.Offline);
            Lab.Start();
            Lab.Run("click Login.loginAsKnownUser", "wait 30");
            LicenseManager card = Lab.Live<LicenseManager>();
            Assert.Equal("Obteniendo información. Por favor espere...", card.numero_licencia.text);
            Assert.False(card.continueButton.interactable);
            Assert.False(Scene.MainMenuObject.activeSelf);
            Environment.SetEnvironmentVariable("WUNDTSLAB_SERVER", Services.Url);
        }
    }
}
