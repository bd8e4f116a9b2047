// Stand-in for the Razorpay payment-gateway SDK (namespace Razorpay.Api), which no registry here
// serves: only the members the code calls. Nothing leaves the machine and no payment is ever
// reported: the client knows only the orders a test puts into Order.Known, each one unpaid
// ("created") unless the test itself marks it "paid".
using System;
using System.Collections.Generic;
using System.Linq;

namespace Razorpay.Api
{
    public class RazorpayClient
    {
        public RazorpayClient(string key, string secret)
        {
            Order = new Order();
        }

        public Order Order { get; private set; }
    }

    public class Order
    {
        public static readonly List<Order> Known = new List<Order>();

        public string id { get; set; }
        public string receipt { get; set; }
        public string status { get; set; } = "created";

        public List<Order> All(Dictionary<string, object> options = null)
        {
            int count = options != null && options.ContainsKey("count") ? Convert.ToInt32(options["count"]) : 10;
            return Known.Take(count).ToList();
        }
    }
}
