/*
 * Moves this helper object along its x axis during the race, then snaps it three units ahead of
 * the first horse once endRace is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class cameraHelp : MonoBehaviour
{
    public bool startRace;
    public bool endRace;
    public float speed;
    public raceMain racemain;
    public float speedboost;
    void Update()
    {
        if (startRace)
        {
            if (!endRace)
            {
                float a = 0;
                for (int i = 0; i < racemain.horsespeed.Length; i++)
                {
                    a = racemain.horsespeed[i].speed;
                }
                // a ends up holding the speed of the last horse in the array, and speedboost is
                // added to it.
                speed = a + speedboost;  transform.Translate(speed * Time.deltaTime, 0, 0);
            }
            else
            {
                Vector3 newPostion = new Vector3(racemain.horsespeed[0].transform.position.x + 3, transform.position.y, transform.position.z);
                transform.position = newPostion;
            }
        }
    }
    public void disableCineCam()
    {
        racemain.cineCameraFunc();
    }
}
