/*
 * Destructible ground target: each hit lowers its armor and updates an optional child indicator.
 * At zero or below it dies, plays the shared explosion sound, shows its destroyed effect, notifies
 * the mission manager if one exists, and hides itself a second later.
 */
using UnityEngine;

public class GameGroundBuilding : GameUnit {

	public ArmorIndicator armorIndicator;

	public GameObject destroydEffect;

	internal float CurrentArmor = 50f;

	void Awake () {
		armorIndicator = GetComponentInChildren<ArmorIndicator> ();
	}


	[ContextMenu("TakeDamage")]
	public void TestTakeDamage()
	{
		TakeDamage (10);
	}

	public override void TakeDamage(float damage)
	{
		Debug.Log ("Take damage " + damage);
		CurrentArmor -= damage;

		if(armorIndicator != null)
		{
			armorIndicator.Value = CurrentArmor;
		}

		if(CurrentArmor <= 0)
		{
			Death();
		}
	}
	[ContextMenu("Death")]
	public override void Death ()
	{
		base.Death ();
		GameManager.instance.exlosionSnd.Play ();
		destroydEffect.SetActive (true);

		// Call mission manager
		if(MissionManager.instance != null)
		{
			MissionManager.instance.EnemyDefenceDestroyed (this);
		}

		// SetInactive is looked up by name, so renaming it silently breaks this delayed call.
		Invoke ("SetInactive", 1f);
	}

	void SetInactive()
	{
		gameObject.SetActive (false);
	}

	internal virtual void Init()
	{
		if(armorIndicator != null)
		{
			armorIndicator.Value = CurrentArmor;
			// Armor at Init time becomes the indicator's maximum, so Init should run before any
			// damage.
			armorIndicator.MaxValue = CurrentArmor;
		}
	}
}
