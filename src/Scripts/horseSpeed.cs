/*
 * Drives one horse. While startRace is set, the horse moves along x at speed, its animation rate
 * follows that speed, and its distance to the finish line is recorded. Each midRace trigger draws
 * a new random speed, and later crossings raise speeds for raceMain.winner and set the camera
 * helper's endRace. The Finish trigger stops the cameras, shows results and reloads the scene
 * after three seconds. Touching the MainCamera-tagged object switches to the cinematic camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class horseSpeed : MonoBehaviour
{
    public Transform textNums;
    public raceMain racemain;
    horseSpeed horsespeed;
    public float speed;
    public bool startRace;
    public int Name;
    public float distance;
    int collideNum;
    public camera cam;
    public Transform finishLine;
    public cameraHelp one;
    public Animator anim;

    void Start()
    {
        horsespeed = GetComponent<horseSpeed>();
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("midRace"))
        {
            collideNum++;
            // Every midRace crossing draws a new speed between 5.4 and 6.4.
            speed = Random.Range(5.4f, 6.4f);

            // From the tenth crossing on, the winner draws from 6.6 to 6.7, above the 5.4 to 6.4
            // band.
            if (collideNum > 9)
            {
                if (Name == racemain.winner)
                {
                    speed = Random.Range(6.6f, 6.7f);
                }
                if (System.Array.IndexOf(racemain.horsespeed, racemain.horsespeedOne) != 1)
                {
                    if (racemain.horsespeed[1].distance < -20)
                    {
                        racemain.horsespeed[1].speed = 6.1f;
                    }
                }
                if (transform.name == racemain.horsespeedOne.name && System.Array.IndexOf(racemain.horsespeed, racemain.horsespeedOne) == 0)
                {
                    Debug.Log(racemain.horsespeed[0].transform.position.x - racemain.horsespeed[1].transform.position.x);
                    // When horsespeedOne is first in the array and leads the second horse by more
                    // than 1.53 units, every other horse gets a speed of 6.5 to 6.61.
                    if (racemain.horsespeed[0].transform.position.x - racemain.horsespeed[1].transform.position.x > 1.53)
                        for (int i = 1; i < racemain.horsespeed.Length; i++)
                        {
                            racemain.horsespeed[i].speed = Random.Range(6.5f, 6.61f);
                        }
                }
                one.endRace = true;
            }
            // From the eighth crossing, horsespeedOne is set to 6.82 if its array index is above
            // 4, and the camera helper's speed is copied from the second horse.
            if(collideNum>7)
            {
                if (System.Array.IndexOf(racemain.horsespeed, racemain.horsespeedOne) > 4)
                    racemain.horsespeedOne.speed = 6.82f;
                one.speed = racemain.horsespeed[1].speed;
            }
        }
        else if (other.gameObject.CompareTag("Finish"))
        {
            // The finish trigger is deactivated, so the end sequence runs only for the first horse
            // to reach it.
            other.gameObject.SetActive(false);
            cam.enabled = false;
            one.startRace = false;
            racemain.imageResult();
            StartCoroutine(endGame());
        }
        if(other.gameObject.CompareTag("MainCamera"))
        {
            racemain.cineCamera.SetActive(true);
            racemain.cam.enabled=false;
            racemain.camShake.Play("droneview");
            racemain.cineBool = true;
            Destroy(other.gameObject);
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (startRace)
        {
            transform.Translate(speed * Time.deltaTime, 0f, 0f);
            distance = transform.position.x - finishLine.transform.position.x;
            // Animation speed scales with movement, with 4.6 giving a rate of 1. For example,
            // speed 6.9 plays at 1.5.
            anim.speed = (speed / 4.6f);
            // distance is negative before the line. The first horse within 15 units sets endRace,
            // and that flag keeps endRaceFunc from running twice.
            if(distance>-15 && !racemain.endRace)
            {
                racemain.endRace = true;
                racemain.endRaceFunc();
            }
        }
        // The number label follows the raceMain label at this horse's index in horsespeed, so that
        // array's order decides which label each horse carries.
        textNums.position = racemain.textNums[System.Array.IndexOf(racemain.horsespeed, horsespeed)].transform.position;
    }
    IEnumerator endGame()
    {
        yield return new WaitForSeconds(3);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
