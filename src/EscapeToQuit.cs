/*
 * Quits the application on the frame Escape is pressed; Application.Quit is ignored in the editor.
 */
using UnityEngine;

public class EscapeToQuit:MonoBehaviour
{
	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
}
