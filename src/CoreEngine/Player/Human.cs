/*
 * Human is a character controller whose Awake caches its Rigidbody and records its starting yaw
 * and pitch. Move translates it in local space, Jump adds upward velocity, Look accumulates yaw
 * and pitch, and TakeObject passes the grab request to the optional hand. Health is always clamped
 * into healthMin..healthMax.
 */
namespace CoreEngine.Player
{
	using System;
	using UnityEngine;
	using Object = UnityEngine.Object;
	using Random = UnityEngine.Random;

	public class Human : MonoBehaviour, IMovable, ILookable
	{
		#region Table fields

		private int health;

		public int healthMin;

		public Transform head;

		public HumanHand hand;
		
		#endregion
		
		public int healthMax = 100;

		public float speed = 10.0f, jumpHeight = 5.0f,
					lookSensitivity = 150.0f, clampAngle = 80.0f;

		protected Rigidbody rb;
		protected Collider col;

		private float rotY, rotX;

		/// <summary>
		/// Field initializers run before this body, so with healthMin 0 and healthMax 100 Health
		/// becomes 100; Human(150) would likewise store 100.
		/// </summary>
		public Human() { this.Health = this.healthMax; }
		public Human(int hp) { this.Health = hp; }


		public int Health
		{
			get { return this.health; }
			set
			{
				health = Mathf.Clamp(value,
									this.healthMin,
									this.healthMax);
			}
		}

		protected void Awake()
		{
			rb = GetComponent<Rigidbody>();
			col = GetComponent<Collider>();

			Vector3 rot = transform.localRotation.eulerAngles;
			// Seeding the accumulators from the current rotation stops the first Look call from
			// snapping the body to zero.
			this.rotY = rot.y; this.rotX = rot.x;
		}

		public void Move(Vector3 dir)
		{
			transform.Translate(dir * Time.deltaTime * speed, Space.Self);
		}

		public void Jump() { rb.AddForce(0, jumpHeight, 0, ForceMode.VelocityChange); }

		public void Look(Vector3 dir)
		{
			rotY += dir.x * lookSensitivity;
			rotX -= dir.y * lookSensitivity;
			// The pitch limit keeps the head from flipping; with clampAngle 80 any pitch beyond
			// ±80 degrees is held at the limit.
			rotX = Mathf.Clamp(value: rotX,
							   min: -clampAngle,
							   max:  clampAngle);
			// The body only yaws, while the head gets both pitch and yaw.
			transform.rotation = Quaternion.Euler(0, rotY, 0);
			if (this.head != null)
				head.rotation = Quaternion.Euler(rotX, rotY, 0);
		}

		public void LookDef(Vector3 dir)
		{
			if (this.head != null)
				head.rotation = Quaternion.Euler(dir);
		}

		public void TakeObject()
		{
			if (this.hand != null)
				this.hand.Take();
		}
	}
}
