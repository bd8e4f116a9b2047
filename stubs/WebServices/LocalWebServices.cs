// Stand-in for three outside web services that no machine here reaches: the WhatsApp gateway
// (POST /WAApi/send), the notification host (POST /Examinsider/EIService.svc/SendStaffNotification)
// and the Razorpay payment gateway's order lookup (GET /v1/orders/{id}). An HttpListener on
// 127.0.0.1 (a free port) records each request (path and body) and answers the posts as accepted;
// an order lookup is answered from the Razorpay stand-in's Order.Known (unpaid, "created", unless
// a test marks it paid); an unknown order is not found. The host puts BaseAddress into the
// settings ("WhatsAppApiHost", "NotificationApiHost", "RazorpayApiHost").
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace WebServices
{
    public class LocalWebServices
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly List<KeyValuePair<string, string>> requests = new List<KeyValuePair<string, string>>();

        public LocalWebServices()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            BaseAddress = "http://127.0.0.1:" + port;
            listener.Prefixes.Add(BaseAddress + "/");
            listener.Start();
            Task.Run(Serve);
        }

        public string BaseAddress { get; private set; }

        /// <summary>Every request so far: path and body.</summary>
        public List<KeyValuePair<string, string>> Requests
        {
            get { lock (requests) return requests.ToList(); }
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context = await listener.GetContextAsync();
                string path = context.Request.Url.AbsolutePath;
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                lock (requests) requests.Add(new KeyValuePair<string, string>(path, body));

                int status = 200;
                string answer = "{\"status\":\"accepted\"}";
                if (path.StartsWith("/v1/orders/"))
                {
                    string id = path.Substring("/v1/orders/".Length);
                    Razorpay.Api.Order order;
                    lock (Razorpay.Api.Order.Known) order = Razorpay.Api.Order.Known.FirstOrDefault(o => o.id == id);
                    status = order == null ? 404 : 200;
                    answer = order == null ? "{\"error\":\"not found\"}" : JsonConvert.SerializeObject(new { order.id, order.receipt, order.status });
                }
                byte[] bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }
    }
}
