/*
 * Each frame, while a GameManager instance exists, this sets the object's z to the acorn's z plus
 * or minus zChange. The sign depends on which side of changePoint the acorn is on along one axis.
 * x and y are never changed.
 */
using UnityEngine;

public class AutoDepthSorter : MonoBehaviour {

    public float zChange;
    public AxisToTest axisToTest = AxisToTest.Y;
    public enum AxisToTest {
        X,Y
    }
    public Transform changePoint;    

    public void Update() {
        if (GameManager.Instance != null) {
            Transform acorn = GameManager.Instance.Acorn;
            if (axisToTest == AxisToTest.Y) {
                // An acorn below changePoint gives acorn z minus zChange. For example, acorn z 10
                // and zChange 2 give 8, while an acorn at or above changePoint gives 12.
                if (acorn.position.y < changePoint.position.y) {
                        transform.position = new Vector3(transform.position.x, transform.position.y, acorn.position.z - zChange);
                } else {
                        transform.position = new Vector3(transform.position.x, transform.position.y, acorn.position.z + zChange);
                }
            } else if (axisToTest == AxisToTest.X) {
                // The X test uses the minus side when the acorn's x is greater than changePoint's.
                if (acorn.position.x > changePoint.position.x) {
                        transform.position = new Vector3(transform.position.x, transform.position.y, acorn.position.z - zChange);
                } else {
                        transform.position = new Vector3(transform.position.x, transform.position.y, acorn.position.z + zChange);
                }
            }

            
        }

    }
}
