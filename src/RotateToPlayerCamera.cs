/*
 * Each frame aims this object's forward axis along the camera-to-object direction.
 */
using UnityEngine;

public class RotateToPlayerCamera : MonoBehaviour {

void Update(){
transform.forward =-(Camera.main.transform.position-transform.position).normalized;

}
}
