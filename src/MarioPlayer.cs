/*
 * Player logic for power-up state, damage, enemy contact, level end and firing. The status string
 * (Small, Big or Fire) is loaded from and saved to GameSharePref and chooses the character's
 * animation override. The isStar, isHurt, isFinish and isDeath flags gate how OnTriggerEnter2D
 * reacts to items, enemies, traps, the finish, vines, camera points and the boss lever. Mushrooms
 * raise the status through ChangeStatus, and hurts lower it through RemoveStatus, which leads to
 * Death when the player is already small. Update fires pooled bullets at fireRate while fire is
 * held in Fire status.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections;
using Rooster;
using UnityEngine.SceneManagement;
using SolteVio;

public class MarioPlayer : MarioBase {

	public const string SmallStatus = "Small";
	public const string BigStatus = "Big";
	public const string FireStatus = "Fire";
	public const string StarStatus = "Star";

	public SpriteRenderer render;
	public Transform cSprite;
	public Transform gunTip;
	public Animator anim;

	public float fireRate = 0.5f;

	/// <summary>
	/// The status stays empty until Init loads it, so IsSmall, IsBig and IsFire all return false
	/// before Start.
	/// </summary>
	string currentStatus = string.Empty;

	public bool isStar { get; set; }
	public bool isDeath { get; set; }
	public bool isFire { get; set; }
	PlatformerPro.Character character;

	void Start ()
	{
		Init ();
	}

	void Init ()
	{
		character = Mario.Instance.character;
		currentStatus = GameSharePref.GetMarioStatus ();
		character.AddAnimationOverride (currentStatus);
	}

	/// <summary>
	/// Set on every hit. It is cleared only by the 1.5 s blink timer, which runs only when the
	/// player was not small.
	/// </summary>
	bool isHurt;

	public override void OnTriggerEnter2D (Collider2D col)
	{
		if (col.CompareTag ("I_Item")) {
			// Mushroom
			if (col.GetComponent (typeof(Mushroom))) {
				Mushroom mushroom = col.GetComponent<Mushroom> ();
				if (mushroom.IsMushroomLife ()) {

					HudText.ShowLife (col.transform, 1);

					LevelManager.Instance.UpdateLife (1);

					SoundManager.Instance.PlaySound ("smb_1-up");
				} else if (mushroom.IsMushroomPoison ()) {
					ChangeStatus ();
				}
				mushroom.Destroy ();
			} else if (col.GetComponent (typeof(Star))) {
				isStar = true;
				character.AddAnimationOverride (StarStatus);

				SoundManager.Instance.PlayMusic ("sp_music_star");

				// After 14 s the star ends unless the level has finished. When small, the Star
				// override is removed; otherwise the saved status override is added back over it,
				// and the level music resumes.
				Run.After (14, () => {
					if (isFinish == false) {
						isStar = false;

						if (currentStatus == SmallStatus)
							character.RemoveAnimationOverride (StarStatus);
						else
							character.AddAnimationOverride (currentStatus);
						if (isFinish == false)
							LevelManager.Instance.PlayMusic ();
					}

				});

				col.GetComponent<Star> ().Destroy ();

			} else if (col.GetComponent (typeof(Coin))) {
				col.GetComponent<Coin> ().Action ();
			}

		// Enemy
		} else if (col.CompareTag ("E_Enemy") || col.CompareTag ("Trap")) {
			//In not star, in not hurt
			if (isStar == false && isHurt == false && isFinish == false && Mario.Instance.marioLeg.isPipeDown == false) {
				// Touching an E_Rua in its defense idle state does no harm.
				if (col.GetComponent (typeof(E_Rua)) && col.GetComponent<E_Rua> ().IsDefenseIdle () == true)	return;

				isHurt = true;
				if (currentStatus != SmallStatus) {
					// NhapNhay toggles the sprite every 0.1 s. After 1.5 s it is stopped and the
					// renderer is forced back on, so the sprite is never left hidden.
					StartCoroutine ("NhapNhay");
					Run.After (1.5f, () => {
						StopCoroutine ("NhapNhay");
						render.enabled = true;
						isHurt = false;
					});

				}

				RemoveStatus ();
				
			} else if (isStar) {
				if (col.GetComponent (typeof(E_Nam))) {
					col.GetComponent<E_Nam> ().Death1 ();
				}else if (col.GetComponent (typeof(E_Rua))) {
					col.GetComponent<E_Rua> ().Death1 ();
				}else if (col.GetComponent (typeof(E_Nhim))) {
					col.GetComponent<E_Nhim> ().Death1 ();
				}else if (col.GetComponent (typeof(E_MatTroi))) {
					col.GetComponent<E_MatTroi> ().Death1 ();
				}else if (col.GetComponent (typeof(E_Ca))) {
					col.GetComponent<E_Ca> ().Death1 ();
				}else if (col.GetComponent (typeof(E_Tree))) {
					col.GetComponent<E_Tree> ().Death1 ();
				}else if (col.GetComponent (typeof(E_Ech))) {
					col.GetComponent<E_Ech> ().Death1 ();
				}else if (col.GetComponent (typeof(E_RuaNemRiu))) {
					col.GetComponent<E_RuaNemRiu> ().Death1 ();
				}else if (col.GetComponent (typeof(BulletCannon))) {
					col.GetComponent<BulletCannon> ().Death ();
				}
			}
			// finish
		} else if (col.CompareTag ("Finish")) {
			if (isFinish == true)
				return;
			isFinish = true;
			Mario.Instance.DisableController ();
			col.GetComponent<Finish> ().Action ();

			// The first E_MatTroi found is removed at the finish so it stops spawning walkers.
			if (FindObjectOfType (typeof(E_MatTroi)))
				Destroy (FindObjectOfType<E_MatTroi> ().gameObject);
			
			// vines
		} else if (col.CompareTag ("I_Vine")) {
			col.GetComponent<Vine> ().Action ();

		} else if (col.CompareTag ("I_CameraPoint")) {
			col.GetComponent<CameraPoint> ().Action ();

			// Lever - Boss Event
		} else if (col.CompareTag ("I_Lever")) {
			// Setting isFinish blocks enemy damage, the star timer's restore and the finish
			// trigger while the boss ending runs.
			isFinish = true;

			LevelManager.Instance.DropStoneBoss ();
			Destroy (col.gameObject);

			Mario.Instance.DisableCharacter ();
			Mario.Instance.DisableController ();

			Run.After (1.2f, () => {
				AmberAdsManager.Instance.Action ("win");

				FinishBoss ();

			});
		}
	}

	void FinishBoss ()
	{
		SoundManager.Instance.StopAllMusic ();
		StopAllCoroutines ();
		LevelManager.Instance.StopAllCoroutines ();

		SoundManager.Instance.PlaySound ("smb_end_castle");
		Run.After (8f, () => {
			// At the last level, world progress is reset and the map scene loads 5 s after the end
			// jingle. Otherwise the level manager handles the win.
			if (GameSharePref.GetCurrentLevel () == GameSharePref.MAX_LEVEL) {
				GameSharePref.ResetWorld ();
				SoundManager.Instance.PlaySound ("smb_endgame");
				Run.After (5f, () => {
					SceneManager.LoadScene ("MapScene");
				});
			} else
				LevelManager.Instance.Win ();
		});

		// A new rigidbody and collider put the character under physics, with rotation frozen,
		// while the tween walks it 5.3 units right over 3 s.
		Mario.Instance.character.gameObject.AddComponent<Rigidbody2D> ();
		Mario.Instance.character.gameObject.AddComponent<BoxCollider2D> ();
		Mario.Instance.character.GetComponent<Rigidbody2D> ().freezeRotation = true;

		Run.After (0.2f, () => {
			Mario.Instance.marioPlayer.anim.Play ("PinkAlien_Walk");
			Mario.Instance.marioPlayer.anim.Play ("WALK");
		});

		Mario.Instance.character.transform.DOMoveX (Mario.Instance.character.transform.position.x + 5.3f, 3f).SetEase (Ease.Linear)
			.OnComplete (() => {
				Mario.Instance.marioPlayer.anim.Play ("IDLE");

				LevelManager.Instance.ShowTextBoss ();
			});
	}

	public bool isFinish { get; set; }

	IEnumerator NhapNhay ()
	{
		while (true) {
			yield return new WaitForSeconds (0.1f);
			render.enabled = !render.enabled;
		}
	}

	/// <summary>
	/// Small becomes Big and Big becomes Fire. Fire stays Fire but still plays the sound and saves.
	/// During a star the override is left for the star timer to restore.
	/// </summary>
	void ChangeStatus ()
	{
		if (currentStatus == SmallStatus) {
			currentStatus = BigStatus;
		} else if (currentStatus == BigStatus) {
			currentStatus = FireStatus;
		}

		if (isStar == false) {
			character.AddAnimationOverride (currentStatus);
		}

		SoundManager.Instance.PlaySound ("smb_powerup");
		GameSharePref.SetMarioStatus (currentStatus);
	}

	/// <summary>
	/// Big and Fire both drop straight to Small, and any other status leads to Death. Small is
	/// saved in every case.
	/// </summary>
	void RemoveStatus ()
	{
		if (currentStatus == FireStatus || currentStatus == BigStatus) {
			character.RemoveAnimationOverride (currentStatus);
			currentStatus = SmallStatus;

			SoundManager.Instance.PlaySound ("smb_powerup");

			isFire = false;
		} else {
			Death ();
		}
		GameSharePref.SetMarioStatus (SmallStatus);
	}

	/// <summary>
	/// Runs once. It removes the leg component, disables control, launches the body upward at
	/// velocity 6, and raises its sorting order to 10 so it is drawn above the level.
	/// </summary>
	public void Death ()
	{
		if (isDeath == false) {
			isDeath = true;
			isFire = false;

			Destroy (Mario.Instance.marioLeg);

			Mario.Instance.DisableCharacter ();
			Mario.Instance.DisableController ();
			//mario bé nhất
			GameSharePref.SetMarioStatus (SmallStatus);

			anim.Play ("mario_die");

			LevelManager.Instance.UpdateLife (-1);

			Mario.Instance.character.gameObject.AddComponent<Rigidbody2D> ();
			Rigidbody2D rigid = Mario.Instance.character.GetComponent<Rigidbody2D> ();
			rigid.AddRelativeForce (new Vector2 (0, 100));
			rigid.velocity = new Vector2 (0, 6);

			anim.GetComponent<SpriteRenderer> ().sortingOrder = 10;

			StopAllCoroutines ();
		}
	}

	float nextTime;

	/// <summary>
	/// While fire is held, the first shot goes out as soon as nextTime has passed, then one every
	/// fireRate seconds; 0.5 gives two shots per second.
	/// </summary>
	void Update ()
	{
		if (isFire) {
			if (Time.time > nextTime) {
				nextTime = Time.time + fireRate;
				Fire ();
			}
		}
	}

	void Fire ()
	{
		SoundManager.Instance.PlaySound ("smb_fireball");
		BulletMario bullet = PoolUtils.Spawn<BulletMario> ("Pool_Bullet", gunTip.position, Quaternion.identity);
		bullet.Move (GetDirection ());
	}

	/// <summary>
	/// FireDown and FireUp act only in Fire status, so isFire can become true only there.
	/// RemoveStatus and Death clear it.
	/// </summary>
	public void FireDown ()
	{
		if (IsFire () == false)
			return;
		isFire = true;
	}

	public void FireUp ()
	{
		if (IsFire () == false)
			return;
		isFire = false;
	}

	public bool IsSmall ()
	{
		return currentStatus == SmallStatus;
	}

	public bool IsBig ()
	{
		return currentStatus == BigStatus;
	}

	public bool IsFire ()
	{
		return currentStatus == FireStatus;
	}

	/// <summary>
	/// An x scale of exactly 1 on cSprite faces right, and any other value, such as -1, faces left.
	/// </summary>
	public Vector2 GetDirection ()
	{
		if (cSprite.localScale.x == 1)
			return Vector2.right;
		else
			return Vector2.left;
	}
}
