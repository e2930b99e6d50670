/*
 * Holds the static count of destroyed objects, reset when the scene starts, and shows it as text
 * every 0.1 seconds through Main.
 */
using System;
using UnityEngine;

[Serializable]
public class score : MonoBehaviour
{
public  static int destroyed;

public score()
{
}

public   virtual  void Start() 
{
destroyed = 0;
}

public   virtual  void update() 
{
guiText.text = "  Destroyed :: " + destroyed;
}

public   virtual  void Main() 
{
InvokeRepeating("update", 0, 0.1f);
}

}
