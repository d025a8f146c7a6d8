using System;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using NLog;
using GarraLia.ServiceCommon;
using Unity;

namespace GarraLia.Communication
{
    /// <summary>
    /// How a handled message is answered: not at all, with outMessage, or with outMessage and the
    /// session's end.
    /// </summary>
    public enum WebSocketReturnType
    {
        None,
        AllReceivedMessagesGotResponse,
        LastMessageReceived
    }

    public delegate void WebSocketMessageReceivedHandler<T>(T inMessage, out T outMessage, out WebSocketReturnType returnType);

    /// <summary>
    /// A websocket session with the server: each message received (JSON of T) goes to
    /// MessageReceived, whose reply is sent back.
    /// </summary>
    public interface IWebSocketServerEventListener<T>
    {
        event WebSocketMessageReceivedHandler<T> MessageReceived;
        event EventHandler ConnectionError;
        bool IsRunning { get; }
        Task StartAsync(CancellationToken cancellationToken);
        void SendMessage(T message);
    }

    /// <summary>
    /// Opens the websocket at the agent setting "ControlStationWebSocketUrl" and reads it until the
    /// session ends, is cancelled or fails (ConnectionError).
    /// </summary>
    public class WebSocketServerEventListener<T> : IWebSocketServerEventListener<T>
    {
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private readonly object _sendLock = new object();
        private ClientWebSocket _socket;

        [Dependency]
        public IServicePlatformFactory PlatformFactory { get; set; }

        public event WebSocketMessageReceivedHandler<T> MessageReceived;
        public event EventHandler ConnectionError;

        public bool IsRunning { get; private set; }

        public async Task StartAsync(CancellationToken cancellationToken)
        {
            _socket = new ClientWebSocket();
            await _socket.ConnectAsync(new Uri(PlatformFactory.Configuration.GetKeyValue<string>("ControlStationWebSocketUrl")), cancellationToken);
            IsRunning = true;
            Task receiving = ReceiveAsync(_socket, cancellationToken);
        }

        public void SendMessage(T message)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(message));
            lock (_sendLock)
            {
                _socket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None).Wait();
            }
        }

        private async Task ReceiveAsync(ClientWebSocket socket, CancellationToken cancellationToken)
        {
            var buffer = new byte[8192];
            try
            {
                while (socket.State == WebSocketState.Open && !cancellationToken.IsCancellationRequested)
                {
                    using (var text = new MemoryStream())
                    {
                        WebSocketReceiveResult result;
                        do
                        {
                            result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), cancellationToken);
                            text.Write(buffer, 0, result.Count);
                        } while (!result.EndOfMessage);
                        if (result.MessageType == WebSocketMessageType.Close)
                        {
                            break;
                        }
                        T inMessage = JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(text.ToArray()));
                        T outMessage = default(T);
                        WebSocketReturnType returnType = WebSocketReturnType.None;
                        MessageReceived?.Invoke(inMessage, out outMessage, out returnType);
                        if (outMessage != null && returnType != WebSocketReturnType.None)
                        {
                            SendMessage(outMessage);
                        }
                        if (returnType == WebSocketReturnType.LastMessageReceived)
                        {
                            await socket.CloseAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None);
                            break;
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception e)
            {
                _logger.Error(e, "Websocket session failed");
                IsRunning = false;
                ConnectionError?.Invoke(this, EventArgs.Empty);
            }
            finally
            {
                IsRunning = false;
                socket.Dispose();
            }
        }
    }
}
