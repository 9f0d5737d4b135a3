/*
 * Lets the player recolour parts of the character currently shown in the shop and stores those
 * colours per character. Awake finds the UI objects by name and wires three buttons that only set
 * which part name is recoloured. Start, which Unity runs after Awake, makes each picker change
 * recolour the character at the shop slider's index. ApplyColor writes the picked colour to one
 * child's materials and saves its RGBA to PlayerPrefs. ApplyStartColor reads those keys back and
 * first seeds per-character defaults when none are stored.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ColorWorker : MonoBehaviour
{
    GameObject panelColor = null;
    /// <summary>
    /// Substring matched against child names. The button listeners and ApplyColor share it, and
    /// ApplyColor reads it only after the frame ends.
    /// </summary>
    string objectToChange = "body";
    Button buttonBody;
    Button buttonHead;
    Button buttonBack;

    ColorPicker colorPicker;

    Vector3 mpos;

    void Awake()
    {
        panelColor = Helpers.Find("PanelColorChanger");
        buttonBody = (Button)Helpers.Find("ButtonBody", typeof(Button));
        buttonHead = (Button)Helpers.Find("ButtonHead", typeof(Button));
        buttonBack = (Button)Helpers.Find("ButtonBack", typeof(Button));
        buttonBody.onClick.AddListener(() =>
        {

            objectToChange = "body";

        });
        buttonHead.onClick.AddListener(() =>
        {

            objectToChange = "hair";

        });
        buttonBack.onClick.AddListener(() =>
        {

            objectToChange = "tail";

        });
        // Start adds its listener to this, so this lookup must have succeeded first.
        colorPicker = (ColorPicker)Helpers.Find("Picker 2.0", typeof(ColorPicker));

    }
    void Start()
    {
       
        colorPicker.onValueChanged.AddListener(color =>
        {

		// The lambda ignores its color argument, because ApplyColor reads CurrentColor again at
		// the end of the frame.
		DefineAndApplyColor(ShopControllerPlayers.instance.list_Players[ShopControllerPlayers.instance.sliderCounter].transform); 

        });

    }
    void Update ()
    {
        if (Input.GetMouseButtonDown(2))
        {
        }
    }

    public void DefineAndApplyColor(Transform _player)
    {
        StartCoroutine(ApplyColor(_player));
    }
    IEnumerator ApplyColor(Transform _player)
    {
        // Both CurrentColor and objectToChange are read here, after the frame ends, not when
        // DefineAndApplyColor was called.
        yield return new WaitForEndOfFrame();

        Color color = colorPicker.CurrentColor;

        foreach (Transform child in _player)
        {
            // This loop covers only direct children. Because of Contains, "hair" also matches a
            // name such as "hair_long". The break below means only the first match, in child
            // order, is changed.
            if (child.name.Contains(objectToChange))
            {
                SkinnedMeshRenderer smr = child.GetComponent<SkinnedMeshRenderer>();
                // Every material slot is switched to the Standard shader, so that the _Color
                // property is there to set.
                foreach (Material mat in smr.materials)
                {
                    mat.shader = Shader.Find("Standard");
                    mat.SetColor("_Color", new Color(color.r, color.g, color.b, color.a));
                }

                // Keys are player name, part and channel joined with no separator. For player1's
                // hair the key is "player1hair_r". ApplyStartColor reads this same format.
                PlayerPrefs.SetFloat(_player.name + objectToChange + "_r", color.r);
                PlayerPrefs.SetFloat(_player.name + objectToChange + "_g", color.g);
                PlayerPrefs.SetFloat(_player.name + objectToChange + "_b", color.b);
                PlayerPrefs.SetFloat(_player.name + objectToChange + "_a", color.a); 

                break;
            }
        }

    }
    /// <summary>
    /// Takes the part name as a parameter and does not use objectToChange, so it can restore any
    /// part without changing the buttons' selection.
    /// </summary>
    public void ApplyStartColor(Transform _player, string _objectToChange)
    {
        foreach (Transform child in _player)
        {
            if (child.name.Contains(_objectToChange))
            {
                SkinnedMeshRenderer smr = child.GetComponent<SkinnedMeshRenderer>();
                smr.material.shader = Shader.Find("Standard");

                // PlayerPrefs.GetFloat returns 0 for a missing key, so a branch is taken when
                // nothing is stored and also when the saved red is exactly 0. Each branch stores
                // defaults for the parts of the character that have no saved colour yet.
                if (_player.name == "player0" && PlayerPrefs.GetFloat(_player.name + _objectToChange + "_r") == 0)
                {
                    // Seeds all three parts at once, whichever part triggered the branch. If the
                    // branch was entered because red was saved as exactly 0, StoreDefaultColor
                    // sees the key and keeps that saved colour.
                    StoreDefaultColor(_player.name, "hair",         1f          ,  0     , .6f     , 1f);
                    StoreDefaultColor(_player.name, "tail",         1f          ,  0     , .6f     , 1f);
                    // Color32 converts to floats by dividing by 255: 248, 185 and 207 become about
                    // 0.973, 0.725 and 0.812. The next line replaces the alpha with 1.
                    Color color = new Color32(248, 185, 207, 255);
                    StoreDefaultColor(_player.name, "body",          color.r    ,  color.g, color.b , 1f);
                }
                else if (_player.name == "player1" && PlayerPrefs.GetFloat(_player.name + _objectToChange + "_r") == 0)
                {
                    StoreDefaultColor(_player.name, "hair",         0.035294f   ,  0        , 0.466666f , 1f);
                    StoreDefaultColor(_player.name, "tail",         0.035294f   ,  0        , 0.466666f , 1f);
                    
                    StoreDefaultColor(_player.name, "body",         0           ,  0        , 0.1764f   , 1f);
                }
                else if (_player.name == "player2" && PlayerPrefs.GetFloat(_player.name + _objectToChange + "_r") == 0)
                {
                    StoreDefaultColor(_player.name, "hair",         0.831f       ,  0.666f , 0.125f     , 1f);
                    StoreDefaultColor(_player.name, "tail",         0.831f       ,  0.666f , 0.125f     , 1f);

                    StoreDefaultColor(_player.name, "body",         0.980f       ,  0.682f , 0.333f     , 1f);
                }
                else if (_player.name == "player3" && PlayerPrefs.GetFloat(_player.name + _objectToChange + "_r") == 0)
                {
                    StoreDefaultColor(_player.name, "hair",         0.329f       ,  0.121f , 0.427f     , 1f);
                    StoreDefaultColor(_player.name, "tail",         0.329f       ,  0.121f , 0.427f     , 1f);

                    StoreDefaultColor(_player.name, "body",         0.56f       ,  0.564f , 0.564f     , 1f);
                }
                else if (_player.name == "player4" && PlayerPrefs.GetFloat(_player.name + _objectToChange + "_r") == 0)
                {
                    StoreDefaultColor(_player.name, "hair",         0.109f       ,  0.16f , 0.53f     , 1f);
                    StoreDefaultColor(_player.name, "tail",         0.109f       ,  0.16f , 0.53f     , 1f);

                    StoreDefaultColor(_player.name, "body",          0.039f       ,  0.039f , 0.289f     , 1f);
                }
                else if (_player.name == "player5" && PlayerPrefs.GetFloat(_player.name + _objectToChange + "_r") == 0)
                {
                    StoreDefaultColor(_player.name, "hair",         0.011f       ,  0.313f , 0.666f     , 1f);
                    StoreDefaultColor(_player.name, "tail",         0.011f       ,  0.313f , 0.666f     , 1f);

                    StoreDefaultColor(_player.name, "body",         0.152f       ,  0.407f , 0.721f     , 1f);
                }

                    // For a name other than player0 to player5 with nothing saved, no defaults are
                    // written, and all four reads return 0, giving transparent black.
                    foreach (Material mat in smr.materials)
                {
                  
                    mat.SetColor("_Color",
                     new Color(PlayerPrefs.GetFloat(_player.name + _objectToChange + "_r"), 
                     PlayerPrefs.GetFloat(_player.name + _objectToChange + "_g"), 
                     PlayerPrefs.GetFloat(_player.name + _objectToChange + "_b"), 
                     PlayerPrefs.GetFloat(_player.name + _objectToChange + "_a")));
                }
                break;
            }
        }
    }
    /// <summary>
    /// Writes all four channel keys, unless a colour is already saved for the part.
    /// </summary>
    void StoreDefaultColor(string playerName, string _objectToChange, float r, float g, float b, float a)
    {
        // Only the red key is checked, so green, blue and alpha are written or skipped together
        // with it.
        if (PlayerPrefs.HasKey(playerName + _objectToChange + "_r"))
            return;
        PlayerPrefs.SetFloat(playerName + _objectToChange + "_r", r);
        PlayerPrefs.SetFloat(playerName + _objectToChange + "_g", g);
        PlayerPrefs.SetFloat(playerName + _objectToChange + "_b", b);
        PlayerPrefs.SetFloat(playerName + _objectToChange + "_a", a);
    }
}
