/*
 * Trigger that freezes the linked tree's path tween while a MarioLeg collider is inside and
 * resumes it when that collider leaves.
 */
using Rooster;
using UnityEngine;

public class E_TreeParent : MonoBase {

    public E_Tree tree;
    public override void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("MarioLeg"))
        {
            tree.Pause();
        }
    }

    public override void OnTriggerExit2D(Collider2D col)
    {
        if (col.CompareTag("MarioLeg"))
        {
            tree.Play();
        }
    }
}
