/*
 * The player's fireball, acting on triggers: on touching anything tagged E_Enemy, it either costs
 * the boss one HP or calls Death1 on the first listed enemy kind it finds. Then it goes back to
 * its pool. Checks run in a fixed order, so only one enemy component is ever acted on per hit.
 */
using UnityEngine;
using Rooster;

/// <summary>
/// The player's fireball: knocks off the enemy it hits, or takes one HP from the boss.
/// </summary>
public class BulletMario : BaseBullet
{
	public override void OnTriggerEnter2D (Collider2D col)
	{
		if (col.CompareTag ("E_Enemy")) {
			if (col.GetComponent (typeof(E_Boss))) {
				col.GetComponent<E_Boss> ().UpdateHP ();
			} else if (col.GetComponent (typeof(E_Nam))) {
				col.GetComponent<E_Nam> ().Death1 ();
			} else if (col.GetComponent (typeof(E_Nhim))) {
				col.GetComponent<E_Nhim> ().Death1 ();
			} else if (col.GetComponent (typeof(E_Ech))) {
				col.GetComponent<E_Ech> ().Death1 ();
			} else if (col.GetComponent (typeof(E_Rua))) {
				col.GetComponent<E_Rua> ().Death1 ();
			} else if (col.GetComponent (typeof(E_RuaNemRiu))) {
				col.GetComponent<E_RuaNemRiu> ().Death1 ();
			} else if (col.GetComponent (typeof(E_Ca))) {
				col.GetComponent<E_Ca> ().Death1 ();
			} else if (col.GetComponent (typeof(E_Tree))) {
				col.GetComponent<E_Tree> ().Death1 ();
			} else if (col.GetComponent (typeof(E_MatTroi))) {
				col.GetComponent<E_MatTroi> ().Death1 ();
			}
			// This runs for every E_Enemy hit. So a fireball meeting a cannon shot, which is
			// tagged E_Enemy but carries none of the listed components, is used up while the shot
			// flies on.
			PoolUtils.Despawn (trans);
		}
	}
}
