/*
 * Removes its object after six seconds. From three seconds on, Main makes it jitter every 0.1
 * seconds.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class destroyObjectafterxseconds : MonoBehaviour
{
public destroyObjectafterxseconds()
{
}

public   virtual  void Start() 
{
Destroy(gameObject, 6);
}

public   virtual  void shake() 
{
// Each call adds a fresh random offset of up to 0.025 per axis that is never undone.
Vector3 newPos = new Vector3(Random.Range(- 0.5f, 0.5f), Random.Range(- 0.5f, 0.5f), Random.Range(- 0.5f, 0.5f)) * 0.002f * 25;
transform.position = transform.position - newPos;
}

public   virtual  void Main() 
{
InvokeRepeating("shake", 3, 0.1f);
}

}
