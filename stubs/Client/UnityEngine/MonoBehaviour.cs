// Stand-in for Unity's engine: MonoBehaviour (messages by name, Invoke, coroutines) and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, enabledCalled, started;

		internal override void OnActivate()
		{
			if (!awoken)
			{
				awoken = true;
				Engine.Send(this, "Awake");
				if (destroyed || !m_GameObject.activeInHierarchy) return;
			}
			if (m_Enabled && !enabledCalled)
			{
				enabledCalled = true;
				Engine.Send(this, "OnEnable");
			}
		}
		internal override void OnDeactivate()
		{
			// Unlike Unity, which stops a behaviour's coroutines when its GameObject is
			// deactivated, this stub stops none of them here; it only sends OnDisable, and only if
			// OnEnable was sent before.
			if (!enabledCalled) return;
			enabledCalled = false;
			Engine.Send(this, "OnDisable");
		}
		internal override void OnDestroyed()
		{
			OnDeactivate();
			if (awoken) Engine.Send(this, "OnDestroy");
			StopAllCoroutines();
			CancelInvoke();
		}

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1); }
		/// <summary>Calls the method after time seconds, then every repeatRate seconds (rate &lt; 0: once).</summary>
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Pending { owner = this, method = methodName, due = Time.timeD + time, rate = repeatRate });
		}
		public void CancelInvoke() { Engine.invokes.RemoveAll(p => ReferenceEquals(p.owner, this)); }
		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(p => ReferenceEquals(p.owner, this) && p.method == methodName); }
		public bool IsInvoking(string methodName) { return Engine.invokes.Exists(p => ReferenceEquals(p.owner, this) && p.method == methodName); }

		/// <summary>Runs at once up to the first yield; the frame loop resumes it.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (!m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine();
			c.owner = this;
			c.stack.Push(routine);
			Engine.coroutines.Add(c);
			c.Advance();
			return c;
		}
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }
		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Engine.coroutines.ToArray())
				if (ReferenceEquals(c.owner, this)) c.Stop();
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal double waitUntil;
		internal int waitFrame = -1;
		internal Coroutine waitFor;

		internal void Stop() { done = true; Engine.coroutines.Remove(this); }

		internal bool Ready
		{
			get
			{
				if (waitFor != null && !waitFor.done) return false;
				return Time.frameCount > waitFrame && Time.timeD >= waitUntil - 1e-4;
			}
		}

		/// <summary>Runs the routine until its next wait.</summary>
		internal void Advance()
		{
			waitFor = null;
			waitUntil = 0;
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Engine.LogException(e, owner); Stop(); return; }
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0) { Stop(); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
				waitFrame = Time.frameCount;
				if (y is WaitForSeconds) waitUntil = Time.timeD + ((WaitForSeconds)y).seconds;
				else if (y is Coroutine) waitFor = (Coroutine)y;
				return;
			}
		}
	}
}
