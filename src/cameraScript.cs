/*
 * Eases the camera forward to its resting spot and shakes it, together with the GUI container,
 * while the static shakeAmount counts down. Other scripts start a shake by setting shakeAmount.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class cameraScript : MonoBehaviour
{
public  static int shakeAmount;

private  Vector3 originalPosition;

public  float speed;

public  GameObject guiContainer;

public cameraScript()
{
speed = 0.01f;
}

public   virtual  void Start() 
{
// Resting pose the camera snaps back to once a shake is over.
originalPosition = new Vector3(0, 1.668984f, - 12.3f);
shakeAmount = 0;
if (guiContainer == null)
{
guiContainer = GameObject.FindGameObjectWithTag("GUI");
}

}

public   virtual  void animateCamera() 
{
if (transform.position.z > - 12.3f)
{
return;
}

float newZPos = transform.position.z + speed;
Vector3 position = transform.position;
position.z = newZPos;
transform.position = position;
}

public   virtual  void Update() 
{
animateCamera();
if (shakeAmount > 0)
{
// Offsets shrink as shakeAmount counts down by one each frame: at 20, each axis moves by at most
// 0.02.
Vector3 newPos = new Vector3(Random.Range(- 0.5f, 0.5f), Random.Range(- 0.5f, 0.5f), Random.Range(- 0.5f, 0.5f)) * 0.002f * shakeAmount;
transform.position = transform.position - newPos;
guiContainer.transform.position = guiContainer.transform.position - newPos;
shakeAmount--;
}
else
{
if (transform.position.z >= - 12.3f)
{
// Undoes the drift left by the random offsets, which are never reversed one by one.
transform.position = originalPosition;
guiContainer.transform.position = Vector3.zero;
}

}

if (Input.GetKey(KeyCode.Escape))
{
Application.LoadLevel(0);
// Restores normal speed, since healthDisplay slows time on death.
Time.timeScale = 1;
}

if (Input.GetKeyDown(KeyCode.S))
{
shakeAmount = 25;
}

}

public   virtual  void Main() 
{
}

}
