/*
 * Shows whole seconds since the level loaded as the distance, refreshed every 0.1 seconds through
 * Main. The value freezes once the player's health reaches zero.
 */
using System;
using UnityEngine;

[Serializable]
public class distanceTravelled : MonoBehaviour
{
public  GameObject playerPlaneObject;

public  healthScript health;

public distanceTravelled()
{
}

public   virtual  void Start() 
{
if (playerPlaneObject == null)
{
playerPlaneObject = GameObject.FindGameObjectWithTag("Player");
}

// Needs a Player-tagged object carrying healthScript, which update reads.
health = playerPlaneObject.GetComponent("healthScript") as healthScript;
}

public   virtual  void update() 
{
if (health.health > 0)
{
guiText.text = "  DISTANCE :: " + Mathf.RoundToInt(Time.timeSinceLevelLoad);
}

}

public   virtual  void Main() 
{
InvokeRepeating("update", 0, 0.1f);
}

}
