/*
 * Supplies fixed English text for the rate-the-app pop-ups and push notifications as static
 * properties. Each array property builds a new array on every read, in the order title, message,
 * then two button labels, so a caller can change one without affecting later reads.
 */
using UnityEngine;

public class Names
{
	public static string RatePopUpTitle
	{
		get{return "Support little Jumbo!";}
	}
	
	public static string RatePopUpMessage
	{
		get{return "If you enjoy Jumpy Jumbo in circus, would you mind taking a moment to rate us? It won’t take more than a minute. Thanks for your support!";}
	}
	
	public static string RatePopUpYes
	{
		get{return "I’ll do it, Jumbo!";}
	}
	public static string RatePopUpLater
	{
		get{return "Remind me later, okay?";}
	}
	public static string RatePopUpNo
	{
		get{return "No, Jumbo, sorry :(";}
	}
	
	/// <summary>
	/// By their text, RateFirst asks whether the player likes the game, and RateYes and RateNo
	/// follow up on each answer with a rating request or an email request.
	/// </summary>
	public static string[] RateFirst
	{
		get{return new []{
				"Support Blue Rocket!",
				"Do you like to play our game?",
				"Yes, very fun",
				"No, it's boring"
			};}
	}
	
	public static string[] RateYes
	{
		get{return new []{
				"Support Blue Rocket!",
				"Would you mind taking a moment to rate us?",
				"Rate now!",
				"Remind me later."
			};}
	}
	
	public static string[] RateNo
	{
		get{return new []{
				"Support Blue Rocket!",
				"Would you mind sending us some suggestions to improve it?",
				"Send us an email",
				"No, thanks"
			};}
	}
	
	
	public static string PushBodyStandart
	{
		get{return "Hello. The working day is over! So it's time to visit the circus show with a little elephant.";}
	}
	
	/// <summary>
	/// Holds one entry, the same text as PushBodyStandart.
	/// </summary>
	public static string[] PushBodyEveryDay
	{
		get
		{
			return new []{	"Hello. The working day is over! So it's time to visit the circus show with a little elephant.",
							};
		}
	}
}
