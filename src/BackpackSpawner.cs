/*
 * Spawns backpack copies at randomly chosen children of spawnPoints, parenting them under a
 * container object that is destroyed and rebuilt on each call.
 */
using UnityEngine;

public class BackPackSpawner : MonoBehaviour {
	public Transform spawnPoints;
	private GameObject container;
	public GameObject backpackTemplate;
	
	public void SpawnBackpacks()
	{
		if(container != null)
			Destroy(container);
		container = new GameObject();
		container.transform.parent = transform;
		
		foreach(Transform t in spawnPoints)
		{
			// Each point has an independent 30% chance, so the total can range from none to all.
			if(Random.value<0.3f)
			{
				GameObject back = Instantiate(backpackTemplate);
				back.transform.parent = container.transform;
				back.transform.position = t.position;
				back.SetActive(true);
			}
		}
	}
	
	void Start () {
		SpawnBackpacks();
	}
}
