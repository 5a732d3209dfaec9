/*
 * Boat satisfies the Vehicle contract without any physics: Move and Rotate only log a message and
 * ignore their argument.
 */
namespace CoreEngine.Player
{
	using System;
	using UnityEngine;
	using Object = UnityEngine.Object;
	
	public class Boat : Vehicle
	{
		public override void Move(Vector3 dir)
		{
			Debug.Log("Лодка плывет!");
		}

		public override void Rotate(Vector3 rot)
		{
			Debug.Log("Лодка поворачивает");
		}
	}
}
