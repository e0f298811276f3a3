/*
 * Fills the three leaderboard columns (names, times, scores) for the selected game mode and
 * current page, and manages the network status message shown in place of the table.
 * UpdateLeaderboardUI first calls PopulateLeaderboard, which copies one page of the flat
 * SocialGaming formatted data into this class's per-mode arrays. It then writes those arrays into
 * TextMesh children and highlights the local player's row in yellow. FetchLeaderboardData is
 * separate; it asks inGameScript for fresh data and shows either the status text or the table,
 * depending on whether formatted data exists for that mode.
 */
using UnityEngine;

public partial class LoopHandler : MonoBehaviour
{
	
	/// <summary>
	/// Refreshes the table for the page pageIdLDB, which is 1-based, so it passes pageIdLDB - 1 to
	/// PopulateLeaderboard. currentSelectedLeaderboard must be one of the three modes; otherwise
	/// namesArray stays null and the first loop dereferences it.
	/// </summary>
	private void UpdateLeaderboardUI()
	{
		PopulateLeaderboard(pageIdLDB -1);

		int i = 0;
		Transform playerTransform = null;
		TextMesh textMeshContainer = null;
		
		string[] namesArray = null;
		int[] timesArray = null;
		int[] scoresArray = null;
		string[] IDsArray = null;

		// Arcade rows have no time, so timesArray stays null for Arcade, and the time column is
		// later filled with placeholders.
		if (currentSelectedLeaderboard == InGameHandler.ARCADE_MODE)
		{
			namesArray = playersNamesLeaderboardArcade;
			scoresArray = playersScoresLeaderboardArcade;
			IDsArray = playersIDsLeaderboardArcade;
		}
		else if (currentSelectedLeaderboard == InGameHandler.INFINITY_MODE)
		{
			namesArray = playersNamesLeaderboardInfinity;
			timesArray = playersTimesLeaderboardInfinity;
			scoresArray = playersScoresLeaderboardInfinity;
			IDsArray = playersIDsLeaderboardInfinity;
		}
		else if (currentSelectedLeaderboard == InGameHandler.PANIC_MODE)
		{
			namesArray = playersNamesLeaderboardPanic;
			timesArray = playersTimesLeaderboardPanic;
			scoresArray = playersScoresLeaderboardPanic;
			IDsArray = playersIDsLeaderboardPanic;
		}
		
		string localPlayerArcade = null;
		string localPlayerInfinity = null;
		string localPlayerPanic = null;
		int localInfinityTime = 0;
		int localPanicTime = 0;
		
		// On N3DS the own row is found by comparing each entry's ID with this value, not by name
		// and score.
		string IDn3ds = "null";

		// Each column keeps its own flag, so in each column only the first matching row turns
		// yellow, even if several rows match.
		bool foundSelfNames = false;
		bool foundSelfTimes = false;
		bool foundSelfScores = false;

		// On the local platform, the "best player" labels start from the saved best name
		// (defaulting to the system user name) and the in-memory best score. The N3DS branch in
		// the names pass may overwrite them later.
		if (SocialGaming.platform == SocialGaming.LOCAL)
		{
			localPlayerArcade = PlayerPrefs.GetString("arcadeBestPlayer", SocialGaming.systemUserName);
			localPlayerInfinity = PlayerPrefs.GetString("infinityBestPlayer", SocialGaming.systemUserName);
			localPlayerPanic = PlayerPrefs.GetString("panicBestPlayer", SocialGaming.systemUserName);
			localInfinityTime = PlayerPrefs.GetInt("infinityBestFinalTime", 0);
			localPanicTime = PlayerPrefs.GetInt("panicBestFinalTime", 0);
			
			if (currentSelectedLeaderboard == InGameHandler.ARCADE_MODE)
			{
				textBestPlayerName.text = localPlayerArcade;
				textBestPlayerScore.text = "" + InGameHandler.arcadeBestFinalScore;
			}
			else if (currentSelectedLeaderboard == InGameHandler.INFINITY_MODE)
			{
				textBestPlayerName.text = localPlayerInfinity;
				textBestPlayerScore.text = "" + InGameHandler.infinityBestFinalScore;
			}
			else if (currentSelectedLeaderboard == InGameHandler.PANIC_MODE)
			{
				textBestPlayerName.text = localPlayerPanic;
				textBestPlayerScore.text = "" + InGameHandler.panicBestFinalScore;
			}
		}
		
		//1
		for (i = 0; i < namesArray.Length; i++)
		{
			// Row i of the names column is child i of playerNamesTransform, so the column needs at
			// least as many children as there are entries in the array.
			playerTransform = playerNamesTransform.GetChild(i);
			textMeshContainer = (TextMesh)playerTransform.GetComponent(typeof(TextMesh));
			textMeshContainer.text = namesArray[i];
			textMeshContainer.color = Color.white;

			// Outside N3DS, a row counts as the player's own when its name equals the saved best
			// name and its score equals the saved best score. For Infinity and Panic, the time
			// must match as well.
			if (SocialGaming.platform == SocialGaming.LOCAL && !foundSelfNames)
			{
				if (currentSelectedLeaderboard == InGameHandler.ARCADE_MODE)
				{
					if (devicePlatform != PLATFORM_N3DS)
					{
						if (namesArray[i] == localPlayerArcade && scoresArray[i] == InGameHandler.arcadeBestFinalScore)
						{
							textMeshContainer.color = Color.yellow;
							foundSelfNames = true;
						}
					}
					else
					{
						// On N3DS, an ID match both marks the row and may update the local record.
						if (IDsArray[i] == IDn3ds)
						{
							textMeshContainer.color = Color.yellow;
							foundSelfNames = true;
							// If the leaderboard holds a higher score for this ID than the local
							// best, that entry becomes the new local best. It is written to
							// PlayerPrefs and to the InGameHandler statics, and the labels are
							// refreshed. This happens only in the names pass.
							if (scoresArray[i] > InGameHandler.arcadeBestFinalScore)
							{
								PlayerPrefs.SetString("arcadeBestPlayer", namesArray[i]);
								PlayerPrefs.SetInt("arcadeBestFinalScore", scoresArray[i]);
								InGameHandler.arcadeBestPlayer = namesArray[i];
								InGameHandler.arcadeBestFinalScore = scoresArray[i];
								
								textBestPlayerName.text = InGameHandler.arcadeBestPlayer;
								textBestPlayerScore.text = "" + InGameHandler.arcadeBestFinalScore;
							}
						}
					}
				}
				else if (currentSelectedLeaderboard == InGameHandler.INFINITY_MODE)
				{
					if (devicePlatform != PLATFORM_N3DS)
					{
						// Timed modes also compare the time, so two entries with the same name and
						// score but different times are not confused.
						if (namesArray[i] == localPlayerInfinity && scoresArray[i] == InGameHandler.infinityBestFinalScore && timesArray[i] == localInfinityTime)
						{
							textMeshContainer.color = Color.yellow;
							foundSelfNames = true;
						}
					}
					else
					{
						if (IDsArray[i] == IDn3ds)
						{
							textMeshContainer.color = Color.yellow;
							foundSelfNames = true;

							if (scoresArray[i] > InGameHandler.infinityBestFinalScore)
							{
								PlayerPrefs.SetString("infinityBestPlayer", namesArray[i]);
								PlayerPrefs.SetInt("infinityBestFinalScore", scoresArray[i]);
								PlayerPrefs.SetInt("infinityBestFinalTime", timesArray[i]);
								InGameHandler.infinityBestPlayer = namesArray[i];
								InGameHandler.infinityBestFinalScore = scoresArray[i];
								InGameHandler.infinityBestFinalTime = timesArray[i];
								
								textBestPlayerName.text = InGameHandler.infinityBestPlayer;
								textBestPlayerScore.text = "" + InGameHandler.infinityBestFinalScore;
							}
						}
					}
				}
				else if (currentSelectedLeaderboard == InGameHandler.PANIC_MODE)
				{
					if (devicePlatform != PLATFORM_N3DS)
					{
						if (namesArray[i] == localPlayerPanic && scoresArray[i] == InGameHandler.panicBestFinalScore && timesArray[i] == localPanicTime)
						{
							textMeshContainer.color = Color.yellow;
							foundSelfNames = true;
						}
					}
					else
					{
						if (IDsArray[i] == IDn3ds)
						{
							textMeshContainer.color = Color.yellow;
							foundSelfNames = true;
							if (scoresArray[i] > InGameHandler.panicBestFinalScore)
							{
								PlayerPrefs.SetString("panicBestPlayer", namesArray[i]);
								PlayerPrefs.SetInt("panicBestFinalScore", scoresArray[i]);
								PlayerPrefs.SetInt("panicBestFinalTime", timesArray[i]);
								InGameHandler.panicBestPlayer = namesArray[i];
								InGameHandler.panicBestFinalScore = scoresArray[i];
								InGameHandler.panicBestFinalTime = timesArray[i];
								
								textBestPlayerName.text = InGameHandler.panicBestPlayer;
								textBestPlayerScore.text = "" + InGameHandler.panicBestFinalScore;
							}
						}
					}
				}
			}
		}
		
		//2
		if (timesArray != null)
		{
			// Only Infinity and Panic reach this loop, since their timesArray is non-null.
			for (i = 0; i < timesArray.Length; i++)
			{
				playerTransform = playerTimesTransform.GetChild(i);
				textMeshContainer = (TextMesh)playerTransform.GetComponent(typeof(TextMesh));
				
				// A time of 0 marks an empty slot (PopulateLeaderboard clears slots to 0), so it
				// is shown as "--:--:--".
				if (timesArray[i] != 0)
				{
					// Splits whole seconds into h:m:s, padding minutes and seconds to two digits
					// and always putting a "0" before the hour. For example, 3725 gives h=1, m=2,
					// s=5, which is shown as "01:02:05".
					int h = timesArray[i]/3600;
					int m = (timesArray[i] - h * 3600)/60;
					int s = timesArray[i] - h * 3600 - m * 60;
					if (m < 10 && s < 10)
						textMeshContainer.text = "0" + h + ":0" + m + ":0" + s;
					else if (m < 10 && s >= 10)
						textMeshContainer.text = "0" + h + ":0" + m + ":" + s;
					else if (m >= 10 && s < 10)
						textMeshContainer.text = "0" + h + ":" + m + ":0" + s;
					else if (m >= 10 && s >= 10)
						textMeshContainer.text = "0" + h + ":" + m + ":" + s;
				}
				else
					textMeshContainer.text = "--:--:--";

				textMeshContainer.color = Color.white;
				// The times column uses the same own-row rules as the names pass, but it only
				// highlights and never updates saved records.
				if (SocialGaming.platform == SocialGaming.LOCAL && !foundSelfTimes)
				{
					if (currentSelectedLeaderboard == InGameHandler.INFINITY_MODE)
					{
						if (devicePlatform != PLATFORM_N3DS)
						{
							if (namesArray[i] == localPlayerInfinity && scoresArray[i] == InGameHandler.infinityBestFinalScore && timesArray[i] == localInfinityTime)
							{
								textMeshContainer.color = Color.yellow;
								foundSelfTimes = true;
							}
						}
						else
						{
							if (IDsArray[i] == IDn3ds)
							{
								textMeshContainer.color = Color.yellow;
								foundSelfTimes = true;
							}
						}
					}
					else if (currentSelectedLeaderboard == InGameHandler.PANIC_MODE)
					{
						if (devicePlatform != PLATFORM_N3DS)
						{
							if (namesArray[i] == localPlayerPanic && scoresArray[i] == InGameHandler.panicBestFinalScore && timesArray[i] == localPanicTime)
							{
								textMeshContainer.color = Color.yellow;
								foundSelfTimes = true;
							}
						}
						else
						{
							if (IDsArray[i] == IDn3ds)
							{
								textMeshContainer.color = Color.yellow;
								foundSelfTimes = true;
							}
						}
					}
				}
			}
		}
		else
		{
			// In Arcade the time column gets one placeholder per name row, and the own row is
			// still highlighted so it lines up with the other columns.
			for (i = 0; i < namesArray.Length; i++)
			{
				playerTransform = playerTimesTransform.GetChild(i);
				textMeshContainer = (TextMesh)playerTransform.GetComponent(typeof(TextMesh));
				textMeshContainer.text = "--:--:--";
				
				textMeshContainer.color = Color.white;
				if (SocialGaming.platform == SocialGaming.LOCAL && !foundSelfTimes && currentSelectedLeaderboard == InGameHandler.ARCADE_MODE)
				{
					if (devicePlatform != PLATFORM_N3DS)
					{
						if (namesArray[i] == localPlayerArcade && scoresArray[i] == InGameHandler.arcadeBestFinalScore)
						{
							textMeshContainer.color = Color.yellow;
							foundSelfTimes = true;
						}
					}
					else
					{
						if (IDsArray[i] == IDn3ds)
						{
							textMeshContainer.color = Color.yellow;
							foundSelfTimes = true;
						}
					}
				}
			}
		}
		
		//3
		for (i = 0; i < scoresArray.Length; i++)
		{
			// The scores column uses the same highlighting rules. Its flag also decides whether
			// the rank labels below are renumbered.
			playerTransform = playerScoresTransform.GetChild(i);
			textMeshContainer = (TextMesh)playerTransform.GetComponent(typeof(TextMesh));
			textMeshContainer.text = "" + scoresArray[i];
			
			textMeshContainer.color = Color.white;
			if (SocialGaming.platform == SocialGaming.LOCAL && !foundSelfScores)
			{
				if (currentSelectedLeaderboard == InGameHandler.ARCADE_MODE)
				{
					if (devicePlatform != PLATFORM_N3DS)
					{
						if (namesArray[i] == localPlayerArcade && scoresArray[i] == InGameHandler.arcadeBestFinalScore)
						{
							textMeshContainer.color = Color.yellow;
							foundSelfScores = true;
						}
					}
					else
					{
						if (IDsArray[i] == IDn3ds)
						{
							textMeshContainer.color = Color.yellow;
							foundSelfScores = true;
						}
					}
				}
				else if (currentSelectedLeaderboard == InGameHandler.INFINITY_MODE)
				{
					if (devicePlatform != PLATFORM_N3DS)
					{
						if (namesArray[i] == localPlayerInfinity && scoresArray[i] == InGameHandler.infinityBestFinalScore && timesArray[i] == localInfinityTime)
						{
							textMeshContainer.color = Color.yellow;
							foundSelfScores = true;
						}
					}
					else
					{
						if (IDsArray[i] == IDn3ds)
						{
							textMeshContainer.color = Color.yellow;
							foundSelfScores = true;
						}
					}
				}
				else if (currentSelectedLeaderboard == InGameHandler.PANIC_MODE)
				{
					if (devicePlatform != PLATFORM_N3DS)
					{
						if (namesArray[i] == localPlayerPanic && scoresArray[i] == InGameHandler.panicBestFinalScore && timesArray[i] == localPanicTime)
						{
							textMeshContainer.color = Color.yellow;
							foundSelfScores = true;
						}
					}
					else
					{
						if (IDsArray[i] == IDn3ds)
						{
							textMeshContainer.color = Color.yellow;
							foundSelfScores = true;
						}
					}
				}
			}
		}

		// When online local play is enabled and no score row matched the player, the rank labels
		// are renumbered for the current page as j+1+(pageIdLDB-1)*10. For example, page 3 shows
		// "21." through "30.".
		if (SocialGaming.platform == SocialGaming.LOCAL && SocialGaming.localOnlineEnabled)
		{
			if (!foundSelfScores)
			{
				int childCount = leaderboardColumnHeaderTransform.GetChildCount();
				for (int j = 0; j < childCount; j++)
				{
					Transform columnHeaderNumberTransform = leaderboardColumnHeaderTransform.GetChild(j);
					TextMesh textMeshContainerHeaderColumn = (TextMesh)columnHeaderNumberTransform.GetComponent(typeof(TextMesh));
					textMeshContainerHeaderColumn.text = "" + (j+1 + (pageIdLDB - 1) * 10) + ".";
				}
			}
		}
	}

