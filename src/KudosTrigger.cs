using UnityEngine;

[RequireComponent (typeof(BoxCollider))]
public class KudosTrigger : MonoBehaviour {
	
	public Kudos.KudosType KudosToShowOnEnter;
	
	public bool willShowKudos = true;	// used so the kudos can only show once.
	
	// Use this for initialization
	void Start () {
		collider.isTrigger = true;
		
		// Done to prevent this trigger spanning the whole X axis
		Vector3 position = this.transform.position;
		// Moves the trigger to z -400 and stretches its depth to 1000, so it spans the acorn's
		// depth whatever z the acorn is at.
		position.z = -400;
		this.transform.position = position;

        // stretch the z toward positive - this way the acorn will be able to collide with the kudos
        Vector3 scale = this.transform.localScale;
        scale.z = 1000;
        this.transform.localScale = scale;		
	}

    public void OnTriggerEnter(Collider collider)
    {
        // Only fires once the kudos are free. A blocked attempt keeps willShowKudos set, so it can
        // try again.
        if (willShowKudos && GameManager.Instance && Kudos.Instance && collider.transform == GameManager.Instance.Acorn
            && Kudos.Instance.canShowKudosNow)

        {
            Kudos.Instance.ShowKudosType(KudosToShowOnEnter);
            willShowKudos = false;
        }
    }
	
	
}
