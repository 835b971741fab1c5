/*
 * On contact with a Player-tagged collider, turns on the shared buff flag and destroys its body.
 */
using UnityEngine;

public class Powerup : MonoBehaviour
{

    public GameObject PowerBody;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            Player.BuffActive = true;
            Destroy(PowerBody);
        }

    }
}
