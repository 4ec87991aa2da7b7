/*
 * Maps text ids to English strings. get_string uses the dictionary indexer, so an id with no entry
 * throws KeyNotFoundException. Ids 146 to 148 are the achievement texts that HFScript reads.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's texts by id, in English.
/// </summary>
public class LanguageScript : MonoBehaviour {

	static Dictionary<int, string> english = new Dictionary<int, string> {
		{ 0, "Day" },
		{ 26, "Score" },
		{ 27, "No more food" },
		{ 28, "No more litter" },
		{ 29, "No more laser" },
		{ 30, "No more wool" },
		{ 31, "Wake up your kitten?" },
		{ 32, "Play this dream again?" },
		{ 67, "Ask your friends to wake your kitten" },
		{ 143, "h" },
		{ 144, "min" },
		{ 145, "s" },
		{ 146, "Look at your finger" },
		{ 147, "Reach day 10" },
		{ 148, "Play a dream" }
	};

	public static string get_string(int id) {
		return english[id];
	}
}
