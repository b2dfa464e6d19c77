/*
 * Each time it is enabled, activates one of five camera objects and deactivates the other four.
 * The camera chosen belongs to the first of the player1CamOn to player5CamOn flags that is true.
 * If no flag is set, no camera is changed and each keeps its previous active state.
 */
using UnityEngine;

[System.Serializable]
public class PlayerCam : MonoBehaviour
{
    public GameObject player1Cam;
    public GameObject player2Cam;
    public GameObject player3Cam;
    public GameObject player4Cam;
    public GameObject player5Cam;
    /// <summary>
    /// Selection flags, checked in order from 1 to 5; when several are true, the lowest number
    /// wins.
    /// </summary>
    public bool player1CamOn;
    public bool player2CamOn;
    public bool player3CamOn;
    public bool player4CamOn;
    public bool player5CamOn;

    /// <summary>
    /// Runs on every enable, not just once, so re-enabling this component or its object applies the
    /// choice again.
    /// </summary>
    public virtual void OnEnable()
    {
        // Each branch sets all five objects, so no earlier camera stays on, and all five
        // references must therefore be assigned.
        if (player1CamOn)
        {
            player1Cam.SetActive(true);
            player2Cam.SetActive(false);
            player3Cam.SetActive(false);
            player4Cam.SetActive(false);
            player5Cam.SetActive(false);
        }
        else
        {
            if (player2CamOn)
            {
                player1Cam.SetActive(false);
                player2Cam.SetActive(true);
                player3Cam.SetActive(false);
                player4Cam.SetActive(false);
                player5Cam.SetActive(false);
            }
            else
            {
                if (player3CamOn)
                {
                    player1Cam.SetActive(false);
                    player2Cam.SetActive(false);
                    player3Cam.SetActive(true);
                    player4Cam.SetActive(false);
                    player5Cam.SetActive(false);
                }
                else
                {
                    if (player4CamOn)
                    {
                        player1Cam.SetActive(false);
                        player2Cam.SetActive(false);
                        player3Cam.SetActive(false);
                        player4Cam.SetActive(true);
                        player5Cam.SetActive(false);
                    }
                    else
                    {
                        // If this flag is also false, the method ends without changing anything.
                        if (player5CamOn)
                        {
                            player1Cam.SetActive(false);
                            player2Cam.SetActive(false);
                            player3Cam.SetActive(false);
                            player4Cam.SetActive(false);
                            player5Cam.SetActive(true);
                        }
                    }
                }
            }
        }
    }
}
