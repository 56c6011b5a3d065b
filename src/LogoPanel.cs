/*
 * Waits logoDurTime seconds after Start, then loads the scene named NextScene.
 */
using UnityEngine;


public class LogoPanel : MonoBehaviour
{
    public float logoDurTime;

    public string NextScene;
    void Start()
    {
        // Invoke calls the method by its name string, so renaming LoadGameScene breaks this call.
        Invoke("LoadGameScene", logoDurTime);
    }

    private void LoadGameScene()
    {
        Application.LoadLevel(NextScene);
    }
}
