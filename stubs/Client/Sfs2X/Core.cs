// Replaces the SmartFox client's events: an event has a type and the Params its listeners index by name.
using System.Collections.Generic;

namespace Sfs2X.Core
{
	public delegate void EventListenerDelegate(BaseEvent evt);

	public class BaseEvent
	{
		public string Type;
		public Dictionary<string, object> Params;

		public BaseEvent(string type, Dictionary<string, object> args)
		{
			Type = type;
			Params = args ?? new Dictionary<string, object>();
		}
	}

	public class SFSEvent : BaseEvent
	{
		public const string CONNECTION = "connection";
		public const string LOGIN = "login";
		public const string LOGIN_ERROR = "loginError";
		public const string LOGOUT = "logout";
		public const string EXTENSION_RESPONSE = "extensionResponse";

		public SFSEvent(string type, Dictionary<string, object> args) : base(type, args) { }
	}
}
