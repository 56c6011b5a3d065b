/*
 * At Start, the test flag chooses between showing the UI root and background, or showing only the
 * unit, so a level can be tried without the menus.
 */
using UnityEngine;

public class ZLevelEditor : MonoBehaviour
{
    public GameObject uiRoot;
    public GameObject uiBG;
    public GameObject unit;

    public bool test;

	void Start ()
    {
        uiRoot.SetActive(!test);
        uiBG.SetActive(!test);
        unit.SetActive(test);
    }
	
	void Update ()
    {
	}
}
