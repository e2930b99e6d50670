/*
 * Moves a player bullet along world +z and removes it after lifetime seconds, once it passes z -4,
 * or when it hits anything not tagged Player, leaving smoke if a prefab is set.
 */
using System;
using UnityEngine;

[Serializable]
public class bulletScript : MonoBehaviour
{
public  float speed;

public  int lifetime;

public  GameObject smoke;

public bulletScript()
{
speed = 0.05f;
lifetime = 2;
}

public   virtual  void Start() 
{
Destroy(gameObject, lifetime);
}

public   virtual  void Update() 
{
// Speed is added per frame, not per second, so the travel rate follows the frame rate.
float newZPos = transform.position.z + speed;
Vector3 position = transform.position;
position.z = newZPos;
transform.position = position;
if (transform.position.z > - 4)
{
Destroy(gameObject);
}

}

public   virtual  void OnCollisionEnter(Collision collision) 
{
if (collision.gameObject.tag != "Player")
{
if (smoke != null)
{
Instantiate(smoke, transform.position, transform.rotation);
}

Destroy(gameObject);
}

}

public   virtual  void Main() 
{
}

}
