/*
 * Each frame, eases the race camera toward one of three preset transforms chosen by the top and
 * otherSide flags, and can aim it at the winning horse. Before the race ends, keys T, O and L
 * toggle the top view, the far-side view and look-at mode. After the race ends, the flags keep
 * their last values.
 */
using UnityEngine;

public class camera : MonoBehaviour
{
    public Camera cam;
    public raceMain racemain;
    public Transform topPos, sidePos;
    public Transform centreLookat;
    public Transform otherSidePos;
    public float speed;
    public bool top;
    public bool lockat;
    public bool otherSide;
    Bounds bounds;
    void Update()
    {
        if(!racemain.endRace)
        {
            if (Input.GetKeyDown(KeyCode.T))
            { top = !top; }
            if (Input.GetKeyDown(KeyCode.L))
            { lookatSelectedPlayer(); }
            if (Input.GetKeyDown(KeyCode.O))
            { otherSide = !otherSide; }
        }
        
        // top takes priority, so otherSide only matters when top is off.
        if (otherSide)
        {
            if (top)
            {topPosition(); }
            else
                otherside();
        }
        else
        {
            if (top)
            { topPosition(); }
            else
                sidePosFunc();
        }
        // LookAt runs after the move, so in look-at mode its aim replaces the lerped rotation for
        // this frame.
        if (lockat)
        { cam.transform.LookAt(racemain.horsespeed[racemain.winner].transform.position); }

    }

    public void lookatSelectedPlayer()
    {
        lockat = !lockat;
        if (lockat)
        {
            cam.transform.LookAt(racemain.horsespeed[racemain.winner].transform.position);
        }
        else
        {
            // Turning look-at off aims once at the centre of a box grown from the first horse,
            // with zero size, to enclose every horse's position.
            bounds = new Bounds(racemain.horsespeed[0].transform.position, Vector3.zero);
            for (int i = 0; i < racemain.horsespeed.Length; i++)
            {
                bounds.Encapsulate(racemain.horsespeed[i].transform.position);
            }
            cam.transform.LookAt(bounds.center);
        }
    }
    void topPosition()
    {
        // Lerping by speed times deltaTime covers a share of the remaining gap each frame, so the
        // camera eases in. For example, speed 2 at 50 fps covers 4 percent per frame.
        cam.transform.position = Vector3.Lerp(cam.transform.position, topPos.transform.position, speed * Time.deltaTime);
        cam.transform.rotation = Quaternion.Lerp(cam.transform.rotation, topPos.transform.rotation, speed * Time.deltaTime);
    }
    void sidePosFunc()
    {
        cam.transform.position = Vector3.Lerp(cam.transform.position, sidePos.transform.position, speed * Time.deltaTime);
        cam.transform.rotation = Quaternion.Lerp(cam.transform.rotation, sidePos.transform.rotation, speed * Time.deltaTime);
    }
    void otherside()
    {
        cam.transform.position = Vector3.Lerp(cam.transform.position, otherSidePos.transform.position, speed * Time.deltaTime);
        cam.transform.rotation = Quaternion.Lerp(cam.transform.rotation, otherSidePos.transform.rotation, speed * Time.deltaTime);
    }
}
