/*
 * Drives in-world buttons whose behaviour is picked by the GameObject's name: a one-shot stage 4
 * button, a stage 5 button hacked by staying inside for about three seconds, and a pair of barrier
 * buttons that set a rotation target and swap lit textures with each other. ActiveSwitch is the
 * entry point from outside. Update advances the hack timer and keeps the pair's textures in line
 * with the barrier's target. Hack runs the stage 5 sequence.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class StageSwitch : MonoBehaviour
{
	public Texture2D onTex;
	public Texture2D offTex;
	public GUISkin styles;
	bool once;
	bool hacking;
	/// <summary>
	/// Rises while hacking and drains back at the same rate otherwise, so leaving and re-entering
	/// quickly resumes from part of the earned progress.
	/// </summary>
	float clock;//relógio para progresso de hacker
	string message;
	float progress = 0;
	int stage = 0;
	QuestCounter questCounter;
	RotateInTime rotateInTime;
	/// <summary>
	/// The other button of the clockwise pair, whose texture is kept opposite to this one.
	/// </summary>
	StageSwitch stageSwitch;
	
	public void Start (){

		((Renderer)gameObject.GetComponentInChildren(typeof(Renderer))).material.mainTexture = offTex;
		questCounter = (QuestCounter)GameObject.Find("QuestCounter").GetComponent(typeof(QuestCounter));
		if(gameObject.name=="ButtonClockWise" || gameObject.name=="ButtonCounterClockWise")
		{
			rotateInTime = (RotateInTime)GameObject.Find("BarrierH/Helice1").GetComponent(typeof(RotateInTime));
			if(gameObject.name=="ButtonClockWise") 
				stageSwitch = (StageSwitch)GameObject.Find("BarrierH/ButtonCounterClockWise").GetComponent(typeof(StageSwitch));
			else
				stageSwitch = (StageSwitch)GameObject.Find("BarrierH/ButtonClockWise").GetComponent(typeof(StageSwitch));
	
		}
	
		once = false;
		hacking = false;
		clock = 0;
	}

	public void Update (){
		//atualiza e desenha hacker progress
		if(hacking)
		{
			clock+=Time.deltaTime;
			
			// About 33.33 per second, so progress passes 100 after roughly three seconds; a clock
			// of 1.5 gives about 50.
			progress = (clock*33.3333f);
			if(progress >100) 
			{ 
				progress = 100;
				// Hack clears hacking before its first yield, so this starts the coroutine only
				// once per completed hack.
				StartCoroutine(Hack());
			}
			else if(progress<0)progress = 0;
			message = "HACKING ... "+progress+" %";
		}else
		{
			// The clock can dip below zero for one frame before the next frame resets it to zero.
			if(clock>0)clock-=Time.deltaTime;
			else clock=0;
		}	
		
		if(rotateInTime)
		{
			// Lights this button when the barrier targets -60, else hands the lit state to the
			// partner button when this one is lit and the barrier targets something else.
			if(gameObject.name=="ButtonClockWise" && rotateInTime.rotateY == -60 && ((Renderer)gameObject.GetComponentInChildren(typeof(Renderer))).material.mainTexture==offTex)
			{
				((Renderer)gameObject.GetComponentInChildren(typeof(Renderer))).material.mainTexture = onTex;
				((Renderer)stageSwitch.GetComponentInChildren(typeof(Renderer))).material.mainTexture = offTex;
			}else if(gameObject.name=="ButtonClockWise" && rotateInTime.rotateY != -60 && ((Renderer)gameObject.GetComponentInChildren(typeof(Renderer))).material.mainTexture==onTex)
			{
				((Renderer)gameObject.GetComponentInChildren(typeof(Renderer))).material.mainTexture = offTex;
				((Renderer)stageSwitch.GetComponentInChildren(typeof(Renderer))).material.mainTexture = onTex;
			}
			
			// Same check for the counter-clockwise button at +60.
			if(gameObject.name=="ButtonCounterClockWise" && rotateInTime.rotateY == 60 && ((Renderer)gameObject.GetComponentInChildren(typeof(Renderer))).material.mainTexture==offTex)
			{
				((Renderer)gameObject.GetComponentInChildren(typeof(Renderer))).material.mainTexture = onTex;
				((Renderer)stageSwitch.GetComponentInChildren(typeof(Renderer))).material.mainTexture = offTex;
			}
			else if(gameObject.name=="ButtonCounterClockWise" && rotateInTime.rotateY != 60 && ((Renderer)gameObject.GetComponentInChildren(typeof(Renderer))).material.mainTexture==onTex)
			{
				((Renderer)gameObject.GetComponentInChildren(typeof(Renderer))).material.mainTexture = offTex;
				((Renderer)stageSwitch.GetComponentInChildren(typeof(Renderer))).material.mainTexture = onTex;
			}
		}
	}
	
	public void OnGUI()
	{
		if(styles)GUI.skin = styles;
		GUI.depth = 0;
		// Hidden while the game is paused with a time scale of zero.
		if(hacking && Time.timeScale!=0)
			GUI.Box(new Rect(Screen.width*0.5f-100,Screen.height*0.5f,200,40),message);
	}

	/// <summary>
	/// Only the exact string "inside" starts hacking; any other value stops it. Once once is set,
	/// every later call is ignored, but the barrier buttons never set it.
	/// </summary>
	public void ActiveSwitch(string status){
		if(!once)
		{
		if(gameObject.name=="Stage4Button")			
		{
			((EnemyFactoryStage4)GameObject.Find("EnemyFactory4").GetComponent(typeof(EnemyFactoryStage4))).IncreaseClock();
			((Renderer)gameObject.GetComponentInChildren(typeof(Renderer))).material.mainTexture = onTex;
			once = true;			
		}
		if(gameObject.name=="Stage5Button")			
		{
			if(status == "inside")hacking = true;
			else hacking=false;
			// Tells Hack which sequence to run.
			stage = 5;
		}
		if(gameObject.name=="ButtonClockWise")			
				rotateInTime.rotateY = -60;	
		if(gameObject.name=="ButtonCounterClockWise")			
				rotateInTime.rotateY = 60;						
	}
			
	}

	public IEnumerator Hack(){	
		// Set before any yield so ActiveSwitch ignores this button while the sequence plays.
		once = true;
		hacking=false;
		
		switch(stage)
		{
			case 5:
			questCounter.StartCoroutine(questCounter.AddQuestPoint());	
			((Renderer)gameObject.GetComponentInChildren(typeof(Renderer))).material.mainTexture = onTex;

			GameObject.Find("/Stage5QuestTower/LaserAnchor1").renderer.enabled = false;
			GameObject.Find("/Stage5QuestTower/LaserAnchor2").renderer.enabled = false;
			((ParticleSystem)GameObject.Find("/Stage5QuestTower/Stage5BattleshipQuest/Propulsion").GetComponent(typeof(ParticleSystem))).Play();
			((Projectile)GameObject.Find("/Stage5QuestTower/Stage5BattleshipQuest").GetComponent(typeof(Projectile))).velocity = -3;
			// The ship moves at -3 for one second, then at -7. Twenty seconds later the button's
			// parent and all its children are deactivated.
			yield return new WaitForSeconds(1);
			((Projectile)GameObject.Find("/Stage5QuestTower/Stage5BattleshipQuest").GetComponent(typeof(Projectile))).velocity = -7;
			yield return new WaitForSeconds(20);
			transform.parent.gameObject.SetActiveRecursively(false);
			break;
		
			// Any other stage only sets once and clears hacking.
			default:
			
			break;
		}
	}
}
