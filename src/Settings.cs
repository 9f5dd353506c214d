/*
 * Process-wide static music and sound values, shared without any instance.
 */
using UnityEngine;

public class Settings{

public static float music;
public static float sound;

}
