/*
 * Checks the named-pipe exchange in both directions. A server pipe on a second thread answers one
 * client request. Once that server is disposed, a client of the same name cannot connect.
 */
using System;
using System.Threading;
using AppModule.InterProcessComm;
using AppModule.NamedPipes;
using Xunit;

namespace ALU.Tests
{
    public class PipeTests
    {
        [Fact]
        public void AClientGetsTheServersAnswerAndAPipeNobodyServesIsNotFound()
        {
            using (var server = new ServerPipeConnection("ALUTestPipe", 512, 512, 4096, false))
            {
                // The thread blocks in Connect until the client arrives, then reads the request
                // and answers it with a prefix, so the client's Read gets "answer to
                // ALU_NP_REQ_1".
                var serve = new Thread(() =>
                {
                    server.Connect();
                    server.Write("answer to " + server.Read());
                    server.Disconnect();
                });
                serve.Start();
                // As frmUpdater's Status0 talks to the ALU service.
                IInterProcessConnection ipc = new ClientPipeConnection("ALUTestPipe", ".");
                ipc.Connect();
                ipc.Write("ALU_NP_REQ_1");
                Assert.Equal("answer to ALU_NP_REQ_1", ipc.Read());
                ipc.Close();
                Assert.True(serve.Join(5000));
            }
            IInterProcessConnection nobody = new ClientPipeConnection("ALUTestPipe", ".");
            // No pipe of that name is left, so Connect throws with code 2 (Win32's
            // file-not-found), and IsServerAvailable is false.
            var e = Assert.Throws<NamedPipeIOException>(() => nobody.Connect());
            Assert.Equal(2u, e.ErrorCode);
            Assert.False(e.IsServerAvailable);
            // A second Dispose must not throw, but a Connect after it must raise
            // ObjectDisposedException.
            nobody.Dispose();
            nobody.Dispose();
            Assert.Throws<ObjectDisposedException>(() => nobody.Connect());
        }
    }
}
