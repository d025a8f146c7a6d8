/*
 * Plain data holder of four settable string properties named sn, pn, status and cc. Each starts
 * null, and no value is checked.
 */
namespace Ralvorix.WarrantyScanning.Hp
{
    public class HpWarrantyNotFound
    {
        private string _sn;
        private string _pn;
        private string _status;
        private string _cc;

        # region Constructors

        public HpWarrantyNotFound()
        {
        }

        # endregion

        # region API Properties

        public string sn
        {
            get => _sn;
            set => _sn = value;
        }

        public string pn
        {
            get => _pn;
            set => _pn = value;
        }

        /// <summary>
        /// Free text; no set of allowed values is enforced here.
        /// </summary>
        public string status
        {
            get => _status;
            set => _status = value;
        }

        public string cc
        {
            get => _cc;
            set => _cc = value;
        }

        # endregion
    }
}
