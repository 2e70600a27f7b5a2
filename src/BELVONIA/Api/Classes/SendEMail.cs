/*
 * Sends an HTML-bodied message from one fixed sender address through an SMTP relay, authenticating
 * as that address with the SmtpPassword app setting; any failure goes back to the caller.
 */
using System;
using System.Web;
using System.Net.Mail;
using System.Net;

namespace BELVONIA.Api.Classes
{
    public static class SendEMail
    {
        public static void SendMail(string mailTo, string subject, string body)
        {
            try
            {
                string fromAddress = "support@mailer.example";

                MailMessage mymessage = new MailMessage(fromAddress, mailTo, subject, body);
                SmtpClient mailclient = new SmtpClient("relay-hosting.secureserver.net");
                mailclient.Host = "relay-hosting.secureserver.net";
                mymessage.IsBodyHtml = true;
                mailclient.Port = 80;
                mailclient.EnableSsl = true;
                mailclient.UseDefaultCredentials = false;
                // A missing SmtpPassword setting gives a null password.
                mailclient.Credentials =  new System.Net.NetworkCredential(fromAddress, System.Configuration.ConfigurationManager.AppSettings["SmtpPassword"]);
                mailclient.Send(mymessage);



            }
            catch (Exception exc)
            {
                // Rethrowing passes every setup or send error on to the caller.
                throw exc;
            }
        }
    }
}
