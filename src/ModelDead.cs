/*
 * Drives a character's ragdoll death. forceEffect pushes the ragdoll bodies according to the hurt
 * kind and starts a removal timer, which Update advances until removeTime passes; it then spawns
 * an optional explosion and destroys the object. lowEffectSet can strip four bodies from an
 * eleven-body ragdoll, and setRrevival or hideSelf reset the death state so the object can be
 * reused.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class ModelDead : MonoBehaviour
{
	/// <summary>
	/// Shared bounds into which large-radius bomb hits remap forcePower.
	/// </summary>
	[NonSerialized]
	public static float jarForceMin = 90f;

	[NonSerialized]
	public static float jarForceMax = 500f;

	public float forcePower = 10f;

	public float forceRadius = 3.5f;

	public Vector3 forcePosition;

	public float removeTime = 3f;

	/// <summary>
	/// Removal timer: -1 means stopped; forceEffect sets it to 0 and setRrevival sets it back to
	/// -1.
	/// </summary>
	protected float removeTimeCnt = -1f;

	public HurtKind hurtKind;

	public Renderer headRender;

	public Rigidbody[] ragdollRigidbody;

	public bool isDead;

	public bool isHitFly;

	public Transform bombDummy;

	public GameObject explosionObject;

	public float flyPower;

	private Vector3 moveDirection;

	public float timeToDestoryAssignObj;

	public GameObject[] assignObj;

	/// <summary>
	/// Runs only for an object already marked dead. Each assigned object is detached, has its
	/// particle systems stopped and is destroyed after timeToDestoryAssignObj seconds.
	/// </summary>
	public virtual void Start()
	{
		if (!isDead || timeToDestoryAssignObj <= 0f || assignObj.Length <= 0)
		{
			return;
		}
		int i = 0;
		while (i < assignObj.Length)
		{
			if (assignObj[i])
			{
				assignObj[i].transform.parent = null;
				ParticleSystem[] particleSystems = assignObj[i].GetComponentsInChildren<ParticleSystem>();
				int j = 0;
				int count = particleSystems.Length;
				while (j < count)
				{
					if (particleSystems[j])
					{
						particleSystems[j].Stop();
					}
					j++;
				}
				UnityEngine.Object.Destroy(assignObj[i], timeToDestoryAssignObj);
			}
			i++;
		}
	}

	public virtual void Update()
	{
		// Counting runs only when removeTime is positive and the timer is started. Removal happens
		// on the first frame the count exceeds removeTime, i.e. just over 3 seconds after
		// forceEffect with the default value.
		if (!(removeTime <= 0f) && !(removeTimeCnt <= -1f))
		{
			removeTimeCnt += Time.deltaTime;
			if (!(removeTimeCnt <= removeTime))
			{
				if (explosionObject)
				{
					GameObject explosion = Instantiate(explosionObject);
					if (explosion != null)
					{
						// The explosion is placed at the first ragdoll body when there is one,
						// else at this object.
						explosion.transform.position = ((!RuntimeServices.EqualityOperator(ragdollRigidbody, null) && ragdollRigidbody.Length > 0) ? ragdollRigidbody[0].transform.position : transform.position);
						BombEffectAmountManager.Add(explosion);
					}
				}
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}
	}

	public virtual void forceEffect(float power, float radius, Vector3 pos, int force_kind)
	{
		forcePower = power;
		forceRadius = radius;
		forcePosition = pos;
		// force_kind is cast straight to HurtKind, so it must be one of that enum's values for the
		// branches in forceEffect to match.
		hurtKind = (HurtKind)force_kind;
		forceEffect();
	}

	/// <summary>
	/// Only runs on a ragdoll of exactly 11 bodies. Bodies 1, 3, 7 and 9 lose their joint, collider
	/// and rigidbody, and the joint on the next body (2, 4, 8, 10) is reconnected to the removed
	/// body's connected body, so the chain skips the removed link. Ascending order matters, because
	/// parentBody is read at each odd index just before it is used at the next one.
	/// </summary>
	public virtual void lowEffectSet()
	{
		int i = 0;
		int count = 0;
		CharacterJoint characterJoint = null;
		Collider collider = null;
		Rigidbody parentBody = null;
		CharacterJoint nextJoint = null;
		count = ((!RuntimeServices.op_Equality(ragdollRigidbody, null)) ? ragdollRigidbody.Length : 0);
		if (count != 11)
		{
			return;
		}
		while (i < count)
		{
			if (ragdollRigidbody[i] != null)
			{
				if (i == 1 || i == 3 || i == 7 || i == 9)
				{
					characterJoint = ragdollRigidbody[i].GetComponent<CharacterJoint>();
					if (characterJoint)
					{
						parentBody = characterJoint.connectedBody;
					}
					if (characterJoint)
					{
						UnityEngine.Object.Destroy(characterJoint);
					}
					collider = ragdollRigidbody[i].GetComponent<Collider>();
					if (collider)
					{
						UnityEngine.Object.Destroy(collider);
					}
					UnityEngine.Object.Destroy(ragdollRigidbody[i]);
				}
				else if (i == 2 || i == 4 || i == 8 || i == 10)
				{
					nextJoint = ragdollRigidbody[i].GetComponent<CharacterJoint>();
					if (parentBody && nextJoint)
					{
						nextJoint.connectedBody = parentBody;
					}
				}
			}
			i++;
		}
	}

	public virtual void forceEffect()
	{
		// Starting the timer here is what lets Update remove the object.
		removeTimeCnt = 0f;
		float upPower = 0f;
		if (isHitFly)
		{
			upPower = forcePower;
		}
		Vector3 position = transform.position;
		for (int i = 0; i < ragdollRigidbody.Length; i++)
		{
			Rigidbody rigidbody = ragdollRigidbody[i];
			// Bodies lowEffectSet removed in an earlier death take no force.
			if (!rigidbody)
			{
				continue;
			}
			// A preset move direction becomes each body's starting velocity, and the forces below
			// add to it.
			if (flyPower > 0f && moveDirection != Vector3.zero)
			{
				rigidbody.velocity = moveDirection * flyPower;
			}
			if (hurtKind == HurtKind.GrenadeBomb || hurtKind == HurtKind.OilBomb || hurtKind == HurtKind.MGL)
			{
				// For large-radius bomb hits, body 0 takes no force. It only fixes the explosion
				// point (bombDummy, else forcePosition) and remaps forcePower into the field, e.g.
				// 250 gives Lerp(90, 500, 0.5) = 295, and any power of 500 or more gives 500. The
				// last body's point gets a random z nudge of up to 0.5, and every body after 0
				// uses radius 1.
				if (forceRadius >= 50f)
				{
					if (i == 0)
					{
						position = ((!bombDummy) ? forcePosition : bombDummy.position);
						forcePower = Mathf.Lerp(jarForceMin, jarForceMax, forcePower / jarForceMax);
					}
					else
					{
						if (i == ragdollRigidbody.Length - 1)
						{
							position.z += UnityEngine.Random.Range(0f, 0.5f);
						}
						rigidbody.AddExplosionForce(forcePower, position, 1f);
					}
				}
				else
				{
					// Smaller bomb hits use the given radius with an upward modifier of 3.
					rigidbody.AddExplosionForce(forcePower, forcePosition, forceRadius, 3f);
				}
			}
			else if (hurtKind == HurtKind.HeadShot || isHitFly)
			{
				// upPower is nonzero only for hit-fly deaths, e.g. forcePower 10 gives (0, 5,
				// -10), while a head shot without hit fly gets (0, 0, -10).
				rigidbody.AddForceAtPosition(new Vector3(0f, upPower * 0.5f, 0f - forcePower), forcePosition);
			}
		}
		if (headRender != null)
		{
			// Shifts the head's main texture by half its width along U.
			headRender.material.SetTextureOffset("_MainTex", new Vector2(0.5f, 0f));
		}
	}

	/// <summary>
	/// Clears the death flags and stops the removal timer so the object can be reused.
	/// </summary>
	public virtual void setRrevival()
	{
		isHitFly = false;
		isDead = false;
		removeTimeCnt = -1f;
	}

	public virtual void hideSelf()
	{
		gameObject.active = false;
		setRrevival();
	}

	/// <summary>
	/// Stored for later forceEffect calls, which use it only when flyPower is positive.
	/// </summary>
	public virtual void setMoveDirection(Vector3 _v3)
	{
		moveDirection = _v3;
	}
}
