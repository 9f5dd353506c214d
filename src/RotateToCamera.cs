/*
 * Each frame points the Text object's forward axis away from the main camera.
 */
using UnityEngine;

public class RotateToCamera : MonoBehaviour {
Transform Camera1;
public GameObject Canvas;
public GameObject Text;




void Update(){



Text.transform.forward =-(Camera.main.transform.position-transform.position).normalized;


}
}
