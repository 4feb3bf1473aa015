/*
 * Moves the Player-tagged object to this object's position once, on start.
 */
using UnityEngine;

public class SetPlayerPos : MonoBehaviour {

	// Use this for initialization
	void Start () {

        GameObject.FindGameObjectWithTag("Player").transform.position = gameObject.transform.position;

	}
	


}
