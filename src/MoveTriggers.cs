/*
 * Trigger zone that redirects enemies. When any collider enters, each of the four assigned enemies
 * currently moving in CurrentDirection gets a new direction picked at random from NewDirection.
 * Enemies moving any other way keep their course, and the zone's sprite is hidden on start.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MoveTriggers : MonoBehaviour
{
    
    public Enemy E1;
    public Enemy E2;
    public Enemy E3;
    public Enemy E4;

    public DIRECTION CurrentDirection;

    public List<DIRECTION> NewDirection = new List<DIRECTION>();

    public SpriteRenderer MovementBlock;

    // Start is called before the first frame update
    void Start()
    {
        MovementBlock.enabled = false;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (E1.MovementDirection == CurrentDirection)
        {
            // The integer Random.Range excludes its upper bound, so with three entries the index
            // is 0, 1 or 2.
            E1.MovementDirection = NewDirection[Random.Range(0, NewDirection.Count)];
        }

        if (E2.MovementDirection == CurrentDirection)
        {

            E2.MovementDirection = NewDirection[Random.Range(0, NewDirection.Count)];
        }

        if (E3.MovementDirection == CurrentDirection)
        {
            E3.MovementDirection = NewDirection[Random.Range(0, NewDirection.Count)];
        }

        if(E4.MovementDirection == CurrentDirection)
        {
            
            E4.MovementDirection = NewDirection[Random.Range(0, NewDirection.Count)];
        }

        
    }
}
