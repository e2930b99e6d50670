/*
 * Steers the player plane each frame from a low-pass filtered accelerometer tilt, tilts the plane
 * and the main camera, and fires bullets or seekers from keys, mouse or touch. Update publishes
 * the transform in the static playerTransform for enemies to read. seekerTime is static so the
 * missile GUI can show readiness. Cooldowns count frames, not seconds.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class playerPlaneControl : MonoBehaviour
{
public  float movement;

public  float movementUp;

public  GameObject bullet;

public  GameObject seeker;

/// <summary>
/// Frames between bullet pairs while fire is held.
/// </summary>
public  int bulletWaitTime;

private  int bulletTime;

/// <summary>
/// Frames of cooldown after a seeker launch.
/// </summary>
public  int seekerWaitTime;

public  static int seekerTime;

public  bool isMouse;

public  AudioSource shootaudio;

public  Transform leftGunPos;

public  Transform rightGunPos;

public  static Transform playerTransform;

private  float smoothVelocity;

public  float AccelerometerUpdateInterval;

public  float LowPassKernelWidthInSeconds;

private  float LowPassFilterFactor;

private  float lowPassValue;

public playerPlaneControl()
{
bulletWaitTime = 10;
seekerWaitTime = 50;
AccelerometerUpdateInterval = 1 / 60f;
LowPassKernelWidthInSeconds = 1f;
// With the defaults this is about 0.0167: the share of each new reading taken into the filtered
// value.
LowPassFilterFactor = AccelerometerUpdateInterval / LowPassKernelWidthInSeconds;
}

public   virtual  float LowPassFilterAccelerometer() 
{
// Exponential smoothing: each call moves the stored value about 1.7% of the way toward the current
// y acceleration.
lowPassValue = Mathf.Lerp(lowPassValue, Input.acceleration.y, LowPassFilterFactor);
return lowPassValue;
}

public   virtual  void Start() 
{
seekerTime = 0;
Screen.orientation = ScreenOrientation.LandscapeLeft;
// Seeds the filter with the current tilt so it does not ramp up from zero.
lowPassValue = Input.acceleration.y;
}

public   virtual  void Update() 
{
playerTransform = transform;
if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A))
{
movement -= 0.01f;
}

if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))
{
movement += 0.01f;
}

if (Input.GetKey(KeyCode.UpArrow))
{
movementUp += 0.01f;
}

if (Input.GetKey(KeyCode.DownArrow))
{
movementUp -= 0.01f;
}

if (isMouse)
{
movement = (Input.mousePosition.x / Screen.width) - 0.5f;
}

// Tilt sets x: a filtered reading of 0.1 gives -0.2, and the next line holds the result within
// ±0.4.
movement = Mathf.Clamp(- 2f * LowPassFilterAccelerometer(), - 1f, 1f);
movement = Mathf.Clamp(movement, - 0.4f, 0.4f);
// Holds the height between 1.462245 and 1.61.
movementUp = Mathf.Clamp(movementUp, 1.462245f, 1.61f);
float newXPos = movement;
Vector3 position = transform.position;
position.x = newXPos;
transform.position = position;
float newYPos = movementUp;
position = transform.position;
position.y = newYPos;
transform.position = position;
// Works on the raw quaternion z component. It eases toward movement plus a small random wobble,
// with a 0.2 second smoothing time.
float newZrotation = Mathf.SmoothDampAngle(transform.rotation.z, movement + Random.Range(- 0.015f, 0.015f), ref smoothVelocity, 0.2f);
Quaternion rotation = transform.rotation;
rotation.z = newZrotation;
transform.rotation = rotation;
// The camera leans the opposite way, at a tenth of the plane's value.
float cameraZRotation = transform.rotation.z * - 0.1f;
Quaternion cameraRotation = Camera.main.transform.rotation;
cameraRotation.z = cameraZRotation;
Camera.main.transform.rotation = cameraRotation;
shoot();
}

public   virtual  void shoot() 
{
bool leftPress = false;
bool rightPress = false;
// Only the last touch counts: the right half of the screen fires bullets and the left half
// launches seekers.
foreach (var touch in Input.touches)
{
if (touch.position.x > Screen.width / 2)
{
leftPress = false;
rightPress = true;
}
else
{
rightPress = false;
leftPress = true;
}

}
if (Input.GetKey(KeyCode.Space) || rightPress || Input.GetMouseButton(0))
{
if (! shootaudio.isPlaying)
{
shootaudio.Play();
}

// At the default of 10, a pair is fired on every eleventh frame of held fire.
if (bulletTime >= bulletWaitTime)
{
GameObject leftBullet = (GameObject) Instantiate(bullet);
leftBullet.transform.position = leftGunPos.position;
GameObject rightBullet = (GameObject) Instantiate(bullet);
rightBullet.transform.position = rightGunPos.position;
bulletTime = 0;
}
else
{
bulletTime++;
}

}
else
{
// The shooting audio plays only while fire is held.
shootaudio.Pause();
}

if (Input.GetKey(KeyCode.W) || Input.GetMouseButton(1) || leftPress)
{
if (seekerTime <= 0)
{
GameObject seek = (GameObject) Instantiate(seeker);
// Spawns the seeker just below and ahead of the plane.
seek.transform.position = transform.position + new Vector3(0, - 0.02f, 0.1f);
seekerTime = seekerWaitTime;
}

}
else
{
// The cooldown counts down only on frames without seeker input, and it keeps going below zero.
seekerTime--;
}

}

public   virtual  void Main() 
{
}

}
