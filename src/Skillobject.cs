/*
 * Serializable record pairing a skill prefab with a timer and rotation.
 */
using System;
using UnityEngine;

[Serializable]
public class Skillobject
{
	public float TimerSkill;

	public GameObject objectSkill;

	public Vector3 objectRotation;
}
