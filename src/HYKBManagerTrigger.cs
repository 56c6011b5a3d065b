/*
 * Starts HYKBManager's network, install and update checks from Start.
 */
using UnityEngine;

public class HYKBManagerTrigger : MonoBehaviour
{
    private void Start()
    {
        Singleton<HYKBManager>.Instance.Init();
    }
}
