using UnityEngine;

public class ChangeCursor : MonoBehaviour { 
	public Texture2D m_Cursor;

	void Awake()
	{
	}
}
