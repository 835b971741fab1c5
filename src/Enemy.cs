/*
 * Moves an enemy in a straight line along its current DIRECTION every frame, using the faster
 * chase speed while the player is within 5 units. The direction itself is only changed from
 * outside, by MoveTriggers zones.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public Rigidbody2D EnemyBody;
    public GameObject player;
    public float EnemySpeed = .6f;
    public DIRECTION MovementDirection;
    public float EnemyChaseSpeed = .8f;


    // Update is called once per frame
    void Update()
    {
        float CurrentEnemySpeed = EnemySpeed;

        if (IsPlayerClose())
        {
            CurrentEnemySpeed = EnemyChaseSpeed;
        }
            
            
                
        // The speed is chosen above, so each branch only picks the axis and sign for the current
        // direction.
        if (MovementDirection == DIRECTION.down)
        {
            EnemyBody.velocity = new Vector2(0, -CurrentEnemySpeed);
        }
       
        if(MovementDirection == DIRECTION.left)
        {
            EnemyBody.velocity = new Vector2(-CurrentEnemySpeed, 0.0f);
        }

        if(MovementDirection == DIRECTION.up)
        {
            EnemyBody.velocity = new Vector2(0, CurrentEnemySpeed);
        }

        if (MovementDirection == DIRECTION.right)
        {
            EnemyBody.velocity = new Vector2(CurrentEnemySpeed, 0.0f);
        }
    }

    private bool IsPlayerClose()
    {
        // Distance uses full 3D positions, so a z offset also counts, and exactly 5 units is not
        // close.
        if(Vector3.Distance(transform.position, player.transform.position) < 5)
        {
            return true;
        }

        return false;
        
    }
}

/// <summary>
/// The four movement directions that Enemy follows and MoveTriggers compares and assigns.
/// </summary>
public enum DIRECTION
{
    up,
    left,
    down,
    right
}
