// Stand-in for the Aldeto payment gateway, which can't be had here. It listens at
// http://localhost:60214/API/ (URL indicator 2) and answers each POST from what was posted.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace Gateway
{
    public class Gateway
    {
        private readonly string user;
        private readonly string pass;
        private readonly HttpListener listener = new HttpListener();

        public Gateway(string user, string pass)
        {
            this.user = user;
            this.pass = pass;
            listener.Prefixes.Add("http://localhost:60214/API/");
        }

        public static void Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.WriteLine("usage: Gateway.exe USER PASS");
                return;
            }
            new Gateway(args[0], args[1]).Start();
            Console.WriteLine("Gateway stand-in listening at http://localhost:60214/API/");
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                string body = new StreamReader(context.Request.InputStream).ReadToEnd().Trim();
                byte[] answer = Encoding.UTF8.GetBytes(body.StartsWith("<") ? AnswerXml(body) : AnswerEpic(body));
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            }
        }

        private string AnswerXml(string body)
        {
            XElement header;
            try
            {
                header = XElement.Parse(body).Element("TRANSACTIONHEADER");
            }
            catch (Exception ex)
            {
                return XmlAnswer("ERROR", new XElement("RESTEXT", ex.Message));
            }
            string type = (string)header.Element("PWTRANSACTIONTYPE");
            if ((string)header.Element("PWUSER") != user || (string)header.Element("PWPASS") != pass)
            {
                return XmlAnswer("ERROR", new XElement("RESTEXT", "Invalid user or password"));
            }
            if (type == "USERAUTH")
            {
                return XmlAnswer("SUCCESS");
            }
            if (type == "SALE" || type == "PREAUTH" || type == "STORETOKEN" || type == "VERIFICATION")
            {
                return XmlAnswer("SUCCESS", header.Element("PWTRANSACTIONTYPE"), header.Element("PWSALEAMOUNT"),
                    header.Element("PWINVOICENUMBER"), header.Element("PWTRACE"));
            }
            return XmlAnswer("ERROR", new XElement("RESTEXT", "Invalid transaction type"));
        }

        private static string XmlAnswer(string result, params XElement[] elements)
        {
            return new XElement("PAYMENTRESPONSE", new XElement("RESULT", result), elements).ToString(SaveOptions.DisableFormatting);
        }

        private string AnswerEpic(string body)
        {
            var pairs = body.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(pair => pair.Split(new[] { '=' }, 2))
                .ToDictionary(pair => pair[0], pair => pair.Length > 1 ? Uri.UnescapeDataString(pair[1]) : "");
            string value;
            if (!pairs.TryGetValue("e_gatewayidentifier3", out value) || value != user
                || !pairs.TryGetValue("e_gatewayidentifier4", out value) || value != pass)
            {
                return "e_status=error\ne_message=Invalid user or password\n";
            }
            var answer = new StringBuilder("e_status=success\n");
            foreach (string name in new[] { "e_transactiontype", "e_amount", "e_ordernumber", "e_zip" })
            {
                if (pairs.TryGetValue(name, out value))
                {
                    answer.Append(name + "=" + value + "\n");
                }
            }
            return answer.ToString();
        }
    }
}
