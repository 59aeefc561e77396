using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reuses released objects instead of making new ones.
/// </summary>
public class PoolCtrl : MonoBehaviour
{
    /* fields */
    // One prefab for each EntityType, in the order of the enum.
    public GameObject[] prefabs;

    private readonly Dictionary<GameObject, EntityType> types = new Dictionary<GameObject, EntityType>();
    private readonly List<GameObject> released = new List<GameObject>();

    /* class variables */
    public static PoolCtrl Instance { get; private set; }

    /* Unity method */
    private void Awake()
    {
        Instance = this;
    }

    /* Method */
    public GameObject GetObject(EntityType type)
    {
        GameObject obj = released.Find(o => types[o] == type);
        if (obj != null)
        {
            released.Remove(obj);
        }
        else
        {
            obj = Instantiate(prefabs[(int)type]);
            types[obj] = type;
        }
        obj.SetActive(true);
        return obj;
    }

    public void ReleaseObject(GameObject obj)
    {
        obj.SetActive(false);
        obj.transform.SetParent(transform, false);
        released.Add(obj);
    }
}
