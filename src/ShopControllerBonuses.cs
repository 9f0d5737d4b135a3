/*
 * Runs the bonus upgrade shop. A row of bonus objects slides along x so that the selected one sits
 * at 0, and a buy button raises that bonus's level. StartShopBonuses shows the items, restores the
 * saved index and rebuilds their targets spaced by distanceBetween. Update eases each item toward
 * its target. Buying takes money from PlayerPrefs and stores the new level and the bonus value
 * under the item's name.
 */
using System.Collections.Generic; 
using UnityEngine;
using UnityEngine.UI;

public class ShopControllerBonuses : MonoBehaviour
{
    bool isShopActiveNow; 
     public List<GameObject> list_Bonuses = new List<GameObject>();
    public List<float> list_Positions = new List<float>();
    public float distanceBetween;
    [HideInInspector]
    public float startPositionScene;
    public float positionDamping = 4;
    /// <summary>
    /// Shared z, taken from the first item; every item eases toward it.
    /// </summary>
    float zPosition;
    Button buttonNext;
    Button buttonPrevious;
    GameObject gobuttonBuy;
    Button buttonBuy;
    GameObject goShopUI;

    Text textPrice;
    Text textMoney;
    string nameSelectedPerson;

    /// <summary>
    /// Index of the selected bonus, saved under sliderCounterBonus. Next and Previous keep it
    /// within 0 to Count-1.
    /// </summary>
    int sliderCounterBonus;
    private void Awake()
    {
        // Finds the UI by fixed names. GameObject.Find skips inactive objects, so these must be
        // active when Awake runs.
        buttonNext = GameObject.Find("ButtonNext_bonuses").GetComponent<Button>();
        buttonPrevious = GameObject.Find("ButtonPrev_bonuses").GetComponent<Button>();
        gobuttonBuy = GameObject.Find("ButtonBuy_bonuses");
        goShopUI = GameObject.Find("PanelShopBonuses"); 
        buttonBuy = gobuttonBuy.GetComponent<Button>();
        textPrice = GameObject.Find("TextPrice_bonuses").GetComponent<Text>();
        textMoney = GameObject.Find("TextMoney_bonuses").GetComponent<Text>();


        // Font sizes scale with screen width: 1080 px gives 30 for money and 43 for the price.
        textMoney.fontSize = Screen.width / 35;
        textPrice.fontSize = Screen.width / 25;
     }

	void Start()
    {
		HideShop();
        // The Next button calls Previous, which moves the row left and selects the following item;
        // the Previous button calls Next.
        buttonNext.onClick.AddListener(delegate { Previous(); });
        buttonPrevious.onClick.AddListener(delegate { Next(); });
        buttonBuy.onClick.AddListener(delegate { Buy(); });
    }

    public void StartShopBonuses()
    {
        goShopUI.SetActive(true);

		foreach (var item in list_Bonuses)
        {
			item.SetActive(true);
        }
        sliderCounterBonus = PlayerPrefs.GetInt("sliderCounterBonus");
        if (PlayerPrefs.GetInt("time") == 0)
        {
            // A stored 0 under the key time becomes 3.
            PlayerPrefs.SetInt("time", 3);
        }
        RefreshPriceText();
        // Example: with distanceBetween 5 and three items, the targets start at 0, 5 and 10. A
        // saved index of 1 then shifts them to -5, 0 and 5, which centres item 1.
        list_Positions.Clear();
        startPositionScene = 0;
		foreach (var item in list_Bonuses)
        {
            list_Positions.Add(startPositionScene);
            startPositionScene += distanceBetween;
            // Items are placed at their shop height at once; only x and z ease in later.
            item.transform.localPosition = new Vector3(item.transform.localPosition.x, item.GetComponent<OnBonusForShop>().YposInShop, item.transform.localPosition.z);
        }
        // Requires at least one bonus in the list.
        zPosition = list_Bonuses[0].transform.position.z;
	
        for (int cnt = 0; cnt < sliderCounterBonus; cnt++)
        { 
            for (int i = 0; i < list_Bonuses.Count; i++)
            {
                list_Positions[i] -= distanceBetween;
            } 
        }
        isShopActiveNow = true;
    }
     
	public void HideShop()
	{
        isShopActiveNow = false;
		foreach (var item in list_Bonuses)
		{
			item.SetActive(false);
		}
		goShopUI.SetActive(false);
	}

