/*
 * From five seconds on, every 0.1 seconds, moves this object to x 0.05 when a seeker can be fired
 * and to x 22.05 while playerPlaneControl.seekerTime is still counting down.
 */
using System;
using UnityEngine;

[Serializable]
public class hideMIssibleGui : MonoBehaviour
{
public hideMIssibleGui()
{
}

public   virtual  void missileUpdate() 
{
if (playerPlaneControl.seekerTime <= 0)
{
Vector3 position = transform.position;
position.x = 0.05f;
transform.position = position;
}
else
{
Vector3 position = transform.position;
position.x = 22.05f;
transform.position = position;
}

}

public   virtual  void Main() 
{
InvokeRepeating("missileUpdate", 5, 0.1f);
}

}
