/*
 * Vehicle is the base for drivable objects. Awake caches the Rigidbody and moves its centre of
 * mass to the configured point, and each subclass supplies Move and Rotate.
 */
namespace CoreEngine.Player
{
	using System;
	using UnityEngine;
	using Object = UnityEngine.Object;
	
	public abstract class Vehicle : MonoBehaviour
	{
		public Transform driverPosition;
		public Vector3 centerOfMass;

		[Header("Параметры транспота")]
		public float speed       = 100.0f;
		public float rotSpeed    = 100.0f;
		public float mass        = 100.0f;

		protected Rigidbody rb;

		public abstract void Move(Vector3 dir);
		public abstract void Rotate(Vector3 rot);
		
		void Awake()
		{
			this.rb = GetComponent<Rigidbody>();
			// The centre of mass is in the body's local space, so the default zero vector puts it
			// at the object's origin.
			rb.centerOfMass = this.centerOfMass;
		}
	}
}
