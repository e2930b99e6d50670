using System;
using UnityEngine;

[Serializable]
public class score : MonoBehaviour
{
/// <summary>
/// The destroyed count is static and is reset when the scene starts.
/// </summary>
public  static int a;

public score()
{
}

public   virtual  void Start() 
{
a = 0;
}

public   virtual  void update() 
{
guiText.text = "  Destroyed :: " + a;
}

public   virtual  void Main() 
{
InvokeRepeating("update", 0, 0.1f);
}

}
