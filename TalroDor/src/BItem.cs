/*
 * Shows one BDItem as an icon taken from its BDItemInfo and a count label.
 */
using UnityEngine;
using UnityEngine.UI;
public class BItem : MonoBehaviour {

    public Image icon;
    public Image frame;
    public Text count;


    public BDItem item;

	void Awake () {
	
	}

    /// <summary>
    /// 显示物品，数量小于1时隐藏
    /// </summary>
    public void Show(BDItem _item)
    {
        gameObject.SetActive(true);
        if (_item != null)
        {
            item = _item;
            icon.sprite = item.Info.IconMod;
            count.text = item.count.ToString();

            // The object is activated first, then hidden again for counts below 1; a null item
            // leaves it active with its previous contents.
            if (_item.count < 1)
            {
                gameObject.SetActive(false);
            }
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
