using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A component with empty lifecycle methods and one private integer.
/// </summary>
public class coinInstance : MonoBehaviour
{
    int valueHold;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

}
