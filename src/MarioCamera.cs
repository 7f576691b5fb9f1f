using UnityEngine;
using Rooster;

/// <summary>
/// Follows the character sideways. Its trigger box is the view: an enemy starts moving once it
/// comes into view.
/// </summary>
public class MarioCamera : SingletonGame<MarioCamera>
{
	void Update ()
	{
		Vector3 position = trans.position;
		position.x = Mario.Instance.character.transform.position.x;
		trans.position = position;
	}

	/// <summary>
	/// Puts the camera at the point's x and y; its own z stays.
	/// </summary>
	public void SetMarioPosition (Vector3 position)
	{
		trans.position = new Vector3 (position.x, position.y, trans.position.z);
	}

	public override void OnTriggerEnter2D (Collider2D col)
	{
		if (col.CompareTag ("E_Enemy")) {
			if (col.GetComponent (typeof(E_Nam))) {
				col.GetComponent<E_Nam> ().Move ();
			} else if (col.GetComponent (typeof(E_Nhim))) {
				col.GetComponent<E_Nhim> ().Move ();
			} else if (col.GetComponent (typeof(E_Ech))) {
				col.GetComponent<E_Ech> ().Move ();
			} else if (col.GetComponent (typeof(E_Rua))) {
				col.GetComponent<E_Rua> ().Move ();
			}
		}
	}
}
