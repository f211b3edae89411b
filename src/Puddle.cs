/*
 * Works as a water hazard: when the acorn enters the trigger, GameManager activates the hazard
 * with this puddle's RespawnPosition. The puddle's own rigidbody, if present, is frozen so physics
 * leaves it in place.
 */
using UnityEngine;

public class Puddle : MonoBehaviour
{
    public Transform RespawnPosition;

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
    }

    public void OnTriggerEnter(Collider pCollider)
    {
        // With no GameManager there is no acorn to compare against, so it logs a warning and
        // stops.
        if (GameManager.Instance == null)
        {
            Debug.LogWarning("No GameManager Instance.");
            return;
        }

        Debug.Log("Puddle.OnTriggerEnter() : " + pCollider.gameObject.name);

        if (pCollider.transform == GameManager.Instance.Acorn)
        {
            Debug.Log("Puddle Collides With Acorn");
            GameManager.Instance.ActivateWaterHazard(RespawnPosition);
        }
    }
}
