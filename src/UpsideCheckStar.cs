/*
 * When an object on layer 8 enters, this star hides itself and adds to the score through its
 * parent's UpsideCheck.getStar.
 */
using UnityEngine;

public class UpsideCheckStar : MonoBehaviour
{
    UpsideCheck myMission;

    void Start()
    {
        myMission = (UpsideCheck)transform.parent.GetComponent(typeof(UpsideCheck));
    }
    void OnTriggerEnter(Collider check)
    {
        if (check.gameObject.layer == 8) {
            this.gameObject.SetActive(false);
            myMission.getStar();
        }
    }
}
