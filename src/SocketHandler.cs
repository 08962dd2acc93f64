using System;
using System.Collections.Concurrent;
using System.Text.Json;
using System.Threading.Tasks;
using SocketIOClient;
using UnityEngine;
using _SM_SmartCasino_Socket_IO;

public enum SocketState { Connecting, Running, Close }

/// <summary>
/// Keeps the game server connection across scenes: requests go out as "req", the "res" replies are
/// raised on the main thread in Update, and "hb" is sent every few seconds.
/// </summary>
public class SocketHandler : MonoBehaviour
{
    public static SocketHandler Inst;
    public static event Action<JSONObject> OnSocketResponse;
    public SocketState _socketState;
    public bool isPongReceived;
    SocketConnection _connection;

    void Awake()
    {
        Inst = this;
        DontDestroyOnLoad(gameObject);
        _socketState = SocketState.Connecting;
        _connection = new SocketConnection(Casino_Config.Inst.Socket_URL);
        InvokeRepeating("SEND_HB", 3f, 3f);
    }
    void Update()
    {
        while (_connection.Received.TryDequeue(out JSONObject data))
        {
            OnSocketResponse?.Invoke(data);
        }
    }
    void SEND_HB()
    {
        isPongReceived = false;
        JSONObject hb = new JSONObject();
        hb.AddField("en", "hb");
        hb.AddField("data", new JSONObject());
        SendData(hb);
    }
    public void SendData(JSONObject data)
    {
        Debug.Log("send-----" + data.ToString());
        _connection.Send(data);
    }
    void OnDisable()
    {
        _socketState = SocketState.Close;
        _connection.Close();
    }
}

namespace _SM_SmartCasino_Socket_IO
{
    /// <summary>
    /// The socket.io connection: messages are emitted one after another once connected, and each
    /// "res" reply is queued for the main thread.
    /// </summary>
    public class SocketConnection
    {
        readonly SocketIO _client;
        readonly object _gate = new object();
        Task _chain;
        public readonly ConcurrentQueue<JSONObject> Received = new ConcurrentQueue<JSONObject>();

        public SocketConnection(string url)
        {
            _client = new SocketIO(new Uri(url));
            _client.On("res", ctx =>
            {
                Received.Enqueue(new JSONObject(ctx.GetValue<JsonElement>(0).GetRawText()));
                return Task.CompletedTask;
            });
            _chain = _client.ConnectAsync();
        }
        public void Send(JSONObject data)
        {
            JsonElement element = JsonDocument.Parse(data.ToString()).RootElement;
            lock (_gate)
            {
                _chain = _chain.ContinueWith(_ => _client.EmitAsync("req", new object[] { element })).Unwrap();
            }
        }
        public void Close()
        {
            lock (_gate)
            {
                _chain = _chain.ContinueWith(_ => _client.DisconnectAsync()).Unwrap().ContinueWith(_ => _client.Dispose());
            }
        }
    }
}
