/*
 * Pickup that adds 10 to the static player experience when a Player-tagged collider enters it,
 * then destroys its body.
 */
using UnityEngine;

public class Dot : MonoBehaviour
{
    public GameObject DotBody;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            Player.PlayerExp += 10;
            Destroy(DotBody);
            Debug.Log(Player.PlayerExp);
        }
    }
}
