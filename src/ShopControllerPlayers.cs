/*
 * Holds the player models; each Awake overwrites instance, so the latest woken one wins.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopControllerPlayers : MonoBehaviour
{
	public static ShopControllerPlayers instance;
	public List<GameObject> list_Players = new List<GameObject>();
	public int sliderCounter;

	void Awake()
	{
		instance = this;
	}
}
