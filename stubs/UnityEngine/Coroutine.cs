// Stand-in for UnityEngine's Coroutine and yield instructions, stepped by EngineLoop (engine not available here).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		float waitUntil = -1f;
		public float waitTime { get; set; }
		public WaitForSecondsRealtime(float time) { waitTime = time; }
		public override bool keepWaiting
		{
			get
			{
				if (waitUntil < 0f) waitUntil = Time.realtimeSinceStartup + waitTime;
				if (Time.realtimeSinceStartup < waitUntil) return true;
				waitUntil = -1f;
				return false;
			}
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		readonly MonoBehaviour owner;
		readonly IEnumerator root;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal bool endOfFrame;
		int resumeFrame;
		float resumeTime = -1f;
		Coroutine waitFor, waiter;
		AsyncOperation waitOp;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			root = routine;
			stack.Push(routine);
		}

		internal bool Runs(IEnumerator routine) { return root == routine; }

		internal void Stop()
		{
			done = true;
			owner.coroutines.Remove(this);
		}

		internal bool Ready
		{
			get
			{
				if (done || endOfFrame || Time.frameCount < resumeFrame) return false;
				if (resumeTime >= 0f && Time.time < resumeTime) return false;
				if (waitFor != null && !waitFor.done) return false;
				if (waitOp != null && !waitOp.isDone) return false;
				return true;
			}
		}

		// Runs the routine up to its next yield and records what it waits for.
		internal void Step()
		{
			endOfFrame = false;
			resumeTime = -1f;
			waitFor = null;
			waitOp = null;
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogException(e);
					Stop();
					return;
				}
				if (done) return;
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0)
					{
						Stop();
						if (waiter != null && waiter.waitFor == this && !waiter.done) waiter.Step();
						return;
					}
					continue;
				}
				object y = top.Current;
				resumeFrame = Time.frameCount + 1;
				if (y is IEnumerator nested) { stack.Push(nested); continue; }
				if (y is WaitForEndOfFrame) endOfFrame = true;
				else if (y is WaitForSeconds w) resumeTime = Time.time + w.seconds;
				else if (y is Coroutine c)
				{
					waitFor = c;
					c.waiter = this;
				}
				else if (y is AsyncOperation op) waitOp = op;
				return;
			}
		}
	}
}
