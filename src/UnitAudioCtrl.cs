/*
 * Every rate seconds, shows or hides unitAudioObj to match the sound manager's SoundOpen flag, so
 * a change to the sound setting reaches units within about that interval.
 */
using UnityEngine;

public class UnitAudioCtrl : MonoBehaviour
{
    public float rate = 2f;
    public GameObject unitAudioObj;
    private float durTime;

    void LateUpdate()
    {
        // The first update happens only after rate seconds have built up, and the frame that runs
        // it does not add time.
        if (durTime < rate)
        {
            durTime += Time.deltaTime;
        }
        else
        {
            durTime = 0;
            UpdateAudio();
        }
    }

    private void UpdateAudio()
    {
        if (null == unitAudioObj)
        {
            return;
        }

        unitAudioObj.SetActive(Singleton<SoundManager>.Instance.SoundOpen);
    }
}
