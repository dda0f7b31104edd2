// Stand-in for Unity's coroutine types (engine not rebuilt): yield instructions, Coroutine handles and
// AsyncOperation; EngineLoop resumes the waiting coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class YieldInstruction
	{
	}

	public sealed partial class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed partial class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed partial class WaitForFixedUpdate : YieldInstruction
	{
	}

	// Base of yieldables that keep a coroutine waiting while keepWaiting is true (the engine's WWW is one).
	public abstract partial class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current { get { return null; } }

		public bool MoveNext() { return keepWaiting; }

		public virtual void Reset() { }
	}

	public partial class AsyncOperation : YieldInstruction
	{
		bool m_IsDone;

		public bool isDone { get { return m_IsDone; } }

		// Stand-ins that load something (scenes, bundles, resources) call this when the load is over.
		internal void SetDone()
		{
			m_IsDone = true;
		}
	}

	public sealed partial class Coroutine : YieldInstruction
	{
		internal enum Wait { None, NextFrame, Seconds, EndOfFrame, FixedUpdate, Routine, Operation, Custom }

		internal readonly MonoBehaviour m_Owner;
		internal readonly IEnumerator m_Routine;
		internal readonly string m_MethodName;
		// A nested coroutine runs an IEnumerator that its parent yielded; stopping the parent stops it too.
		internal readonly Coroutine m_NestedParent;
		internal bool m_Finished;
		internal bool m_Running;
		internal Wait m_Wait;
		internal int m_YieldFrame;
		internal double m_Until;
		internal Coroutine m_WaitFor;
		internal AsyncOperation m_Operation;
		internal CustomYieldInstruction m_Custom;
		internal List<Coroutine> m_Waiters;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName, Coroutine nestedParent)
		{
			m_Owner = owner;
			m_Routine = routine;
			m_MethodName = methodName;
			m_NestedParent = nestedParent;
		}

		// Runs the routine until it yields something to wait for (or ends), then records the wait.
		internal void Advance()
		{
			if (m_Finished || m_Running) return;
			m_Running = true;
			try
			{
				while (true)
				{
					bool more;
					try
					{
						more = m_Routine.MoveNext();
					}
					catch (Exception e)
					{
						Debug.LogException(e);
						m_Running = false;
						Finish(true);
						return;
					}
					if (m_Finished) return;
					if (!more)
					{
						m_Running = false;
						Finish(false);
						return;
					}
					if (!SetWait(m_Routine.Current)) return;
					// The awaited routine has already ended: go on at once.
				}
			}
			finally
			{
				m_Running = false;
			}
		}

		// Returns true when the wait is already over.
		bool SetWait(object yielded)
		{
			m_YieldFrame = EngineLoop.CurrentFrameForYield;
			m_WaitFor = null;
			m_Operation = null;
			m_Custom = null;
			if (yielded == null)
			{
				m_Wait = Wait.NextFrame;
				return false;
			}
			WaitForSeconds seconds = yielded as WaitForSeconds;
			if (seconds != null)
			{
				m_Wait = Wait.Seconds;
				m_Until = Time.s_Time + seconds.m_Seconds;
				return false;
			}
			if (yielded is WaitForEndOfFrame)
			{
				m_Wait = Wait.EndOfFrame;
				return false;
			}
			if (yielded is WaitForFixedUpdate)
			{
				m_Wait = Wait.FixedUpdate;
				return false;
			}
			Coroutine other = yielded as Coroutine;
			if (other != null)
			{
				if (other.m_Finished) return true;
				WaitOn(other);
				return false;
			}
			AsyncOperation op = yielded as AsyncOperation;
			if (op != null)
			{
				if (op.isDone) return true;
				m_Wait = Wait.Operation;
				m_Operation = op;
				return false;
			}
			CustomYieldInstruction custom = yielded as CustomYieldInstruction;
			if (custom != null)
			{
				m_Wait = Wait.Custom;
				m_Custom = custom;
				return false;
			}
			IEnumerator nested = yielded as IEnumerator;
			if (nested != null)
			{
				Coroutine child = new Coroutine(m_Owner, nested, null, this);
				EngineLoop.s_Coroutines.Add(child);
				WaitOn(child);
				child.Advance();
				if (child.m_Finished)
				{
					// Finish already let go of its waiters.
					if (child.m_Waiters != null) child.m_Waiters.Remove(this);
					return !m_Finished;
				}
				return false;
			}
			// Anything else waits one frame, as in Unity.
			m_Wait = Wait.NextFrame;
			return false;
		}

		void WaitOn(Coroutine other)
		{
			m_Wait = Wait.Routine;
			m_WaitFor = other;
			if (other.m_Waiters == null) other.m_Waiters = new List<Coroutine>();
			other.m_Waiters.Add(this);
		}

		// Ends this coroutine; those waiting on it go on (a nested parent ends too if this one threw).
		internal void Finish(bool failed)
		{
			if (m_Finished) return;
			m_Finished = true;
			m_Wait = Wait.None;
			List<Coroutine> waiters = m_Waiters;
			m_Waiters = null;
			if (waiters == null) return;
			foreach (Coroutine waiter in waiters)
			{
				if (waiter.m_Finished || waiter.m_WaitFor != this) continue;
				if (failed && waiter == m_NestedParent)
				{
					waiter.Finish(true);
					continue;
				}
				if (waiter.m_Running) continue; // the waiter sees the end itself
				waiter.m_Wait = Wait.None;
				waiter.m_WaitFor = null;
				waiter.Advance();
			}
		}

		// Stopped by StopCoroutine, destruction or deactivation: no waiter is resumed by a stopped nested chain.
		internal void Stop()
		{
			if (m_Finished) return;
			m_Finished = true;
			m_Wait = Wait.None;
			foreach (Coroutine c in EngineLoop.s_Coroutines.ToArray())
			{
				if (!c.m_Finished && c.m_NestedParent == this) c.Stop();
			}
			List<Coroutine> waiters = m_Waiters;
			m_Waiters = null;
			if (waiters == null) return;
			foreach (Coroutine waiter in waiters)
			{
				if (waiter.m_Finished || waiter.m_WaitFor != this || waiter == m_NestedParent || waiter.m_Running) continue;
				waiter.m_Wait = Wait.None;
				waiter.m_WaitFor = null;
				waiter.Advance();
			}
		}
	}
}
