// placeholder: the battle helper replaces this file
using Sfs2X.Entities.Data;

namespace GameServer
{
	public static class Battles { public static void Handle(Session s, string cmd, ISFSObject req) {} public static void Leave(Session s) {} }
}
