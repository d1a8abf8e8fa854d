/*
 * Builds a mailto link from the email, subject and body fields into url through the Generate
 * context menu.
 */
using UnityEngine;

public class URLEmail : MonoBehaviour {

	public string email;
	public string subject;
	public string body;

	[Multiline(3)]
	public string url;
	
	private static string URL(string email,string subject,string body){
		return "mailto:"+email+"?subject="+MyEscapeURL(subject)+"&body="+MyEscapeURL(body);
	}
	
	private static string MyEscapeURL(string url){
		// EscapeURL writes spaces as '+'; these become %20.
		return WWW.EscapeURL(url).Replace("+","%20");
	}
	
	[ContextMenu("Generate URL")]
	public void Generate(){
		url = URL (email,subject,body);
	}
}
