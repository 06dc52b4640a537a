using UnityEngine;

public class CarControllerV2 : MonoBehaviour
{
    // Brings the truck to rest.
    public void Reset()
    {
        GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
    }
}
