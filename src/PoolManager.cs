/*
 * Keeps a list of copies of the objPool prefab, created inactive in Awake, and places them at a
 * spawn position: GetObjPool reactivates a free copy, while RequestObjPool always adds a new one.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolManager : MonoBehaviour
{
    public GameObject objPool;
    List<GameObject> listObjPools;
    int size = 10;

    void Awake()
    {
        listObjPools = new List<GameObject>();
        for (int i = 0; i < size; i++)
        {

            GameObject objPoolRef = Instantiate(objPool, Vector3.zero, Quaternion.identity);
            objPoolRef.SetActive(false);
            listObjPools.Add(objPoolRef);
        }
    }

    public GameObject RequestObjPool(Vector3 posSpawn)
    {
        size++;
        GameObject objPoolRef = Instantiate(objPool, Vector3.zero, Quaternion.identity);
        listObjPools.Add(objPoolRef);
        objPoolRef.transform.position = posSpawn;
        return objPoolRef;
    }


    public GameObject GetObjPool(Vector3 posSpawn)
    {
        foreach (var item in listObjPools)
        {
            // An inactive copy counts as free, and the first one in list order is reused.
            if(item.activeSelf == false)
            {
                item.SetActive(true);
                item.transform.position = posSpawn;
                return item;
            }
        }
        // Null when every copy is active, such as all ten from Awake.
        return null;
    }
}
