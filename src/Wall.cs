/*
 * When the acorn hits this object and a GameManager exists, SFX2DManager plays the wall collision
 * sound.
 */
using UnityEngine;

public class Wall : MonoBehaviour
{
    void OnCollisionEnter(Collision pCollision)
    {
        if (GameManager.Instance == null)
        {
            return;
        }

        if (pCollision.transform == GameManager.Instance.Acorn)
        {
            SFX2DManager.Instance.PlaySFX(SFX2DManager.Instance.sfxWallCollide);
        }
    }
}
