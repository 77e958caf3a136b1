/*
 * Sends two kinds of HTML email about license handling over SMTP. One is a user notice with the
 * license state and this device's unique identifier. The other is an administrator notice with
 * registration details and a procedure to follow. Both methods build the message, choose an SMTP
 * host and port (a built-in default unless the WUNDTSLAB_SMTP environment variable gives
 * host:port), log in with fixed credentials and send synchronously, so the calling thread waits
 * for the server. Any exception inside is caught and dropped, so callers get no signal of whether
 * a message went out.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Net;
using System.Net.Mail;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;


public class EmailManager : MonoBehaviour
{
    
    void Start()
    {

    }

    /// <summary>
    /// Recipients are the given array of address strings, and the state text is placed in the body
    /// as given. A null array throws on Length, and an address MailAddress cannot parse throws in
    /// To.Add; both land in the catch, and no mail is sent.
    /// </summary>
    public void enviarMensajeUsuario(string[] destinatarios, string estado)
    {
        try
        {
            MailMessage mail = new MailMessage();
            mail.From = new MailAddress("licensecontact@contoso.example");

            for (var x = 0; x < destinatarios.Length; x++)
            {
                mail.To.Add(destinatarios[x]);
            }

            mail.Subject = "Gestion de licencia Contoso Labs";

            mail.IsBodyHtml = true;

            string htmlBody;

            // The body is joined from verbatim literals, where a doubled quote is one quote
            // character, and regular literals with backslash escapes. estado and
            // SystemInfo.deviceUniqueIdentifier are the only values spliced in.
            htmlBody = @"<p>&nbsp;</p><div id=""_rc_sig""><p style=""padding - left: 30px; ""><strong><img title=""Contoso Labs"" src=""http://contoso.example/img/logo.png"" alt=""Contoso Labs"" width=""288"" height=""48"" /></strong></p><p style=""padding - left: 30px; """+"><span style=\"font - size: 12pt; color: #575757; font-family: arial, helvetica, sans-serif;\""+@"><strong>Contoso Labs License Process</strong></span></p><p><span style=""font - family: arial, helvetica, sans - serif; "">&nbsp;</span></p><p style=""padding - left: 90px; ""><span style=""font - family: arial, helvetica, sans - serif; "">The following email is an automatic&nbsp;message </span></p><p style=""padding - left: 90px; ""><span style=""font - family: arial, helvetica, sans - serif; "">of your license activation process.</span></p><p style=""padding - left: 90px; ""><span style=""font - family: arial, helvetica, sans - serif; "">You will receive email confirmations for every change </span></p><p style=""padding - left: 90px; ""><span style=""font - family: arial, helvetica, sans - serif; "">you make in your work locations.</span></p><p style=""padding - left: 90px; ""><span style=""font - family: arial, helvetica, sans - serif; "">Do not reply this message.</span></p><p style=""padding - left: 30px; "">&nbsp;</p><p style=""padding - left: 90px; "">" +"<span style=\"font - family: arial, helvetica, sans - serif; \""+@"><span style=""color: #363636;""><strong>Current state of the license is:</strong></span>&nbsp;<span style=""color: #00adcc;"">&nbsp;</span></span></p>"+"<p style=\"padding - left: 90px; \""+"><span style=\"font - family: arial, helvetica, sans - serif; \""+"><span style=\"color: #00adcc;\""+"><span style=\"color: #00acdb;\""+"><strong>"+estado+ @"</strong></span></span></span></p><p style=""padding - left: 30px; ""><span style=""font - family: arial, helvetica, sans - serif; ""><strong>&nbsp;</strong></span></p>" + "<p style=\"padding - left: 90px; \">"+@"<span style=""color: #575757; font-family: arial, helvetica, sans-serif; font-size: 12pt;""><strong>The serial for the device you have requested is:</strong></span></p>"+"<p style=\"padding - left: 90px; \">"+"<span style=\"font - size: 12pt; background - color: #e0e0e0;\">"+ "<strong>"+"<span style=\"color: #575757;\""+">"+
                SystemInfo.deviceUniqueIdentifier+@"</span></strong></span></p><p style=""padding - left: 90px; "">&nbsp;</p><p style=""padding - left: 90px; ""><span style=""font - family: arial, helvetica, sans - serif; "">For more information please visit the following link:</span></p><p style=""padding - left: 90px; ""><span style=""font - family: arial, helvetica, sans - serif; ""><a href=""http://contoso.example/contact.php"">http://contoso.example/contact.php</a></span></p></div>";

            mail.Body = htmlBody;

            mail.Priority = MailPriority.High;
            // Port 587 applies to the default host; when the environment variable below is set, it
            // replaces both host and port.
            SmtpClient smtpServer = new SmtpClient("mail.contoso.example");
            smtpServer.Port = 587;
            string smtpSetting = Environment.GetEnvironmentVariable("WUNDTSLAB_SMTP"); //host:port de un servidor SMTP propio
            // The setting must have the form host:port, so a value ending in :2525 gives port
            // 2525. With no colon, Split returns one element and index 1 throws; a non-numeric
            // port makes int.Parse throw. Either way the catch ends the call without sending.
            if (!string.IsNullOrEmpty(smtpSetting)) { smtpServer.Host = smtpSetting.Split(':')[0]; smtpServer.Port = int.Parse(smtpSetting.Split(':')[1]); }
            // NetworkCredential implements ICredentialsByHost, so the as cast yields the same
            // object rather than null.
            smtpServer.Credentials = new NetworkCredential("licensecontact@contoso.example", "SMTP_PASSWORD_PLACEHOLDER") as ICredentialsByHost;
            // With EnableSsl false, the client does not negotiate TLS for this send.
            smtpServer.EnableSsl = false;
            // ServerCertificateValidationCallback is a static, process-wide setting, so this
            // assignment also governs later TLS connections made through ServicePointManager. The
            // delegate accepts a certificate only when no policy error was reported.
            ServicePointManager.ServerCertificateValidationCallback = delegate (System.Object s,
            X509Certificate certificate,
            X509Chain chain,
            SslPolicyErrors sslPolicyErrors)
            { return sslPolicyErrors == SslPolicyErrors.None; };
            // Send blocks until the server accepts or rejects the message. With an empty recipient
            // list it throws, and the catch absorbs that too.
            smtpServer.Send(mail);
        }
        catch (Exception e)
        {
        }
    }

    /// <summary>
    /// Sends the administrator notice, writing each string parameter into the body beside its
    /// label. The device identifier and SystemInfo.operatingSystem come from the running machine.
    /// Unlike the user notice, it sets no priority and turns SSL on.
    /// </summary>
    public void enviarMensajeSolicitudLicencia(string[] destinatarios, string target, string organizacion, string email, string fechaRegistro, string tipoActivacion, string pais, string ciudad, string ipGlobal, string comprado)
    {
        try
        {
            MailMessage mail = new MailMessage();
            mail.From = new MailAddress("licensecontact@contoso.example");
            for (var x = 0; x < destinatarios.Length; x++)
            {
                mail.To.Add(destinatarios[x]);
            }
            
            mail.Subject = "Gestion de licencia Contoso Labs";
            mail.IsBodyHtml = true;
          

            string htmlBody;
            // The body names the program (target) that raised the license event. It ends with the
            // steps an administrator should take, which depend on whether the user says a license
            // was already bought (comprado).
            htmlBody = @"<p>&nbsp;</p><div id=""_rc_sig""><p style=""padding-left: 30px;""><strong><img title=""Contoso Labs"" src=""http://contoso.example/img/logo.png"" alt=""Contoso Labs"" width=""288"" height=""48"" /></strong></p><p style=""padding-left: 30px;""><span style=""font-size: 12pt; color: #575757; font-family: arial, helvetica, sans-serif;""><strong>Contoso Labs License Process</strong></span></p><p><span style=""font-family: arial, helvetica, sans-serif;"">&nbsp;</span></p><p style=""padding-left: 90px;""><span style=""font-family: arial, helvetica, sans-serif; font-size: 12pt;""><strong>Se ha presentado una novedad con la licencia del programa:</strong> "+ target +@"</span><br /><br /><span style=""font-size: 12pt;""><strong><span style=""font-family: arial, helvetica, sans-serif;"">cuya informaci&oacute;n corresponde a:</span></strong></span><br /><br /><span style=""font-family: arial, helvetica, sans-serif;""><strong>Organizaci&oacute;n:</strong> "+organizacion+@"</span><br /><br /><strong><span style=""font-family: arial, helvetica, sans-serif;"">Email de contacto: </span></strong><span style=""font-family: arial, helvetica, sans-serif;""> "+email+ @"</span><br /><br /><span style=""font-family: arial, helvetica, sans-serif;""><strong>Fecha registrada en el dispositivo:</strong> "+fechaRegistro+@"</span><br /><br /><span style=""font-family: arial, helvetica, sans-serif;""><strong>Tipo de activaci&oacute;n:</strong> "+tipoActivacion+@"</span><br /><br /><span style=""font-family: arial, helvetica, sans-serif;""><strong>Pa&iacute;s:</strong> "+pais+@"</span><br /><br /><span style=""font-family: arial, helvetica, sans-serif;""><strong>Ciudad:</strong> "+ciudad +@"</span><br /><br /><span style=""font-family: arial, helvetica, sans-serif;""><strong>Serial del equipo:</strong> "+SystemInfo.deviceUniqueIdentifier + @"</span><br /><br /><span style=""font-family: arial, helvetica, sans-serif;""><strong>Ip global del equipo donde se instalo:</strong> "+ipGlobal+ @"</span><br /><br /><span style=""font-family: arial, helvetica, sans-serif;""><strong>Sistema operativo:</strong> "+SystemInfo.operatingSystem + @"</span><br /><br /><span style=""font-family: arial, helvetica, sans-serif;""><strong>&iquest;El usuario afirma que ya ha comprado una licencia de este software?:</strong> " + comprado+ @"</span><br /><br /><span style=""font-size: 12pt;""><strong><span style=""font-family: arial, helvetica, sans-serif;"">&iquest;Cual es el procedimiento que debo seguir?</span></strong></span><br /><br /><span style=""font-family: arial, helvetica, sans-serif;"">- El administrador del Software debe tener claro si la licencia efectivamente ya</span><br /><span style=""font-family: arial, helvetica, sans-serif;"">fue&nbsp;adquirida, es decir, ya esta pagada o hay&nbsp;v&iacute;a&nbsp;libre para activar la licencia.</span><br /><span style=""font-family: arial, helvetica, sans-serif;"">En caso de ser la respuesta afirmativa, debe usar el software corporativo y realizar la&nbsp;activaci&oacute;n</span><br /><span style=""font-family: arial, helvetica, sans-serif;"">del&nbsp;serial mediante el aplicativo, ingresando en este el serial consignado en la&nbsp;informaci&oacute;n&nbsp;de este correo.</span><br /><span style=""font-family: arial, helvetica, sans-serif;"">En caso de ser negativa la respuesta a esta pregunta, debe comunicarse con el encargado de ventas</span><br /><span style=""font-family: arial, helvetica, sans-serif;"">y&nbsp;negocios y preguntar dando como&nbsp;par&aacute;metro&nbsp;el nombre de la&nbsp;organizaci&oacute;n&nbsp;y el correo del contacto.</span></p><p style=""padding-left: 90px;"">&nbsp;</p><p style=""padding-left: 90px;""><span style=""font-size: 10pt;""><strong><span style=""font-family: arial, helvetica, sans-serif;"">Este correo es informativo y corresponde a&nbsp;informaci&oacute;n&nbsp;de aviso de&nbsp;inter&eacute;s&nbsp;al administrador de sistemas.</span></strong></span></p></div>";
            mail.Body = htmlBody;
            // The default host here differs from the user notice, but the same WUNDTSLAB_SMTP
            // override and parsing rules apply.
            SmtpClient smtpServer = new SmtpClient("secure152.inmotionhosting.com");
            smtpServer.Port = 587;
            string smtpSetting = Environment.GetEnvironmentVariable("WUNDTSLAB_SMTP"); //host:port de un servidor SMTP propio
            if (!string.IsNullOrEmpty(smtpSetting)) { smtpServer.Host = smtpSetting.Split(':')[0]; smtpServer.Port = int.Parse(smtpSetting.Split(':')[1]); }
            smtpServer.Credentials = new NetworkCredential("licensecontact@contoso.example", "SMTP_PASSWORD_PLACEHOLDER") as ICredentialsByHost;
            // With EnableSsl true, the client negotiates TLS, so the callback set next decides
            // whether the server's certificate is accepted.
            smtpServer.EnableSsl = true;
            ServicePointManager.ServerCertificateValidationCallback = delegate (System.Object s,
            X509Certificate certificate,
            X509Chain chain,
            SslPolicyErrors sslPolicyErrors)
            { return sslPolicyErrors == SslPolicyErrors.None; };
            // Any failure from this point, including certificate rejection or failed
            // authentication, is discarded by the catch below.
            smtpServer.Send(mail);
        }
        catch (Exception e)
        {
        }
    }

    void Update()
    {

    }
}
