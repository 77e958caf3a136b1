/*
 * Drives the main menu through the Lab and Shell helpers, where each step is a text command such
 * as click, type, key or wait, and checks the lines of UI changes that come back against the local
 * services server that the Services fixture starts. The tests cover the update notice and module
 * scrolling, the menu's own login form, group codes for a test, and the settings panel with its ID
 * mail, support and profile links and sign-out. Session state lives in the static SessionToken and
 * in the environment variables WUNDTSLAB_SERVER and WUNDTSLAB_SMTP, so later assertions depend on
 * what earlier commands left there.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using WundtsLab.Host;
using Xunit;

namespace WundtsLab.Tests
{
    /// <summary>Behind the licence (the main menu opened directly), against the services stand-in.</summary>
    public class MenuTests : IClassFixture<Services>
    {
        [Fact]
        public void TheNoticeOffersItsDownloadAndTheArrowsScroll()
        {
            var menu = Lab.Menu();
            Assert.Contains("popUpGeneral(Clone)/popUpText: \"Nueva versión 2.3.0 disponible: mejoras en los experimentos de memoria\"", menu);
            Assert.Contains("popUpGeneral(Clone)/yesButtonText: \"Descargar\"", menu);

            // The bar value depends on how long the arrow keeps moving before stopMovingScroll:
            // two seconds to the right ends at 0.55, then a second and a half to the left ends at
            // 0.25, so both checks rest on the timed waits.
            Assert.Contains("MainMenu/scrollModulos: [barra 0.55]", Lab.Run("click MainMenu.scrollRight scrollModulos", "wait 2", "click MainMenu.stopMovingScroll", "wait 1"));
            Assert.Contains("MainMenu/scrollModulos: [barra 0.25]", Lab.Run("click MainMenu.scrollLeft scrollModulos", "wait 1.5", "click MainMenu.stopMovingScroll", "wait 1"));

            // "Descargar" opens the link and quits: the program's command loop ends there
            var session = new StringWriter();
            // A new Shell over a StringWriter captures a transcript of its own; the output must
            // end with the opened link and the close line, so the show command after the click
            // adds nothing.
            new Shell(session).Run(new StringReader("click GeneralPopUpOptions.yesOption\nshow\n"));
            Assert.EndsWith("* URL abierta: https://wlab.example/Wundts-lab/downloads.php" + Environment.NewLine + "* Aplicación cerrada" + Environment.NewLine, session.ToString());
        }

        [Fact]
        public void TheMenusLoginFormChecksTheUserAgainstTheServices()
        {
            Lab.Menu();
            Lab.Run("click MainMenu.loginUser");
            Assert.False(Lab.Live<MainMenu>().formObj.activeSelf); // only a FULL licence opens it
            // Clicking login without a FULL licence leaves the form hidden, yet iniciarSesion
            // still checks the typed fields against the services: first a wrong password, then an
            // unknown email, then the right pair.
            Assert.Contains("popUp(Clone)/popText: \"Contraseña incorrecta.\"", Lab.Run("type MainMenu.email ana.perez@lab.example", "type MainMenu.password mala", "click MainMenu.iniciarSesion"));
            Assert.Contains("popUp(Clone)/popText: \"El usuario no existe\"", Lab.Run("type MainMenu.email x@lab.example", "click MainMenu.iniciarSesion"));
            Assert.Contains("popUp(Clone)/popText: \"Hola de nuevo Ana María\"", Lab.Run("type MainMenu.email ana.perez@lab.example", "type MainMenu.password Clave2024", "click MainMenu.iniciarSesion"));
            // A successful sign-in greets the user by first name and stores the email in the
            // static SessionToken.
            Assert.Equal("ana.perez@lab.example", SessionToken.email);
        }

        [Fact]
        public void AGroupCodeCountsOnlyForItsTestWhileValid()
        {
            Lab.Menu();
            Lab.Run("click MainMenu.showInfoColorVision", "click TestInfo.showGroupCodePanel");
            Lab.Run("type TestInfo.inputGroupCode CV2099", "key Return"); // Enter in the code's panel starts nothing before the code is checked
            Assert.True(Lab.Live<TestInfo>().groupCodePanel.activeSelf);
            // None of these codes passes the check, so each one shows the error image and the
            // input's shake animation and leaves SessionToken.teacher empty.
            foreach (string bad in new[] { "NOEXISTE", "CV2020", "ST2099" })
            {
                var shown = Lab.Run("type TestInfo.inputGroupCode " + bad, "click TestInfo.saveGroupCode");
                Assert.Contains("generalInformer(Clone)/error: [imagen error]", shown);
                Assert.Contains("* Animación: TiltInput-NotReceivedInput", shown);
                Assert.Equal("", SessionToken.teacher);
                // The pause lets the informer's timed display run out before the next code is
                // tried.
                Lab.Run("wait 2");
            }
            var ok = Lab.Run("type TestInfo.inputGroupCode CV2099", "click TestInfo.saveGroupCode");
            Assert.Contains("generalInformer(Clone)/success: [imagen success]", ok);
            Assert.Equal("CV2099", SessionToken.teacher);
            // After 1.5 seconds the informer's button goes inactive and the code panel closes;
            // only then does Return start the ColorVision test.
            Assert.Contains("generalInformer(Clone)/groupCode: [botón inactivo]", Lab.Run("wait 1.5"));
            Assert.False(Lab.Live<TestInfo>().groupCodePanel.activeSelf);
            Lab.Run("key Return");
            Assert.NotNull(Shell.Find("ColorVision"));
        }

        [Fact]
        public void SettingsSendTheIdOpenSupportAndProfileAndSignOut()
        {
            // Emptying usuario and signing in again stores this user afresh, so the main menu
            // opens with known credentials.
            new SerialUpdateProcess().freeQuery("delete from usuario");
            Lab.Start();
            Lab.Run("type Login.correoIn2020 luis.rojas@lab.example", "type Login.passwordIn2020 secreto", "click Login.loginLoadLicense");
            Scene.OpenMainMenu();
            // What LicenseManager adds to the credentials with a licence (none can be had here): its type and expiry date
            Lab.Live<Login>().credenciales.AddRange(new[] { "FULL", "2099-12-31" });
            SessionToken.email = "luis.rojas@lab.example";
            Assert.Contains("MainMenu/my_expiration_date: \"2099-12-31\"", Lab.Run("click ConfGeneral.configurationOpened"));
            Assert.Equal("luis.rojas@lab.example", Lab.Live<ConfGeneral>().miId.text);
            Assert.Contains("* URL abierta: http://www.support-lab.example/contact.php", Lab.Run("click ConfGeneral.openForSupport"));
            Assert.Contains("profileObj(Clone)/email: \"luis.rojas@lab.example\"", Lab.Run("click ConfGeneral.openProfileInfo"));
            Lab.Run("click Profiler.closeInfo");

            // Binding port 0 lets the system pick a free loopback port; stopping the probe
            // releases it for the SMTP server started below.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            StringBuilder mail = new StringBuilder();
            // The SMTP server, started without its default handler options, prints each message it
            // receives to standard output; the lines are collected into mail under a lock because
            // output events arrive on another thread.
            using (Process smtp = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-u -m aiosmtpd -n -l 127.0.0.1:" + port) { RedirectStandardOutput = true }))
            {
                smtp.OutputDataReceived += (s, e) => { lock (mail) mail.AppendLine(e.Data); };
                smtp.BeginOutputReadLine();
                // The sleep gives the server time to start listening before WUNDTSLAB_SMTP tells
                // the program where to send.
                Thread.Sleep(1500);
                Environment.SetEnvironmentVariable("WUNDTSLAB_SMTP", "127.0.0.1:" + port);
                // With no recipient typed, sending shows no popup at all.
                Assert.DoesNotContain(Lab.Run("click ConfGeneral.sendMyIdTo"), l => l.Contains("popUp"));
                Assert.Contains("popUp(Clone)/popText: \"Solicitud enviada.\"", Lab.Run("type ConfGeneral.correoID docente@lab.example", "click ConfGeneral.sendMyIdTo"));
                // Delivery is asynchronous, so the loop polls up to 50 times at 100 ms, five
                // seconds in all, until the recipient shows up in the captured output.
                for (int i = 0; i < 50 && !mail.ToString().Contains("docente@lab.example"); i++) Thread.Sleep(100);
                Environment.SetEnvironmentVariable("WUNDTSLAB_SMTP", null);
                smtp.Kill();
            }
            Assert.Contains("docente@lab.example", mail.ToString());
            // Soft line breaks, an equals sign at the end of a line, are removed so an identifier
            // split across lines still matches.
            Assert.Contains(SystemInfo.deviceUniqueIdentifier, mail.ToString().Replace("=" + Environment.NewLine, "")); // quoted-printable

            Lab.Run("click ConfGeneral.openUserOptions");
            Assert.NotNull(GameObject.FindWithTag("UserMenu"));
            // Opening the close dialog also removes the user menu; No keeps the main menu showing,
            // while Yes hides it and returns to the login screen's greeting for the known user.
            Assert.Contains("popUpGeneral(Clone)/popUpText: \"¿Está seguro que desea cerrar sesión?\"", Lab.Run("click ConfGeneral.openCloseDialog"));
            Assert.Null(GameObject.FindWithTag("UserMenu"));
            Lab.Run("click GeneralPopUpOptions.noOption");
            Assert.True(Scene.MainMenuObject.activeSelf);
            Lab.Run("click ConfGeneral.openCloseDialog");
            var signedOut = Lab.Run("click GeneralPopUpOptions.yesOption");
            Assert.False(Scene.MainMenuObject.activeSelf);
            Assert.Contains("Login/loginLogged/userNameLastName: \"Luis Rojas\"", signedOut);
        }
    }
}
