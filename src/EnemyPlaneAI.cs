/*
 * Flies an enemy plane forward, follows the player's height, banks toward the player's side and
 * fires pairs of bullets aimed at the player. The player's position comes from the static
 * playerTransform that playerPlaneControl refreshes each frame. The plane is removed after eight
 * seconds or once it passes z -13.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyPlaneAI : MonoBehaviour
{
public  GameObject bullet;

public  Transform playerTrans;

public  Transform leftGunPosition;

public  Transform rightGunPosition;

/// <summary>
/// Each round fires one bullet from each gun, so the default of 1 gives two bullets per volley.
/// </summary>
public  int numberOfBullectRounds;

private  float yVelocity;

public EnemyPlaneAI()
{
numberOfBullectRounds = 1;
}

public   virtual  void Start() 
{
Destroy(gameObject, 8);
}

public   virtual  void Update() 
{
transform.Translate(Vector3.forward * (Time.deltaTime * 2.5f), Space.Self);
if (playerPlaneControl.playerTransform != null)
{
playerTrans = playerPlaneControl.playerTransform;
// Eases toward the player's height over about one second, keeping yVelocity between frames.
float newYPosition = Mathf.SmoothDamp(transform.position.y, playerTrans.position.y, ref yVelocity, 1f);
Vector3 position = transform.position;
position.y = newYPosition;
transform.position = position;
// The player's x is clamped to ±0.4 in playerPlaneControl, so the bank spans about ±8 degrees.
float newZRotation = playerTrans.position.x * 20;
Quaternion rotation = transform.rotation;
Vector3 euler = rotation.eulerAngles;
euler.z = newZRotation;
rotation.eulerAngles = euler;
transform.rotation = rotation;
// Subtracts from the current yaw every frame, so the turn builds up: at player x 0.4 the plane
// yaws a further 0.06 degrees each frame.
float newYRotation = transform.rotation.eulerAngles.y - (playerTrans.position.x * 0.15f);
rotation = transform.rotation;
euler = rotation.eulerAngles;
euler.y = newYRotation;
rotation.eulerAngles = euler;
transform.rotation = rotation;
}

if (transform.position.z < - 13)
{
Destroy(gameObject);
}

}

public   virtual  void shoot() 
{
Debug.Log("enemy is firing bullets");
for (int i = 0; i < numberOfBullectRounds; i++)
{
GameObject leftBullet = (GameObject) Instantiate(bullet);
leftBullet.transform.position = leftGunPosition.position;
leftBullet.transform.rotation = transform.rotation;
GameObject rightBullet = (GameObject) Instantiate(bullet);
rightBullet.transform.position = rightGunPosition.position;
rightBullet.transform.rotation = transform.rotation;
rightBullet.transform.LookAt(playerPlaneControl.playerTransform);
leftBullet.transform.LookAt(playerPlaneControl.playerTransform);
}

}

public   virtual  void Main() 
{
// Fires a volley at once and then every 0.7 seconds.
InvokeRepeating("shoot", 0, 0.7f);
}

}
