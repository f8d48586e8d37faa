// Replaces the SmartFox client: a real TCP connection to the given host and port, speaking the JSON-line wire
// of ../shared/PROTOCOL.md. With ThreadSafeMode on, events wait in a queue until ProcessEvents runs them on the
// caller's thread; otherwise they run on the network thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

namespace Sfs2X
{
	public class SmartFox
	{
		public bool ThreadSafeMode;

		private readonly Dictionary<string, List<EventListenerDelegate>> listeners = new Dictionary<string, List<EventListenerDelegate>>();
		private readonly Queue<BaseEvent> events = new Queue<BaseEvent>();
		private readonly object writeLock = new object();
		private TcpClient client;
		private StreamWriter writer;
		private SFSUser mySelf;
		private volatile bool connected;
		private volatile bool connecting;

		public bool IsConnected { get { return connected; } }

		public void AddEventListener(string eventType, EventListenerDelegate listener)
		{
			lock (listeners)
			{
				if (!listeners.ContainsKey(eventType)) listeners[eventType] = new List<EventListenerDelegate>();
				listeners[eventType].Add(listener);
			}
		}

		/// <summary>Connects in the background; CONNECTION {success, errorMessage} tells the outcome.</summary>
		public void Connect(string host, int port)
		{
			if (connected || connecting) return;
			connecting = true;
			Thread thread = new Thread(() => Run(host, port));
			thread.IsBackground = true;
			thread.Start();
		}

		/// <summary>
		/// The SmartFox client dispatches CONNECTION_LOST when a connection closes, but this stub
		/// raises no event here or when the read loop in Run ends.
		/// </summary>
		public void Disconnect()
		{
			TcpClient tcp;
			lock (writeLock)
			{
				tcp = client;
				client = null;
				writer = null;
			}
			connected = false;
			if (tcp != null) tcp.Close();
		}

		public void Send(IRequest request)
		{
			string line = request.Message().ToJson();
			lock (writeLock)
			{
				if (writer == null) return;
				try { writer.WriteLine(line); }
				catch (Exception) { }
			}
		}

		/// <summary>Runs every queued event's listeners, in arrival order.</summary>
		public void ProcessEvents()
		{
			while (true)
			{
				BaseEvent e;
				lock (events)
				{
					if (events.Count == 0) return;
					e = events.Dequeue();
				}
				Fire(e);
			}
		}

		private void Run(string host, int port)
		{
			TcpClient tcp = new TcpClient();
			StreamReader reader;
			try
			{
				tcp.Connect(host, port);
				NetworkStream stream = tcp.GetStream();
				reader = new StreamReader(stream, new UTF8Encoding(false));
				lock (writeLock)
				{
					client = tcp;
					writer = new StreamWriter(stream, new UTF8Encoding(false));
					writer.NewLine = "\n";
					writer.AutoFlush = true;
				}
				connected = true;
			}
			catch (Exception ex)
			{
				tcp.Close();
				connecting = false;
				Dispatch(SFSEvent.CONNECTION, "success", false, "errorMessage", ex.Message);
				return;
			}
			connecting = false;
			Dispatch(SFSEvent.CONNECTION, "success", true, "errorMessage", string.Empty);

			try
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					if (line.Length > 0) Receive(SFSObject.FromJson(line));
				}
			}
			catch (Exception) { }

			lock (writeLock)
			{
				if (client == tcp)
				{
					client = null;
					writer = null;
				}
			}
			connected = false;
			tcp.Close();
			mySelf = null;
		}

		private void Receive(SFSObject msg)
		{
			switch (msg.GetUtfString("t"))
			{
				case "login":
					mySelf = new SFSUser(msg.GetInt("id"), msg.GetUtfString("name"));
					Dispatch(SFSEvent.LOGIN, "user", mySelf, "data", msg.GetSFSObject("data"));
					break;
				case "loginError":
					Dispatch(SFSEvent.LOGIN_ERROR, "errorMessage", msg.GetUtfString("errorMessage"));
					break;
				case "logout":
					SFSUser user = mySelf;
					mySelf = null;
					Dispatch(SFSEvent.LOGOUT, "user", user);
					break;
				case "ext":
					Dispatch(SFSEvent.EXTENSION_RESPONSE, "cmd", msg.GetUtfString("cmd"), "params", msg.GetSFSObject("params"));
					break;
			}
		}

		/// <summary>keyValues alternate: name, value, name, value...</summary>
		private void Dispatch(string type, params object[] keyValues)
		{
			Dictionary<string, object> args = new Dictionary<string, object>();
			for (int i = 0; i + 1 < keyValues.Length; i += 2) args[(string)keyValues[i]] = keyValues[i + 1];
			SFSEvent e = new SFSEvent(type, args);
			if (ThreadSafeMode)
			{
				lock (events) events.Enqueue(e);
			}
			else
			{
				Fire(e);
			}
		}

		private void Fire(BaseEvent e)
		{
			List<EventListenerDelegate> handlers;
			lock (listeners)
			{
				if (!listeners.ContainsKey(e.Type)) return;
				handlers = new List<EventListenerDelegate>(listeners[e.Type]);
			}
			foreach (EventListenerDelegate handler in handlers) handler(e);
		}
	}
}
