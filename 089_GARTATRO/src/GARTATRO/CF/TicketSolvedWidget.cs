using System.Web;
using GARTATRO.Exceptions;
using System.Data.SqlClient;
using System.Net.Mail;
using GARTATRO.Models;
using GARTATRO.Enums;
using GARTATRO.Controllers;


namespace GARTATRO.CF
{
    /// <summary>
    /// Its Load method does nothing at present.
    /// </summary>
    static class TicketSolvedWidget
    {
        public static void Load()
        {

        }
    }
}
