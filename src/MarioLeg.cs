using UnityEngine;
using Rooster;
using DG.Tweening;

/// <summary>
/// The character's feet: stomps enemies, springs on jump pads and takes pipes.
/// </summary>
public class MarioLeg : MonoBase
{
	/// <summary>
	/// How high the character bounces off a stomped enemy.
	/// </summary>
	public float jumpHeight = 1.5f;

	/// <summary>
	/// True while the character sinks into a pipe: enemies do no harm and none are spawned.
	/// </summary>
	public bool isPipeDown;

	public override void OnTriggerEnter2D (Collider2D col)
	{
		if (col.CompareTag ("E_Enemy")) {
			// Only from above the enemy's middle; from the side the hurt box deals with it.
			if (trans.position.y <= col.transform.position.y)
				return;
			// The boss, E_Ca, E_Tree, E_RuaNemRiu and E_MatTroi can't be stomped: no bounce either.
			if (col.GetComponent (typeof(E_Nam))) {
				col.GetComponent<E_Nam> ().Death ();
			} else if (col.GetComponent (typeof(E_Nhim))) {
				col.GetComponent<E_Nhim> ().Death ();
			} else if (col.GetComponent (typeof(E_Ech))) {
				col.GetComponent<E_Ech> ().Death ();
			} else if (col.GetComponent (typeof(E_Rua))) {
				col.GetComponent<E_Rua> ().Defense ();
			} else if (col.GetComponent (typeof(BulletCannon))) {
				col.GetComponent<BulletCannon> ().Death ();
			} else {
				return;
			}
			Mario.Instance.character.DefaultAirMovement.DoOverridenJump (jumpHeight);

		} else if (col.CompareTag ("I_JumpPop")) {
			col.GetComponent<JumpPop> ().Action ();

		} else if (col.CompareTag ("DownPipe")) {
			if (isPipeDown)
				return;
			isPipeDown = true;

			PipeDown pipe = col.GetComponent<PipeDown> ();
			Transform character = Mario.Instance.character.transform;

			// Sinks one unit into the pipe, then comes out at the pipe's point in its area.
			character.DOMoveY (character.position.y - 1, 0.5f).OnComplete (() => {
				character.position = pipe.point.position;
				MarioCamera.Instance.SetMarioPosition (pipe.point.position);

				if (pipe.type == PipeType.Up) {
					LevelManager.Instance.ShowBG ();
				} else if (pipe.type == PipeType.Down) {
					LevelManager.Instance.HideBG ();
				} else if (pipe.type == PipeType.Castle) {
					LevelManager.Instance.Castle ();
				}
				isPipeDown = false;
			});
		}
	}
}