	/// <summary>
	/// Takes a 0-based page index i and fills the per-mode name, time, score and ID arrays from the
	/// matching SocialGaming formatted data. If that mode has no data yet, it returns without
	/// touching the arrays.
	/// </summary>
	void PopulateLeaderboard(int i)
	{
		string[] data = null;
		
		// Picks the flat string array for the selected mode. If it is null, or the mode is
		// unknown, the arrays keep their previous contents.
		if (currentSelectedLeaderboard == InGameHandler.ARCADE_MODE && SocialGaming.arcadeFormattedData != null)
			data = SocialGaming.arcadeFormattedData;
		else if (currentSelectedLeaderboard == InGameHandler.INFINITY_MODE && SocialGaming.infinityFormattedData != null)
			data = SocialGaming.infinityFormattedData;
		else if (currentSelectedLeaderboard == InGameHandler.PANIC_MODE && SocialGaming.panicFormattedData != null)
			data = SocialGaming.panicFormattedData;
		else
			return;

		int j;
		// Clears the first ten slots, so a short page does not keep rows from an earlier page.
		// Empty slots end up as "" and 0.
		for (j = 0; j < 10; j++)
		{
			if (currentSelectedLeaderboard == InGameHandler.ARCADE_MODE)
			{
				playersNamesLeaderboardArcade[j] = "";
				playersScoresLeaderboardArcade[j] = 0;
				playersIDsLeaderboardArcade[j] = "";
			}
			else if (currentSelectedLeaderboard == InGameHandler.INFINITY_MODE)
			{
				playersNamesLeaderboardInfinity[j] = "";
				playersTimesLeaderboardInfinity[j] = 0;
				playersScoresLeaderboardInfinity[j] = 0;
				playersIDsLeaderboardInfinity[j] = "";
			}
			else if (currentSelectedLeaderboard == InGameHandler.PANIC_MODE)
			{
				playersNamesLeaderboardPanic[j] = "";
				playersTimesLeaderboardPanic[j] = 0;
				playersScoresLeaderboardPanic[j] = 0;
				playersIDsLeaderboardPanic[j] = "";
			}
		}

		// Reading starts 50 entries per page into the data. For example, i=1 starts at entry 50.
		int k = i * 10 * 5;
		int m = 0;
		
		while (k < data.Length)
		{
			// A "_SKIP_NOW_" entry takes up one position and fills no row.
			if (data[k] == "_SKIP_NOW_")
				k++;
			else
			{
				if (currentSelectedLeaderboard == InGameHandler.ARCADE_MODE)
				{
					playersNamesLeaderboardArcade[m] = data[k];
					// A record is four entries: name, time, score, ID. Arcade ignores the time at
					// k+1. int.Parse requires the time and score entries to be numeric text, and
					// each record needs all four entries to be present in data.
					playersScoresLeaderboardArcade[m] = int.Parse(data[k+2]);
					playersIDsLeaderboardArcade[m] = data[k+3];
				}
				else if (currentSelectedLeaderboard == InGameHandler.INFINITY_MODE)
				{
					playersNamesLeaderboardInfinity[m] = data[k];
					playersTimesLeaderboardInfinity[m] = int.Parse(data[k+1]);
					playersScoresLeaderboardInfinity[m] = int.Parse(data[k+2]);
					playersIDsLeaderboardInfinity[m] = data[k+3];
				}
				else if (currentSelectedLeaderboard == InGameHandler.PANIC_MODE)
				{
					playersNamesLeaderboardPanic[m] = data[k];
					playersTimesLeaderboardPanic[m] = int.Parse(data[k+1]);
					playersScoresLeaderboardPanic[m] = int.Parse(data[k+2]);
					playersIDsLeaderboardPanic[m] = data[k+3];
				}
				
				// Moves to the next record and the next row slot.
				k = k + 4;
				m = m + 1;
				// Stops once as many rows are filled as the Arcade names array holds. Otherwise
				// the loop ends when k reaches the end of data.
				if (m >= playersNamesLeaderboardArcade.Length)
					return;
			}
		}
	}
	
