/*
 * Links pairs of 2D trigger portals that move a rigidbody from one to the other. Entering a portal
 * asks its target to place the object at the same local offset and turn its velocity. The target
 * records the object in servedBullets, so the entry trigger it fires there is ignored until the
 * object leaves.
 */
using System.Collections.Generic;
using UnityEngine;

public class Portal : MonoBehaviour 
{
	List<GameObject> servedBullets = new List<GameObject>();

	[SerializeField] Portal targetPortal = default;
	[SerializeField] Transform outPositionTransform = default;

	Collider2D portalCollider;

	public Portal TargetPortal
	{
		get { return targetPortal; }
		set { targetPortal = value; }
	}

	Vector3 handlePosition = Vector3.zero;

	public Vector3 HandlePosition
	{
		get { return handlePosition; }
		set { handlePosition = value; }
	}

	void Awake()
	{
		portalCollider = GetComponent<Collider2D>();
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (targetPortal == null || servedBullets.Contains(other.gameObject)) { return; }

		targetPortal.TeleportBullet(this, other.gameObject);
	}

	void OnTriggerExit2D(Collider2D other)
	{
		Debug.Log("Exiting");
		servedBullets.Remove(other.gameObject);
	}

	public void Reset()
	{
		// Pairs an unlinked portal with the first other unlinked portal found, linking both ways;
		// an already linked portal is left alone.
		if (targetPortal != null) { return; }

		var portals = FindObjectsOfType<Portal>();

		for (int i = 0; i < portals.Length; i++)
		{
			if (portals[i] == this) { continue; }
			if (portals[i].TargetPortal != null) { continue; }

			TargetPortal = portals[i];
			portals[i].TargetPortal = this;

			return;
		}
	}

	public void TeleportBullet(Portal otherPortal, GameObject bullet)
	{
		Rigidbody2D bulletRigidbody = bullet.GetComponent<Rigidbody2D>();

		bullet.transform.position = GetBulletPosition(otherPortal, bullet.transform.position);
		bulletRigidbody.velocity = GetBulletVelocity(otherPortal, bulletRigidbody.velocity);

		servedBullets.Add(bullet);
	}

	Vector2 GetBulletVelocity(Portal otherPortal, Vector2 bulletVelocity)
	{
		Vector3 tempVelocity = bulletVelocity.ToVector3();

		// Velocity is mirrored about the source portal's up axis, then carried from source space
		// into this portal's space. With both portals unrotated, an object entering at (0,-5) is
		// reflected to (0,5) and leaves at (0,5).
		tempVelocity = Vector2.Reflect(tempVelocity, otherPortal.transform.up.ToVector2());
		tempVelocity = otherPortal.transform.InverseTransformDirection(tempVelocity);
		tempVelocity = transform.TransformDirection(tempVelocity);

		return tempVelocity.ToVector2();
	}

	public Vector3 GetBulletPosition(Portal otherPortal, Vector3 bulletPosition)
	{
		// Keeps the offset: a point 0.2 units right of the source portal lands 0.2 units right of
		// this one, rotated and scaled with it.
		Vector3 relativePos = otherPortal.transform.InverseTransformPoint(bulletPosition);
		relativePos = transform.TransformPoint(relativePos);

		return relativePos;
	}
}
