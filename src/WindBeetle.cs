/*
 * Cycles a beetle through idle, opening, radiating wind and closing. Each step plays a sprite
 * animation and queues the next step on AnimManager: idle 2 s, open 1 s, radiate 3 s, close 0.5 s,
 * so one loop lasts 6.5 s. ForceRadiator.isRadiating is true only in the radiate step, and the
 * wind sprite and the looping wing sound go with it.
 */
using UnityEngine;

[RequireComponent(typeof(ForceRadiator))]
public class WindBeetle : Beetle
{
    public AudioClip sfxWingFlap;
    public PackedSprite windAnimation;

    void Start()
    {
        GetComponent<SphereCollider>().isTrigger = true;
        // Clearing queued actions first keeps any earlier chain from running alongside the one
        // Idle starts.
        AnimManager.Instance.ClearActions(transform);

        Idle();

        windAnimation.StopAnim();
        windAnimation.gameObject.SetActive(false);
    }

    public void PrepareToRadiate()
    {
        GetComponent<PackedSprite>().PlayAnim("Open");
        AnimManager.WaitFor(transform, 1.0f);
        AnimManager.Callback(transform, Radiate);
    }

    public void Radiate()
    {
        GetComponent<PackedSprite>().PlayAnimInReverse("Fly");
        GetComponent<ForceRadiator>().isRadiating = true;
        AnimManager.WaitFor(transform, 3.0f);
        AnimManager.Callback(transform, PrepareToIdle);

        if (sfxWingFlap && audio)
        {
            // Looping keeps the flap sound going for the whole radiate step until Idle stops it.
            audio.loop = true;
            audio.clip = sfxWingFlap;
            audio.Play();

            windAnimation.gameObject.SetActive(true);
            windAnimation.PlayAnim(0);
        }
    }

    public void PrepareToIdle()
    {
        GetComponent<PackedSprite>().PlayAnimInReverse("Open");
        AnimManager.WaitFor(transform, 0.5f);
        AnimManager.Callback(transform, Idle);
        GetComponent<ForceRadiator>().isRadiating = false;

        windAnimation.StopAnim();
        windAnimation.gameObject.SetActive(false);
    }

    public void Idle()
    {
        GetComponent<PackedSprite>().PlayAnim("Idle");
        GetComponent<ForceRadiator>().isRadiating = false;
        AnimManager.WaitFor(transform, 2.0f);
        AnimManager.Callback(transform, PrepareToRadiate);

        if (audio)
        {
            audio.Stop();
            audio.loop = false;
        }
    }
}
