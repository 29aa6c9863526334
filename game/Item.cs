/*
 * Tracks how many of one store item the player holds, its currency, and an optional cap.
 */
using UnityEngine;

public class Item 
{
	private int state;
	private int limit;

	private StoreManager.Currency currency;

	private bool isConsumable;
	
	/// <summary>
	/// Not set by the constructor, so it stays 0 until assigned.
	/// </summary>
	private int costPrice;

	public Item(int state, int limit, bool isConsumable, StoreManager.Currency currency)
	{
		this.currency = currency;

		this.isConsumable = isConsumable;
		this.state = state;
		this.limit = limit;
	}

	public int State
	{
		get{return state;}
	}

	public int Limit
	{
		get{return limit;}
	}

	public bool IsConsumable
	{
		get{return isConsumable;}
	}

	public StoreManager.Currency Currency
	{
		get{return currency;}
	}

	public int CostPrice
	{
		get{return costPrice;}
		set{costPrice = value;}
	}


	public bool Buy()
	{
		// Non-consumables stop at limit and consumables have no cap: with limit 3 and state 2, one
		// Buy reaches 3 and the next returns false.
		if((isConsumable == false && state < limit) || isConsumable == true)
		{
			state++;
			return true;
		}
		return false;
	}

	public bool Consume()
	{
		// Only consumables can be used up, and never below 0.
		if(isConsumable == true && state > 0)
		{
			state--;
			return true;
		}
		return false;
	}

}
