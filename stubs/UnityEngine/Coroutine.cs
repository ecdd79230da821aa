// Stand-in for Unity's UnityEngine (engine host): a running coroutine, stepped by the engine's frames.
using System;
using System.Collections;
using System.Collections.Generic;
using Host;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		private readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
		internal bool done;
		internal bool endOfFrame;
		internal Coroutine waitFor;
		internal double resumeTime;
		internal int resumeFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			_stack.Push(routine);
		}

		internal bool Due
		{
			get { return !done && !endOfFrame && waitFor == null && Time.frameCount >= resumeFrame && Time.now >= resumeTime - 1e-5; }
		}

		internal void Stop()
		{
			done = true;
			_stack.Clear();
		}

		internal void Advance()
		{
			endOfFrame = false;
			waitFor = null;
			resumeTime = 0;
			while (_stack.Count > 0)
			{
				IEnumerator top = _stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogError(e);
					Stop();
					return;
				}
				if (done)
					return;
				if (!moved)
				{
					_stack.Pop();
					continue;
				}
				// Any value other than these four kinds just waits one frame here, whereas Unity
				// waits on an AsyncOperation until it finishes.
				object current = top.Current;
				resumeFrame = Time.frameCount + 1;
				if (current is IEnumerator nested)
					_stack.Push(nested);
				else if (current is Coroutine other)
				{
					if (other.done)
						continue;
					waitFor = other;
					return;
				}
				else if (current is WaitForSeconds wait)
				{
					resumeTime = Time.now + wait.seconds;
					return;
				}
				else if (current is WaitForEndOfFrame)
				{
					endOfFrame = true;
					return;
				}
				else
					return;
			}
			done = true;
			foreach (Coroutine c in Engine.coroutines.ToArray())
				if (c.waitFor == this && !c.done)
					c.Advance();
		}
	}
}
