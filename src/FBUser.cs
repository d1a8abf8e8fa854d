/*
 * Builds a profile from the JSON text of a Facebook response. The constructor deserializes the
 * text into a dictionary and copies each known field into a nullable property, so a field missing
 * from the response stays null. DebugFBUser prints those properties and shows "empty" or "null"
 * for the missing ones. FBState lists the stages a login passes through.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook.MiniJSON;
using System;

public class FBUser {
	
	private string testString1 = 
		"{\"name\": \"Jane Sample\"," +
			"\"age_range\": { \"min\": 21}," +
			"\"gender\": \"female\"," +
			"\"friends\": { \"data\": [ ]," +
			"  \"summary\": { \"total_count\": 120 } }," +
			"\"birthday\": \"11/29/1991\"," +
			"\"id\": \"100000000000001\"}";
	
	private string testString2 = 
		"{\"name\": \"Jane Sample\"," +
			"\"age_range\": { \"min\": 21}," +
			"\"gender\": \"female\"," +
			"\"friends\": { \"data\": [ ]," +
			"  \"summary\": { \"total_count\": 120 } }," +
			"\"birthday\": \"11/29/1991\"," +
			"\"id\": \"100000000000001\"}";
	
	private string testString3 = 
		"{\"name\": \"Jane Sample\"," +
			"\"age_range\": { \"min\": 21, \"max\" : 30}," +
			"\"friends\": { \"data\": [ ]," +
			"  \"summary\": { \"total_count\": 120 } }," +
			"\"id\": \"100000000000001\"}";
	
	/// <summary>
	/// Expects the top level of result.Text to be a JSON object. Nested objects such as age_range
	/// and friends are cast to dictionaries before their keys are read.
	/// </summary>
	public FBUser(FBResult result) {
		var jsonString = result.Text;
		var dict = Json.Deserialize(jsonString) as Dictionary<string, object>;
		
		if(dict.ContainsKey("name")) {
			Name = (string)dict["name"];
		}
		
		if(dict.ContainsKey("first_name")) {
			FirstName = (string)dict["first_name"];
		}
		
		if(dict.ContainsKey("birthday")) {
			var birthday = (string)dict["birthday"];
			// The profile gives the date month first ("11/29/1991"), so it is parsed with the invariant
			// culture, whatever the device locale.
			Birth_day  = DateTime.Parse(birthday, System.Globalization.CultureInfo.InvariantCulture);
		}
		
		if(dict.ContainsKey("age_range")) {
			var dictAgeRange = (Dictionary<string, object>)dict["age_range"];
			// Each number is read back through its text, so any boxed number that prints as an
			// integer parses. A failed parse leaves that property null, even though TryParse
			// resets value to 0. For example, a min of 21 with no max sets only Age_Range_Min, to
			// 21.
			int value = 0;
			if(dictAgeRange.ContainsKey ("min") && int.TryParse(dictAgeRange["min"].ToString(), out value))
				Age_Range_Min = value;
			
			if(dictAgeRange.ContainsKey ("max") && int.TryParse(dictAgeRange["max"].ToString(), out value))
				Age_Range_Max = value;
		}
		
		
		if(dict.ContainsKey("friends")) {		
			int value = 0;
			var dictFriens = (Dictionary<string, object>)dict["friends"];
			// Only friends.summary.total_count is read; the friends data list is skipped.
			if(dictFriens.ContainsKey("summary")) {
				var dictSummary = (Dictionary<string, object>)dictFriens["summary"];
				if(dictSummary.ContainsKey("total_count") && int.TryParse(dictSummary["total_count"].ToString(), out value)) {
					Friends_count = value;
				}
			}			
		}
		
		if(dict.ContainsKey("gender")) {
			// true means male and false means female; any other string leaves Gender null.
			string gender = (string)dict["gender"];
			if(gender.Equals("female"))
				Gender = false;
			else if(gender.Equals("male")) 
				Gender = true;
			
		}
	}

	public string FirstName { get; private set; }
	public string Name { get; private set; }
	public DateTime? Birth_day {get; private set;}
	public int? Age_Range_Min {get; private set;}
	public int? Age_Range_Max {get; private set;}
	public int? Friends_count {get; private set;}
	public bool? Gender {get; private set;}	

	public void DebugFBUser() {			
		Debug.Log(string.Format("FACEBOOK.User.Name {0}, Year {1}, max {2}, min {3}, friends {4}, gender {5}", 
		                        !string.IsNullOrEmpty(Name)? Name : "empty", 
		                        Birth_day != null ? Birth_day.Value.ToString() : "empty", 
		                        Age_Range_Max != null? Age_Range_Max.Value.ToString() : "null",
		                        Age_Range_Min != null? Age_Range_Min.Value.ToString() : "null", 
		                        Friends_count != null? Friends_count.Value.ToString() : "null", 
		                        Gender != null? Gender.Value.ToString() : "null"));
	}
}
/// <summary>
/// The init handler sets Login or NotLogin, profile data sets User, and logging out sets Logout.
/// </summary>
public enum FBState {	
	None,
	Login,
	NotLogin,
	User,
	Logout,
}
