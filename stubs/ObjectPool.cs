// Stand-in for the ObjectPool script: only the members the game's scripts call. A pool holds
// inactive clones of a prefab under the pool's object; Spawn hands one out active (a new clone
// when the pool is empty), Recycle takes it back inactive, RecycleAll takes back every spawned one.
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool : MonoBehaviour
{
    private static ObjectPool instance;
    private readonly Dictionary<GameObject, List<GameObject>> pooled = new Dictionary<GameObject, List<GameObject>>();
    private readonly Dictionary<GameObject, GameObject> spawned = new Dictionary<GameObject, GameObject>();

    private static ObjectPool Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<ObjectPool>();
                if (instance == null)
                    instance = new GameObject("ObjectPool").AddComponent<ObjectPool>();
            }
            return instance;
        }
    }

    public static void CreatePool(GameObject prefab, int initialPoolSize)
    {
        List<GameObject> list;
        if (!Instance.pooled.TryGetValue(prefab, out list))
            Instance.pooled[prefab] = list = new List<GameObject>();
        while (list.Count < initialPoolSize)
            list.Add(Store(Instantiate(prefab)));
    }

    public static GameObject Spawn(GameObject prefab, Transform parent)
    {
        List<GameObject> list;
        if (!Instance.pooled.TryGetValue(prefab, out list))
            Instance.pooled[prefab] = list = new List<GameObject>();
        GameObject obj;
        if (list.Count > 0)
        {
            obj = list[0];
            list.RemoveAt(0);
        }
        else
            obj = Instantiate(prefab);
        obj.transform.parent = parent;
        obj.SetActive(true);
        Instance.spawned[obj] = prefab;
        return obj;
    }

    /// <summary>An object that no pool spawned is destroyed.</summary>
    public static void Recycle(GameObject obj)
    {
        GameObject prefab;
        if (Instance.spawned.TryGetValue(obj, out prefab))
        {
            Instance.spawned.Remove(obj);
            Instance.pooled[prefab].Add(Store(obj));
        }
        else
            Destroy(obj);
    }

    public static void RecycleAll()
    {
        foreach (GameObject obj in new List<GameObject>(Instance.spawned.Keys))
            Recycle(obj);
    }

    private static GameObject Store(GameObject obj)
    {
        obj.transform.parent = Instance.transform;
        obj.SetActive(false);
        return obj;
    }
}

public static class ObjectPoolExtensions
{
    public static void CreatePool<T>(this T prefab, int initialPoolSize) where T : Component
    {
        ObjectPool.CreatePool(prefab.gameObject, initialPoolSize);
    }

    public static void CreatePool(this GameObject prefab, int initialPoolSize)
    {
        ObjectPool.CreatePool(prefab, initialPoolSize);
    }

    public static T Spawn<T>(this T prefab) where T : Component
    {
        return ObjectPool.Spawn(prefab.gameObject, null).GetComponent<T>();
    }

    public static GameObject Spawn(this GameObject prefab, Transform parent)
    {
        return ObjectPool.Spawn(prefab, parent);
    }

    public static void Recycle<T>(this T obj) where T : Component
    {
        ObjectPool.Recycle(obj.gameObject);
    }

    public static void Recycle(this GameObject obj)
    {
        ObjectPool.Recycle(obj);
    }
}
