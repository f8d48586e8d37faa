// Stand-in for Unity's engine: UnityEngine.AI.NavMeshAgent moving straight toward its destination (no mesh).
namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour
	{
		Vector3 m_Destination;
		bool moving;
		public float speed = 3.5f;
		public float stoppingDistance;
		public bool isStopped;
		public Vector3 velocity { get; set; }

		public Vector3 destination { get { return m_Destination; } set { SetDestination(value); } }
		public bool SetDestination(Vector3 target) { m_Destination = target; moving = true; return true; }
		public bool hasPath { get { return moving; } }
		public float remainingDistance { get { return moving ? Vector3.Distance(transform.position, m_Destination) : 0; } }
		public void ResetPath() { moving = false; velocity = Vector3.zero; }

		/// <summary>Each frame: a step of speed*deltaTime toward the destination; velocity zero on arrival.</summary>
		internal void Tick()
		{
			if (!moving || isStopped) { velocity = Vector3.zero; return; }
			Vector3 pos = transform.position, to = m_Destination - pos;
			float dist = to.magnitude;
			if (dist <= Mathf.Max(stoppingDistance, 1e-3f)) { ResetPath(); return; }
			Vector3 dir = to / dist;
			transform.rotation = Quaternion.LookRotation(new Vector3(dir.x, 0, dir.z));
			float step = speed * Time.deltaTime;
			if (step >= dist - stoppingDistance) { transform.position = m_Destination - dir * stoppingDistance; ResetPath(); return; }
			transform.position = pos + dir * step;
			velocity = dir * speed;
		}
	}
}
