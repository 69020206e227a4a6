/*
 * Marks one ring of the UpsideCheck chain. While active (isFinnish false), Update blinks the
 * "torus" child: it turns red after 0.4 s of green and back to green after 0.9 s of red. A trigger
 * entry then reports to the parent's UpsideCheck.validCheckPoint. Inactive rings ignore entries,
 * so only the current ring counts.
 */
using UnityEngine;

public class UpsideCheckWarn : MonoBehaviour
{
	Renderer thisRenderer;
    bool trigger;
    float wait1sec;
    Color color1;
    Color color2;
    /// <summary>
    /// Starts true, so each ring stays still and ignores the aircraft until startClignote.
    /// </summary>
    public bool isFinnish = true;
    UpsideCheck myCheckmain;
	public AirCheckWarn3Star have3StarEquivalent;
	public UpsideCheckWarn myNextCheck;
	public bool UpsideDown;
	/// <summary>
	/// A ring that takes the aircraft either way up.
	/// </summary>
	public bool UpsideDontCare;

    void Start()
    {
        trigger = true;
        wait1sec = 0f;
		thisRenderer = transform.Find("torus").renderer;
		myCheckmain = (UpsideCheck)transform.parent.GetComponent(typeof(UpsideCheck));
		color1 = (new Color(0f, 167f / 255f, 8f / 255f));
        color2 = (new Color(255f / 255f, 0f, 0f));
    }

    void Update()
    {
        if (isFinnish) return;

        wait1sec += Time.deltaTime;
        if (trigger) {
            if (wait1sec >= 0.4f) {
				thisRenderer.material.color = color2;
                trigger = false;
                wait1sec = 0f;
            }
        }
		else {
            if (wait1sec >= 0.9f) {
				thisRenderer.material.color = color1;
                trigger = true;
                wait1sec = 0f;
            }
        }
    }
    public void stopClignote()
    {
        isFinnish = true;
		thisRenderer.material.color = color1;
    }

    public void startClignote()
    {
        isFinnish = false;
    }

    void OnTriggerEnter(Collider check)
    {
        if (isFinnish) return;

        myCheckmain.validCheckPoint();
    }
}
