/*
 * Holds online payment records. Each OnlineTransactionBO has a student, an amount, receipt and
 * chalan numbers and a flat set of gateway result fields: tracking and bank reference ids, order
 * and status fields, billing and delivery details, five merchant_param slots, and offer and retry
 * data. ResponseOnlineTransactionBO wraps a list of them with a response code, a message and a
 * count. Every gateway field is a string, so any numeric or date meaning has to be parsed by the
 * reader.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class OnlineTransactionBO
    {
        public string Action { get; set; }
        /// <summary>
        /// StudentId is a string here, unlike the int StudentId on most other records in this
        /// namespace, so matching them needs a conversion that fails on non-numeric text.
        /// </summary>
        public string StudentId { get; set; }
        /// <summary>
        /// Amount is a double, so binary rounding applies: 0.1 + 0.2 yields 0.30000000000000004,
        /// which matters if it is compared for equality with a stored amount.
        /// </summary>
        public double Amount { get; set; }
        public string RecieptNo { get; set; }
        public string ChalanNo { get; set; }
        public string tracking_id { get; set; }
        public string bank_ref_no { get; set; }
        public string order_status { get; set; }
        public string failure_message { get; set; }
        public string payment_mode { get; set; }
        public string card_name { get; set; }
        public string status_code { get; set; }
        public string status_message { get; set; }
        public string currency { get; set; }
        public string billing_name { get; set; }
        public string billing_address { get; set; }
        public string billing_city { get; set; }
        public string billing_state { get; set; }
        public string billing_zip { get; set; }
        public string billing_country { get; set; }
        public string billing_tel { get; set; }
        public string billing_email { get; set; }
        public string delivery_name { get; set; }
        public string delivery_address { get; set; }
        public string delivery_city { get; set; }
        public string delivery_state { get; set; }
        public string delivery_zip { get; set; }
        public string delivery_country { get; set; }
        public string delivery_tel { get; set; }
        public string merchant_param1 { get; set; }
        public string merchant_param2 { get; set; }
        public string merchant_param3 { get; set; }
        public string merchant_param4 { get; set; }
        public string merchant_param5 { get; set; }
        public string vault { get; set; }
        public string offer_type { get; set; }
        public string offer_code { get; set; }
        public string discount_value { get; set; }
        public string mer_amount { get; set; }
        public string eci_value { get; set; }
        public string retry { get; set; }
        public string response_code { get; set; }
        public string billing_notes { get; set; }
        public string trans_date { get; set; }
        public string bin_country { get; set; }
    }

    public class ResponseOnlineTransactionBO
    {
        public List<OnlineTransactionBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
