/*
 * Keeps a persistent pool of prefab instances, hands them out by name and hides them again. Awake
 * makes the first instance the static one and keeps it across scene loads, and later duplicates
 * destroy themselves. Start builds the pool one object at a time with a delay between creations.
 * GetPooledObject reuses an inactive match or grows the pool, and each active-scene change
 * deactivates every pooled object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ADPoolManager : MonoBehaviour
{
    [System.Serializable]
    public class ObjectPoolItem
    {
        public string name;
        public int amountToPool;
        public GameObject objectToPool;
        public bool shouldExpand;
    }
    /// <summary>
    /// Each entry's name is given to its instances and is also the key that GetPooledObject matches
    /// on.
    /// </summary>
    public List<ObjectPoolItem> itemsToPool;
    public static ADPoolManager instance;
    public List<GameObject> pooledObjects;

    [SerializeField]
    private float timeDelayInstantiate = 0.05f;

    private void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(this.gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(this.gameObject);
        }
    }

    IEnumerator Start()
    {
        SceneManager.activeSceneChanged += ChangedActiveScene;
        pooledObjects = new List<GameObject>();
        foreach (ObjectPoolItem item in itemsToPool)
        {
            for (int i = 0; i < item.amountToPool; i++)
            {
                GameObject obj = Instantiate(item.objectToPool);
                obj.name = item.name;
                obj.transform.SetParent(this.transform);
                obj.SetActive(false);
                pooledObjects.Add(obj);
                // The delay is read again on each pass, so once GetPooledObject zeroes it, the
                // remaining creations wait zero seconds.
                yield return new WaitForSeconds(timeDelayInstantiate);
            }
        }
    }

    private void ChangedActiveScene(Scene current, Scene next)
    {
        CheckActiveObjInPool();
    }

    public void CheckActiveObjInPool()
    {
        // Destroyed objects compare equal to null, so they are removed, and i steps back so the
        // element shifted into slot i is still checked.
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            if (pooledObjects[i] != null)
            {
                pooledObjects[i].SetActive(false);
            }
            else
            {
                pooledObjects.RemoveAt(i);
                i--;
            }
        }
    }

    public GameObject GetPooledObject(string name)
    {
        // Zeroing the delay lets Start finish filling the pool without further waits once objects
        // are being requested.
        timeDelayInstantiate = 0;
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            if ((pooledObjects[i] != null) && (!pooledObjects[i].activeInHierarchy) && (pooledObjects[i].name == name))
            {
                return pooledObjects[i];
            }
        }
        // Only the first entry with this name and shouldExpand grows the pool; the new object
        // comes back inactive, and null means no such entry.
        foreach (ObjectPoolItem item in itemsToPool)
        {
            if (item.name == name && item.shouldExpand)
            {
                GameObject obj = Instantiate(item.objectToPool);
                obj.name = item.name;
                obj.transform.SetParent(transform);
                obj.SetActive(false);
                pooledObjects.Add(obj);
                return obj;
            }
        }
        return null;
    }

    public void InactiveAfterFunc(GameObject obj, float time = 0)
    {
        StartCoroutine(InactiveAfter(obj, time));
    }

    IEnumerator InactiveAfter(GameObject obj, float time)
    {
        yield return new WaitForSeconds(time);
        if (obj != null)
        {
            obj.SetActive(false);
        }
    }

}
