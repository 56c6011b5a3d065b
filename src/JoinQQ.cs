/*
 * Wires its button in Start so that each click calls Util.JionQQ.
 */
using UnityEngine;
using UnityEngine.UI;

public class JoinQQ : MonoBehaviour {
    public Button btn;

	// Use this for initialization
	void Start () {
        BtnEvent();
	}
	
    void BtnEvent()
    {
        btn.onClick.AddListener(() =>
        {
            Util.JionQQ();
        });

    }
}
