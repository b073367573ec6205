/*
 * Loads follower counts into DadosSys, keeping the cursor locked and the GUIredesSociais panel
 * hidden until it finishes. Start launches ConfigMe, which only shows the panel for a full
 * version. Otherwise LoadFollowers posts a form and parses the reply, falling back to 1 or to a
 * value saved in PlayerPrefs.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class RedesSociaisDAO : MonoBehaviour
{
	private  string hash;
	private  string formText;
	private  string[] followers;
	
	private  DadosSys mySys;
	private  GUIredesSociais guiRedesSociais;
	
	public RedesSociaisDAO()
	{
		hash = "YOUR_API_KEY";
		formText = string.Empty;
	}
	
	public virtual void Start ()
	{
		Screen.lockCursor = true;
		mySys = (DadosSys)GameObject.Find("Sistema").GetComponent(typeof(DadosSys));
		guiRedesSociais = (GUIredesSociais)GameObject.Find("FaseDados").GetComponent(typeof(GUIredesSociais));
		StartCoroutine(ConfigMe());
	}
	
	public  virtual IEnumerator ConfigMe ()
	{
		yield return null;
		
		//analisa a versão atual do jogo em questão
		if(!mySys.IsFullVersion())
		{
			//versão aberta
			guiRedesSociais.SetShowMe(false);
			StartCoroutine(LoadFollowers());
		}
		else
		{
			//versão paga
			guiRedesSociais.SetShowMe(true);
			Screen.lockCursor = false;
		}
	}
	
	//Metodo que carrega o numero de seguidores do favoritar e twitter
	public  virtual IEnumerator LoadFollowers ()
	{
		WWWForm form = new WWWForm();
		//Atribuindo parametros ao objeto form
		
		form.AddField("action", hash);
		
		string URL = "http://www.scores.example/redessociais.php";
		var w = new WWW(URL, form);
		
		yield return w;
		
		
		
		if(w.error != null)
		{
			mySys.SetFaceNum(1);
			mySys.SetTwitNum(1);
			w.Dispose();
		}
		else
		{
			formText=w.text;
			//Vaciando o objeto w
			w.Dispose();
			
			Debug.Log(formText);
			
			// The reply is split on underscores: "120_45" gives 120 for the face count and 45 for
			// the twit count; a part that fails to parse or is missing, as the second part is in
			// "120", sets that count to 1.
			followers=formText.Trim().Split('_');		
					
			//Tratamento caso nao consiga pegar o numero de pontos
			try
			{
				mySys.SetFaceNum(float.Parse(followers[0]));
			}
			catch(Exception e)
			{
				Debug.Log(e);
				mySys.SetFaceNum(1);
			}
			
			try
			{
				mySys.SetTwitNum(float.Parse(followers[1]));
			}
			catch(Exception e)
			{
				Debug.Log(e);
				mySys.SetTwitNum(1);
			}
			
			// Web player builds do not store the loaded points in PlayerPrefs here.
			if(Application.platform != RuntimePlatform.OSXWebPlayer && Application.platform != RuntimePlatform.WindowsWebPlayer)
				PlayerPrefs.SetFloat("networkPoints", mySys.GetNetworkPoints());
		}
		
		//tratamento dos pontos salvos
		if(mySys.GetNetworkPoints()<=2 && PlayerPrefs.HasKey("networkPoints"))
		{
			// When the loaded points are 2 or less and a saved value exists, the face count takes
			// the saved value and the twit count takes the saved value minus the face count read
			// back.
			mySys.SetFaceNum(PlayerPrefs.GetFloat("networkPoints"));
			mySys.SetTwitNum(PlayerPrefs.GetFloat("networkPoints") - mySys.GetFaceNum());
		}
		
		
		Debug.Log("Network Points: " + mySys.GetNetworkPoints());
		
		
		Screen.lockCursor = false;
		guiRedesSociais.SetShowMe(true);
	}
}
