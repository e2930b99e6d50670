/*
 * Moves an enemy bullet along world -z at 5 units per second and removes it after lifetime seconds
 * or once it passes z -13.
 */
using System;
using UnityEngine;

[Serializable]
public class enemyBullet : MonoBehaviour
{
public  int lifetime;

public enemyBullet()
{
lifetime = 1;
}

public   virtual  void Start() 
{
// With the default lifetime of 1, a bullet travels at most 5 units.
Destroy(gameObject, lifetime);
}

public   virtual  void Update() 
{
float newZPos = transform.position.z - (Time.deltaTime * 5);
Vector3 position = transform.position;
position.z = newZPos;
transform.position = position;
if (transform.position.z < - 13)
{
Destroy(gameObject);
}

}

public   virtual  void OnCollisionEnter(Collision collision) 
{
}

public   virtual  void Main() 
{
}

}
