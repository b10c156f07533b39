/*
 * Keeps a list of registered FishAI objects, reached through a static instance, so a caller can
 * get the position of the registered fish nearest to a point.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps a register of all fish in the tank
/// </summary>

public class FishRegister : MonoBehaviour 
{
	public static FishRegister instance;
	
	private List<FishAI> register = new List<FishAI>();
	
	
	void Awake()
	{
		// Check if instance already exists
        if (instance != null)
        {
            Debug.Log("Error:  Already an instance of a manager.  Should only be one", this);
        }
       
        // A second instance only logs, then replaces the first as instance.
        instance = this;
	}
	
	public void RegisterFish(FishAI new_fish)
	{
		register.Add(new_fish);
	}
	
	public Vector3 GetNearestFishPosition(Vector3 my_pos)
	{
		Vector3 best_fish = Vector3.zero;
		
		float best_dist=10000000.0f;
		for (int i=0; i!=register.Count; i++)
		{
			float new_d = Vector3.Distance(register[i].transform.position, my_pos);
			// Fish within 0.2 are skipped, which excludes a fish at the query point itself.
			if (new_d > 0.2f && new_d < best_dist)
			{
				best_dist = new_d;
				best_fish = register[i].transform.position;
			}
		}
		
		// Vector3.zero is returned when no fish lies farther than 0.2.
		return best_fish;
	}
}
