using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class RecordesDAO : MonoBehaviour
{
	//metodo que recebe nome, score e codNave do player e envia ao servidor
	// parâmetros são os dados que vão ser enviados para o servidor
	public  virtual IEnumerator postScore (string name, double score, int codNave)
	{
		WWWForm form = new WWWForm();
		form.AddField("action", "YOUR_API_KEY");
		form.AddField("name", name);
		// The score is cast to int before sending, so any fractional part is truncated, not
		// rounded.
		form.AddField("score", (int)score);
		form.AddField("shipcode", codNave);
		
		string url="http://www.scores.example/addscore.php";
		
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
			print("Record saved.");
			w.Dispose();
		}
	}
}
