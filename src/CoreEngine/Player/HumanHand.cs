/*
 * HumanHand picks up objects whose tag is listed in objectTags. The trigger callbacks record which
 * such object is within reach. Update keeps the highlight wrapped around that object while nothing
 * is held. Take attaches the object by adding a SpringJoint to it that is connected to the hand's
 * Rigidbody. Throw removes that joint.
 */
namespace CoreEngine.Player
{
	using System;
	using UnityEngine;
	using Object = UnityEngine.Object;
	using Random = UnityEngine.Random;
	
	public class HumanHand : MonoBehaviour
	{
		[HideInInspector] public GameObject objectInHandArea;
		[HideInInspector] public GameObject objectInHand;
		public GameObject highlight;
		public string[] objectTags = {"Box"};
		
		/// <summary>
		/// Awake fills this with the hand's own SpringJoint. Take replaces it with the joint added
		/// to the held object, and Throw destroys whichever joint it refers to.
		/// </summary>
		SpringJoint joint;
		Rigidbody rb;
		Transform trhalo, tr;
		
		void Awake()
		{
			this.joint  = GetComponent<SpringJoint>();
			this.rb     = GetComponent<Rigidbody>();

			this.objectInHand     = null;
			this.objectInHandArea = null;

			if (this.highlight != null)
			{
				this.trhalo = highlight.transform;
				this.highlight.SetActive(false);
			}
		}

		// Update is called once per frame
		void Update()
		{
			// The highlight copies the position and rotation of the object in reach and is scaled
			// 5% larger so it encloses it; for example, a scale of 2 becomes 2.1.
			if (this.objectInHandArea != null && this.objectInHand == null && this.trhalo != null)
			{
				trhalo.position = tr.position;
				trhalo.rotation = tr.rotation;
				trhalo.localScale = tr.localScale * 1.05f;
			}

			StatusHalo();
		}

		/// <summary>
		/// Priority is held object, then object in reach, then nothing: a held object or no object
		/// hides the highlight, and an object in reach shows it. Checking activeSelf first avoids
		/// redundant SetActive calls every frame.
		/// </summary>
		private void StatusHalo()
		{
			if (this.highlight != null)
			{
				if (this.objectInHand != null)
				{
					if (this.highlight.activeSelf)
						this.highlight.SetActive(false);
				}
				else if (this.objectInHandArea != null)
				{
					if (!this.highlight.activeSelf)
						this.highlight.SetActive(true);
				}
				else if(this.highlight.activeSelf)
				{
					this.highlight.SetActive(false);
				}
			}
		}

		public void Take()
		{
			if (this.objectInHand == null)
			{
				if (this.objectInHandArea != null)
				{
					this.objectInHand = this.objectInHandArea;
					// A spring of 200 with no damping pulls the object toward the hand's body.
					this.joint = this.objectInHand.AddComponent<SpringJoint>();
					this.joint.connectedBody = this.rb;
					this.joint.spring = 200; this.joint.damper = 0;
				}
			}
			else
			{
				this.Throw();
			}
		}
		public void Throw()
		{
			if (this.joint != null)
			{
				this.joint.connectedBody = null;
				Object.Destroy(this.joint);
				this.objectInHand = null;
			}
		}

		private void OnTriggerEnter(Collider other)
		{
			if (CompareTags(tag: other.gameObject.tag,
							tags: this.objectTags))
			{
				// Only one candidate is tracked, so a later tagged object replaces an earlier one.
				this.objectInHandArea = other.gameObject;
				this.tr = this.objectInHandArea.transform;
			}
		}

		private void OnTriggerExit(Collider other)
		{
			if (CompareTags(tag: other.gameObject.tag,
							tags: this.objectTags))
			{
				// Any tagged object leaving clears the candidate, even if another tagged object is
				// still inside the trigger.
				this.objectInHandArea = null;
				this.tr = null;
			}
		}

		private bool CompareTags(string tag, string[] tags)
		{
			foreach (string s in tags)
			{
				// Returns true on the first match; an empty tag list matches nothing.
				if (tag.CompareTo(s) == 0) return true;
			}

			return false;
		}
	}
}
