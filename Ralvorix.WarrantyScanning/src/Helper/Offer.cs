/*
 * Holds one offer's descriptive text, identifiers, type codes, coverage dates and periods, plus
 * its deliverables and modifiers, all as settable fields with no validation or conversion.
 */
using System.Collections.Generic;

namespace Ralvorix.WarrantyScanning.Helper
{
    public class Offer
    {
        private string _offerDescription;
        private string _offerProductIdentifier;
        private string _serviceObligationIdentifier;
        private string _serviceObligationTypeCode;
        private string _serviceProductTypeCode;
        private string _objectOfServiceClassCode;
        /// <summary>
        /// The end and start dates are stored as raw strings, so comparing or sorting them needs
        /// parsing, and null or badly formed text reaches callers unchanged.
        /// </summary>
        private string _serviceObligationLineItemEndDate;
        private string _serviceObligationLineItemStartDate;
        /// <summary>
        /// The month period and the remaining days are text too; a reader wanting numbers must
        /// parse them and decide what an empty or non-numeric value means.
        /// </summary>
        private string _tierServiceObligationLineItemPeriodInMonths;
        private string _serviceObligationLineItemRemainingDays;
        /// <summary>
        /// Both lists start null rather than empty, so iterating them needs a null check unless a
        /// setter has filled them.
        /// </summary>
        private List<Deliverable> _deliverables;
        private List<Modifier> _modifiers;

        /// <summary>
        /// Every property passes straight through to its private field, and setting null is
        /// accepted.
        /// </summary>
        public string offerDescription
        {
            get { return _offerDescription; }
            set { _offerDescription = value; }
        }

        public string offerProductIdentifier
        {
            get { return _offerProductIdentifier; }
            set { _offerProductIdentifier = value; }
        }

        public string serviceObligationIdentifier
        {
            get { return _serviceObligationIdentifier; }
            set { _serviceObligationIdentifier = value; }
        }

        public string serviceObligationTypeCode
        {
            get { return _serviceObligationTypeCode; }
            set { _serviceObligationTypeCode = value; }
        }

        public string serviceProductTypeCode
        {
            get { return _serviceProductTypeCode; }
            set { _serviceProductTypeCode = value; }
        }

        public string objectOfServiceClassCode
        {
            get { return _objectOfServiceClassCode; }
            set { _objectOfServiceClassCode = value; }
        }

        public string serviceObligationLineItemEndDate
        {
            get { return _serviceObligationLineItemEndDate; }
            set { _serviceObligationLineItemEndDate = value; }
        }

        public string serviceObligationLineItemStartDate
        {
            get { return _serviceObligationLineItemStartDate; }
            set { _serviceObligationLineItemStartDate = value; }
        }

        public string tierServiceObligationLineItemPeriodInMonths
        {
            get { return _tierServiceObligationLineItemPeriodInMonths; }
            set { _tierServiceObligationLineItemPeriodInMonths = value; }
        }

        public string serviceObligationLineItemRemainingDays
        {
            get { return _serviceObligationLineItemRemainingDays; }
            set { _serviceObligationLineItemRemainingDays = value; }
        }

        /// <summary>
        /// The getter returns the stored list itself, so adding to that list changes this offer.
        /// </summary>
        public List<Deliverable> deliverables
        {
            get { return _deliverables; }
            set { _deliverables = value; }
        }

        public List<Modifier> modifiers
        {
            get { return _modifiers; }
            set { _modifiers = value; }
        }

    }
}
