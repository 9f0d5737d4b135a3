/*
 * Runs a bonus upgrade shop on PlayerPrefs. Each configured bonus name is tied to a scene element
 * "ShopElement_<name>", a prefab in Resources/RoadElements, and the PlayerPrefs keys "<name>" and
 * "<name>_level". StartShopBonuses must run before any purchase or refresh: it builds the
 * per-bonus records and wires the buy buttons. A purchase spends "money", stores the next value,
 * raises the level, and redraws level markers and price labels from those keys.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ShopControllerBonusesLlider : MonoBehaviour {

	/// <summary>
	/// Also acts as the initialized flag: Initialize_Awake only builds its lists while this is
	/// unset.
	/// </summary>
	GameObject goShopUI;
    Text textMoney;

    /// <summary>
    /// Each name must match a scene element suffix, a Resources prefab name and the PlayerPrefs key
    /// stem.
    /// </summary>
    public List<string> list_bonusesNames = new List<string>();

    [System.Serializable]
    public class BonusesButtonsParams
    {
        public string bonusName;
        public Text textPrice;
        public List<GameObject> list_levels;
        public OnBonusForShop thisItem_OnBonusForShop;
    }

    /// <summary>
    /// Initialize_Awake appends to this list, so entries set in the inspector stay ahead of the
    /// built ones.
    /// </summary>
    public List<BonusesButtonsParams> list_BonusesButtonsParams = new List<BonusesButtonsParams>();

    void Initialize_Awake()
    {
        if (!goShopUI)
        {

            goShopUI = (GameObject)Helpers.Find("PanelShopBonuses", typeof(GameObject));
            // Activating the panel first lets GameObject.Find below locate its child elements,
            // since that call only finds active objects.
            goShopUI.SetActive(true);

            textMoney = (Text)Helpers.Find("TextMoney_bonuses", typeof(Text));


            foreach (string currentName in list_bonusesNames)
            {
                BonusesButtonsParams currentBonus = new BonusesButtonsParams();

                currentBonus.bonusName = currentName;
            
            
                GameObject currentShopElement = GameObject.Find("ShopElement_" + currentName);


                currentBonus.list_levels = new List<GameObject>();



                // Children whose names contain "Level_" become level markers in hierarchy order. A
                // "ButtonBuy_" child supplies the price label from its "Text" child and gets a
                // click handler.
                foreach (Transform child in currentShopElement.transform)
                {
                    if (child.name.Contains("Level_"))
                    {
                        currentBonus.list_levels.Add(child.gameObject);
                    }
                    else if (child.name.Contains("ButtonBuy_"))
                    {
                        foreach (Transform childButton in child)
                        {
                            if (childButton.name == "Text")
                            {
                                currentBonus.textPrice = childButton.GetComponent<Text>();
                            }
                        }

                        InitializeButton(child.GetComponent<Button>());
                    }
                }

                GameObject currentBonusResourceGO = Resources.Load<GameObject>("RoadElements/" + currentName);
                currentBonus.thisItem_OnBonusForShop = currentBonusResourceGO.GetComponent<OnBonusForShop>();


                list_BonusesButtonsParams.Add(currentBonus);
            }

            
        }
    }

    public void AwakeStorePrices(OnBonusForShop _OnBonusForShop)
    {
        foreach (BonusesButtonsParams currentButtonParam in list_BonusesButtonsParams)
        {
            // Matches on the component's object name. The first matching record takes the passed
            // component in place of the one loaded from Resources.
            if (currentButtonParam.bonusName == _OnBonusForShop.name)
            {
                currentButtonParam.thisItem_OnBonusForShop = _OnBonusForShop;
                break;
            }
        }
    }

    void InitializeButton(Button _button)
    {
        _button.onClick.AddListener(delegate
        {
            // The button's parent is the shop element, so "ShopElement_Magnet" yields "Magnet".
            // With no underscore, IndexOf gives -1 and the whole name is used.
            string currentName = _button.gameObject.transform.parent.name;
            currentName = currentName.Substring(currentName.IndexOf("_") + 1);
            Buy(currentName);
        });
    }

	public void StartShopBonuses()
	{
		Initialize_Awake();
		goShopUI.SetActive(true);
		RefreshPanel();
	}


	void Buy(string name)
	{
        BonusesButtonsParams currentBonusButtonsParams = new BonusesButtonsParams();
        // There is no break here, so if names repeat, the last matching record is used.
        foreach (BonusesButtonsParams param in list_BonusesButtonsParams)
        {
            if (param.bonusName == name)
            {
                currentBonusButtonsParams = param;
            }
        }

        // A bonus never bought reads as level 0.
        int currentBonusLevelPlayerPrefs = PlayerPrefs.GetInt(name + "_level");

        if (currentBonusLevelPlayerPrefs < currentBonusButtonsParams.thisItem_OnBonusForShop.prices.Length)   //не максимальный уровень
        {
            if (currentBonusButtonsParams.thisItem_OnBonusForShop.prices[currentBonusLevelPlayerPrefs] <= PlayerPrefs.GetInt("money"))    //достаточно денег
            {
                PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") - currentBonusButtonsParams.thisItem_OnBonusForShop.prices[currentBonusLevelPlayerPrefs]);

                // The stored bonus value is replaced by valuesToAdd at the current level, not
                // added to. Example: level 0, prices {100, 250}, money 300 leaves money at 200 and
                // level at 1.
                PlayerPrefs.SetInt(currentBonusButtonsParams.bonusName, currentBonusButtonsParams.thisItem_OnBonusForShop.valuesToAdd[currentBonusLevelPlayerPrefs]);


                currentBonusLevelPlayerPrefs++;
                PlayerPrefs.SetInt(currentBonusButtonsParams.bonusName + "_level", currentBonusLevelPlayerPrefs);

                PlayerPrefs.Save();

                RefreshPanel();

            }
            else
            {
                currentBonusButtonsParams.textPrice.text = "No Money";
                // The string-based Invoke restores the price label after 3 seconds; it depends on
                // the method keeping this name.
                Invoke("RefreshPanel", 3f);
            }
        }
        else
        {
            RefreshPanel();
        }
	}

    void RefreshPanel()
    {
        textMoney.text = PlayerPrefs.GetInt("money").ToString();
       

        foreach (BonusesButtonsParams currentButtonParam in list_BonusesButtonsParams)
        {
            for (int i = 0; i < currentButtonParam.list_levels.Count; i++)
            {
                // Markers below the level are shown. At level 2 with four markers, markers 0 and 1
                // are on and 2 and 3 are off.
                if (i < PlayerPrefs.GetInt(currentButtonParam.bonusName + "_level"))
                {
                    currentButtonParam.list_levels[i].SetActive(true);
                }
                else
                {
                    currentButtonParam.list_levels[i].SetActive(false);
                }


                // The price label is rewritten inside the marker loop, so a bonus with no markers
                // keeps its old text. The maximum is judged by the marker count, and that level
                // indexes prices.
                if (PlayerPrefs.GetInt(currentButtonParam.bonusName + "_level") < currentButtonParam.list_levels.Count)
                {
                    currentButtonParam.textPrice.text = currentButtonParam.thisItem_OnBonusForShop.prices[PlayerPrefs.GetInt(currentButtonParam.bonusName + "_level")].ToString();
                }
                else
                {
                    currentButtonParam.textPrice.text = "Max";
                }
            }
        }
    }
    public void HideShop()
    {
        goShopUI.SetActive(false);
    }



}
