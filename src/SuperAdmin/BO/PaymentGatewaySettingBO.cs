/*
 * PaymentGatewaySettingBO holds a branch's URL and its SlipVisible text. Its Response class wraps
 * a list of them with a code and a message but, unlike its siblings, has no RecordCount.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class PaymentGatewaySettingBO
    {
        public int BranchId { get; set; }
        public string URL { get; set; }
        public string SlipVisible { get; set; }
    }
    public class ResponsePaymentGatewaySettingBO
    {
        public List<PaymentGatewaySettingBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
    }
}
