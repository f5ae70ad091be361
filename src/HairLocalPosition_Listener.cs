/*
 * Pins this transform's local position and Euler angles to the two fields every frame, in edit
 * mode as well as in play.
 */
using UnityEngine;

//helper class
[ExecuteInEditMode]
public class HairLocalPosition_Listener : MonoBehaviour
{
    public Vector3 localPosition = Vector3.zero;
    public Vector3 localEulerAngles = Vector3.zero;

    void Update()
    {
        transform.localPosition = localPosition;
        transform.localEulerAngles = localEulerAngles;
    }
}
