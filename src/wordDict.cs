using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Text;
using System.IO;
using UnityEngine;

public class wordDict : MonoBehaviour {
	private Dictionary<string,bool> wordsDictionary;
	private int counter;
	private Regex regex;
	private string[] letters;
	
	void Start () {
		wordsDictionary = new Dictionary<string,bool>();
		letters = new string[]{"A","B","C","D","E","F","G","H","I","J","K","L","M","N","O","P","Q","R","S","T","U","V","W","X","Y","Z"};

		TextAsset binAsset = (TextAsset)Resources.Load("sowpods", typeof(TextAsset)); // Import the wordlist                             
		StringReader reader = new StringReader(binAsset.text);							

		// The reader is built from a new StringReader and cannot be null here; a missing asset
		// fails at binAsset.text instead.
		if (reader == null) {
			Debug.Log("sowpods.txt not found or not readable");
		} else {
		    // The count must match the number of lines in the word list: fewer lines makes
		    // ReadLine return null and Add throw, and a repeated word also throws.
		    while(counter < 267751) { // Add words to the dictionary
		    	wordsDictionary.Add(reader.ReadLine(), true); 
				counter++;		    
			}
		}
  	}


		// Called when player taps a has a word that needs to be checked
		public string CheckDict(string wordToFind, int wildcardCount){ // Called from BUTTONPLAY
			// A "." marks each wildcard letter; without one this is a single exact lookup.
			if(wordToFind.IndexOf(".") == -1){ // If there are no wildcards
				bool value = false; 
			    if (wordsDictionary.TryGetValue(wordToFind, out value))	    	// We have a match!
			        return wordToFind;														// return the match
				else
			    	return "ppp";																		// otherwise return fail word
			} else if(wildcardCount > 3) {
				regex = new Regex("^"+wordToFind+"$"); // surround regex with anchors ^ & $
				foreach(KeyValuePair<string, bool> entry in wordsDictionary) {  // Scan the dictionary
					if(regex.Match(entry.Key).Success) {
						return entry.Key; // We have a regex match!
					}
				}
				return "ppp"; // All regex scans done, no match, return fail word
			} else if(wildcardCount == 1) {
				for(int i = 0; i < 26; i++) {
					StringBuilder s = new StringBuilder(wordToFind); 
		       		string thisFind = s.Replace(".", letters[i]).ToString();
					bool value = false; 
				    if (wordsDictionary.TryGetValue(thisFind, out value)) {    	// We have a match!
				        return thisFind; 											// return the match
					}					 
				}
			} else if(wildcardCount == 2) {
				// Each wildcard gets its own marker digit so the nested loops can fill them
				// independently; ".A." becomes "1A2".
				string input = ReplaceFirstOccurence(".", "1", wordToFind);
				string result = ReplaceFirstOccurence(".", "2", input);	
				for(int i = 0; i < 26; i++) {
					StringBuilder s = new StringBuilder(result); 
		       		string thisFind = s.Replace("1", letters[i]).ToString();	
				    for(int j = 0; j < 26; j++) {
						StringBuilder foo = new StringBuilder(thisFind); 
			       		string stringFind = foo.Replace("2", letters[j]).ToString();
						bool value = false; 
					    if (wordsDictionary.TryGetValue(stringFind, out value)) {    	// We have a match!
					        return stringFind; 											// return the match
						}					 
					}
				}
			} else if(wildcardCount == 3) {
				string input1 = ReplaceFirstOccurence(".", "1", wordToFind);
				string input2 = ReplaceFirstOccurence(".", "2", input1);
				string result = ReplaceFirstOccurence(".", "3", input2);	
				for(int i = 0; i < 26; i++) {
					StringBuilder s = new StringBuilder(result); 
		       		string thisFind = s.Replace("1", letters[i]).ToString();	
				    for(int j = 0; j < 26; j++) {
						StringBuilder foo = new StringBuilder(thisFind); 
			       		string stringFind = foo.Replace("2", letters[j]).ToString();
					    for(int k = 0; k < 26; k++) {
							StringBuilder foobar = new StringBuilder(stringFind); 
				       		string result2 = foobar.Replace("3", letters[k]).ToString();
							bool value = false; 
						    if (wordsDictionary.TryGetValue(result2, out value)) {    	// We have a match!
						        return result2; 											// return the match
							}
						}
					}
				}
			}
			// Also reached when wildcardCount is 0 or negative while the word does contain a ".".
			return "ppp"; // No matches and no word or regex to test! return fail word 
		}// End CheckDict()

	    /// <summary>
	    /// Assumes wordToReplace is present; IndexOf returns -1 otherwise and Remove throws.
	    /// </summary>
	    string ReplaceFirstOccurence(string wordToReplace, string replaceWith, string input)
		{
		    var index = input.IndexOf(wordToReplace);
		    return input.Remove(index, wordToReplace.Length).Insert(index, replaceWith);
		}
	
}
