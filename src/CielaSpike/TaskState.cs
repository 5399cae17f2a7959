namespace CielaSpike
{
	using UnityEngine;

	/// <summary>
	/// Task state enum
	/// </summary>
	public enum TaskState
	{
		Init,
		Running,
		Done,
		Cancelled,
		Error
	}
}
