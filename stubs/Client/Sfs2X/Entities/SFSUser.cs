// Replaces the SmartFox client's user entity: the id and name the server gave this login.
namespace Sfs2X.Entities
{
	public class SFSUser
	{
		public int Id { get; private set; }
		public string Name { get; private set; }

		public SFSUser(int id, string name)
		{
			Id = id;
			Name = name;
		}

		public override string ToString()
		{
			return "[User: " + Name + ", Id: " + Id + "]";
		}
	}
}
