// Stand-in for the PoolKit library (HellTap.PoolKit): a scene pool of named prefabs that reuses despawned instances.
using System.Collections.Generic;
using UnityEngine;

namespace HellTap.PoolKit
{
    public static class PoolKit
    {
        public static Pool GetPool(string poolName)
        {
            foreach (GameObject go in Engine.objects)
                if (go.GetComponent<Pool>() is Pool pool && pool.poolName == poolName) return pool;
            return null;
        }
    }

    public class Pool : MonoBehaviour
    {
        public string poolName;
        public List<GameObject> prefabs = new List<GameObject>();
        readonly List<KeyValuePair<string, GameObject>> instances = new List<KeyValuePair<string, GameObject>>();

        public GameObject SpawnGO(string prefabName) { return SpawnGO(prefabName, Vector3.zero, Quaternion.identity, null); }

        public GameObject SpawnGO(string prefabName, Vector3 position, Quaternion rotation, Transform parent)
        {
            foreach (KeyValuePair<string, GameObject> i in instances)
            {
                if (i.Key != prefabName || i.Value == null || i.Value.activeSelf) continue;
                i.Value.transform.SetParent(parent, false);
                i.Value.transform.position = position;
                i.Value.transform.rotation = rotation;
                i.Value.SetActive(true);
                return i.Value;
            }
            GameObject prefab = prefabs.Find(p => p.name == prefabName);
            if (prefab == null)
            {
                Debug.LogError("Pool " + poolName + " has no prefab " + prefabName);
                return null;
            }
            GameObject go = Instantiate(prefab, position, rotation, parent);
            instances.Add(new KeyValuePair<string, GameObject>(prefabName, go));
            return go;
        }

        public Transform Spawn(string prefabName, Vector3 position, Quaternion rotation, Transform parent = null)
        {
            return SpawnGO(prefabName, position, rotation, parent).transform;
        }

        /// <summary>Deactivates the instance for reuse; one already inactive is simply taken back.</summary>
        public void Despawn(GameObject instance) { instance.SetActive(false); }
    }
}
