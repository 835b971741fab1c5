/*
 * Player controller for movement, lives and level progress; its static fields are shared with Dot
 * and Powerup, which raise experience and set the buff. Each frame one held WASD key sets a
 * single-axis velocity, faster while buffed. Reaching 120 experience drops PlayerLevel to
 * LevelNumber, which reveals the Powerup object. Touching an enemy while buffed loads NextLevel;
 * otherwise it costs a life and returns the player to the start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour
{
    public Rigidbody2D PlayerBody;
    public float PlayerSpeed = .4f;
    public float PlayerBuffedSpeed = .8f;
    public int PlayerLife = 4;
    private Vector2 PlayerMove;
    public Vector2 StartPosition;
    public static bool BuffActive;
    [SerializeField]
    string NextLevel;
    public static int PlayerExp;
    public GameObject Powerup;
    public static int LevelNumber;
    public static int PlayerLevel;
    public static int PlayerScore = 0;

    private void Awake()
    {
        // Captured in Awake, so the respawn point is the scene-placed position before any
        // movement.
        StartPosition = transform.position;
    }
    // Start is called before the first frame update
    void Start()
    {
        PlayerMove = transform.position;
        BuffActive = false;
        PlayerExp = 0;
        // Every time a Player starts, LevelNumber goes back to 4 and PlayerLevel to 5, so earlier
        // changes do not carry over to it.
        LevelNumber = 4;
        PlayerLevel = LevelNumber + 1;
        Debug.Log(PlayerLevel);
    }

    // Update is called once per frame
    void Update()
    {
        // Keys are checked in W, A, S, D order, so only the first held key counts and no diagonal
        // is possible; with no key held, the body stops.
        if (Input.GetKey(KeyCode.W))
        {
            if (BuffActive)
            {
                PlayerBody.velocity = new Vector2(0, PlayerBuffedSpeed);
            }
            else
            {
                PlayerBody.velocity = new Vector2(0, PlayerSpeed);
            }
        }

        else if (Input.GetKey(KeyCode.A))
        {
            if (BuffActive)
            {
                PlayerBody.velocity = new Vector2(-PlayerBuffedSpeed, 0);
            }
            else
            {
                PlayerBody.velocity = new Vector2(-PlayerSpeed, 0);
            }
        }

        else if (Input.GetKey(KeyCode.S))
        {
            if (BuffActive)
            {
                PlayerBody.velocity = new Vector2(0, -PlayerBuffedSpeed);
            }
            else
            {
                PlayerBody.velocity = new Vector2(0, -PlayerSpeed);
            }
        }

        else if (Input.GetKey(KeyCode.D))
        {
            if (BuffActive)
            {
                PlayerBody.velocity = new Vector2(PlayerBuffedSpeed, 0);
            }
            else
            {
                PlayerBody.velocity = new Vector2(PlayerSpeed, 0);
            }
        }

        else
        {
            PlayerBody.velocity = new Vector2(0, 0);
        }

        // Needs exactly 120, for example twelve 10-point dots; the level check stops it repeating
        // after one decrement.
        if (PlayerExp == 120 && PlayerLevel > LevelNumber)
        {
            PlayerLevel -= 1;
        }

        if (PlayerLevel == LevelNumber && Powerup != null)
        {
            Powerup.SetActive(true);
        }

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Enemy")
        {
            if (BuffActive)
            {
                SceneManager.LoadScene(NextLevel);
                BuffActive = false;
                // Lowering LevelNumber and setting PlayerLevel one above it keeps the powerup
                // hidden until 120 experience is collected again.
                LevelNumber -= 1;
                PlayerExp = 0;
                PlayerLevel = LevelNumber + 1;
                Debug.Log(PlayerExp);
                Debug.Log(PlayerLevel);
                Debug.Log(LevelNumber);
            }
            else
            {
                PlayerLife -= 1;

                // Starting from 4, the fourth unbuffed hit ends the game; earlier hits only reset
                // position.
                if(PlayerLife == 0)
                {
                    SceneManager.LoadScene("Game Over Screen");

                }

                else
                {
                    transform.position = StartPosition;
                }
                
            }
            
        }
    }
}
