/*
 * Destroys any game object that collides with this one, whatever its tag.
 */
using System;
using UnityEngine;

[Serializable]
public class DestroyObjects : MonoBehaviour
{
public DestroyObjects()
{
}

public   virtual  void OnCollisionEnter(Collision collision) 
{
Destroy(collision.gameObject);
}

public   virtual  void Main() 
{
}

}
