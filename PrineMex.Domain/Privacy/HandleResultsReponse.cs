/*
 * Carries the outcome of handling results: a success flag and an error message text.
 */
namespace PrineMex.Domain.Privacy
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public class HandleResultsReponse
    {
        public string ErrorMessage { get; set; }

        public bool ResultOK { get; set; }
    }
}
