// Replacement for the PoolManager plug-in (PathologicalGames): only the members the game calls,
// written from its callers. A SpawnPool registers under its name on waking; Spawn reuses a
// despawned copy of the prefab or makes one, under the pool, and sends OnSpawned; Despawn sends
// OnDespawned and deactivates. The constraints make their object follow a target.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	public class SpawnPoolsDict : Dictionary<string, SpawnPool>
	{
		public new SpawnPool this[string name]
		{
			get { SpawnPool p; if (TryGetValue(name, out p) && p) return p; Debug.LogError("A pool with the name '" + name + "' not found."); return null; }
			set { base[name] = value; }
		}
	}

	public class SpawnPool : MonoBehaviour
	{
		public string poolName = "";
		readonly List<(Transform prefab, Transform inst)> all = new List<(Transform, Transform)>();
		readonly HashSet<Transform> spawned = new HashSet<Transform>();

		void Awake()
		{
			if (poolName.Length == 0) poolName = name.Replace("Pool", "");
			PoolManager.Pools[poolName] = this;
		}
		void OnDestroy() { SpawnPool p; if (PoolManager.Pools.TryGetValue(poolName, out p) && p == this) PoolManager.Pools.Remove(poolName); }

		public Transform group { get { return transform; } }

		public Transform Spawn(Transform prefab) { return Spawn(prefab, prefab.position, prefab.rotation); }
		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
		{
			var entry = all.FirstOrDefault(e => e.prefab == prefab && e.inst && !spawned.Contains(e.inst));
			Transform inst = entry.inst;
			if (inst == null)
			{
				inst = (Transform)Instantiate(prefab, pos, rot);
				inst.name = prefab.name + (all.Count(e => e.prefab == prefab) + 1).ToString("000");
				inst.gameObject.SetActive(false);
				all.Add((prefab, inst));
			}
			inst.parent = transform;
			inst.position = pos;
			inst.rotation = rot;
			spawned.Add(inst);
			inst.gameObject.SetActive(true);
			inst.gameObject.BroadcastMessage("OnSpawned", this, SendMessageOptions.DontRequireReceiver);
			return inst;
		}
		/// <summary>
		/// Neither particle overload despawns its instance when the particles finish, unlike
		/// PoolManager, which does so by itself; here the instance stays spawned until Despawn is
		/// called.
		/// </summary>
		public ParticleEmitter Spawn(ParticleEmitter prefab, Vector3 pos, Quaternion rot) { return Spawn(prefab.transform, pos, rot).GetComponent<ParticleEmitter>(); }
		public ParticleSystem Spawn(ParticleSystem prefab, Vector3 pos, Quaternion rot) { return Spawn(prefab.transform, pos, rot).GetComponent<ParticleSystem>(); }

		public bool IsSpawned(Transform inst) { return inst != null && spawned.Contains(inst); }

		public void Despawn(Transform inst)
		{
			if (!spawned.Remove(inst)) { Debug.LogWarning(name + " has no spawned instance " + (inst != null ? inst.name : "null")); return; }
			inst.gameObject.BroadcastMessage("OnDespawned", this, SendMessageOptions.DontRequireReceiver);
			inst.gameObject.SetActive(false);
			if (inst.parent != transform) inst.parent = transform;
		}

		public void DespawnAll() { foreach (var t in spawned.ToArray()) if (t) Despawn(t); else spawned.Remove(t); }
	}

	public class ConstraintBaseClass : MonoBehaviour
	{
		public Transform target;
	}

	/// <summary>Keeps its object at the target's position each frame.</summary>
	public class TransformConstraint : ConstraintBaseClass
	{
		public bool constrainPosition = true, constrainRotation;
		protected virtual void LateUpdate()
		{
			if (!target) return;
			if (constrainPosition) transform.position = target.position;
			if (constrainRotation) transform.rotation = target.rotation;
		}
	}

	/// <summary>Follows the target's position, easing towards it.</summary>
	public class SmoothTransformConstraint : TransformConstraint
	{
		public float positionSpeed = 0.1f;
		protected override void LateUpdate()
		{
			if (!target) return;
			transform.position = Vector3.Lerp(transform.position, target.position, Mathf.Clamp01(positionSpeed * 30f * Time.deltaTime));
		}
	}
}