	/// <summary>
	/// Runs only for the local platform with online enabled. It requests data for the given mode
	/// when that mode is flagged as needing a fetch, and switches between the status text and the
	/// column table.
	/// </summary>
	void FetchLeaderboardData(int leaderboard)
	{
		// On other platforms, or with online disabled, nothing changes.
		if (SocialGaming.platform == SocialGaming.LOCAL && SocialGaming.localOnlineEnabled)
		{
			if (Application.internetReachability != NetworkReachability.NotReachable)
			{
				bool gotConnection = true;
					
				if (SocialGaming.needFetchingArcadeLeaderboardData && leaderboard == InGameHandler.ARCADE_MODE)
				{
					if (gotConnection)
					{
						textNetworkState.text = "Updating...";
						// Shows "Updating..." and asks inGameScript to fetch this mode's
						// leaderboard.
						inGameScript.FetchLeaderboardsData(InGameHandler.ARCADE_MODE);
					}
					else
						textNetworkState.text = "Could not load leaderboard.";
					
					// After the request, the status text stays visible and the table is hidden
					// while this mode's formatted data is still null. Once data exists, the table
					// is shown instead.
					if (SocialGaming.arcadeFormattedData == null)
					{
						textNetworkState.gameObject.SetActive(true);
						leaderboardColumnHeaderTransform.parent.gameObject.SetActive(false);
					}
					else
					{
						textNetworkState.gameObject.SetActive(false);
						leaderboardColumnHeaderTransform.parent.gameObject.SetActive(true);
					}
				}
				else if (SocialGaming.needFetchingInfinityLeaderboardData && leaderboard == InGameHandler.INFINITY_MODE)
				{
					if (gotConnection)
					{
						textNetworkState.text = "Updating...";
						inGameScript.FetchLeaderboardsData(InGameHandler.INFINITY_MODE);
					}
					else
						textNetworkState.text = "Could not load leaderboard.";
					
					if (SocialGaming.infinityFormattedData == null)
					{
						textNetworkState.gameObject.SetActive(true);
						leaderboardColumnHeaderTransform.parent.gameObject.SetActive(false);
					}
					else
					{
						textNetworkState.gameObject.SetActive(false);
						leaderboardColumnHeaderTransform.parent.gameObject.SetActive(true);
					}
				}
				else if (SocialGaming.needFetchingPanicLeaderboardData && leaderboard == InGameHandler.PANIC_MODE)
				{
					if (gotConnection)
					{
						textNetworkState.text = "Updating...";
						inGameScript.FetchLeaderboardsData(InGameHandler.PANIC_MODE);
					}
					else
						textNetworkState.text = "Could not load leaderboard.";
					
					if (SocialGaming.panicFormattedData == null)
					{
						textNetworkState.gameObject.SetActive(true);
						leaderboardColumnHeaderTransform.parent.gameObject.SetActive(false);
					}
					else
					{
						textNetworkState.gameObject.SetActive(false);
						leaderboardColumnHeaderTransform.parent.gameObject.SetActive(true);
					}
				}
			}
			else
			{
				// When there is no network, N3DS gets a shorter message. Cached data is still
				// shown if this mode has any.
				if (devicePlatform != PLATFORM_N3DS)
					textNetworkState.text = "Could not connect\r\n\r\nto the Internet.";
				else
					textNetworkState.text = "Could not load leaderboard.";
				
				// Since && binds tighter than ||, this condition reads as: the selected mode has
				// no formatted data, checked for each of the three modes.
				if ((leaderboard == InGameHandler.ARCADE_MODE && SocialGaming.arcadeFormattedData == null) || leaderboard == InGameHandler.INFINITY_MODE && SocialGaming.infinityFormattedData == null || leaderboard == InGameHandler.PANIC_MODE && SocialGaming.panicFormattedData == null)
				{
					textNetworkState.gameObject.SetActive(true);
					leaderboardColumnHeaderTransform.parent.gameObject.SetActive(false);
				}
				else
				{
					textNetworkState.gameObject.SetActive(false);
					leaderboardColumnHeaderTransform.parent.gameObject.SetActive(true);
				}
			}
		}
	}
}
