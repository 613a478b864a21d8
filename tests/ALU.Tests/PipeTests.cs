using System;
using AppModule.InterProcessComm;
using AppModule.NamedPipes;
using Xunit;

namespace ALU.Tests
{
    public class PipeTests
    {
        [Fact]
        public void ConnectingToAPipeNobodyServesThrowsAndDisposeStillWorks()
        {
            // As frmUpdater's Status0 talks to the ALU service.
            IInterProcessConnection ipc = new ClientPipeConnection("ALUServicePipe", ".");
            var e = Assert.Throws<NamedPipeIOException>(() => ipc.Connect());
            Assert.Equal(2u, e.ErrorCode);
            Assert.False(e.IsServerAvailable);
            ipc.Dispose();
            ipc.Dispose();
            Assert.Throws<ObjectDisposedException>(() => ipc.Write("x"));
            Assert.Throws<ObjectDisposedException>(() => ipc.Connect());
        }
    }
}
