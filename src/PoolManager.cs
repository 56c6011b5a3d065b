/*
 * Scene-wide owner of three GameObjectPoolCtrl groups, Model, Effect and UI, all rooted under a
 * scene object named PoolManager. Init must run before the controllers are used, and Release
 * destroys them.
 */
using UnityEngine;

public class PoolManager : Singleton<PoolManager> {
    public const int GameObjectPoolSize=10;

    private Transform m_root = null;

    public GameObjectPoolCtrl ModelControler = null;       
    public GameObjectPoolCtrl EffectControler = null;
    public GameObjectPoolCtrl UIControler = null;

    public void Init()
    {
        GameObject obj = GameObject.Find("PoolManager");
        // Without that scene object, Init returns early and all three controllers stay null.
        if(obj ==null)
        {
            Debug.LogError("没有找到对象池GameObject");
            return;
        }

        m_root = obj.transform;

        // Existing controllers are kept, so calling Init again does not build duplicate roots.
        if (ModelControler == null)            
            ModelControler = new GameObjectPoolCtrl("Model", m_root);
            
        if (EffectControler == null)
            EffectControler = new GameObjectPoolCtrl("Effect", m_root);

        if (UIControler == null)
            UIControler = new GameObjectPoolCtrl("UI", m_root);

    }

    public void Release()
    {
        if(ModelControler!=null)
        {
            ModelControler.Destroy();
            // Setting the field to null lets a later Init create a fresh controller.
            ModelControler = null;
        }
        if (EffectControler != null)
        {
            EffectControler.Destroy();
            EffectControler = null;
        }
        if (UIControler != null)
        {
            UIControler.Destroy();
            UIControler = null;
        }
    }
 
}
