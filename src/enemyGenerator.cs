/*
 * Spawns enemy prefabs at this object's pose, shifted by up to 0.1 on x, on a repeating timer set
 * up in Main.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class enemyGenerator : MonoBehaviour
{
public  GameObject enemyprefab;

public enemyGenerator()
{
}

public   virtual  void Start() 
{
// The marker itself stays invisible; only its transform is used.
renderer.enabled = false;
}

public   virtual  void generateNewEnemy() 
{
GameObject enemy = (GameObject) Instantiate(enemyprefab, transform.position, transform.rotation);
float newXPos = enemy.transform.position.x + Random.Range(- 0.1f, 0.1f);
Vector3 enemyPosition = enemy.transform.position;
enemyPosition.x = newXPos;
enemy.transform.position = enemyPosition;
}

public   virtual  void Main() 
{
// Starts after seven seconds. The integer Random.Range excludes its maximum, so the interval is
// always 3 seconds.
InvokeRepeating("generateNewEnemy", 7, Random.Range(3, 4));
}

}
