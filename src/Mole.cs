/*
 * Runs a mole through a repeating SHRUNK, TELL, GROWN cycle. Each Do method sets the state and
 * plays a sprite animation. OnAnimComplete then queues a wait and the next Do method on
 * AnimManager for this transform. The solid collider is on only while the mole is grown. The acorn
 * entering or leaving the bashful trigger sets isBashful, which sends tell and grow back to SHRUNK
 * and restarts the wait.
 */
using UnityEngine;

public class Mole : MonoBehaviour
{
    public enum State
    {
        SHRUNK,
        TELL,
        GROWN,
    }

    public float delayBetweenTellEndAndGrow = 1.0f;
    public float tellToGrowTimer = 3.0f;
    public float shrinkToTellTimer = 4.0f;
    public float growToShrinkTimer = 2.0f;
    public Collider solidCollider;
    public Collider bashfulTrigger;
    public bool isBashful;
    public AudioClip sfxMolePopup;
    public AudioClip sfxMoleCollide;
    public Transform cloudPuffHolder;

    /// <summary>
    /// This is the current phase; OnAnimComplete reads it to choose which timer and which next step
    /// to queue.
    /// </summary>
    public State state;

    // Use this for initialization
    void Start()
    {
        // A rigidbody, if present, is frozen and made kinematic so physics does not move the mole.
        if (rigidbody)
        {
            rigidbody.constraints = RigidbodyConstraints.FreezeAll;
            rigidbody.useGravity = false;
            rigidbody.isKinematic = true;
            rigidbody.mass = 0.000001f;
        }

        // With state at SHRUNK, the enum default, DoShrink calls OnAnimComplete directly, which
        // queues the first shrinkToTellTimer wait.
        DoShrink();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void DoTell()
    {
        // While the acorn is near, this stays SHRUNK and waits for the next tell.
        if (isBashful)
        {
            state = State.SHRUNK;
            OnAnimComplete(null);
            return;
        }

        PackedSprite sprite = GetComponent<PackedSprite>();
        // The delegate is cleared before PlayAnim and set again after it, so the callback is
        // attached only once the new animation is playing.
        sprite.SetAnimCompleteDelegate(null);
        sprite.PlayAnim("Tell");
        sprite.SetAnimCompleteDelegate(OnAnimComplete);
        // State is set after the delegate, so when Tell ends OnAnimComplete sees TELL and queues
        // DoTryToGrow after tellToGrowTimer.
        state = State.TELL;

        if (cloudPuffHolder)
            cloudPuffHolder.GetComponent<ParticleSystem>().Play();
    }

    void DoTryToGrow()
    {
        // While the acorn is near, the mole stays hidden and goes back to SHRUNK.
        if (isBashful)
        {
            state = State.SHRUNK;
            OnAnimComplete(null);
            return;
        }

        // The enabled collider lets the grown mole block the acorn; DoShrink turns it off again.
        solidCollider.enabled = true;

        PackedSprite sprite = GetComponent<PackedSprite>();
        sprite.SetAnimCompleteDelegate(null);
        sprite.PlayAnim("Grow");
        sprite.SetAnimCompleteDelegate(OnAnimComplete);
        state = State.GROWN;

        if (cloudPuffHolder)
            cloudPuffHolder.GetComponent<ParticleSystem>().Play();

        if (audio && sfxMolePopup)
        {
            audio.PlayOneShot(sfxMolePopup);
        }
    }

    void DoShrink()
    {
        // The state before this call picks the path: from GROWN the Shrink animation plays and its
        // end queues the next tell, and from SHRUNK the callback runs at once.
        State tmpCachedState = state;
        solidCollider.enabled = false;

        PackedSprite sprite = GetComponent<PackedSprite>();
        sprite.SetAnimCompleteDelegate(null);

        if (tmpCachedState == State.GROWN)
        {
            sprite.PlayAnim("Shrink");
        }
        else if (tmpCachedState == State.SHRUNK)
        {
            //Just Call Callback out of convenience. 
            OnAnimComplete(null);
        }

        sprite.SetAnimCompleteDelegate(OnAnimComplete);
        state = State.SHRUNK;
    }

    public void OnTriggerEnter(Collider collider)
    {
        // Only the acorn's transform counts; with no GameManager, isBashful stays as it was.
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

    public void OnCollisionEnter(Collision pCollision)
    {
        // The collide sound plays only for the acorn, and only when an AudioSource and a clip are
        // both assigned.
        if (GameManager.Instance && pCollision.gameObject.transform == GameManager.Instance.Acorn)
        {
            if (audio && sfxMoleCollide)
            {
                audio.PlayOneShot(sfxMoleCollide);
            }
        }
    }

    /// <summary>
    /// This runs when a sprite animation ends, or directly with null. For each state it queues that
    /// state's timer and then the next step. With the defaults: shrunk waits 4 s then tells, tell
    /// waits 3 s then grows, and grown waits 2 s then shrinks.
    /// </summary>
    public void OnAnimComplete(SpriteBase sprite)
    {
        if (state == State.TELL)
        {
            AnimManager.WaitFor(transform, tellToGrowTimer);
            AnimManager.Callback(transform, DoTryToGrow);
        }
        else if (state == State.GROWN)
        {
            AnimManager.WaitFor(transform, growToShrinkTimer);
            AnimManager.Callback(transform, DoShrink);
        }
        else if (state == State.SHRUNK)
        {
            AnimManager.WaitFor(transform, shrinkToTellTimer);
            AnimManager.Callback(transform, DoTell);
        }
    }
}
