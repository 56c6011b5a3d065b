/*
 * Builds a bar chart of valueList under a GridLayoutGroup, with one cloned CurueItem per value and
 * each bar's height equal to the value times times. Start fills 100 sample values and creates the
 * bars. Pressing U replaces the values with new samples and redraws the existing bars in place.
 * CreateItems adds bars and UpdateItems only restyles them, so the bars must be created before any
 * update.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


    public class CuruePanel : MonoBehaviour
    {
        public float times;
        public List<float> valueList = new List<float>();
        public Color barColor;
        public GridLayoutGroup grid;
        public GameObject itemObj;
        List<CurueItem> itemList = new List<CurueItem>();
        
        // Use this for initialization
        void Start()
        {
            for (int i = 0; i < 100; i++)
            {
                // Random.Range with int arguments excludes the maximum, so value i gets 1 to 9
                // added: bar 1 with times 2 is between 2 and 18 units tall.
                valueList.Add(i+Random.Range(1,10));
            }
            CreateItems(valueList);
        }



        void Update()
        {
            if (Input.GetKeyDown(KeyCode.U))
            {
            valueList.Clear();
                for (int i = 0; i < 100; i++)
                {
                // Here the added offset is only 0 or 1, so the bars form a nearly straight ramp.
                valueList.Add(i + Random.Range(0, 2));
                }
            UpdateItems(valueList);

            }
        }
        public void UpdateItems(List<float> _valueList)
        {
            valueList = _valueList;
            // No bars are added or removed here: a list of a different length leaves the chart as
            // it was, although valueList still takes the new list.
            if (itemList.Count != valueList.Count)
            {
                return;
            }

            for (int i = 0; i < itemList.Count; i++)
            {
                // Labels are one-based, so the first value is bar 1.
                itemList[i].Init(i + 1, valueList[i] * times,barColor);
            }
        }

        public void CreateItems(List<float> _valueList)
        {
            valueList = _valueList;
            for (int i = 0; i < valueList.Count; i++)
            {
                itemList.Add(CreateItem(i+1,valueList[i]));
            }

        }

        private CurueItem CreateItem(int _index, float _value)
        {
        // The template is kept inactive so that it never shows in the grid, and each clone is
        // switched on separately.
        if(itemObj.active)
            itemObj.SetActive(false);

            GameObject itemGo = Instantiate(itemObj);
            itemGo.SetActive(true);
            itemGo.transform.localScale = Vector3.one;
            // Passing false keeps the clone's local values, so the grid positions it instead of
            // its world position being preserved.
            itemGo.transform.SetParent(grid.transform, false);

            CurueItem item = itemGo.GetComponent<CurueItem>();

            item.Init(_index, _value * times,barColor);

            return item;
        }
    }
