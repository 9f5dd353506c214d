/*
 * Closes the Door's animator when a Player-tagged collider enters this trigger, then opens it
 * again ten seconds later. doorOpen stays false until then, so further entries do not restart the
 * cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OpenAndClose : MonoBehaviour
{
    public GameObject Door;
    private int stadrat = 0;

    private bool doorOpen = true;

    private Animator a_Animator;
    // Start is called before the first frame update
    void Start()
    {
        a_Animator = Door.GetComponent<Animator>();
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "Player" && doorOpen == true)
        {
            doorOpen = false;
            a_Animator.SetTrigger("Close");
            StartCoroutine(OpenOrCloseDoor());
        }
    }

    private IEnumerator OpenOrCloseDoor()
    {
        yield return new WaitForSeconds(10);
        a_Animator.SetTrigger("Open");
        doorOpen = true;
    }
}
