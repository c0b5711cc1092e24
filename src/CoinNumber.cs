/*
 * Shows a positive integer as a row of digit sprites, using one child object per digit. Children
 * are cloned from Model only when there are too few, and existing children are reused. Digits are
 * placed least significant first at multiples of split.
 */
using UnityEngine;

public class CoinNumber : MonoBehaviour
{
    public GameObject Model;
    /// <summary>
    /// 显示数字
    /// </summary>
    /// <param name="num"></param>
    /// <param name="split"></param>
    /// <returns></returns>
    public int showNum(int num,Vector3 split)
    {
        // Zero or a negative value returns 0 without hiding the digits that are already shown.
        if (num <= 0) return 0;
        clear();

        int len = num.ToString().Length;
        int childN = this.transform.childCount;
        // Only the shortfall is cloned; for example, 4 digits with 2 existing children adds 2
        // clones.
        for (int i = 0; i < len-childN; i++)
        {
            if (Model != null)
            {
                GameObject go = GameObject.Instantiate(Model) as GameObject;
                go.transform.parent = this.transform;
                go.SetActive(false);
            }
        }


        GameObject numObj = null;
        int index = 0;
        // For 305 this writes digit 5 at offset 0, digit 0 at split and digit 3 at 2*split, and
        // returns 3.
        while (num != 0)
        {
            
            int single = num % 10;
            numObj = this.transform.GetChild(index).gameObject;
            if (numObj != null)
            {
                numObj.transform.localPosition = index * split;
                numObj.name = "Num_" + index.ToString(); ;              
                numObj.GetComponent<SpriteRenderer>().sprite = ScoreNumSprites.Instance.GetSpriteByNum(single);
                // Inside the loop num is still nonzero, so every digit written here is made
                // visible.
                numObj.SetActive(num != 0);
            }
            num  /= 10;
            index++;
        }
        return index;
    }

    void OnDisable()
    {
        clear();
    }

    /// <summary>
    /// Children are hidden rather than destroyed, so later showNum calls can reuse them.
    /// </summary>
    void clear()
    {
        int childN = this.transform.childCount;
        for (int i = 0; i < childN; i++ )
        {
            this.transform.GetChild(i).gameObject.SetActive(false);
        }
    }
}
