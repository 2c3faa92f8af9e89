/*
 * Holds a fixed table of English interface strings and looks them up by a three-part key. OnEnable
 * fills every slot of a 45-entry struct array with a language code, an element name, a part
 * number, a variant index and the text. getText then scans that array in order and returns the
 * text of the first row whose language is "EN" and whose name, part and index all match its
 * arguments. A lookup made before OnEnable has run finds only default rows with null fields, so it
 * falls through to the "ERROR!" placeholder. Callers get back a plain string and must join
 * multi-part labels themselves.
 */
using UnityEngine;
using System;

/// <summary>
/// As a MonoBehaviour, the table is filled only when Unity enables this component. Until it is
/// first enabled, the array holds only default rows.
/// </summary>
public class i18nManager : MonoBehaviour {
	/// <summary>
	/// One row of the lookup table: languageCode, elementName, elementPart and elementIndex
	/// together form the key that getText matches exactly, and elementString is the value it
	/// returns. Because this is a struct, rows live inline in the array, so an unset slot holds
	/// null strings and zeros rather than being null itself.
	/// </summary>
	public struct gsI18nData 
	{
		/// <summary>
		/// Gets or sets the language code for the corresponding 
		/// </summary>
		/// <value>The language code.</value>
		public String languageCode;
		
		
		/// <summary>
		/// The identifier which the i18n string is tied to
		/// </summary>
		public String elementName;
		
		/// <summary>
		/// Splits one label into fragments that a caller joins around runtime values. 0 marks a
		/// single-piece text, while 1 and 2 mark the first and second fragment, such as "Rank: "
		/// and " of " under TextYourHighestRank.
		/// </summary>
		public int elementPart;
		/// <summary>
		/// Chooses among alternative texts that share a name and part, such as TextEvaluation 0 to
		/// 3 or the tutorial steps 1 to 4. Most single texts use 0.
		/// </summary>
		public int elementIndex;
		
		/// <summary>
		/// Very simple elements which can be used within 
		/// </summary>
		/// <value>The element string.</value>
		public String elementString;
	}
	
	/// <summary>
	/// The length must cover every index written in OnEnable, 0 to 44 here. Adding a row without
	/// enlarging this throws IndexOutOfRangeException when the component is enabled.
	/// </summary>
	private gsI18nData[] gaI18nData = new gsI18nData[45];
	
