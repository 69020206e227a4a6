/*
 * When an object on layer 8 enters, the star hides itself and calls getStar on its parent's
 * TutoPa47.
 */
using UnityEngine;

public class TutoPa47Star : MonoBehaviour
{
    TutoPa47 myMission;

    void Start()
    {
        myMission = (TutoPa47)transform.parent.GetComponent(typeof(TutoPa47));
    }
    void OnTriggerEnter(Collider check)
    {
        if (check.gameObject.layer == 8) {
            this.gameObject.SetActive(false);
            myMission.getStar();
        }
    }
}
