/*
 * Turns the head's trigger contact with a block into that block's Action. Only colliders tagged
 * I_Item or I_Hidden count, and the first matching block component in a fixed order gets the call.
 * Anything else with those tags, such as a coin tagged I_Item, is passed over.
 */
using UnityEngine;
using Rooster;

/// <summary>
/// The character's head: hits the block above it, hidden blocks included.
/// </summary>
public class MarioHead : MonoBase
{
	public override void OnTriggerEnter2D (Collider2D col)
	{
		if (col.CompareTag ("I_Item") || col.CompareTag ("I_Hidden")) {
			// The order only matters for an object carrying more than one of these components: the
			// earlier check wins, and at most one Action runs per contact.
			if (col.GetComponent (typeof(I_Brick))) {
				col.GetComponent<I_Brick> ().Action ();
			} else if (col.GetComponent (typeof(I_BrickCoin))) {
				col.GetComponent<I_BrickCoin> ().Action ();
			} else if (col.GetComponent (typeof(I_BrickMushroom))) {
				col.GetComponent<I_BrickMushroom> ().Action ();
			} else if (col.GetComponent (typeof(I_BrickStar))) {
				col.GetComponent<I_BrickStar> ().Action ();
			} else if (col.GetComponent (typeof(I_BrickTree))) {
				col.GetComponent<I_BrickTree> ().Action ();
			} else if (col.GetComponent (typeof(I_Coin))) {
				col.GetComponent<I_Coin> ().Action ();
			} else if (col.GetComponent (typeof(I_CoinMushroom))) {
				col.GetComponent<I_CoinMushroom> ().Action ();
			} else if (col.GetComponent (typeof(I_CoinStar))) {
				col.GetComponent<I_CoinStar> ().Action ();
			} else if (col.GetComponent (typeof(I_HiddenCoin))) {
				col.GetComponent<I_HiddenCoin> ().Action ();
			} else if (col.GetComponent (typeof(I_HiddenMushroom))) {
				col.GetComponent<I_HiddenMushroom> ().Action ();
			} else if (col.GetComponent (typeof(I_HiddenStar))) {
				col.GetComponent<I_HiddenStar> ().Action ();
			}
		}
	}
}
