// Stand-in servers: one console program that starts every stand-in on 127.0.0.1, on the ports the shipped settings name.
// Usage: mono Servers.exe   (runs until Enter is pressed or the process is ended)
using System;
using System.Threading;

namespace Stubs
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            // Each stand-in adds its own start line here.
            UpdateServer.Start(17001, AppDomain.CurrentDomain.BaseDirectory + "update", "trade2/Login.exe TradeClient");
            QuotationServer.Start(17004, AppDomain.CurrentDomain.BaseDirectory + "contracts");
            LoginServer.Start(17002, AppDomain.CurrentDomain.BaseDirectory + "users", "127.0.0.1:17003", "127.0.0.1:17004");
            GatewayServer.Start(17003, AppDomain.CurrentDomain.BaseDirectory + "gateway", AppDomain.CurrentDomain.BaseDirectory + "contracts", AppDomain.CurrentDomain.BaseDirectory + "users", "127.0.0.1:17004");
            BillServer.Start(17005, AppDomain.CurrentDomain.BaseDirectory + "bills", AppDomain.CurrentDomain.BaseDirectory + "users");
            ExchangeListServer.Start(17005, AppDomain.CurrentDomain.BaseDirectory + "exchanges", AppDomain.CurrentDomain.BaseDirectory + "contracts");
            ArbitrageServer.Start(17006, AppDomain.CurrentDomain.BaseDirectory + "arbitrage");
            Console.WriteLine("Stand-in servers running; press Enter or Ctrl+C to stop.");
            if (Console.IsInputRedirected) Thread.Sleep(Timeout.Infinite);
            Console.ReadLine();
        }
    }
}
