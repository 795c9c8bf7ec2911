/*
 * Stores whichever object last entered this 2D trigger in wheel.numTwo.
 */
using UnityEngine;

public class secondWheel : MonoBehaviour
{
    public wheelRotation wheel;

void OnTriggerEnter2D(Collider2D collision)
{
    wheel.numTwo = collision.gameObject;
}
}
