/*
 * Torpedo that moves forward at 25 units per second. After Init stores damage and owner, its
 * trigger collider is enabled 1.5 seconds later, and any contact then explodes it.
 */
using UnityEngine;

public class Torpedo : MonoBehaviour {

	public Collider col;
	public GameObject expPref;

	private float _damage;
	private GameShip _owner;


	void Start () {
		col.isTrigger = true;
	}
	
	// Update is called once per frame
	void Update () {

		transform.Translate (Vector3.forward * Time.deltaTime * 25f);
	}

	public void Init(float damage, GameShip owner)
	{
		this._damage = damage;
		this._owner = owner;

		Invoke ("EnableCollider", 1.5f);
	}


	void EnableCollider ()
	{
		col.enabled = true;
	}

	void OnTriggerEnter (Collider collision)
	{
		GameShip hitShip = collision.transform.GetComponentInParent<GameShip>();
		if(hitShip != null)
		{
			// Only ships of another team take damage; other colliders still cause the explosion.
			if(hitShip.team != _owner.team)
			{
				hitShip.TakeDamage(_damage);
			}
		}
		Explosion ();
	}

	void Explosion()
	{
		Destroy (gameObject);
		// Destroy takes effect at frame end, so transform.position is still readable here.
		Instantiate (expPref, transform.position, Quaternion.identity);
		GameManager.instance.exlosionSnd.Play ();
	}
}
