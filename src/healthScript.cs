/*
 * Tracks hit points for enemies and the player. Collisions change health according to tags, and
 * once health is at or below zero, Update destroys the object with effects, raises the destroyed
 * count and shakes the camera.
 */
using System;
using UnityEngine;

[Serializable]
public class healthScript : MonoBehaviour
{
public  int health;

public  GameObject explosionPrefab;

public  GameObject shockwave;

public  GameObject smoke;

public healthScript()
{
health = 100;
}

public   virtual  void OnCollisionEnter(Collision collision) 
{
if (gameObject.tag == "enemy")
{
if (collision.gameObject.tag == "seeker")
{
// A seeker hit kills at once. A PlayerBullet costs 10, so a full-health enemy takes 10 hits.
health = -1;
cameraScript.shakeAmount = 8;
}
else
{
if (collision.gameObject.tag == "PlayerBullet")
{
health -= 10;
Createsmoke();
}
else
{
if (collision.gameObject.tag == "Player")
{
// Ramming removes the enemy directly, without an explosion or a score.
Destroy(gameObject);
}

}

}

}

if (gameObject.tag == "Player")
{
if (collision.gameObject.tag == "enemy")
{
health = -1;
}
else
{
if (collision.gameObject.tag == "EnemyBullet")
{
health -= 10;
Createsmoke();
}

}

}

}

public   virtual  void Createsmoke() 
{
if (smoke != null)
{
Instantiate(smoke, transform.position, transform.rotation);
}

}

public   virtual  void Update() 
{
if (health <= 0)
{
// The object is removed at the end of the frame, so the effects below still use its current
// position.
DestroyObject(gameObject);
if (explosionPrefab != null)
{
Instantiate(explosionPrefab, transform.position, transform.rotation);
}

if (shockwave != null)
{
Instantiate(shockwave, transform.position, transform.rotation);
}

// Runs for any object that has this script, the player included.
score.destroyed++;
cameraScript.shakeAmount = 20;
}

}

public   virtual  void Main() 
{
}

}
