/*
 * Makes its sphere collider a trigger and, while isRadiating is set, pushes each listed target
 * rigidbody inside it with a fixed force every physics step. When a GameManager instance exists at
 * Start, the target list is replaced by its Acorn alone, so any targets set in the inspector are
 * dropped.
 */
using UnityEngine;

[RequireComponent(typeof(SphereCollider))]
[RequireComponent(typeof(ForceRadiatorResetBehaviour))]
public class ForceRadiator : MonoBehaviour
{
    public bool isRadiating = true;
    public Transform[] forceRadiatorTargets;
    public Vector3 forceToApply = new Vector3(-1000.0f,0,0);

	void Start ()
	{
	    var sphereCollider = GetComponent<SphereCollider>();
        // Trigger mode lets OnTriggerStay fire while targets pass through, with no solid
        // collision.
        sphereCollider.isTrigger = true;

	    if (GameManager.Instance)
	    {
            forceRadiatorTargets = new[] { GameManager.Instance.Acorn };
	    }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerStay(Collider pCollider)
    {
        if (isRadiating)
        {
            Rigidbody colliderRigidBody = null;

            // A target listed more than once is pushed once per entry.
            foreach (Transform t in forceRadiatorTargets)
            {
                if (pCollider.transform == t)
                {
                    colliderRigidBody = t.rigidbody;

                    // Targets without a rigidbody are skipped.
                    if (colliderRigidBody)
                    {
                        // Force is applied on every physics step while a listed target stays
                        // inside, at the body's position.
                        colliderRigidBody.AddForceAtPosition(forceToApply, colliderRigidBody.transform.position);
                    }
                }
            }
        }
    }
}
