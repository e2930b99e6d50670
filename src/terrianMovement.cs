/*
 * Scrolls terrain toward the camera by 0.1 per frame while the player is alive. It wraps the
 * terrain from z -45 back to z 35 with a random turn.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class terrianMovement : MonoBehaviour
{
public  GameObject playerPlaneObject;

public  healthScript health;

public terrianMovement()
{
}

public   virtual  void Start() 
{
if (playerPlaneObject == null)
{
playerPlaneObject = GameObject.FindGameObjectWithTag("Player");
}

health = playerPlaneObject.GetComponent("healthScript") as healthScript;
}

public   virtual  void Update() 
{
if (health.health > 0)
{
float newZPos = transform.position.z - 0.1f;
Vector3 position = transform.position;
position.z = newZPos;
transform.position = position;
if (transform.position.z < - 45)
{
position = transform.position;
position.z = 35;
transform.position = position;
// The integer Random.Range excludes 200, so the turn is 180 to 199 degrees, which varies the look
// of each pass.
transform.Rotate(0, Random.Range(180, 200), 0);
}

}

}

public   virtual  void Main() 
{
}

}