	void Update()
    {
		if (isShopActiveNow)
        {
            for (int i = 0; i < list_Bonuses.Count; i++)
            {
                Vector3 FinalPositions = list_Bonuses[i].transform.position;
                // Each frame the lerp moves positionDamping times deltaTime of the remaining gap,
                // so items approach the target without landing on it exactly; y is kept unchanged.
                FinalPositions = Vector3.Lerp(FinalPositions, new Vector3(list_Positions[i], list_Bonuses[i].transform.position.y, zPosition), positionDamping * Time.deltaTime);
                list_Bonuses[i].transform.position = new Vector3(FinalPositions.x, list_Bonuses[i].transform.position.y, FinalPositions.z);
            }
        }
    }


    void Next()
    {
        Debug.Log(sliderCounterBonus);
        // Stops at index 0. Each step moves every target right by distanceBetween and saves the
        // index.
        if (sliderCounterBonus >= 1)
        {
            Debug.Log("Message");
            sliderCounterBonus--;
            PlayerPrefs.SetInt("sliderCounterBonus", sliderCounterBonus); 
            for (int i = 0; i < list_Bonuses.Count; i++)
            {
                list_Positions[i] += distanceBetween;
            }  
            RefreshPriceText();
        }
    }
    void Previous()
    {
        Debug.Log(sliderCounterBonus); 
        // Stops at the last item; each step moves every target left.
        if (sliderCounterBonus < list_Bonuses.Count - 1)
        {
            sliderCounterBonus++;
            PlayerPrefs.SetInt("sliderCounterBonus", sliderCounterBonus);
            for (int i = 0; i < list_Bonuses.Count; i++)
            {
                list_Positions[i] -= distanceBetween;
            }
        RefreshPriceText();
        }
    }

    void RefreshPriceText()
    {
        textMoney.text = PlayerPrefs.GetInt("money").ToString();
        // The level is stored under the item name plus _level and is 0 if never bought, so the
        // first offer shown is prices[1]. Example: with four prices and level 3, 3 + 1 is not
        // below 4, so Max Level shows and the buy button hides.
        int index = PlayerPrefs.GetInt(list_Bonuses[sliderCounterBonus].name + "_level"); 
        if (index + 1 < list_Bonuses[sliderCounterBonus].GetComponent<OnBonusForShop>().prices.Length)
        {
            if (English())
            {
                textPrice.text = "Level " + (index + 1).ToString() + "\nPrice: " + list_Bonuses[sliderCounterBonus].GetComponent<OnBonusForShop>().prices[index + 1].ToString();
            }
            else
            {
                textPrice.text = "Level " + (index + 1).ToString() + "\nPrice: " + list_Bonuses[sliderCounterBonus].GetComponent<OnBonusForShop>().prices[index + 1].ToString();
            }
            gobuttonBuy.SetActive(true);
        }
        else
        {
            if (English())
            {
                textPrice.text = "Max Level!";
            }
            else
            {
                textPrice.text = "Max Level!";
            }
            gobuttonBuy.SetActive(false);
        }
    }

    /// <summary>
    /// Checks the level bound again, then, if money covers prices[level+1], deducts it. It stores
    /// the new level, writes valuesToAdd at that level under the item's bare name, and saves
    /// PlayerPrefs at once.
    /// </summary>
    void Buy()
    {
        int index = PlayerPrefs.GetInt(list_Bonuses[sliderCounterBonus].name + "_level");
        if (index + 1 < list_Bonuses[sliderCounterBonus].GetComponent<OnBonusForShop>().prices.Length)
        {
            int currentMoney = PlayerPrefs.GetInt("money");

            if (currentMoney >= list_Bonuses[sliderCounterBonus].GetComponent<OnBonusForShop>().prices[index + 1])
            {
                index += 1;

                PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") - list_Bonuses[sliderCounterBonus].GetComponent<OnBonusForShop>().prices[index]);
                PlayerPrefs.SetInt(list_Bonuses[sliderCounterBonus].name + "_level", index);
                PlayerPrefs.SetInt(list_Bonuses[sliderCounterBonus].name, list_Bonuses[sliderCounterBonus].GetComponent<OnBonusForShop>().valuesToAdd[index]);
                PlayerPrefs.Save();
                RefreshPriceText();
            }
            else
            {
                if (English())
                {
                    textPrice.text = "Not Enough Money!";
                }
                else
                {
                    textPrice.text = "Not Enough Money!";
                }
                // After 3 seconds DefaultText replaces the warning with the price text.
                Invoke("DefaultText", 3.0f);

            }
        }
        else
        {
            RefreshPriceText();
        }
    }
    void DefaultText()
    {
        RefreshPriceText();
    }
    /// <summary>
    /// True only when the PlayerPrefs value english is exactly 1.
    /// </summary>
    bool English()
    {
        if (PlayerPrefs.GetInt("english") == 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
