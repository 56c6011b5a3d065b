/*
 * Stores inactive GameObjects of one kind for reuse, up to Size entries, under a root Transform
 * that is created on first need beneath the parent given at construction. Recycle parks objects,
 * Get hands them back first-in first-out, and Release destroys the stored objects and the root.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameObjectPool 
{
    public string Name
    {
        get
        {
            return m_name;
        }
    }
    public int Size
    {
        get
        {
            return m_size;
        }

        set
        {
            m_size = value;
        }
    }

    private string m_name;
    /// <summary>
    /// Capacity defaults to PoolManager.GameObjectPoolSize (10) and can be changed through Size.
    /// </summary>
    private int m_size = PoolManager.GameObjectPoolSize;
    private GameObjectPoolCtrl m_poolCtrl;
    private List<GameObject> m_GameObjectList = new List<GameObject>();

    private Transform m_root = null;

    private Transform Root
    {
        get
        {
            // The root is made lazily on first access, parented to m_rootParent and named after
            // the pool.
            if(null == m_root)
            {
                m_root = (new GameObject()).GetComponent<Transform>();
                m_root.SetParent(m_rootParent);

                m_root.localPosition = Vector3.zero;
                m_root.name = m_name ;
            }
            return m_root;
        }
        set
        {
            m_root = value;
        }
    }

    private Transform m_rootParent=null;




    public GameObjectPool(string name,GameObjectPoolCtrl ctrl,Transform parent)
    {
        // An empty or null name leaves the name, controller and parent unset.
        if (string.IsNullOrEmpty(name))
            return;

        m_name = name;  
        m_poolCtrl = ctrl;
        m_rootParent = parent;
    }

    public void Recycle(GameObject gameObject)
    {
        if (null == gameObject)
            return;

        // A full pool destroys the incoming object instead of storing it; with Size 10 and ten
        // objects stored, the eleventh is destroyed.
        if (m_GameObjectList.Count >= Size)
        {
            GameObject.Destroy(gameObject);
            return;
        }

        gameObject.SetActive(false);
        // Passing false keeps the object's local position, rotation and scale, now relative to
        // Root, rather than its world pose.
        gameObject.transform.SetParent(Root, false);
        m_GameObjectList.Add(gameObject);
    }

    public GameObject Get()
    {
        if (m_GameObjectList.Count > 0)
        {
            // The oldest entry is taken. An entry destroyed while pooled compares equal to null in
            // Unity, so it is returned as null without being activated.
            GameObject obj = m_GameObjectList[0];
            m_GameObjectList.RemoveAt(0);
            if(null != obj)
            {
                obj.SetActive(true);
            }
            return obj;
        }

        // An empty pool returns null, so callers must create a new instance themselves.
        return null;
    }


    public void Release()
    {
        if(null!=m_GameObjectList)
        {
            int count = m_GameObjectList.Count;
            for(int i = 0;i < count;i++)
            {
                GameObject.Destroy(m_GameObjectList[i]);
            }
            m_GameObjectList.Clear();

            if(null !=Root)
            {
                if(null!=Root.gameObject)
                    GameObject.Destroy(Root.gameObject);

                Root = null;
            }

        }
    }





}
