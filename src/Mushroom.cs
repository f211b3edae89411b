/*
 * Switches a mushroom between SHRUNK and GROWN on a fixed period, and both solid colliders are on
 * while it is grown. After initialDelay, DoToggleState queues a toggle and then itself on
 * AnimManager, each behind a timeBetweenStates wait, so the loop repeats. A grow is skipped while
 * the acorn is inside the trigger, so the mushroom stays shrunk until the next toggle.
 */
using UnityEngine;
using System.Collections;

public class Mushroom : MonoBehaviour
{
    public enum State
    {
        SHRUNK,
        GROWN,
    }

    public float timeBetweenStates = 3.0f;
    public Collider solidCollider;
    public Collider solidCollider2;
    public bool isBashful;
    public float initialDelay;
    public AudioClip sfxMushroomPopup;

    public State state;

    // Use this for initialization
    void Start()
    {
        if (rigidbody)
        {
            rigidbody.constraints = RigidbodyConstraints.FreezeAll;
            rigidbody.useGravity = false;
            rigidbody.isKinematic = true;
            rigidbody.mass = 0.000001f;
        }

        // The coroutine is started by name, with initialDelay passed as its delay argument.
        StartCoroutine("ToggleAfterDelay", initialDelay);
    }

    IEnumerator ToggleAfterDelay(float delay)
    {
        if (delay <= 0)
        {
            DoToggleState();
        }

        yield return new WaitForSeconds(delay);

        DoToggleState();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void DoToggleState()
    {
        // The queue runs in order: wait, toggle, wait, requeue. With the default 3 s, toggles
        // happen at 3 s, 9 s, 15 s and so on, one every 6 s.
        AnimManager.WaitFor(transform, timeBetweenStates);
        AnimManager.Callback(transform, ToggleState);

        AnimManager.WaitFor(transform, timeBetweenStates);
        AnimManager.Callback(transform, DoToggleState);
    }

    void ToggleState()
    {
        if (state == State.SHRUNK)
        {
            DoTryToGrow();
        }
        else if (state == State.GROWN)
        {
            DoShrink();
        }
    }

    void DoTryToGrow()
    {
        // Returning here leaves the state SHRUNK, so the next toggle tries to grow again.
        if (isBashful)
            return;

        state = State.GROWN;

        solidCollider2.enabled = solidCollider.enabled = true;
        GetComponent<PackedSprite>().PlayAnim("Grow");

        if (audio && sfxMushroomPopup)
        {
            audio.PlayOneShot(sfxMushroomPopup);
        }
    }

    void DoShrink()
    {
        state = State.SHRUNK;

        solidCollider2.enabled = solidCollider.enabled = false;
        // Shrinking plays the Grow animation backwards instead of a separate clip.
        GetComponent<PackedSprite>().PlayAnimInReverse("Grow");
    }

    public void OnTriggerEnter(Collider collider)
    {
        if (GameManager.Instance && GameManager.Instance.Acorn == collider.transform)
        {
            isBashful = true;
        }
    }

    public void OnTriggerExit(Collider collider)
    {
        if (GameManager.Instance && GameManager.Instance.Acorn == collider.transform)
        {
            isBashful = false;
        }
    }
}
