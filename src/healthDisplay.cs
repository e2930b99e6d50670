/*
 * Polls the player's health every 0.1 seconds and shows it as text. On death it slows time and
 * then shows full-screen Replay and Main Menu buttons.
 */
using System;
using UnityEngine;

[Serializable]
public class healthDisplay : MonoBehaviour
{
public  GameObject playerPlaneObject;

public  healthScript health;

public  bool displayRestart;

public  GUISkin s1;

public healthDisplay()
{
}

public   virtual  void Start() 
{
displayRestart = false;
// A reload after death would otherwise keep the 0.1 time scale.
Time.timeScale = 1f;
if (playerPlaneObject == null)
{
playerPlaneObject = GameObject.FindGameObjectWithTag("Player");
}

health = playerPlaneObject.GetComponent("healthScript") as healthScript;
}

public   virtual  void update() 
{
if (health.health <= 0)
{
guiText.text = "  Health :: 0 ";
// Invoke runs on scaled time, so at a time scale of 0.1 the 0.3 second delay lasts about three
// real seconds. It is scheduled again on every poll while the player is dead.
Invoke("startAfter1second", 0.3f);
Time.timeScale = 0.1f;
}
else
{
guiText.text = "   Health :: " + health.health;
}

}

public   virtual  void startAfter1second() 
{
displayRestart = true;
}

public   virtual  void OnGUI() 
{
GUI.skin = s1;
if (displayRestart)
{
if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height / 2), "Replay Game"))
{
// Reloads the current scene, whose Start restores the time scale.
Application.LoadLevel(Application.loadedLevelName);
}

if (GUI.Button(new Rect(0, Screen.height / 2, Screen.width, Screen.height / 2), "GO TO MainMenu"))
{
displayRestart = false;
Application.LoadLevel(0);
}

}

}

public   virtual  void Main() 
{
InvokeRepeating("update", 0, 0.1f);
}

}
