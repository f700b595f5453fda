// Stand-in for the MarchingBytes EasyObjectPool plugin: a small working pool so the game's scripts
// run; not the real plugin. Named pools of copies of a prefab, reused instead of destroyed.
using System.Collections.Generic;
using UnityEngine;

namespace MarchingBytes
{
    [System.Serializable]
    public class PoolInfo
    {
        public string poolName;
        public GameObject prefab;
        public int poolSize;
    }

    public class EasyObjectPool : MonoBehaviour
    {
        public static EasyObjectPool instance;

        /// <summary>
        /// Set by the scene before Awake; one pool per entry.
        /// </summary>
        public PoolInfo[] poolInfo;

        // Every object each pool made, by pool name; an inactive one is free for reuse there.
        Dictionary<string, List<GameObject>> pools = new Dictionary<string, List<GameObject>>();
        Dictionary<string, PoolInfo> infoByName = new Dictionary<string, PoolInfo>();

        void Awake()
        {
            instance = this;
            if (poolInfo == null)
            {
                return;
            }
            for (int i = 0; i < poolInfo.Length; i++)
            {
                PoolInfo info = poolInfo[i];
                infoByName[info.poolName] = info;
                pools[info.poolName] = new List<GameObject>();
                for (int j = 0; j < info.poolSize; j++)
                {
                    GameObject go = Instantiate(info.prefab);
                    go.SetActive(false);
                    go.transform.SetParent(transform);
                    pools[info.poolName].Add(go);
                }
            }
        }

        /// <summary>
        /// A free object of the pool, or a new one when none is free (null for an unknown pool).
        /// It is placed first, then activated, so its OnEnable sees the new position.
        /// </summary>
        public GameObject GetObjectFromPool(string poolName, Vector3 position, Quaternion rotation)
        {
            List<GameObject> pool;
            if (!pools.TryGetValue(poolName, out pool))
            {
                return null;
            }
            // Objects destroyed elsewhere (e.g. with their parent) are dropped from the pool.
            pool.RemoveAll(o => o == null);

            GameObject go = null;
            for (int i = 0; i < pool.Count; i++)
            {
                if (!pool[i].activeSelf)
                {
                    go = pool[i];
                    break;
                }
            }
            if (go == null)
            {
                // A new copy is made in place, so its OnEnable already sees the position.
                go = Instantiate(infoByName[poolName].prefab, position, rotation);
                go.transform.SetParent(transform);
                pool.Add(go);
            }
            go.transform.position = position;
            go.transform.rotation = rotation;
            go.SetActive(true);
            return go;
        }

        /// <summary>
        /// Deactivates the object; a pooled one becomes free for reuse in its pool. Objects that
        /// no pool made are only deactivated.
        /// </summary>
        public void ReturnObjectToPool(GameObject go)
        {
            go.SetActive(false);
        }
    }
}
