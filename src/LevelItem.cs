/*
 * One level button in the level grid. Init decides from GameCtrl's saved max level whether the
 * level is unlocked, then shows its number and up to three saved stars or a lock. A click on an
 * unlocked item loads the level and shows the play panel through the load callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelItem : MonoBehaviour
{
    public int levelId;
    public Button button;
    public Transform starRoot;
    public Text levelText;
    public GameObject[] stars;
    public GameObject lockObj;

    private int star;
    private bool isOpen;

    void Start()
    {
        BtnEvent();

    }

    private void BtnEvent()
    {
        button.onClick.AddListener(delegate
        {
            Singleton<SoundManager>.Instance.PlayAudio("button", false, 1f);
            // Locked items still play the click sound but do nothing else.
            if (!isOpen)
            {
                return;
            }


            Singleton<GameCtrl>.Instance.LoadLevel(levelId, delegate
            {
                Singleton<GameCtrl>.Instance.ShowPlayPanel();
            });
        });
    }

    private int curLevelId = 1;
    private void Test()
    {
        Singleton<GameCtrl>.Instance.LoadLevel(curLevelId, delegate
        {
            Singleton<GameCtrl>.Instance.ShowPlayPanel();
        });


        if (curLevelId < 31)
        {
            curLevelId++;

            Invoke("Test", 3f);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init(int id)
    {
        levelId = id;

        // Levels up to and including CurMaxLevelId are playable.
        if (levelId <= GameCtrl.Instance.CurMaxLevelId)
        {
            star = GameCtrl.Instance.GetLevelStar(levelId);
            levelText.text = levelId.ToString();
            starRoot.gameObject.SetActive(true);
            lockObj.SetActive(false);
            isOpen = true;

            // Lights the first `star` of three star objects, e.g. 2 stars turns on stars[0] and
            // stars[1] and turns off stars[2].
            for (int i = 0; i != 3; ++i)
            {
                if (i < star)
                {
                    stars[i].SetActive(true);
                }
                else
                {
                    stars[i].SetActive(false);
                }
            }
        }
        else
        {
            // A locked item hides its stars and number and shows the lock.
            starRoot.gameObject.SetActive(false);
            lockObj.SetActive(true);
            levelText.text = "";
            isOpen = false;
        }
    }
}
