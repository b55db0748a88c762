/*
 * Starts a WCF host for Service1 at the first command-line argument, or a local default, and keeps
 * the process alive. Start opens the host and returns it so that callers such as tests can close
 * it.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;

namespace TelmeTix
{
    // Does IIS's part for Service1.svc: hosts Service1 over SOAP 1.1 and serves its WSDL at ?wsdl.
    public class Program
    {
        public static ServiceHost Start(string address)
        {
            ServiceHost host = new ServiceHost(typeof(Service1), new Uri(address));
            // The empty relative address puts the endpoint at the base address itself.
            host.AddServiceEndpoint(typeof(IService1), new BasicHttpBinding(), "");
            host.Description.Behaviors.Add(new ServiceMetadataBehavior { HttpGetEnabled = true });
            host.Open();
            return host;
        }

        public static void Main(string[] args)
        {
            string address = args.Length > 0 ? args[0] : "http://localhost:8080/Service1.svc";
            Start(address);
            Console.WriteLine("TelmeTix listens at " + address);
            // Blocks the main thread forever so the host keeps serving; nothing here closes it.
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
