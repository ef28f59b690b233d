/*
 * Half a second after start, loads the GeometryJump scene by name.
 */
using UnityEngine;

public class LoadLevel : MonoBehaviour
{

	void Start ()
	{
		Invoke("Load",0.5f);
	}

	void Load()
	{
		Application.LoadLevel("GeometryJump");
	}
}
