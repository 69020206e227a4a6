/*
 * Drives one balloon. It pushes itself in a random horizontal direction during the first second of
 * every five-second cycle. When it touches an object on layer 8, it reports its pop to the
 * BalloonMain on the object named "Mission" and destroys itself.
 */
using UnityEngine;

public class BalloonOne : MonoBehaviour
{
    BalloonMain myBalloons;
    public bool isDead;
    float maxTime = 5f;
    Transform thisTransform;
    float wait,angle;
    float force,forceAnlgeX,forceAnlgeY,forceAnlgeZ;

    void Start()
    {
        myBalloons = (BalloonMain)GameObject.Find("Mission").GetComponent(typeof(BalloonMain));
        isDead = false;
        thisTransform = transform;
        wait = maxTime;
        force = 1f;
        setRandomSens();
    }
    void FixedUpdate()
    {
        wait -= Time.fixedDeltaTime;
        // wait starts at 5, so forces apply while it is above 4. Nothing is applied from 4 down to
        // 0, and below 0 a new direction is drawn.
        if (wait > 4f) {
            rigidbody.AddForce(force * Mathf.Cos(angle * Mathf.Deg2Rad), 0f, force * Mathf.Sin(angle * Mathf.Deg2Rad), ForceMode.Acceleration);
            rigidbody.AddRelativeTorque(forceAnlgeX, forceAnlgeY, forceAnlgeZ);
        }
        else if (wait < 0f) {
            wait = maxTime;
            setRandomSens();
        }
    }
    void setRandomSens()
    {
        angle = Random.Range(-180, 180);
        forceAnlgeX = Random.Range(-10, 10);
        forceAnlgeY = Random.Range(-10, 10);
        forceAnlgeZ = Random.Range(-10, 10);
    }

    void OnCollisionEnter(Collision check)
    {
        // isDead stops a second collision during the 0.2 s delay from scoring twice.
        if (myBalloons.isFinnished || this.isDead) return;
        if (check.gameObject.layer == 8) {
            isDead = true;
            Invoke("Explosed", 0.2f);
        }
    }
    void Explosed()
    {
        myBalloons.touchBalloon(thisTransform.position, thisTransform.rotation);
        Destroy(this.gameObject);
    }
}
