/*
 * Attaches SDK components as children of its persistent object, chosen by inspector flags that are
 * read once in Start. Each enabled flag creates a named GameObject with the matching component.
 * SdkData loads the shared id asset lazily on first access.
 */
using GoogleAdMobAds;
using UnityEngine;

public class SDKManager : Singleton<SDKManager>
{
    public bool Admob;

    /// <summary>
    /// Only logged here when Admob is on; no other code shown reads it.
    /// </summary>
    public bool AdmobTest;

    public bool Gad;

    public bool Umeng;

    public bool UnityAds;
    public bool Yomob;

    private SDKData sdkData;

    public SDKData SdkData
    {
        get
        {
            // Cached after the first successful load. If the asset is missing, the result is null
            // and every access tries to load it again.
            if (null == sdkData) sdkData = Resources.Load<SDKData>("SDKData");
            return sdkData;
        }
    }

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        InitSdk();
    }

    private void InitSdk()
    {
        // Each block is independent, so any mix of SDKs can be enabled; clearing a flag after
        // Start has no effect.
        if (Admob)
        {
            var admobSdk = new GameObject();
            admobSdk.name = "AdmobSDK";
            admobSdk.AddComponent<AdmobSDK>();
            Debug.Log("admobtest" + AdmobTest);
            SetParent(admobSdk);
        }

        if (UnityAds)
        {
            var unityAdSdk = new GameObject();
            unityAdSdk.name = "UnityAdsSDK";
            unityAdSdk.AddComponent<UnityAdsSDK>();
            SetParent(unityAdSdk);
        }

        if (Gad)
        {
            var gadSdk = new GameObject();
            gadSdk.name = "GadSDK";
            gadSdk.AddComponent<GadSDK>();
            SetParent(gadSdk);
        }

        if (Umeng)
        {
            var umSdk = new GameObject();
            umSdk.name = "UMengSDK";
            umSdk.AddComponent<UmengSDK>();
            SetParent(umSdk);
        }

        if (Yomob)
        {
            var ymSdk = new GameObject();
            ymSdk.name = "YMSDK";
            ymSdk.AddComponent<YMSDK>();
            SetParent(ymSdk);
        }
    }

    private void SetParent(GameObject obj)
    {
        // Parenting under this object keeps each SDK object across scene loads, because Awake
        // marks this object DontDestroyOnLoad.
        obj.transform.SetParent(transform);
    }
}
