using System;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using Brarebex.EvdaDor.Setup.UI.Settings;

namespace Brarebex.EvdaDor.Setup.Settings
{
    /// <summary>
    /// Receives the messages the installer packages send while they run: a named pipe server whose pipe is
    /// named by <see cref="Id"/>. A package connects, writes each message as three strings (action,
    /// description, action data) the way a BinaryWriter writes them, and closes; the next one may connect
    /// after it.
    /// </summary>
    public sealed class RemoteInstallerMessageHandler : IRemoteInstallerMessageHandler, IDisposable
    {
        private readonly ILogger _Logger;
        private readonly CancellationTokenSource _Stopped = new CancellationTokenSource();

        public Guid Id { get; } = Guid.NewGuid();

        public event EventHandler<RemoteInstallerMessage> NewMessage;

        public RemoteInstallerMessageHandler(ILogger logger)
        {
            _Logger = logger ?? throw new ArgumentNullException(nameof(logger));
            Task.Run(ReceiveAsync);
        }

        private async Task ReceiveAsync()
        {
            var pipe = CreatePipe();
            try
            {
                while (true)
                {
                    await pipe.WaitForConnectionAsync(_Stopped.Token);

                    // The next package can connect while this one's messages are read.
                    var connected = pipe;
                    pipe = CreatePipe();
                    Read(connected);
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (IOException e)
            {
                _Logger.Log("The installer message pipe failed: " + e.Message, nameof(ReceiveAsync));
            }
            finally
            {
                pipe.Dispose();
            }
        }

        private void Read(NamedPipeServerStream pipe)
        {
            using var reader = new BinaryReader(pipe, Encoding.UTF8);
            try
            {
                while (true)
                {
                    var message = new RemoteInstallerMessage(reader.ReadString(), reader.ReadString(), reader.ReadString());
                    _Logger.Log("Received " + message, nameof(Read));
                    NewMessage?.Invoke(this, message);
                }
            }
            catch (EndOfStreamException)
            {
                // The package closed its end.
            }
            catch (IOException e)
            {
                _Logger.Log("Reading an installer message failed: " + e.Message, nameof(Read));
            }
        }

        private NamedPipeServerStream CreatePipe()
        {
            return new NamedPipeServerStream(Id.ToString(), PipeDirection.In, 2, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
        }

        public void Dispose()
        {
            _Stopped.Cancel();
        }
    }
}
