using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class TesteDificuldadeDAO : MonoBehaviour
{
	
	//metodo que recebe killer, time e codNave do porque a morte do player e envia ao servidor
	// parâmetros são os dados que vão ser enviados para o servidor
	public  virtual IEnumerator postPlayerDeath (string killer, double time, string codNave)
	{
		WWWForm form = new WWWForm();
		form.AddField("action", "YOUR_API_KEY");
		form.AddField("killer", killer);
		// The time is truncated to whole units before sending.
		form.AddField("time", (int)time);
		// Unlike postScore, the ship code is sent here as a string.
		form.AddField("shipcode", codNave);
		
		string url="http://www.tests.example/addplayerdeath.php";
		
		//objeto WWW que vai enviar os dados através do método post()
		var w = new WWW(url,form);
		//será executado quando o servidor terminar de localizar e manipular os dados
		yield return w;
		
		if(w.error!=null)
		{
			print(w.error);
			w.Dispose();
		}
		else
		{
			print("Test ok");
			
			//vazia se objeto WWW
			w.Dispose();
		}
		
	}
	
}
