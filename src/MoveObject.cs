/*
 * Walks this object toward one waypoint at a time at speed units per second. Once within minDist,
 * it picks the next waypoint in order, wrapping to the first, or a random one when rand is set.
 * Clearing go freezes it.
 */
using UnityEngine;

public class MoveObject : MonoBehaviour {

    public GameObject[] waypoints;
    int num;
    public float minDist;
    public float speed;
    public bool rand;
    public bool go = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        float dist = Vector3.Distance(gameObject.transform.position, waypoints[num].transform.position);

        if (go)
        {
            if (dist > minDist)
            {
                Move();
            }
            else
            {
                if (!rand)
                {
                    // The waypoint switches on its own frame without moving. With 3 waypoints, num
                    // goes 0, 1, 2, 0.
                    if (num + 1 == waypoints.Length)
                    {
                        num = 0;
                    }
                    else
                    {
                        num++;
                    }
                }
                else
                {
                    // The integer Random.Range excludes its upper bound, so every index is valid,
                    // and it can pick the same waypoint again.
                    num = Random.Range(0, waypoints.Length);
                }
            }
        }
	}

    public void Move()
    {
        gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, waypoints[num].transform.position, speed * Time.deltaTime);
    }
}
