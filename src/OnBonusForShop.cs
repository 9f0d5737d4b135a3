/*
 * Shop data; Scenes always gives prices and valuesToAdd equal lengths.
 */
using UnityEngine;

public class OnBonusForShop : MonoBehaviour
{
	public float YposInShop;
	public int[] prices;
	public int[] valuesToAdd;
}