	// Use this for initialization
	void OnEnable() {		
		// Scoreboard page
		// [0] ENGLISH PLAY HEADLINE
		this.gaI18nData[0].languageCode 	= "EN";
		// Worked example: this row's key is TextPlay, part 0, index 0, so getText("TextPlay", 0,
		// 0) returns "Play".
		this.gaI18nData[0].elementName 	= "TextPlay";
		this.gaI18nData[0].elementPart 	= 0;
		this.gaI18nData[0].elementIndex 	= 0;
		this.gaI18nData[0].elementString 	= "Play";
		
		// [1] ENGLISH TUTORIAL HEADLINE
		this.gaI18nData[1].languageCode 	= "EN";
		this.gaI18nData[1].elementName 	= "TextTutorial";
		this.gaI18nData[1].elementPart 	= 0;
		this.gaI18nData[1].elementIndex 	= 0;
		this.gaI18nData[1].elementString 	= "Tutorial";
		
		// [2] ENGLISH LEADERBOARD HEADLINE
		this.gaI18nData[2].languageCode 	= "EN";
		this.gaI18nData[2].elementName 	= "TextLeaderboard";
		this.gaI18nData[2].elementPart 	= 0;
		this.gaI18nData[2].elementIndex 	= 0;
		this.gaI18nData[2].elementString 	= "Scores";
		
		// [3] ENGLISH ADD SCORE HEADLINE
		this.gaI18nData[3].languageCode 	= "EN";
		this.gaI18nData[3].elementName 	= "TextAddScore";
		this.gaI18nData[3].elementPart 	= 0;
		this.gaI18nData[3].elementIndex 	= 0;
		this.gaI18nData[3].elementString 	= "Add Score";
		
		// [3] ENGLISH EXIT HEADLINE
		this.gaI18nData[4].languageCode 	= "EN";
		this.gaI18nData[4].elementName 	= "TextExit";
		this.gaI18nData[4].elementPart 	= 0;
		this.gaI18nData[4].elementIndex 	= 0;
		this.gaI18nData[4].elementString 	= "Exit";
		
		// [3] ENGLISH RETRY HEADLINE (GAMEOVER)
		this.gaI18nData[5].languageCode 	= "EN";
		this.gaI18nData[5].elementName 	= "TextRetry";
		this.gaI18nData[5].elementPart 	= 0;
		this.gaI18nData[5].elementIndex 	= 0;
		this.gaI18nData[5].elementString 	= "Retry";
		
		// [5] HIGHSCORE LABEL
		this.gaI18nData[6].languageCode 	= "EN";
		this.gaI18nData[6].elementName 	= "TextHighscore";
		this.gaI18nData[6].elementPart 	= 0;
		this.gaI18nData[6].elementIndex 	= 0;
		this.gaI18nData[6].elementString 	= "Highscore: ";
		
		// [6] SCORE LABEL
		this.gaI18nData[7].languageCode 	= "EN";
		this.gaI18nData[7].elementName 	= "TextScore";
		this.gaI18nData[7].elementPart 	= 0;
		this.gaI18nData[7].elementIndex 	= 0;
		this.gaI18nData[7].elementString 	= "Score: ";
		
		// [6] TIMER LABEL
		this.gaI18nData[8].languageCode 	= "EN";
		this.gaI18nData[8].elementName 	= "TextTimer";
		this.gaI18nData[8].elementPart 	= 0;
		this.gaI18nData[8].elementIndex 	= 0;
		this.gaI18nData[8].elementString 	= "Time spent in game: ";
		
		// [6] ENGLISH LEADERBOARD LABEL (SCOREBOARD)
		this.gaI18nData[9].languageCode 	= "EN";
		this.gaI18nData[9].elementName 	= "TextLbHeader";
		this.gaI18nData[9].elementPart 	= 0;
		this.gaI18nData[9].elementIndex 	= 0;
		this.gaI18nData[9].elementString 	= "Highscores";
		
		// [7] ENGLISH OWN RANK (1/2) (SCOREBOARD)
		this.gaI18nData[10].languageCode 	= "EN";
		this.gaI18nData[10].elementName  	= "TextYourHighestRank";
		// Part 1 of a two-piece label. The matching part 2 below shares the name and index, so
		// each piece needs its own getText call.
		this.gaI18nData[10].elementPart 	= 1;
		this.gaI18nData[10].elementIndex 	= 0;
		this.gaI18nData[10].elementString 	= "Rank: ";
		
		// [8] ENGLISH OWN RANK (2/2) (SCOREBOARD)
		this.gaI18nData[11].languageCode 	= "EN";
		this.gaI18nData[11].elementName  	= "TextYourHighestRank";
		this.gaI18nData[11].elementPart 	= 2;
		this.gaI18nData[11].elementIndex 	= 0;
		this.gaI18nData[11].elementString 	= " of ";
		
		// [9] ENGLISH OWN SCORE (SCOREBOARD)
		this.gaI18nData[12].languageCode 	= "EN";
		this.gaI18nData[12].elementName  	= "TextYourHighestScore";
		this.gaI18nData[12].elementPart 	= 0;
		this.gaI18nData[12].elementIndex 	= 0;
		this.gaI18nData[12].elementString 	= "Score: ";
		
		// [10] ENGLISH CONNECTION ERROR (LEADERBOARD)
		this.gaI18nData[13].languageCode 	= "EN";
		this.gaI18nData[13].elementName  	= "TextConErrorMessage";
		this.gaI18nData[13].elementPart 	= 0;
		this.gaI18nData[13].elementIndex 	= 0;
		this.gaI18nData[13].elementString 	= "No Connection.";
		
		// [11] ENGLISH MENU (LEADERBOARD)
		this.gaI18nData[14].languageCode 	= "EN";
		this.gaI18nData[14].elementName  	= "TextMenu";
		this.gaI18nData[14].elementPart 	= 0;
		this.gaI18nData[14].elementIndex 	= 0;
		this.gaI18nData[14].elementString 	= "Menu";
		
		// [3] ENGLISH TIMER LABEL (GAMEOVER)
		this.gaI18nData[15].languageCode 	= "EN";
		this.gaI18nData[15].elementName  	= "TextTimer";
		this.gaI18nData[15].elementPart 	= 0;
		this.gaI18nData[15].elementIndex 	= 0;
		this.gaI18nData[15].elementString 	= "time spent in game: ";
		
		// [3] ENGLISH ABOUT TAGLINE
		this.gaI18nData[16].languageCode 	= "EN";
		this.gaI18nData[16].elementName  	= "TextAboutTagline";
		this.gaI18nData[16].elementPart 	= 0;
		this.gaI18nData[16].elementIndex 	= 0;
		// "\n" is a real line break in the C# literal, so this text spans two lines wherever
		// newlines are rendered.
		this.gaI18nData[16].elementString  	= "Design & Development\nBrightpine Studio (2014)";
		
		// [3] ENGLISH MUSIC HEADLINE
		this.gaI18nData[17].languageCode 	= "EN";
		this.gaI18nData[17].elementName  	= "TextMusicHeadline";
		this.gaI18nData[17].elementPart 	= 0;
		this.gaI18nData[17].elementIndex 	= 0;
		this.gaI18nData[17].elementString  	= "Music";
		
		// [3] ENGLISH MUSIC TAGLINE
		this.gaI18nData[18].languageCode 	= "EN";
		this.gaI18nData[18].elementName  	= "TextMusicTagline";
		this.gaI18nData[18].elementPart 	= 0;
		this.gaI18nData[18].elementIndex 	= 0;
		this.gaI18nData[18].elementString  	= "tunesmith.example";
		
		// [3] ENGLISH BACK
		this.gaI18nData[19].languageCode 	= "EN";
		this.gaI18nData[19].elementName  	= "TextBack";
		this.gaI18nData[19].elementPart 	= 0;
		this.gaI18nData[19].elementIndex 	= 0;
		this.gaI18nData[19].elementString  	= "Back";
		
		// [3] ENGLISH MORE
		this.gaI18nData[20].languageCode 	= "EN";
		this.gaI18nData[20].elementName  	= "TextMore";
		this.gaI18nData[20].elementPart 	= 0;
		this.gaI18nData[20].elementIndex 	= 0;
		this.gaI18nData[20].elementString  	= "More";
		
		// [3] ENGLISH TIP 1
		this.gaI18nData[21].languageCode	= "EN";
		this.gaI18nData[21].elementName  	= "TextEvaluation";
		this.gaI18nData[21].elementPart 	= 0;
		this.gaI18nData[21].elementIndex 	= 0;
		this.gaI18nData[21].elementString  	= "No achievement reached";
		
		// [3] ENGLISH TIP 2
		this.gaI18nData[22].languageCode 	= "EN";
		this.gaI18nData[22].elementName  	= "TextEvaluation";
		this.gaI18nData[22].elementPart 	= 0;
		// For TextEvaluation, the index selects the outcome text: 0 is the no-achievement case and
		// 1 to 3 are the others. A caller passing 4 or more gets "ERROR!".
		this.gaI18nData[22].elementIndex 	= 1;
		this.gaI18nData[22].elementString  	= "You are Employee of the month!";
		
		// [3] ENGLISH TIP 3
		this.gaI18nData[23].languageCode 	= "EN";
		this.gaI18nData[23].elementName  	= "TextEvaluation";
		this.gaI18nData[23].elementPart 	= 0;
		this.gaI18nData[23].elementIndex 	= 2;
		this.gaI18nData[23].elementString  	= "You got a pay raise!";
		
		// [3] ENGLISH TIP 4
		this.gaI18nData[24].languageCode 	= "EN";
		this.gaI18nData[24].elementName  	= "TextEvaluation";
		this.gaI18nData[24].elementPart 	= 0;
		this.gaI18nData[24].elementIndex 	= 3;
		this.gaI18nData[24].elementString  	= "You got promoted to store manager!";
		
		// [15] ENGLISH NO RANK YET
		this.gaI18nData[25].languageCode 	= "EN";
		this.gaI18nData[25].elementName 	= "onNoGuid";
		this.gaI18nData[25].elementPart 	= 0;
		this.gaI18nData[25].elementIndex 	= 0;
		this.gaI18nData[25].elementString 	= "No rank yet.";
		
		// [15] ENGLISH FB SHARE
		this.gaI18nData[26].languageCode 	= "EN";
		this.gaI18nData[26].elementName 	= "TextShareFb";
		this.gaI18nData[26].elementPart 	= 0;
		this.gaI18nData[26].elementIndex 	= 0;
		this.gaI18nData[26].elementString 	= "Share";
		
		// [15] ENGLISH WEEKLY LEADERBOARD
		this.gaI18nData[27].languageCode 	= "EN";
		this.gaI18nData[27].elementName 	= "TextLbWeekly";
		this.gaI18nData[27].elementPart 	= 0;
		this.gaI18nData[27].elementIndex 	= 0;
		this.gaI18nData[27].elementString 	= "Weekly Leaderboard";
		
		// [15] ENGLISH ALLTIME LEADERBOARD
		this.gaI18nData[28].languageCode 	= "EN";
		this.gaI18nData[28].elementName 	= "TextLbAlltime";
		this.gaI18nData[28].elementPart 	= 0;
		this.gaI18nData[28].elementIndex 	= 0;
		this.gaI18nData[28].elementString 	= "Alltime Leaderboard";
		
		// [16] FACEBOOK CAPTION FOR FEED (1)
		this.gaI18nData[29].languageCode 	= "EN";
		// TextFbLinkDescr uses both part and index: part 1 is the text before a number, part 2 the
		// text after it, and index 1 to 3 picks the pair. There is no index 0, so asking for it
		// returns "ERROR!".
		this.gaI18nData[29].elementName 	= "TextFbLinkDescr";
		this.gaI18nData[29].elementPart 	= 1;
		this.gaI18nData[29].elementIndex 	= 1;
		this.gaI18nData[29].elementString 	= "I just became Employee of the Month and scored ";
		
		// [16] FACEBOOK CAPTION FOR FEED (2)
		this.gaI18nData[30].languageCode 	= "EN";
		this.gaI18nData[30].elementName 	= "TextFbLinkDescr";
		this.gaI18nData[30].elementPart 	= 1;
		this.gaI18nData[30].elementIndex	= 2;
		this.gaI18nData[30].elementString 	= "I achieved a pay raise and scored ";
		
		// [16] FACEBOOK CAPTION FOR FEED (3)
		this.gaI18nData[31].languageCode 	= "EN";
		this.gaI18nData[31].elementName 	= "TextFbLinkDescr";
		this.gaI18nData[31].elementPart 	= 1;
		this.gaI18nData[31].elementIndex	= 3;
		this.gaI18nData[31].elementString 	= "I got promoted to Store Manager with ";
		
		// [16] FACEBOOK CAPTION FOR FEED (4)
		this.gaI18nData[32].languageCode 	= "EN";
		this.gaI18nData[32].elementName 	= "TextFbLinkDescr";
		// Part 2 with index 1 completes the part 1, index 1 sentence above. Pieces pair by equal
		// index, not by their position in the array.
		this.gaI18nData[32].elementPart 	= 2;
		this.gaI18nData[32].elementIndex	= 1;
		this.gaI18nData[32].elementString 	= " points in Grab the Cupcakes!";
		
		// [16] FACEBOOK CAPTION FOR FEED (5)
		this.gaI18nData[33].languageCode 	= "EN";
		this.gaI18nData[33].elementName 	= "TextFbLinkDescr";
		this.gaI18nData[33].elementPart 	= 2;
		this.gaI18nData[33].elementIndex	= 2;
		this.gaI18nData[33].elementString 	= " points by juggling cupcakes like nothing else!";
		
		// [16] FACEBOOK CAPTION FOR FEED (6)
		this.gaI18nData[34].languageCode	= "EN";
		this.gaI18nData[34].elementName 	= "TextFbLinkDescr";
		this.gaI18nData[34].elementPart 	= 2;
		this.gaI18nData[34].elementIndex	= 3;
		this.gaI18nData[34].elementString 	= " points and fired my previous big fat boss! ";
		
		// [17] FACEBOOK TITLE FOR FEED
		this.gaI18nData[35].languageCode 	= "EN";
		this.gaI18nData[35].elementName 	= "TextFbLinkName";
		this.gaI18nData[35].elementPart 	= 0;
		// Uses the same index values 1 to 3 as the TextFbLinkDescr captions, so one value can
		// drive both lookups.
		this.gaI18nData[35].elementIndex	= 1;
		this.gaI18nData[35].elementString 	= "Employee of the Month!";
		
		this.gaI18nData[36].languageCode 	= "EN";
		this.gaI18nData[36].elementName 	= "TextFbLinkName";
		this.gaI18nData[36].elementPart 	= 0;
		this.gaI18nData[36].elementIndex	= 2;
		this.gaI18nData[36].elementString 	= "Pay Raise!";
		
		this.gaI18nData[37].languageCode 	= "EN";
		this.gaI18nData[37].elementName 	= "TextFbLinkName";
		this.gaI18nData[37].elementPart 	= 0;
		this.gaI18nData[37].elementIndex	= 3;
		this.gaI18nData[37].elementString 	= "Promotion!";
		
		this.gaI18nData[38].languageCode 	= "EN";
		// TextTutorial index 0 is the headline in row 1, while indices 1 to 4 here are step texts.
		// All share part 0, so only the index tells them apart.
		this.gaI18nData[38].elementName 	= "TextTutorial";
		this.gaI18nData[38].elementPart 	= 0;
		this.gaI18nData[38].elementIndex	= 1;
		this.gaI18nData[38].elementString 	= "Marten!\nSwipe left or right\nto move.";
		
		this.gaI18nData[39].languageCode 	= "EN";
		this.gaI18nData[39].elementName 	= "TextTutorial";
		this.gaI18nData[39].elementPart 	= 0;
		this.gaI18nData[39].elementIndex	= 2;
		this.gaI18nData[39].elementString 	= "Swipe up to\nuse powerups\nor tap powerup.";
		
		this.gaI18nData[40].languageCode 	= "EN";
		this.gaI18nData[40].elementName 	= "TextTutorial";
		this.gaI18nData[40].elementPart 	= 0;
		this.gaI18nData[40].elementIndex	= 3;
		this.gaI18nData[40].elementString 	= "Grab all cupcakes\n& avoid the wrenches.";
		
		this.gaI18nData[41].languageCode 	= "EN";
		this.gaI18nData[41].elementName 	= "TextTutorial";
		this.gaI18nData[41].elementPart 	= 0;
		this.gaI18nData[41].elementIndex	= 4;
		this.gaI18nData[41].elementString 	= "And don't make me angry!";
		
		// [3] TEXT FOR EXIT BUTTON
		this.gaI18nData[42].languageCode 	= "EN";
		// This name starts lower-case, unlike most others. The lookup compares exactly, so
		// "TextQuit" would not find this row.
		this.gaI18nData[42].elementName  	= "textQuit";
		this.gaI18nData[42].elementPart 	= 0;
		this.gaI18nData[42].elementIndex 	= 0;
		this.gaI18nData[42].elementString  	= "Do you really want to quit?";
		
		// [43] TEXT FOR EXIT BUTTON
		this.gaI18nData[43].languageCode 	= "EN";
		this.gaI18nData[43].elementName  	= "textYes";
		this.gaI18nData[43].elementPart 	= 0;
		this.gaI18nData[43].elementIndex 	= 0;
		this.gaI18nData[43].elementString  	= "Yes";
		
		// [44] TEXT
		this.gaI18nData[44].languageCode 	= "EN";
		this.gaI18nData[44].elementName  	= "textNo";
		this.gaI18nData[44].elementPart 	= 0;
		this.gaI18nData[44].elementIndex 	= 0;
		this.gaI18nData[44].elementString  	= "No";
	}
	
