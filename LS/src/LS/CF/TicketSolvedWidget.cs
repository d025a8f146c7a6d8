/*
 * Declares an empty Load method that does nothing when called.
 */
using System.Web;
using LS.Exceptions;
using System.Data.SqlClient;
using System.Net.Mail;
using LS.Models;
using LS.Enums;
using LS.Controllers;


namespace LS.CF
{
    static class TicketSolvedWidget
    {
        public static void Load()
        {

        }
    }
}
