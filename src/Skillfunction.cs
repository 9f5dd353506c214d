/*
 * Serializable skill record whose _skillDamage is indexed by skill level.
 */
using System;

[Serializable]
public class Skillfunction
{
	public int[] _skillDamage;

	public float[] Cdskill;

	public float[] ManaOnSkill;

	public bool skillReady;
}
