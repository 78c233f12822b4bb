using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the corpse of a model that has no prepared dead object: a copy of its bone tree (the
/// same names, so ModelHP can pose it from the live bones), a rigid body on each bone that has
/// a collider, and a ModelDead to push and remove it. The corpse is made inactive, on the
/// DeadObject layer.
/// </summary>
public static class ModelRagdoll
{
	public static GameObject createDeadBody(GameObject model, string name)
	{
		GameObject body = new GameObject(name);
		int layer = LayerMask.NameToLayer("DeadObject");
		body.layer = layer;
		body.transform.position = model.transform.position;
		body.transform.rotation = model.transform.rotation;
		List<Rigidbody> bodies = new List<Rigidbody>();
		copyBones(model.transform, body.transform, layer, bodies);
		ModelDead deadScript = body.AddComponent<ModelDead>();
		deadScript.ragdollRigidbody = bodies.ToArray();
		body.SetActive(false);
		return body;
	}

	static void copyBones(Transform src, Transform dst, int layer, List<Rigidbody> bodies)
	{
		foreach (Transform srcChild in src)
		{
			GameObject bone = new GameObject(srcChild.name);
			bone.layer = layer;
			bone.transform.parent = dst;
			bone.transform.localPosition = srcChild.localPosition;
			bone.transform.localRotation = srcChild.localRotation;
			bone.transform.localScale = srcChild.localScale;
			BoxCollider srcBox = srcChild.GetComponent<BoxCollider>();
			if (srcBox && !srcBox.isTrigger)
			{
				BoxCollider box = bone.AddComponent<BoxCollider>();
				box.center = srcBox.center;
				box.size = srcBox.size;
				bodies.Add(bone.AddComponent<Rigidbody>());
			}
			copyBones(srcChild, bone.transform, layer, bodies);
		}
	}
}
