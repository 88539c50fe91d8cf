// Stand-in for the socket.io client component (SocketIOComponent, SocketIOEvent): no network; Connect marks the socket
// connected and raises "connect" on the next frame, Emit prints "emit: <event> <json>", and Deliver plays a server event.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SocketIO
{
    public class SocketIOEvent
    {
        public string name;
        public JSONObject data;

        public SocketIOEvent(string name, JSONObject data)
        {
            this.name = name;
            this.data = data;
        }
    }

    // The transport under the component (a websocket in the real client).
    public class SocketConnection
    {
        public bool IsAlive { get; internal set; }
    }

    public class SocketIOComponent : MonoBehaviour
    {
        public string url = "ws://127.0.0.1:4567/socket.io/?EIO=4&transport=websocket";

        readonly Dictionary<string, List<Action<SocketIOEvent>>> handlers = new Dictionary<string, List<Action<SocketIOEvent>>>();
        readonly Queue<SocketIOEvent> pending = new Queue<SocketIOEvent>();
        readonly SocketConnection connection = new SocketConnection();

        public SocketConnection socket { get { return connection; } }

        public bool IsConnected { get { return connection.IsAlive; } }

        public void Connect()
        {
            connection.IsAlive = true;
            Console.Out.WriteLine("socket: connect " + url);
            pending.Enqueue(new SocketIOEvent("connect", null));
        }

        public void On(string ev, Action<SocketIOEvent> callback)
        {
            List<Action<SocketIOEvent>> list;
            if (!handlers.TryGetValue(ev, out list))
            {
                list = new List<Action<SocketIOEvent>>();
                handlers[ev] = list;
            }
            list.Add(callback);
        }

        public void Emit(string ev)
        {
            Console.Out.WriteLine("emit: " + ev);
        }

        public void Emit(string ev, JSONObject data)
        {
            Console.Out.WriteLine("emit: " + ev + " " + data);
        }

        // Hook for the player and tests: the server sends event ev with payload json (null or empty = no payload,
        // data is then null as for a bare socket.io event). Runs the handlers registered with On(ev, ...) at once.
        public void Deliver(string ev, string json)
        {
            JSONObject data = string.IsNullOrEmpty(json) ? null : new JSONObject(json);
            Dispatch(new SocketIOEvent(ev, data));
        }

        void Update()
        {
            while (pending.Count > 0)
            {
                Dispatch(pending.Dequeue());
            }
        }

        void Dispatch(SocketIOEvent e)
        {
            List<Action<SocketIOEvent>> list;
            if (!handlers.TryGetValue(e.name, out list))
            {
                return;
            }
            foreach (Action<SocketIOEvent> handler in list.ToArray())
            {
                handler(e);
            }
        }
    }
}
