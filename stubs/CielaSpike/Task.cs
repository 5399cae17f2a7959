// Stand-in for Thread Ninja's CielaSpike.Task: a coroutine that runs its routine on a background thread
// until it yields Ninja.JumpToUnity, then on the main thread one step per frame until it yields
// Ninja.JumpBack.
using System;
using System.Collections;
using System.Threading;
using UnityEngine;

namespace CielaSpike
{
	public class Task : IEnumerator
	{
		readonly IEnumerator routine;
		volatile TaskState state = TaskState.Init;
		volatile bool busy, onMain;

		public Task(IEnumerator routine) { this.routine = routine; }

		public TaskState State { get { return state; } }
		public object Current { get; private set; }
		public void Reset() { throw new NotSupportedException(); }

		public bool MoveNext()
		{
			Current = null;
			if (state == TaskState.Init) state = TaskState.Running;
			if (busy) return true;
			if (state != TaskState.Running) return false;
			if (!onMain) { GoBackground(); return true; }
			if (!routine.MoveNext()) { state = TaskState.Done; return false; }
			object c = routine.Current;
			if (c == Ninja.JumpBack) { onMain = false; GoBackground(); }
			else if (c != Ninja.JumpToUnity) Current = c;
			return true;
		}

		void GoBackground()
		{
			busy = true;
			new Thread(() =>
			{
				try
				{
					while (true)
					{
						if (!routine.MoveNext()) { state = TaskState.Done; break; }
						if (routine.Current == Ninja.JumpToUnity) { onMain = true; break; }
					}
				}
				catch (Exception e) { state = TaskState.Error; Debug.LogWarning(e.ToString()); }
				busy = false;
			}) { IsBackground = true }.Start();
		}
	}
}
