// A plain stand-in for the game's server (a SmartFox server with the game's zone extension, not rebuilt):
// listens on 127.0.0.1 only, speaks the JSON-line wire of ../shared/PROTOCOL.md through the Sfs2X codec, logs in
// players of the game's zone (SFX.ZONE) and hands their requests to Commands (and to Battles for the battle ones).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Sfs2X.Entities.Data;

namespace GameServer
{
	public static class Server
	{
		public static readonly object Lock = new object();  // every request and battle timer runs under it
		public static int Port = 9933;                        // 0 picks a free port; Start writes the one bound
		public static bool Maintenance;
		public static string MinVersion = "1.0.0";
		public static bool BillingPaid;                       // the billing stand-in pays only when a test sets it
		public static readonly Dictionary<string, PlayerData> Players = new Dictionary<string, PlayerData>();
		public static readonly List<Session> Sessions = new List<Session>();

		private static TcpListener listener;
		private static Thread acceptThread;
		private static int LastUserId;

		/// <summary>Starts listening with empty memory (players start again from players.json).</summary>
		public static void Start()
		{
			lock (Lock)
			{
				if (listener != null) return;
				Rules.Load();
				Players.Clear();
				TcpListener l = new TcpListener(IPAddress.Loopback, Port);
				l.Start();
				Port = ((IPEndPoint)l.LocalEndpoint).Port;
				listener = l;
				acceptThread = new Thread(() => Accept(l));
			}
			acceptThread.IsBackground = true;
			acceptThread.Start();
			Log("listening on 127.0.0.1:" + Port);
		}

		/// <summary>Stops listening and closes every connection (their players leave their battles).</summary>
		public static void Stop()
		{
			TcpListener l;
			List<Session> all;
			lock (Lock)
			{
				l = listener;
				listener = null;
				all = new List<Session>(Sessions);
			}
			if (l == null) return;
			l.Stop();
			acceptThread.Join();
			foreach (Session s in all) s.Close();
			foreach (Session s in all) s.Join();
			Log("stopped");
		}

		/// <summary>The player of that login name, made from players.json with a user id of its own on first use; its quests renewed.</summary>
		public static PlayerData Player(string name)
		{
			PlayerData d;
			if (!Players.TryGetValue(name, out d))
			{
				d = PlayerData.Create(name);
				d.UserId = ++LastUserId;
				Players[name] = d;
			}
			d.RenewQuests();
			return d;
		}

		private static void Accept(TcpListener l)
		{
			while (true)
			{
				TcpClient client;
				try { client = l.AcceptTcpClient(); }
				catch (Exception) { return; }
				Session s = new Session(client);
				lock (Lock) Sessions.Add(s);
				s.Begin();
			}
		}

		public static void Log(string text)
		{
			Console.WriteLine("[Server] " + text);
		}
	}

	public class Session
	{
		public int UserId;
		public string Name;
		public PlayerData Data;   // null until logged in
		public bool Connected;

		private readonly TcpClient client;
		private readonly StreamWriter writer;
		private Thread thread;

		public Session(TcpClient client)
		{
			this.client = client;
			writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false));
			writer.NewLine = "\n";
			writer.AutoFlush = true;
			Connected = true;
		}

		/// <summary>Sends an extension response: EXTENSION_RESPONSE {cmd, params} on the client.</summary>
		public void Send(string cmd, ISFSObject obj)
		{
			ISFSObject msg = new SFSObject();
			msg.PutUtfString("t", "ext");
			msg.PutUtfString("cmd", cmd);
			msg.PutSFSObject("params", obj ?? new SFSObject());
			Server.Log("-> " + Name + " " + cmd + " " + obj);
			Write(msg);
		}

		private void Write(ISFSObject msg)
		{
			string line = msg.ToJson();
			lock (writer)
			{
				if (!Connected) return;
				try { writer.WriteLine(line); }
				catch (Exception) { Close(); }
			}
		}

		internal void Begin()
		{
			thread = new Thread(Read);
			thread.IsBackground = true;
			thread.Start();
		}

		internal void Close()
		{
			Connected = false;
			client.Close();
		}

		internal void Join()
		{
			if (thread != Thread.CurrentThread) thread.Join(2000);
		}

		private void Read()
		{
			try
			{
				StreamReader reader = new StreamReader(client.GetStream(), new UTF8Encoding(false));
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					if (line.Length == 0) continue;
					SFSObject msg = SFSObject.FromJson(line);
					lock (Server.Lock) Handle(msg);
				}
			}
			catch (Exception) { }
			Connected = false;
			client.Close();
			lock (Server.Lock)
			{
				Server.Log("disconnected " + Name);
				if (Data != null) Battles.Leave(this);
				Server.Sessions.Remove(this);
			}
		}

		private void Handle(SFSObject msg)
		{
			string t = msg.GetUtfString("t");
			if (t == "login") Login(msg);
			else if (t == "logout") Logout();
			else if (t == "ext" && Data != null)
			{
				string cmd = msg.GetUtfString("cmd");
				ISFSObject req = msg.GetSFSObject("params") ?? new SFSObject();
				Server.Log("<- " + Name + " " + cmd + " " + req);
				try { Commands.Handle(this, cmd, req); }
				catch (Exception e)
				{
					Server.Log("error in " + cmd + ": " + e);
					Error("SERVER_ERROR", cmd + " failed: " + e.Message);
				}
			}
			else Server.Log("ignored " + t + " before login");
		}

		private void Login(SFSObject msg)
		{
			string name = msg.GetUtfString("name");
			ISFSObject p = msg.GetSFSObject("params") ?? new SFSObject();
			string error = null;
			if (msg.GetUtfString("zone") != "DragonTrainer") error = "Zone " + msg.GetUtfString("zone") + " does not exist";
			else if (Server.Maintenance) error = "SERVER_MAINTENANCE";
			else if (Rules.CompareVersions(p.GetUtfString("version"), Server.MinVersion) < 0) error = "CLIENT_OUTDATED";
			else if (string.IsNullOrEmpty(name)) error = "CREATE_USER_FAILED";
			else if (Data != null) error = "Already logged in";
			Server.Log("<- login " + name + " " + p + (error == null ? "" : " -> " + error));
			ISFSObject reply = new SFSObject();
			if (error != null)
			{
				reply.PutUtfString("t", "loginError");
				reply.PutUtfString("errorMessage", error);
				Write(reply);
				return;
			}
			Data = Server.Player(name);
			Name = name;
			UserId = Data.UserId;
			reply.PutUtfString("t", "login");
			reply.PutInt("id", UserId);
			reply.PutUtfString("name", name);
			reply.PutSFSObject("data", Data.LoginData());
			Write(reply);
		}

		private void Logout()
		{
			Server.Log("<- logout " + Name);
			if (Data != null) Battles.Leave(this);
			Data = null;
			ISFSObject reply = new SFSObject();
			reply.PutUtfString("t", "logout");
			Write(reply);
		}

		/// <summary>onError {name, message}.</summary>
		public void Error(string name, string message)
		{
			ISFSObject o = new SFSObject();
			o.PutUtfString("name", name);
			o.PutUtfString("message", message);
			Send("onError", o);
		}
	}
}
