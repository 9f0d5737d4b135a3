/*
 * Spawns the Village prefab at a fixed position, plus a GoogleManager, only while the static
 * village reference is empty. The village is kept across scene loads, and this loader object
 * always destroys itself.
 */
using UnityEngine;
using UnityEngine.Video;

public class Preloader : MonoBehaviour
{
   public static GameObject village;

  void Awake()
    {

       if (!village)
        {
            village = Instantiate(Resources.Load<GameObject>("Village"));
            village.transform.position = new Vector3(-70.9f, 26.52f, 38.5f);
            DontDestroyOnLoad(village);
            Instantiate(Resources.Load<GameObject>("GoogleManager"));
        }
       Destroy(gameObject);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
