/*
 * Runs one horse race. When the object is enabled, a coroutine waits one second, gives each horse
 * a random speed, swaps the closed gate for the open one and starts the camera helper. Each frame,
 * Update sorts the horses by distance from the world origin, and the C key toggles a drone camera
 * until endRace is set. imageResult shows the sprite for the result that mainlogic picked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class raceMain : MonoBehaviour
{
    public int winner;
    public horseSpeed[] horsespeed;
    public horseSpeed[] horsespeedRef;
    public Transform[] textNums;
    public horseSpeed horsespeedOne;
    public Animator camShake;

    public GameObject[] material;
    public Animator[] anims;
    public Animator[] jocAnims;

    public cameraHelp one;
    public GameObject cineCamera;
    public Camera cam;
    public bool endRace;

    public bool cineBool;
    public Image finalImage;
    public Sprite[] ims;
    public GameObject finalObj;

    public GameObject closedDoors;
    public GameObject OpenDoors;
    public mainLogicATwo2 mainlogic;

    void OnEnable()
    {
        StartCoroutine(startFunc());
    }

    public void endRaceFunc()
    {
        cineCamera.SetActive(false);
        cam.enabled = true;

    }



    public void cineCameraFunc()
    {
        Debug.Log("run???");
        cineBool = !cineBool;
        if (cineBool)
        {
            cineCamera.SetActive(true);
            cam.enabled = false;
            camShake.Play("droneview");
        }
        else
        {
            cineCamera.SetActive(false);
            cam.enabled = true;
        }
    }
    void Update()
    {
        // The sort runs every frame in descending order, so index 0 is always the horse farthest
        // from the world origin.
        horsespeed = horsespeed.OrderByDescending(d => d.transform.position.sqrMagnitude).ToArray();
        if (Input.GetKeyDown(KeyCode.C) && endRace == false)
        {
            cineCameraFunc();
        }

      
        }
    public void imageResult()
    {
        finalObj.SetActive(true);
        // resultNum is used directly as the index into ims, so it must be within the array's
        // range.
        finalImage.sprite = ims[mainlogic.resultNum];
    }
    IEnumerator startFunc()
    {
        yield return new WaitForSeconds(1);
        for (int i = 0; i < horsespeed.Length; i++)
        {
            horsespeed[i].startRace = true;
            // Speeds fall between 4.5 and 5.2 inclusive, so which horse leads changes from race to
            // race.
            horsespeed[i].speed = UnityEngine.Random.Range(4.5f, 5.2f);
        }

        OpenDoors.SetActive(true);
        closedDoors.SetActive(false);
        one.startRace = true;

    }
}
