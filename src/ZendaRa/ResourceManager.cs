using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace ZendaRa
{
    /// <summary>
    /// Object pools keyed by resource path. Exists before the framework (lazy Instance), and
    /// ClearPool is called at each scene start.
    /// </summary>
    public class ResourceManager : Singleton<ResourceManager>
    {
        private Dictionary<string, List<GameObject>> pools = new Dictionary<string, List<GameObject>>();

        private Dictionary<GameObject, string> objectPaths = new Dictionary<GameObject, string>(ReferenceEqualityComparer.Instance);

        /// <summary>
        /// Takes a pooled object of this resource path or creates one. A new object gets the
        /// component type if it lacks it, and InitOnce runs on its PoolObjects before it is
        /// returned. A missing prefab gives an empty object named after the path when
        /// createIfMissing is set, otherwise null. initialCount is only a size hint.
        /// </summary>
        public GameObject GetObjectFromPool(string resourcesPath, bool active = true, int initialCount = 1, Type componentType = null, bool createIfMissing = false)
        {
            List<GameObject> pool;
            if (!pools.TryGetValue(resourcesPath, out pool))
            {
                pool = new List<GameObject>(initialCount);
                pools.Add(resourcesPath, pool);
            }

            GameObject obj = null;
            while (pool.Count > 0 && obj == null)
            {
                obj = pool[pool.Count - 1];
                pool.RemoveAt(pool.Count - 1);
            }

            if (obj == null)
            {
                obj = Create(resourcesPath, componentType == null ? typeof(PoolObject) : componentType, createIfMissing);
                if (obj == null)
                {
                    return null;
                }
            }

            PoolObject poolObject = obj.GetComponent<PoolObject>();
            if (poolObject != null)
            {
                poolObject.isPooled = false;
            }
            obj.SetActive(active);
            return obj;
        }

        private GameObject Create(string resourcesPath, Type componentType, bool createIfMissing)
        {
            GameObject prefab = Resources.Load<GameObject>(resourcesPath);
            GameObject obj;
            if (prefab != null)
            {
                obj = Object.Instantiate(prefab);
            }
            else if (createIfMissing)
            {
                obj = new GameObject(resourcesPath.Substring(resourcesPath.LastIndexOf('/') + 1));
            }
            else
            {
                Debug.LogError("no prefab found at path " + resourcesPath);
                return null;
            }

            if (obj.GetComponent(componentType) == null)
            {
                obj.AddComponent(componentType);
            }
            foreach (PoolObject poolObject in obj.GetComponents<PoolObject>())
            {
                poolObject.InitOnce();
            }
            objectPaths[obj] = resourcesPath;
            return obj;
        }

        /// <summary>
        /// Deactivates the object and keeps it for its path; an object already pooled is skipped,
        /// and one that did not come from a pool is destroyed.
        /// </summary>
        public void ReturnObjectToPool(GameObject obj)
        {
            if (obj == null)
            {
                return;
            }
            PoolObject poolObject = obj.GetComponent<PoolObject>();
            if (poolObject != null)
            {
                if (poolObject.isPooled)
                {
                    return;
                }
                poolObject.isPooled = true;
            }

            string path;
            if (!objectPaths.TryGetValue(obj, out path))
            {
                Object.Destroy(obj);
                return;
            }
            obj.SetActive(false);
            List<GameObject> pool;
            if (!pools.TryGetValue(path, out pool))
            {
                pool = new List<GameObject>();
                pools.Add(path, pool);
            }
            if (!pool.Contains(obj))
            {
                pool.Add(obj);
            }
        }

        public void ReturnTransformToPool(Transform t)
        {
            if (t != null)
            {
                ReturnObjectToPool(t.gameObject);
            }
        }

        /// <summary>
        /// Destroys the objects waiting in the pools and forgets every pooled object.
        /// </summary>
        public void ClearPool()
        {
            foreach (List<GameObject> pool in pools.Values)
            {
                foreach (GameObject obj in pool)
                {
                    if (obj != null)
                    {
                        Object.Destroy(obj);
                    }
                }
            }
            pools.Clear();
            objectPaths.Clear();
        }
    }
}
