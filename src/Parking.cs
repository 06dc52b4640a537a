/*
 * Ends the level when the truck's chassis enters this trigger. It hides the controls, resets and
 * disables the driving scripts, stops the body and reports a win to GameController.
 */
using UnityEngine;

public class Parking : MonoBehaviour
{
    public GameObject controls;

    private string truckName;

    // Use this for initialization
    void Start()
    {
        truckName =  PlayerPrefs.GetString("TruckName");

        
    }

    // Update is called once per frame
    void Update()
    {

    }
	
    void OnTriggerEnter(Collider entered)
    {
        if(entered.collider.name == "Chassis"){
            controls.SetActive(false);
                   
            GameObject.Find(truckName).GetComponent<CarControllerV2>().Reset();
            
            entered.GetComponentInParent<Rotation>().enabled = false;
            entered.GetComponentInParent<CarControllerV2>().enabled = false;
            entered.GetComponentInParent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            // SendMessage reaches GameOverMessage on the object named Main Camera; ID 1 means a
            // win.
            GameObject.Find("Main Camera").SendMessage("GameOverMessage", 1);
        }
    }
}
