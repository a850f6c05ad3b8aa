/*
 * A plain data holder with no methods: a weapon type and name, plus strings for idle, run, stun
 * and several trigger names.
 */
using UnityEngine;

public class ConfigWeaponAnimRecord
{
	public int weaponType;
	public string weaponName;
	public string idle;
	public string run;
	public string attackTrigger;
	public string blockTrigger;
	public string deathTrigger;
	public string reviveTrigger;
	public string castAOETrigger;
	public string castBuffTrigger;
	public string castSummonTrigger;
	public string stun;
}
