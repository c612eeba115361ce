using System;
using System.IO;

namespace ZakazExchangeServer
{
    public static class Program
    {
        /// <summary>
        /// Arguments: the listening prefix and the data folder.
        /// </summary>
        public static void Main(string[] args)
        {
            var prefix = args.Length > 0 ? args[0] : "http://localhost:8080/ZakazExchangeService/";
            var data = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
            using (new ExchangeServer(prefix, data))
            {
                Console.WriteLine("Serving " + data + " at " + prefix + "; press Enter to stop.");
                Console.ReadLine();
            }
        }
    }
}
