// Pomelo client replacement (not the Pomelo .NET client): TCP, UTF-8, one JSON object a line.
// A request is {"id":N,"route":"r","body":{...}}; its reply is {"id":N,"body":{...}}, handed to
// the request's callback on the reader thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using SimpleJson;

namespace Pomelo.DotNetClient
{
    /// <summary>
    /// Unlike the Pomelo client, no handshake or heartbeat is exchanged with the server; the
    /// callback never carries handshake data.
    /// </summary>
    public class PomeloClient : IDisposable
    {
        readonly string host;
        readonly int port;
        TcpClient tcp;
        StreamWriter writer;
        readonly Dictionary<long, Action<JsonObject>> callbacks = new Dictionary<long, Action<JsonObject>>();
        long nextId;
        volatile bool connected;

        public PomeloClient(string host, int port) { this.host = host; this.port = port; }

        /// <summary>Opens the socket, starts the reader and calls back with an empty object.</summary>
        public void connect(JsonObject user, Action<JsonObject> callback)
        {
            try
            {
                tcp = new TcpClient();
                tcp.Connect(host, port);
                var stream = tcp.GetStream();
                writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true };
                connected = true;
                var reader = new StreamReader(stream, new UTF8Encoding(false));
                new Thread(() => Read(reader)) { IsBackground = true, Name = "pomelo" }.Start();
            }
            catch (SocketException e)
            {
                Console.WriteLine("pomelo: cannot connect to " + host + ":" + port + ": " + e.Message);
                return;
            }
            callback?.Invoke(new JsonObject());
        }

        public void request(string route, JsonObject msg, Action<JsonObject> callback)
        {
            if (!connected) return;
            long id;
            lock (callbacks) { id = ++nextId; callbacks[id] = callback; }
            var envelope = new JsonObject { ["id"] = id, ["route"] = route, ["body"] = msg ?? new JsonObject() };
            try { lock (writer) writer.WriteLine(envelope.ToString()); }
            catch (Exception) { Close(); }
        }

        public void request(string route, Action<JsonObject> callback) => request(route, new JsonObject(), callback);

        void Read(StreamReader reader)
        {
            try
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (!(SimpleJson.SimpleJson.Parse(line) is JsonObject reply)) continue;
                    Action<JsonObject> cb = null;
                    if (reply.TryGetValue("id", out var id)) lock (callbacks) { if (callbacks.Remove(Convert.ToInt64(id), out cb)) { } }
                    try { cb?.Invoke(reply.TryGetValue("body", out var body) && body is JsonObject b ? b : new JsonObject()); }
                    catch (Exception e) { Console.WriteLine("pomelo: callback failed: " + e); }
                }
            }
            catch (Exception) { }
            connected = false;
        }

        public bool isConnected() => connected;

        public void disconnect() => Close();

        public void Dispose() => Close();

        void Close()
        {
            connected = false;
            try { tcp?.Close(); } catch (Exception) { }
        }
    }
}
