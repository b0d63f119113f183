/*
 * Sets the hardware cursor to m_Cursor on Awake, with its hotspot at the texture's top-left
 * corner.
 */
using UnityEngine;

public class ChangeCursor : MonoBehaviour { 
	public Texture2D m_Cursor;

	void Awake()
	{
		Cursor.SetCursor(m_Cursor, Vector2.zero, CursorMode.Auto);
	}
}
