/*
 * Component that only holds one public GameObject reference, ObjectCol.
 */
using UnityEngine;

public class SkillObjectCol : MonoBehaviour {

public GameObject ObjectCol;

}
