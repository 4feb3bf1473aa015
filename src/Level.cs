/*
 * Holds one level's settings with defaults: scene and lock numbers, coins, completion state, a run
 * limit, and values for acceleration, resistance and jump.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level
{
    public string Name;
    public int Sceneid=-1;
    public int locknum=1;
    public int scenepass=1;
    public int coins=3;

    public int completed = 0;
    public int Apple1;
    public int nbLimitRun = -1;

    public float MaxAcceleration = 45;
    public float ResistanceFactor_Speed = 1.8f;
    public float JumpDecceleration = 3;

    
    public Level(){

        
    }


    

}
