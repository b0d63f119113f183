/*
 * Instantiates toInstanciate if given, otherwise a random prefab from m_FlowerPrefab. Its
 * FlowerItem places it, then it is parented under the current planet's pop parent with its world
 * pose kept.
 */
using UnityEngine;

public class FlowerSpawner : MonoBehaviour {

	public GameObject[] m_FlowerPrefab;

	public void SpawnItemAtPos (Vector3 Pos,  GameObject toInstanciate = null) {
		// Max is exclusive, so every index can be picked; the index is drawn even when
		// toInstanciate is used.
		int flowerToInstanciateId = Random.Range (0, m_FlowerPrefab.Length);

		GameObject flower;
		if (toInstanciate == null) {
			flower = Instantiate (m_FlowerPrefab [flowerToInstanciateId]);
		}
		else
		{
			flower = Instantiate(toInstanciate);
		}
		FlowerItem lFlowerItem = flower.GetComponent<FlowerItem> ();
		lFlowerItem.Spawn (Pos);
		lFlowerItem.gameObject.transform.SetParent(MainApplication.INSTANCE.GetCurPlanete().GetPopParent());
	}
}