	//_______________________________________________________
	public String getText(String ivElementName, int ivElementPart, int ivElementIndex) 
	{	
		// The empty string doubles as the not-found marker checked below, so a row whose text were
		// empty would also come back as "ERROR!".
		String 	lvReturn 			= String.Empty;	
		// The language is fixed here rather than passed in, so rows with any other code are never
		// returned.
		String 	lvLanguageCode 		= "EN";
		
		// A linear scan over all rows. foreach copies each struct, so nothing in the loop can
		// change the table.
		foreach(gsI18nData lvI18nData in gaI18nData)
		{
			// C# string == compares contents ordinally and case-sensitively. A null name argument
			// matches no row, because every filled row has a non-null name.
			if(	lvI18nData.languageCode == lvLanguageCode 	&& 
				lvI18nData.elementName 	== ivElementName 	&& 
				lvI18nData.elementPart 	== ivElementPart 	&& 
				lvI18nData.elementIndex == ivElementIndex 	)
			{
				// Taking the first match means the row with the lower array index wins when keys
				// repeat. For example, getText("TextEvaluation", 0, 2) passes rows 21 and 22 and
				// returns row 23's text.
				lvReturn = lvI18nData.elementString;	
				// Stops at the first hit instead of scanning the rest of the table.
				break;
			}
		}
		
		// clean up
		if(lvReturn == String.Empty)
		{
			// A missing key yields this literal rather than null or an empty string, so a caller
			// that displays the result shows it in place of the label.
			lvReturn = "ERROR!";
		}
		
		// With the current rows, every match carries non-empty text, so the result is never null
		// or empty.
		return lvReturn;
	}
}
