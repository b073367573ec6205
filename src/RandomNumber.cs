/*
 * Holds an integer range and draws random values from it.
 */
using UnityEngine;
[System.Serializable]
public class RandomNumber : UnityEngine.MonoBehaviour
{
	public int minValue;

	public int maxValue;

	public RandomNumber()
	{
		this.maxValue = 1;
	}

	public virtual int GetRandomNumber()
	{
		// The integer form of Range excludes maxValue, so the defaults 0 and 1 always give 0.
		int value = UnityEngine.Random.Range(this.minValue, this.maxValue);
		return value;
	}

	public virtual void SetMinValue(int i)
	{
		this.minValue = i;
	}

	public virtual void SetMaxValue(int i)
	{
		this.maxValue = i;
	}

	public virtual int GetMinValue()
	{
		return this.minValue;
	}

	public virtual int GetMaxValue()
	{
		return this.maxValue;
	}

	public virtual void Main()
	{
	}
}
