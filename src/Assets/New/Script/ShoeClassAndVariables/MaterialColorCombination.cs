/*
 * Buyable combination of color ids that other code resolves to colors through the global color
 * tables; the list-taking constructors keep the caller's list object itself rather than a copy.
 */
using System.Collections.Generic;
using UnityEngine;

public class MaterialColorCombination : ItemForBuying
{
	public List<int> colorCobinationIds;
	
	public MaterialColorCombination(List<int> combinationsIds)
	{
		this.colorCobinationIds = combinationsIds;
	}
	
	public MaterialColorCombination(int id, List<int> combinationsIds)
	{
		this.id = id;
		this.colorCobinationIds = combinationsIds;
	}		
	
	public MaterialColorCombination()
	{
		this.colorCobinationIds = new List<int>();
	}		
	
	
	public void SetValues(MaterialColorCombination comb)
	{
		this.id = comb.id;
		// A fresh list is filled, so this combination and comb never share one list afterwards.
		this.colorCobinationIds = new List<int>();
		foreach(int item in comb.colorCobinationIds)
		{
			this.colorCobinationIds.Add(item);
		}
		
		this.price = comb.price;		
	}
}
