/*
 * Once its delay has run out, each LateUpdate eases this transform toward Target in x and y with
 * SmoothDamp, optionally clamps it to the GameManager corner bounds, and keeps its own z.
 */
using UnityEngine;
public class SmoothFollow : MonoBehaviour
{
    public GameManager gameManager;
    public Transform Target;

    public float DelayTimer;//time to delay when this gets set elsewhere
    public float Height;

    public float SecondsPerPixel;

    public float LeadingSpace;
    public bool willClampToCameraBounds = false;

    public float dampTime = 0.1f;

    /// <summary>
    /// SmoothDamp's current velocity, carried from frame to frame through ref.
    /// </summary>
    private Vector3 velocity = Vector3.zero;
   
    public void LateUpdate()
    {
        if (DelayTimer <= 0 && Target != null)
        {
            // Saved so following never changes this object's depth.
            float oldZ = transform.position.z;
            
            Vector3 v = Vector3.SmoothDamp(this.transform.position, Target.position, ref velocity, dampTime);
            
            float setX = v.x;
            float setY = v.y;
                        
            if (willClampToCameraBounds)
            {
                setX = Mathf.Clamp(setX, GameManager.Instance.TopLeftCorner.x, GameManager.Instance.BottomRightCorner.x);
                // TopLeftCorner gives the lowest x and highest y, BottomRightCorner the highest x
                // and lowest y.
                setY = Mathf.Clamp(setY, GameManager.Instance.BottomRightCorner.y, GameManager.Instance.TopLeftCorner.y);
            }
                        
            transform.position = new Vector3(setX, setY, oldZ);
        }

        // The timer keeps counting below zero once expired; setting it positive pauses following
        // for that many seconds.
        DelayTimer -= Time.deltaTime;
    }

    public void Awake()
    {       
    }
}
