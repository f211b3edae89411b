/*
 * These components record an object's state in Start through RecordStartingVariables and put it
 * back in ResetGO. ResetBehaviour is the empty virtual base. GenericResetBehaviour stores the
 * parent, local position, local rotation and rigidbody velocities; PatrollerResetBehaviour adds
 * the patrol spline time, and ForceRadiatorResetBehaviour saves the force and the radiating flag.
 * Overrides call the base first, so subclass values are restored after the generic state.
 */
using UnityEngine;

public class ForceRadiatorResetBehaviour : ResetBehaviour
{
    public Vector3 originalStartingForce;
    public bool originalIsRadiating;

    // Use this for initialization
    void Start()
    {
        RecordStartingVariables();
    }

    public override void RecordStartingVariables()
    {
        base.RecordStartingVariables();

        // A ForceRadiator must be on the same object.
        ForceRadiator fr = GetComponent<ForceRadiator>();

        originalStartingForce = fr.forceToApply;
        originalIsRadiating = fr.isRadiating;
    }

    public override void ResetGO()
    {
        base.ResetGO();

        ForceRadiator fr = GetComponent<ForceRadiator>();

        fr.forceToApply = originalStartingForce;
        fr.isRadiating = originalIsRadiating;
    }
}

public class GenericResetBehaviour : ResetBehaviour
{
    public Transform originalParent;
    public Vector3 resetToPosition;
    public Quaternion resetToRotation;

    public Vector3 resetRigidBodyToVelocity;
    public Vector3 resetAngularVelocity;

    // Use this for initialization
    void Start()
    {
        RecordStartingVariables();
    }

    public override void RecordStartingVariables()
    {
        // Local values are stored along with the parent, so setting that parent again puts the
        // object back where it was.
        originalParent = this.transform.parent;
        resetToPosition = this.transform.localPosition;
        resetToRotation = this.transform.localRotation;

        // Velocities are recorded and restored only when a rigidbody is attached.
        if (rigidbody != null)
        {
            resetRigidBodyToVelocity = rigidbody.velocity;
            resetAngularVelocity = rigidbody.angularVelocity;
        }
    }

    public override void ResetGO()
    {
        // The parent must be set before the local position and rotation, because both are relative
        // to it.
        this.transform.parent = originalParent;
        this.transform.localPosition = resetToPosition;
        this.transform.localRotation = resetToRotation;

        if (rigidbody)
        {
            rigidbody.velocity = resetRigidBodyToVelocity;
            rigidbody.angularVelocity = resetAngularVelocity;
        }
    }
}

public class PatrollerResetBehaviour : GenericResetBehaviour
{
    /// <summary>
    /// This field is not public, so RecordStartingVariables is the only thing that sets it.
    /// </summary>
    float originalSplinePatrolTime;

    // Use this for initialization
    void Start()
    {
        RecordStartingVariables();
    }

    public override void RecordStartingVariables()
    {
        base.RecordStartingVariables();

        Patroller p = GetComponent<Patroller>();

        originalSplinePatrolTime = p.splinePatrolTime;
    }

    public override void ResetGO()
    {
        base.ResetGO();

        Patroller p = GetComponent<Patroller>();

        p.splinePatrolTime = originalSplinePatrolTime;
    }
}

/// <summary>
/// The base does nothing; subclasses override both methods and call down to it.
/// </summary>
public class ResetBehaviour : MonoBehaviour
{
    public virtual void RecordStartingVariables()
    {
    }

    public virtual void ResetGO()
    {
    }
}

public class ResetLazySusan : ResetBehaviour
{
    // Use this for initialization
    void Start()
    {
        RecordStartingVariables();
    }

    public override void RecordStartingVariables()
    {
        base.RecordStartingVariables();
    }

    public override void ResetGO()
    {
        base.ResetGO();
    }
}
