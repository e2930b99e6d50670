/*
 * Homing missile. At Start it picks the nearest enemy-tagged object, then each frame turns toward
 * it and moves forward. It leaves smoke on impact and removes itself when it hits an enemy or
 * after lifetime seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class seeker : MonoBehaviour
{
public  float speed;

public  int lifetime;

public  Transform smoke;

public  GameObject targetPlane;

public seeker()
{
speed = 0.05f;
lifetime = 2;
}

public   virtual  void Start() 
{
Destroy(gameObject, lifetime);
targetPlane = FindClosestEnemy();
}

public   virtual  void Update() 
{
// If the target is destroyed, the missile keeps its last heading.
if (targetPlane != null)
{
transform.LookAt(targetPlane.transform);
}
else
{
Debug.Log("No enemy found ");
}

// Speed is per frame. The roll about the forward axis does not change the travel direction, and
// the next LookAt replaces it.
transform.Translate(Vector3.forward * speed, Space.Self);
transform.Rotate(0, 0, 90);
}

public   virtual  GameObject FindClosestEnemy() 
{
GameObject[] gos = GameObject.FindGameObjectsWithTag("enemy");
GameObject closest = null;
float distance = Mathf.Infinity;
// Distances are measured from a point 1.5 units ahead on z and compared squared.
Vector3 position = transform.position + new Vector3(0, 0, 1.5f);
foreach (var enemy in gos)
{
var diff = enemy.transform.position - position;
var curDistance = diff.sqrMagnitude;
if (curDistance < distance)
{
closest = enemy;
distance = curDistance;
}

}

return closest;
}

public   virtual  void OnCollisionEnter(Collision collision) 
{
ContactPoint contact = collision.contacts[0];
// Turns the smoke so its up axis lies along the surface normal at the first contact.
Quaternion rotation = Quaternion.FromToRotation(Vector3.up, contact.normal);
Vector3 position = contact.point;
if (smoke != null)
{
Instantiate(smoke, position, rotation);
}

if (collision.gameObject.tag == "enemy")
{
Destroy(gameObject);
}

}

public   virtual  void Main() 
{
}

}
