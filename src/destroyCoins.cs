/*
 * Eases a coin toward finalPos each frame and destroys it one second after Start.
 */
using UnityEngine;

public class destroyCoins : MonoBehaviour
{
    public Vector3 finalPos;
    public float speed = 9;
    void Start()
    {
        Destroy(gameObject,1);
    }

    // Update is called once per frame
    public void Update()
    {
        transform.position = Vector3.Lerp(transform.position, finalPos, speed * Time.deltaTime);
    }
}
