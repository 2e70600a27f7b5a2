/*
 * Takes a contact-form submission and emails it as an HTML message to a fixed mailbox over SMTP.
 * The action passes the name, email and message to the static sender. The sender HTML-encodes each
 * value into the body and sends synchronously. It rethrows any failure, so the action replies
 * "success" only when sending returned normally.
 */
using BELVONIA.Api.ViewModels;
using BELVONIA.Dal.DataModel;
using System;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Web;
using System.Web.Http;

namespace BELVONIA.Api.WebControllers
{
    public class ContactUsController : ApiController
    {
        DortarioEntities db = new DortarioEntities();

        public IHttpActionResult PostContactMessage(ContactUsVM contact)
        {
            string val = "0";

            try
            {
                string username = contact.Name;
                string email = contact.Email;
                string messsage = contact.Message;

                // Send is synchronous, so the request waits for the SMTP exchange; any exception
                // propagates out and no Ok result is produced.
                sendContactRequest(username, email, messsage);
                val = "success";

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Ok(val);
        }



        public static void sendContactRequest(string name,  string email, string messsage)
        {
            try
            {
                string fenrezoAddress = "manager@mail.example";
                string managerEmail = "manager@mail.example";
                
                // The sender and recipient are the same address, and that address is also the SMTP
                // login name below.
                MailMessage message = new MailMessage(fenrezoAddress, managerEmail);
                SmtpClient smptoutlook = new SmtpClient("smtpout.secureserver.net");

                smptoutlook.Host = "smtpout.secureserver.net";


                message.Subject = "Contact Us Request Through Website";
                // Every user-supplied value passes through HtmlEncode, so markup typed into the
                // name, email or message shows up as text in the HTML body.
                string body = @"<html> 
                      <body> 
               
 <center>
    <p style='font-size:15px;margin-top:0px;font-weight: bold;color:black;'>
You have a new Contact Us from &nbsp;" + HttpUtility.HtmlEncode(name) + @" With the Email ID " + HttpUtility.HtmlEncode(email) + @"</p> <br/>
<p style='font-size:15px;margin-top:0px;font-weight: bold;color:black;'>" + HttpUtility.HtmlEncode(messsage) + @"</p>
<br/>

</center>
                      </body> 
                      </html> 
                     ";
                message.Body = body;
                message.IsBodyHtml = true;
                // The connection uses port 80 with SSL turned off.
                smptoutlook.Port = 80;


                smptoutlook.EnableSsl = false;
                // This must come before Credentials is assigned, because setting
                // UseDefaultCredentials replaces the Credentials value; the password is read from
                // the SmtpPassword app setting.
                smptoutlook.UseDefaultCredentials = false;
                smptoutlook.Credentials = new NetworkCredential(fenrezoAddress, System.Configuration.ConfigurationManager.AppSettings["SmtpPassword"]);

                smptoutlook.Send(message);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
