/*
 * Spawns one bot from the Bots/Bot0 resource at this object's position and rotation, and starts it
 * on the set waypoints in the set direction.
 */
using UnityEngine;

public class BotPosition : MonoBehaviour 
{
    public Transform waypointsHolder;
    public Transform firstWaypoint;
    public bool reverse;
    int nrBots = 6;

    void Start()
    {

        GameObject bot = Instantiate(Resources.Load("Bots/Bot0")) as GameObject;
        bot.transform.rotation = gameObject.transform.rotation;
        bot.transform.position = gameObject.transform.position;
        bot.GetComponent<Bot>().InitializeBot(waypointsHolder, firstWaypoint, reverse);

    }
}
