/*
 * Starts the object at a random offset, eases it back to the origin, and disables itself once it
 * is there.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class scrollGuiContainer : MonoBehaviour
{
public scrollGuiContainer()
{
}

public   virtual  void Start() 
{
float value = Random.Range(1f, 2f);
// The integer Random.Range(-1, 1) gives -1 or 0, so x starts at -value or 0, while y starts
// between 1 and 2.
float initialPoint = value * Random.Range(- 1, 1);
Vector3 position = transform.position;
position.x = initialPoint;
transform.position = position;
position = transform.position;
position.y = value;
transform.position = position;
}

public   virtual  void Update() 
{
if (transform.position != Vector3.zero)
{
// Time.time counts from the start of the game, so the blend factor passes 1 two seconds in and the
// position snaps to 0.
float updatepos = Mathf.Lerp(transform.position.x, 0, Time.time / 2);
Vector3 position = transform.position;
position.x = updatepos;
transform.position = position;
updatepos = Mathf.Lerp(transform.position.y, 0, Time.time / 2);
position = transform.position;
position.y = updatepos;
transform.position = position;
}
else
{
// Reached only once z is also zero.
enabled = false;
}

}

public   virtual  void Main() 
{
}

}
