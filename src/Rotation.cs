/*
 * Spins its transform by fixed Euler increments about every 0.0167 seconds, roughly sixty times a
 * second. Spinning starts on enable or clickOn and stops on disable or clickOff.
 */
using UnityEngine;

public class rotation : MonoBehaviour
{
    public float xRotation;
    public float yRotation;
    public float zRotation;



    void OnEnable ()
    {
        InvokeRepeating( "rotate", 0f, 0.0167f);
    }
    void OnDisable()
    {
        CancelInvoke();  
    }

    public void clickOn() {
        InvokeRepeating( "rotate", 0f, 0.0167f);
    }

    public void clickOff() {
        CancelInvoke();  
    }



    void rotate() {
        {
	         transform.localEulerAngles += new Vector3(xRotation, yRotation, zRotation);
        }
    }

}
