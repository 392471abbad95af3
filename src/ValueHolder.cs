/*
 * Turns hit ratios into one player's stats: UpdateHealth scales a ratio by healthMulti and passes
 * it to this object's HealthManager, while UpdateAttack scales by attactMulti and sends it to
 * otherPlayer, which passes it on negated as damage.
 */
using UnityEngine;

public class ValueHolder : MonoBehaviour {

	[SerializeField] int attactMulti;
	[SerializeField] int healthMulti;

	private float myHealth;
	private float myAttack;
	private float myDmg;

	[SerializeField] private ValueHolder otherPlayer;

	HealthManager finalHealth;

	// Use this for initialization
	void Start ()
	{
		finalHealth = gameObject.GetComponent<HealthManager>();
	}
		
	// Update is called once per frame
	void Update ()
	{
		
	}

	public void UpdateAttack(float multi)
	{
		myAttack = multi*attactMulti;
		otherPlayer.ReceiveAttack (myAttack);
	}

	public void UpdateHealth(float multi)
	{
		myHealth = multi * healthMulti;
		finalHealth.SetHealth (myHealth);
	}

	public void ReceiveAttack(float dmg)
	{
		myDmg = dmg;

		finalHealth.SetHealth (-myDmg);
	}
}
