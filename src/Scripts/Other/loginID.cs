/*
 * Runs the login screen. It quits if another copy of the app is running, sends the typed
 * credentials to the login service and, on success, stores the account values in static fields
 * that other scenes read. EnterFunc calls loginTrig, which starts the logInCall coroutine. That
 * coroutine parses the JSON reply, checks the version and the status, clears local print history
 * when a different user logs in, and then starts logInSuccess.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using System.Diagnostics;
using System.IO;
using System;

public class loginID : MonoBehaviour
{
    /// <summary>
    /// Start and logInCall both overwrite urlFour, so logInCall never uses its initial value.
    /// </summary>
    public static string url = "https://api38.gamehost-one.example/Home/";
    public static string urlTwo = "https://ftapi.gamehost-one.example/Home/";
    public static string urlThree = "https://diceapi.gamehost-one.example/Home/";
    public static string urlFour = "https://onlinewheelapi.gamehost-two.example/Home/";
    public GameObject exclam, login,UpdateGame,versionObj;
    public static string logedId;
    public static string password;
    public static string gameName;
    /// <summary>
    /// Shown in networkErrortext when this scene starts; EnterFunc empties it.
    /// </summary>
    public static string networkError;
    public static int infoSent;
    public static float balanceID;
    public static float recievedpoints, sentPoints;
    public TextMeshProUGUI networkErrortext;
    public TMP_InputField logId, passwordId;
    TextAsset statusBool;
    /// <summary>
    /// Field names must match the reply's JSON keys exactly, because JsonUtility maps values by
    /// name.
    /// </summary>
    [System.Serializable]
    public class Player
    {
        public bool Status;
        public float BALANCE_POINTS;
        public float recievedPoints;
        public float sentPoints;
        public string parentid;
        public string Message;
        public string ISACTIVE;
        public string AgentID;
        public string version;
        public string CustomerName;
        public string CustomerID;
    }

    [System.Serializable]
    public class loginObj
    {
        /// <summary>
        /// Only element 0 of this array is read.
        /// </summary>
        public Player[] LoginClient_Result;
    }

    [System.Serializable]
    public class Playerdraw
    {
        public string drawtime;
    }

    [System.Serializable]
    public class loginObjdraw
    {
        public Playerdraw[] getmynextdrawdetails_Result;
    }

    [System.Serializable]
    public class Block
    {
        public bool IS_Block;
    }

    public static string imei;
    public static string deviceName;
    public static string ram;
    public void Start()
    {
        urlFour = "https://ng2api1.gamehost-three.example/Home/";

        int count = 0;
        // The running copy matches its own product name, so count > 1 means another copy is open;
        // with two copies, count is 2 and this one quits.
        foreach (Process proc in Process.GetProcesses())
        {
            if (proc.ProcessName.ToString() == Application.productName)
            {
                count++;

            }
        }
        if (count > 1)
        {
            Application.Quit();
        }
        UnityEngine.Debug.Log("network = " + networkError);
        // Pre-fills the ID field with the last login name saved in PlayerPrefs.
        logId.text = PlayerPrefs.GetString("playerName");
        menuCombine.authenticate = true;
        deviceName = SystemInfo.deviceModel;
        imei = SystemInfo.deviceUniqueIdentifier;
        ram = SystemInfo.systemMemorySize.ToString();
        networkErrortext.text = networkError;
    }

    public void numKeyboard(){
        logId.keyboardType = TouchScreenKeyboardType.NumberPad;
    }

    public void exitFunc()
    {
        // In build index 4 this returns to scene 2 instead of quitting.
        if (SceneManager.GetActiveScene().buildIndex != 4)
        {

            Application.Quit();
        }
        else
        {
            SceneManager.LoadScene(2);
        }
    }

    public void EnterFunc()
    {
        exclam.SetActive(false);
        loginTrig();
        // Runs right after the coroutine starts, before the request has finished.
        networkError = "";
        
    }

   public void changeTimeZone()
   {
    TimeZoneInfo indianZone = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                print(TimeZoneInfo.ConvertTime(System.DateTime.Now, indianZone));
   }
   
    void loginTrig()
    {

        logedId = logId.text;
        password = passwordId.text;


        // A blank ID or password stops here, with no request and no message.
        if (string.IsNullOrWhiteSpace(logedId) || string.IsNullOrWhiteSpace(password))
        {

            return;
        }

        StartCoroutine(logInCall(logedId, password));
    }
    IEnumerator logInCall(string userName, string passwordText)
    {


        versionObj.SetActive(false);
        urlFour = "https://ng2api1.gamehost-three.example/Home/";
         imei = SystemInfo.deviceUniqueIdentifier;
        loginID.loginObj log = new loginID.loginObj();

        WWWForm form = new WWWForm();
        form.AddField("password", passwordText);
        // The password goes in the POST body, while the escaped user name, device identifier and
        // memory size go in the query.
        UnityWebRequest www = UnityWebRequest.Post(urlFour + "LoginClient/?username=" + Uri.EscapeDataString(userName) + "&IMEIno=" +imei+ "&mobiledesc=" +ram, form);
        UnityEngine.Debug.Log(urlFour + "LoginClient/?username=" + userName + "&IMEIno=" + imei + "&mobiledesc=" + ram);
        yield return www.SendWebRequest();
        UnityEngine.Debug.Log(www.downloadHandler.text);



        // Request errors are only logged, and nothing is shown on screen.
        if (www.error != null)
        {
            UnityEngine.Debug.Log("Error" + www.error);
        }
        else
        {   
                 log = JsonUtility.FromJson<loginID.loginObj>(www.downloadHandler.text);
                 // The reply's version must equal Application.version exactly; any mismatch shows
                 // the version prompt, whatever the status is.
                 if (log.LoginClient_Result[0].version == Application.version){
            if (log.LoginClient_Result[0].Status)
            {

                buttonLogic.mainMoney = log.LoginClient_Result[0].BALANCE_POINTS;
                UnityEngine.Debug.Log(buttonLogic.mainMoney);
                recievedpoints = log.LoginClient_Result[0].recievedPoints;
                try
                {
                    // When a user other than the last saved one logs in, every file in six
                    // print-history folders is deleted. An exception in any folder, such as one
                    // that does not exist, is swallowed and ends the clearing at that point.
                    if (PlayerPrefs.GetString("playerName") != logedId)
                {
                    DirectoryInfo info1 = new DirectoryInfo(UnityEngine.Application.dataPath + "/printHistory/ATwo/");
                    foreach (FileInfo file in info1.GetFiles())
                    {
                        file.Delete();
                    }
                    info1 = new DirectoryInfo(UnityEngine.Application.dataPath + "/printHistory/dice/");
                    foreach (FileInfo file in info1.GetFiles())
                    {
                        file.Delete();
                    }
                    info1 = new DirectoryInfo(UnityEngine.Application.dataPath + "/printHistory/horse/");
                    foreach (FileInfo file in info1.GetFiles())
                    {
                        file.Delete();
                    }
                    info1 = new DirectoryInfo(UnityEngine.Application.dataPath + "/printHistory/sorat/");
                    foreach (FileInfo file in info1.GetFiles())
                    {
                        file.Delete();
                    }
                    info1 = new DirectoryInfo(UnityEngine.Application.dataPath + "/printHistory/twelve/");
                    foreach (FileInfo file in info1.GetFiles())
                    {
                        file.Delete();
                    }
                    info1 = new DirectoryInfo(UnityEngine.Application.dataPath + "/printHistory/wheel/");
                    foreach (FileInfo file in info1.GetFiles())
                    {
                        file.Delete();
                    }
                   }
                }
                catch
                {

                }
                // Saved only after the clearing, so the same user logging in again keeps their
                // history.
                PlayerPrefs.SetString("playerName", logedId);
                sentPoints = log.LoginClient_Result[0].sentPoints;
                password = passwordText;
                StartCoroutine(logInSuccess());
            }
            else
            {
                exclam.SetActive(true);

            }
                 }
                 else{
                    versionObj.SetActive(true);
                 }
        }

    }

    IEnumerator logInSuccess()
    {
        exclam.SetActive(false);
        // Waits one second of scaled game time before switching scene.
        yield return new WaitForSeconds(1);

        // Build index 4 hides the login panel in place; any other scene loads scene 1.
        if (SceneManager.GetActiveScene().buildIndex != 4)
        {

            SceneManager.LoadScene(1);
        }
        else
        {
            login.SetActive(false);
        }
    }
    IEnumerator logInCalldraw()
    {
        loginID.loginObjdraw log = new loginID.loginObjdraw();

        // Appends logedId directly after "?", and the parsed reply is kept only in the local
        // variable.
        UnityWebRequest www = UnityWebRequest.Get(url + "getmynextdrawdetails?" + logedId);
        yield return www.SendWebRequest();
        UnityEngine.Debug.Log(www.downloadHandler.text);


        if (www.error != null)
        {
            UnityEngine.Debug.Log("Error" + www.error);
        }
        else
        {
            log = JsonUtility.FromJson<loginID.loginObjdraw>(www.downloadHandler.text);
        }
    }


}
