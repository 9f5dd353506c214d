/*
 * Two seconds after Start, caches every object tagged Player in the shared static array once; it
 * is not refreshed afterward.
 */
using UnityEngine;

public class CordinationScript : MonoBehaviour
{

    public static GameObject[] connectedPlayers = new GameObject[0];

    // Use this for initialization
    void Start()
    {
        InvokePlayerUpdate();
    }

    void InvokePlayerUpdate()
    {
        Invoke("UpdatePlayers", 2);
    }

    void UpdatePlayers()
    {
        connectedPlayers = GameObject.FindGameObjectsWithTag("Player");
    }
}
