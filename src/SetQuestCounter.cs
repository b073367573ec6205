/*
 * At start, finds the object named "QuestCounter" and gives its QuestCounter component to this
 * object's EnemyData, so it holds a reference to that counter.
 */
using UnityEngine;
[System.Serializable]
public class SetQuestCounter : UnityEngine.MonoBehaviour
{
	public virtual void Start()
	{
		QuestCounter contador = UnityEngine.GameObject.Find("QuestCounter").GetComponent(typeof(QuestCounter)) as QuestCounter;
		(this.GetComponent(typeof(EnemyData)) as EnemyData).questCounter = contador;
	}

	public virtual void Main()
	{
	}
}
