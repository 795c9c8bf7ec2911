/*
 * Sets the sphere's local rotation to fixed x and y tilts with z angle rotPos[rotNum].
 */
using UnityEngine;


public class sphereAnimScript3 : MonoBehaviour
{
    public Transform sphere;

    public float[] rotPos;
    public int rotNum;

    public void animStop()
    {
        sphere.transform.localRotation = Quaternion.Euler(58.416f, -0.442f, rotPos[rotNum]);
    }
}
