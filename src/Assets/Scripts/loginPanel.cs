/*
 * Logs a player in and opens the game scene. Start records the device identifier and memory size,
 * and quits the app if more than one process with a fixed name is running. A button calls
 * nextScene, which copies the input fields into static fields and starts the logInCall coroutine.
 * The coroutine posts the credentials to the remote login endpoint and reads the JSON reply. A
 * true Status copies the balances out and loads scene 1 after two seconds; a false Status shows
 * the invalid panel. The statics logedId and password outlive the scene change, and
 * loginID.logedId receives the same id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;
using TMPro;
using Debug = UnityEngine.Debug;

public class loginPanel : MonoBehaviour
{
    /// <summary>
    /// Base address of the remote API; each request appends an endpoint name and query string to
    /// it.
    /// </summary>
    public static string url = "https://ng12api.draw-service.example/Home/";
    public static string logedId;
    public static string password;
    public TMP_InputField logId;
    public TMP_InputField passwordId;
    public static int betDone;
    public TextMeshProUGUI versionText;
    public TextMeshProUGUI testtext;

    /// <summary>
    /// Matches the login reply field by field, because JsonUtility maps JSON keys to public fields
    /// by exact name; a renamed field stays at its default.
    /// </summary>
    [System.Serializable] public class Player 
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
    [System.Serializable] public class loginObj
    {
        /// <summary>
        /// JsonUtility cannot parse a bare top-level array, so the reply is read as an object
        /// wrapping the array; only element 0 is ever used.
        /// </summary>
        public Player[] LoginClient_Result;
    }

    [System.Serializable] public class Block {
        public bool IS_Block;
    }

    public float recievedpoints;
    public float sentPoints;
    Player player = new Player();
    Block block = new Block();
    
    public GameObject invalid;
    private string imei;
    private string ram;
    public static string sponsorID;

    public void Start(){
        // Both values go to the server as the IMEIno and mobiledesc query parameters of every
        // login.
        imei = SystemInfo.deviceUniqueIdentifier;  
        ram = SystemInfo.systemMemorySize.ToString();
        int count = 0;
        // The count includes any process with exactly this name, so a count of 2 or more quits
        // this instance.
        foreach(Process p in Process.GetProcesses()) 
        {
             if(p.ProcessName.ToString() == "Wonder Sorat"){
                count = count + 1;
             }
            
        }

        if(count > 1){
            Application.Quit();
        }
        versionText.text = "Version : " + UnityEngine.Application.version;
    }    

    public void quitFunc(){

        Application.Quit();
    }

      public void nextScene()
    {
      
         loginTrig();
    }

    /// <summary>
    /// The statics are overwritten and the invalid panel is hidden before validation, so even a
    /// blank submit clears the old id; empty or whitespace fields then return without a request.
    /// </summary>
    private void loginTrig()
    {
        logedId = logId.text;
        loginID.logedId = logedId;
        password = passwordId.text;
        invalid.SetActive(false);
        if (string.IsNullOrWhiteSpace(logedId) || string.IsNullOrWhiteSpace(password))
            return;
        StartCoroutine(logInCall(logedId,password));
    }

    /// <summary>
    /// The username and device values travel escaped in the query string, while the password goes
    /// only in the POST form body.
    /// </summary>
    private IEnumerator logInCall(string userName, string passwordText)
    {
        loginObj pl = new loginObj();
        Debug.Log(url + "LoginClient/?username=" + userName + "&IMEIno=" + imei + "&mobiledesc=" + ram);
        WWWForm form = new WWWForm();
        form.AddField("password", passwordText);
        using UnityWebRequest www  =UnityWebRequest.Post(url + "LoginClient/?username=" + UnityWebRequest.EscapeURL(userName) + "&IMEIno=" + UnityWebRequest.EscapeURL(imei) + "&mobiledesc=" + UnityWebRequest.EscapeURL(ram), form);        yield return www.SendWebRequest();
        // Runs only after SendWebRequest has finished, whether it succeeded or failed.
        Debug.Log(www.downloadHandler.text);
        // On a network or HTTP error the failure is only logged and the invalid panel stays
        // hidden, so the user sees nothing.
        if(www.error!=null){
            Debug.Log("Error" + www.error);
        }
        else{
            pl = JsonUtility.FromJson<loginObj>(www.downloadHandler.text);
            Debug.Log(pl.LoginClient_Result[0].Status);
            // Shows the raw server reply on screen.
            testtext.text = www.downloadHandler.text;
            if(pl.LoginClient_Result[0].Status)
                {
                    Debug.Log(www.downloadHandler.text);
                    recievedpoints = pl.LoginClient_Result[0].recievedPoints;
                    sentPoints = pl.LoginClient_Result[0].sentPoints;
                    // The balance goes into the static buttonLogic.mainMoney, so the next scene
                    // reads it after the load.
                    buttonLogic.mainMoney = pl.LoginClient_Result[0].BALANCE_POINTS;
                    password = passwordText;
                    StartCoroutine(logInSuccess());
                }

            else
                {
                    invalid.SetActive(true);
                    Debug.Log(www.downloadHandler.text);
                }
        }
    }

     /// <summary>
     /// Waits two seconds, then loads the scene at build index 1.
     /// </summary>
     private IEnumerator logInSuccess(){
        yield return new WaitForSeconds(2f);
        SceneManager.LoadScene(1);
        }
    
}
