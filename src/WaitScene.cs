/*
 * Waits one second after Start, then loads the Menus scene.
 */
using UnityEngine;

public class WaitScene : MonoBehaviour 
{
	void Start () 
	{
		Invoke("loadPlayScene", 1f);
	}
	
	void Update () 
	{
	
	}
	
	void loadPlayScene()
	{
		Application.LoadLevel("Menus");
	}
}
