/*
 * Draws a full-screen logo with Start Game and Exit buttons. Start switches to a full-screen
 * Loading Game... button, and every OnGUI pass after that calls LoadLevel for scene 1.
 */
using System;
using UnityEngine;

[Serializable]
public class MainMenu : MonoBehaviour
{
public  GUISkin s1;

public  bool displayLoading;

public  Texture logoTex;

public MainMenu()
{
}

public   virtual  void Update() 
{
}

public   virtual  void OnGUI() 
{
GUI.skin = s1;
GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), logoTex, ScaleMode.StretchToFill, true);
if (displayLoading)
{
if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), "Loading Game..."))
{
}

Application.LoadLevel(1);
}
else
{
// Both buttons share a left edge at a quarter of the screen width: on an 800×480 screen that is x
// 200, with Start at y 252 and Exit at y 312.
int buttonXBasepoint = (int)(Screen.width / 4f);
int buttonYBasepoint = (int)(Screen.height / 2.5f);
if (GUI.Button(new Rect(buttonXBasepoint, buttonYBasepoint + 60, 200, 60), "Start Game"))
{
displayLoading = true;
}

if (GUI.Button(new Rect(buttonXBasepoint, buttonYBasepoint + 120, 200, 60), "Exit"))
{
Application.Quit();
}

}

}

public   virtual  void Main() 
{
}

}
