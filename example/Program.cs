using System;

namespace Example
{
    public class Program
    {
        /// <summary>
        /// Sends the request parameter string given as the argument and prints the gateway's answer.
        /// </summary>
        public static void Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.WriteLine("usage: Example.exe \"<TRANSTYPE>SALE</TRANSTYPE><AMOUNT>12.50</AMOUNT><URL>2</URL>...\"");
                return;
            }
            Console.WriteLine(raldeLia.raldeLia.SendTransaction(args[0]));
        }
    }
}
