// Stand-in for Unity's engine: UnityEngine.AI.NavMeshAgent moving straight toward its destination (no mesh).
namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour
	{
		Vector3 m_Destination;
		bool moving;
		public float speed = 3.5f;
		public Vector3 velocity { get; private set; }

		public Vector3 destination { get { return m_Destination; } set { m_Destination = value; moving = true; } }
		void ResetPath() { moving = false; velocity = Vector3.zero; }

		/// <summary>Each frame: a step of speed*deltaTime toward the destination; velocity zero on arrival.</summary>
		internal void Tick()
		{
			if (!moving) { velocity = Vector3.zero; return; }
			Vector3 pos = transform.position, to = m_Destination - pos;
			float dist = to.magnitude;
			if (dist <= 1e-3f) { ResetPath(); return; }
			Vector3 dir = to / dist;
			transform.rotation = Quaternion.LookRotation(new Vector3(dir.x, 0, dir.z));
			float step = speed * Time.deltaTime;
			if (step >= dist) { transform.position = m_Destination; ResetPath(); return; }
			transform.position = pos + dir * step;
			velocity = dir * speed;
		}
	}
}
