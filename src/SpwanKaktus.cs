/*
 * Spawns a copy of the enemy prefab at this object's position and rotation whenever V is pressed.
 */
using UnityEngine;

public class SpwanKaktus : MonoBehaviour
{
	
	public Transform enemy;
	public float spawnTime;



	void Update()
	{
		if (Input.GetKeyDown("v"))
		{
			CreateEnemy();
        }


	}

    void CreateEnemy()
    {
        Instantiate(enemy, transform.position, transform.rotation);
    }



}
