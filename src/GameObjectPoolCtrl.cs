/*
 * Groups named GameObjectPool instances under one root Transform. Pools are created on first
 * request by name and can be released one at a time or all at once. Destroy releases every pool
 * before removing the root object.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameObjectPoolCtrl 
{
    private string m_name;
    Dictionary<string, GameObjectPool> m_poolDic = new Dictionary<string, GameObjectPool>();
    private Transform m_root = null;
    ///层级中的父对象
    public GameObjectPoolCtrl(string name, Transform parent)
    {
        m_name = name;

        // m_root is always null at this point in the constructor, so the root object is always
        // created and parented.
        if(null == m_root)
        {
            m_root = (new GameObject()).GetComponent<Transform>();
            m_root.SetParent(parent);
            m_root.localPosition = Vector3.zero; 
        }

        m_root.name = m_name;
    }
   
    public void Destroy()
    {
        ReleaseAll();
        if(m_root !=null)
        {
            GameObject.DestroyObject(m_root.gameObject);
            m_root = null;
        }
    }

    public GameObjectPool GetPool(string name)
    {
        // A null or empty name returns null; otherwise the existing pool for the name is returned,
        // or a new one is created under m_root.
        if (string.IsNullOrEmpty(name))
            return null;

        GameObjectPool pool;
        if (m_poolDic.ContainsKey(name))
        {
            if(m_poolDic[name]!=null)
            {
                return m_poolDic[name];
            }
            else
            {
                pool = new GameObjectPool(name,this,m_root);
                m_poolDic.Add(name, pool);
                m_poolDic[name] = pool;
                return pool;
            }

        }
        else
        {
            pool = new GameObjectPool(name, this,m_root);
            m_poolDic.Add(name, pool);
            return pool;
        }
    }

    public void ReleasePool(GameObjectPool pool)
    {
        if (pool == null)
            return;

        // This only empties the pool; its dictionary entry stays, so GetPool with its name still
        // returns this same instance.
        pool.Release();
    }

    public void ReleasePool(string resource)
    {
        if (string.IsNullOrEmpty(resource))
            return;

        if(m_poolDic.ContainsKey(resource))
        {
            if (m_poolDic[resource] == null)
                return;

            // Unlike the overload that takes a pool, this one also drops the entry, so the next
            // GetPool builds a fresh pool.
            m_poolDic[resource].Release();
            m_poolDic.Remove(resource);
        }
    }

    public void ReleaseAll()
    {
        foreach (KeyValuePair<string, GameObjectPool> kv in m_poolDic)
        {
            if (kv.Value != null)
            {
                kv.Value.Release();
            }
        }
        // After clearing, GetPool creates new pools on demand.
        m_poolDic.Clear();
    }
}
