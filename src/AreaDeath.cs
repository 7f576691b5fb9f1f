/*
 * When a 2D collider enters this object's trigger, an E_Enemy-tagged collider is checked against a
 * fixed list of component types in order, and the first match has its death method called; a
 * Player-tagged collider kills the player through the Mario singleton.
 */
using UnityEngine;
using Rooster;

public class AreaDeath : MonoBase
{
    public override void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("E_Enemy"))
        {
            // Only the first matching component is killed, and an E_Enemy with none of these
            // components is left untouched.
            if (col.GetComponent(typeof(E_Nam)))
            {
                col.GetComponent<E_Nam>().Death2();
            }
            else
            if (col.GetComponent(typeof(E_Ech)))
            {
                col.GetComponent<E_Ech>().Death2();
            }
            else
            if (col.GetComponent(typeof(E_Nhim)))
            {
                col.GetComponent<E_Nhim>().Death2();
            }
            else
            if (col.GetComponent(typeof(E_Rua)))
            {
                col.GetComponent<E_Rua>().Death2();
            }
            else
            if (col.GetComponent(typeof(E_RuaNemRiu)))
            {
                col.GetComponent<E_RuaNemRiu>().Death2();
            }
            else
            if (col.GetComponent(typeof(E_Boss)))
            {
                col.GetComponent<E_Boss>().Death();
            }

        }
        else if (col.CompareTag("Player")) 
		{
			Mario.Instance.marioPlayer.Death();
		}
    }
}
