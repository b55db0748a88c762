/*
 * Exercises Service1 over a real HTTP host started by Program.Start and also directly in-process.
 * The hosted test reaches both operations through a client channel on the same basic binding and
 * closes the host even if an assert fails. The other test checks that a null contract argument
 * throws.
 */
using System;
using System.ServiceModel;
using System.Threading;
using Xunit;

namespace TelmeTix.Tests
{
    public class ServiceTests
    {
        [Fact]
        public void HostServesGetDataAndDataContract()
        {
            // Port 8765 differs from Main's default of 8080, so a running Program does not clash
            // with the test.
            string address = "http://localhost:8765/Service1.svc";
            ServiceHost host = null;
            // Mono's ServiceHost.Open leaves a TransactionScope on its thread: open it off the test threads.
            Thread opener = new Thread(() => host = Program.Start(address));
            opener.Start();
            opener.Join();
            try
            {
                IService1 client = new ChannelFactory<IService1>(new BasicHttpBinding(), address).CreateChannel();
                Assert.Equal("You entered: hi", client.GetData("hi"));
                Assert.Equal("Hello Suffix", client.GetDataUsingDataContract(new CompositeType()).StringValue);
                CompositeType plain = client.GetDataUsingDataContract(new CompositeType { BoolValue = false });
                Assert.Equal("Hello ", plain.StringValue);
            }
            finally
            {
                // The opener thread sets host before Join returns, so host is non-null here unless
                // Start threw.
                host.Close();
            }
        }

        [Fact]
        public void DataContractRefusesNull()
        {
            Assert.Throws<ArgumentNullException>(() => new Service1().GetDataUsingDataContract(null));
        }
    }
}
