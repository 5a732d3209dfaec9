/*
 * Car drives its Rigidbody: Move applies an impulse in local space and Rotate turns the transform,
 * both scaled by the fixed timestep.
 */
namespace CoreEngine.Player
{
	using System;
	using UnityEngine;
	using Object = UnityEngine.Object;
	
	public class Car : Vehicle
	{
		public override void Move(Vector3 dir)
		{
			rb.AddRelativeForce(dir * Time.fixedDeltaTime * speed, ForceMode.Impulse);
		}

		public override void Rotate(Vector3 rot)
		{
			transform.Rotate(rot * Time.fixedDeltaTime * rotSpeed);
		}
	}
}
