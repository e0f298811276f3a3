/*
 * Keeps the game's social state in static fields. It sends sign-in, score posting and achievement
 * unlocks to one of three back ends chosen by InitGameSession: Play Games through the Prime31
 * library, an on-device LOCAL mode, or GAME_CENTER, for which no service call is ever made.
 * InitGameSession has to run first, because it sets platform and state, and the sign-in, posting,
 * showing and unlock methods read those two fields before doing anything. Play Games sign-in
 * results come back through GPGManager events that update state and playerIdentifier. On LOCAL
 * without localOnlineEnabled, three ten-entry leaderboards in LoopHandler arrays and forty
 * achievement fields move to and from PlayerPrefs; PostScore inserts scores into those arrays and
 * UpdateSocialGaming unlocks achievements from ScoreHandler and InGameHandler values.
 */
using System;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;

/// <summary>
/// Every member is static, so the state is shared by all callers and does not depend on which
/// instance, if any, is in a scene.
/// </summary>
[Serializable]
public class SocialGaming : MonoBehaviour
{
	/// <summary>
	/// Values of state. DISABLED (-1) makes AuthenticatePlayer, ClearSocialGamingData, PostScore,
	/// ShowLeaderboards and ShowAchievements return at once, and makes IsPlayerAuthenticated return
	/// false. UpdateSocialGaming returns on DISABLED and also on DISCONNECTED. InitGameSession sets
	/// DISABLED only when it is given a platform number other than the three it knows.
	/// </summary>
	[NonSerialized]
	public static int DISABLED                  = -1;

	/// <summary>
	/// AuthenticatePlayer sets CONNECTING when it starts a silent Play Games sign-in.
	/// UpdateSocialGaming still runs in this state, because it skips only DISABLED and
	/// DISCONNECTED.
	/// </summary>
	[NonSerialized]
	public static int CONNECTING                = 1;

	/// <summary>
	/// Set by InitGameSession at once for LOCAL. For Play Games it is set by AuthenticatePlayer
	/// when a player is already signed in, or later by the success callbacks.
	/// </summary>
	[NonSerialized]
	public static int CONNECTED                 = 2;

	/// <summary>
	/// The start value of state. A Play Games sign-in failure or sign-out sets it back, and while
	/// it holds, UpdateSocialGaming unlocks nothing.
	/// </summary>
	[NonSerialized]
	public static int DISCONNECTED              = 0;

	/// <summary>
	/// Mode numbers taken by ReplaceLeaderboardData to pick which formatted array to fill.
	/// PostScore and UpdateSocialGaming compare against InGameHandler's own mode values instead.
	/// </summary>
	[NonSerialized]
	public static int GAME_MODE_ARCADE          = 0;

	[NonSerialized]
	public static int GAME_MODE_INFINITY        = 1;

	[NonSerialized]
	public static int GAME_MODE_PANIC           = 2;

	/// <summary>
	/// Values of platform. NONE is its start value until InitGameSession stores the number it is
	/// given. GAME_CENTER, PLAY_GAMES and LOCAL pick the branch taken in each method, and any other
	/// number leads InitGameSession to set state to DISABLED.
	/// </summary>
	[NonSerialized]
	public static int NONE                      = -1;

	[NonSerialized]
	public static int GAME_CENTER               = 1;

	[NonSerialized]
	public static int PLAY_GAMES                = 2;

	[NonSerialized]
	public static int LOCAL                     = 0;

	[NonSerialized]
	public static int platform                  = NONE;

	/// <summary>
	/// Read before platform in most methods, so DISABLED takes precedence over whatever platform is
	/// set.
	/// </summary>
	[NonSerialized]
	public static int state                     = DISCONNECTED;

	/// <summary>
	/// On Play Games this is the user id given by AuthenticationSucceededEvent. On LOCAL it comes
	/// from the PlayerPrefs key "playerIdentifier", or systemUserName when that key is missing, and
	/// PostScore matches it against the names on the local boards.
	/// </summary>
	[NonSerialized]
	public static string playerIdentifier       = string.Empty;

	/// <summary>
	/// Filled by GetSystemUserName. AuthenticatePlayer and ClearSocialGamingData use it as the
	/// fallback identifier when PlayerPrefs has no "playerIdentifier" key.
	/// </summary>
	[NonSerialized]
	public static string systemUserName         = string.Empty;

	/// <summary>
	/// Total points of unlocked achievements, raised only on LOCAL by UpdateSocialGaming. The forty
	/// point values add up to 1000 (Infinity 210, Panic 210, Arcade 420 and 80 for each combo set),
	/// which is the highest total it can reach.
	/// </summary>
	[NonSerialized]
	public static int achievementsPoints         = 0;

	/// <summary>
	/// Set by InitGameSession for LOCAL, true on LoopHandler.PLATFORM_N3DS and PLATFORM_WINDOWS.
	/// When it is false, leaderboards and achievements are kept in PlayerPrefs. When it is true,
	/// PostScore only stores the identifier, and the PlayerPrefs loads in InitGameSession and
	/// ClearSocialGamingData are skipped.
	/// </summary>
	[NonSerialized]
	public static bool localOnlineEnabled       = false;
	
	/// <summary>
	/// Matches the forty achievement fields that follow: 7 Infinity, 7 Panic, 16 Arcade and 5 in
	/// each of the two combo sets.
	/// </summary>
	[NonSerialized]
	public static int ACHIEVEMENTS_COUNT = 40;
	
	[NonSerialized]
	public static string ARCADE_HIGHSCORES_LB_ID = "hyperlightEX_leaderboard_arcade";
	
	/// <summary>
	/// Each achievement field is 0 while locked and holds its point value once UpdateSocialGaming
	/// unlocks it, so a nonzero value both marks it as done and records what it was worth. The
	/// value is stored in PlayerPrefs under a key equal to the field name and read back by
	/// CreateDefaultAchievements(false). The Infinity belts unlock on ScoreHandler.totalScore in
	/// Infinity mode.
	/// </summary>
	[NonSerialized]
	public static int INFINITY_WHITE_BELT = 0;
	
	[NonSerialized]
	public static int INFINITY_YELLOW_BELT = 0;
	
	[NonSerialized]
	public static int INFINITY_ORANGE_BELT = 0;
	
	[NonSerialized]
	public static int INFINITY_GREEN_BELT = 0;
	
	[NonSerialized]
	public static int INFINITY_BLUE_BELT = 0;
	
	[NonSerialized]
	public static int INFINITY_BROWN_BELT = 0;
	
	[NonSerialized]
	public static int INFINITY_BLACK_BELT = 0;
	
	/// <summary>
	/// The Panic set unlocks on ScoreHandler.totalScore in Panic mode, at thresholds from 500 up to
	/// 7500.
	/// </summary>
	[NonSerialized]
	public static int PANIC_10T = 0;
	
	[NonSerialized]
	public static int PANIC_25T = 0;
	
	[NonSerialized]
	public static int PANIC_50T = 0;
	
	[NonSerialized]
	public static int PANIC_100T = 0;
	
	[NonSerialized]
	public static int PANIC_150T = 0;
	
	[NonSerialized]
	public static int PANIC_300T = 0;
	
	[NonSerialized]
	public static int PANIC_500T = 0;
	
	/// <summary>
	/// The Arcade set unlocks when InGameHandler.arcadeLatestCheckPoint equals a fixed checkpoint,
	/// four per world. The last boss is tied to InGameHandler.arcadeComplete instead.
	/// </summary>
	[NonSerialized]
	public static int ARCADE_W1_1_COMPLETE = 0;
	
	[NonSerialized]
	public static int ARCADE_W1_2_COMPLETE = 0;
	
	[NonSerialized]
	public static int ARCADE_W1_3_COMPLETE = 0;
	
	[NonSerialized]
	public static int ARCADE_W1_BOSS_DEFEATED = 0;
	
	[NonSerialized]
	public static int ARCADE_W2_1_COMPLETE = 0;
	
	[NonSerialized]
	public static int ARCADE_W2_2_COMPLETE = 0;
	
	[NonSerialized]
	public static int ARCADE_W2_3_COMPLETE = 0;
	
	[NonSerialized]
	public static int ARCADE_W2_BOSS_DEFEATED = 0;
	
	[NonSerialized]
	public static int ARCADE_W3_1_COMPLETE = 0;
	
	[NonSerialized]
	public static int ARCADE_W3_2_COMPLETE = 0;
	
	[NonSerialized]
	public static int ARCADE_W3_3_COMPLETE = 0;
	
	[NonSerialized]
	public static int ARCADE_W3_BOSS_DEFEATED = 0;
	
	[NonSerialized]
	public static int ARCADE_W4_1_COMPLETE = 0;
	
	[NonSerialized]
	public static int ARCADE_W4_2_COMPLETE = 0;
	
	[NonSerialized]
	public static int ARCADE_W4_3_COMPLETE = 0;
	
	[NonSerialized]
	public static int ARCADE_W4_BOSS_DEFEATED = 0;
	
	/// <summary>
	/// Unlocked on ScoreHandler.maxHits at thresholds from 7 up to 28, in any mode.
	/// </summary>
	[NonSerialized]
	public static int HITS_COMBO_NOVICE = 0;
	
	[NonSerialized]
	public static int HITS_COMBO_ADVANCE = 0;
	
	[NonSerialized]
	public static int HITS_COMBO_EXPERT = 0;
	
	[NonSerialized]
	public static int HITS_COMBO_MASTER = 0;
	
	[NonSerialized]
	public static int HITS_COMBO_GOD = 0;
	
	/// <summary>
	/// Unlocked on ScoreHandler.numCombos at thresholds from 15 up to 120, in any mode.
	/// </summary>
	[NonSerialized]
	public static int COMBO_MAKER_NOVICE = 0;
	
	[NonSerialized]
	public static int COMBO_MAKER_ADVANCE = 0;
	
	[NonSerialized]
	public static int COMBO_MAKER_EXPERT = 0;
	
	[NonSerialized]
	public static int COMBO_MAKER_MASTER = 0;
	
	[NonSerialized]
	public static int COMBO_MAKER_GOD = 0;

	[NonSerialized]
	public static int arcadeLocalScoreSubmitted           = -1;

	[NonSerialized]
	public static int infinityLocalScoreSubmitted         = -1;

	[NonSerialized]
	public static int panicLocalScoreSubmitted            = -1;

	[NonSerialized]
	public static string INFINITY_HIGHSCORES_LB_ID      = "hyperlightEX_leaderboard_infinity";
	
	[NonSerialized]
	public static string PANIC_HIGHSCORES_LB_ID         = "hyperlightEX_leaderboard_panic";

	[NonSerialized]
	public static bool needFetchingArcadeLeaderboardData   = true;

	[NonSerialized]
	public static bool needFetchingInfinityLeaderboardData = true;

	[NonSerialized]
	public static bool needFetchingPanicLeaderboardData    = true;
	
	/// <summary>
	/// Formatted rows for each mode, written by ReplaceLeaderboardData. Each is null until the
	/// first call for that mode, then holds five strings per row.
	/// </summary>
	[NonSerialized]
	public static string[] arcadeFormattedData = null;

	[NonSerialized]
	public static string[] infinityFormattedData = null;

	[NonSerialized]
	public static string[] panicFormattedData = null;

	[NonSerialized]
	public static bool waitForHttpRequestToComplete = false;

	[NonSerialized]
	public static string authTokenN3DS = string.Empty;

	[NonSerialized]
	public static string ivN3DS = string.Empty;

	[NonSerialized]
	public static string signatureN3DS = string.Empty;

	[NonSerialized]
	public static string environmentN3DS = string.Empty;
	
	/// <summary>
	/// Set to 1 by ReplaceLeaderboardData each time it stores new formatted data, whatever the
	/// mode; it starts at 0.
	/// </summary>
	[NonSerialized]
	public static int needUpdateLeaderboardData = 0;

	[NonSerialized]
	public static bool needSGUpdate         = false;

	[NonSerialized]
	public static bool authTokenObtainedN3DS    = false;

	public static void UnloadUnusedGameAssets()
	{
	}

	/// <summary>
	/// Fills systemUserName before AuthenticatePlayer reads it as a fallback. Every branch gives
	/// "Player" except LoopHandler.PLATFORM_N3DS with localOnlineEnabled. There, a name already in
	/// the field is kept and only an empty value or a single space is replaced, so any other name
	/// has to be in systemUserName before this runs.
	/// </summary>
	public static void GetSystemUserName()
	{
		// LOCAL
		if(!localOnlineEnabled)
		{
			systemUserName = "Player";
		}
		else
		{
			if(LoopHandler.devicePlatform == LoopHandler.PLATFORM_N3DS)
			{
				if(systemUserName == string.Empty || systemUserName == " ")
				{
					systemUserName = "Player";
				}
			}
			else
			{
				if(LoopHandler.devicePlatform == LoopHandler.PLATFORM_WINDOWS)
				{
					systemUserName = "Player";
				}
				else
				{
					systemUserName = "Player";
				}
			}
		}
	}
	
	/// <summary>
	/// Chooses the back end for the session. ptf is compared against LOCAL, PLAY_GAMES and
	/// GAME_CENTER, and any other value disables the sign-in, posting and unlock methods. Each
	/// branch sets state, the user name and the identifier in the order the later calls depend on.
	/// </summary>
	public static void InitGameSession(int ptf)
	{
		// Cleared first so an identifier from an earlier session does not carry over. LOCAL reads
		// it back from PlayerPrefs, and Play Games gets it from AuthenticationSucceededEvent.
		playerIdentifier = string.Empty;
		platform = ptf;
		
		// LOCAL
		if(platform == LOCAL)
		{
			// Must be set before AuthenticatePlayer, which returns at once while state is
			// DISABLED. Without it, a session that was DISABLED before would never load the LOCAL
			// identifier.
			state = CONNECTED;

			if(LoopHandler.devicePlatform == LoopHandler.PLATFORM_N3DS || LoopHandler.devicePlatform == LoopHandler.PLATFORM_WINDOWS)
			{
				localOnlineEnabled = true;
			}
			else
			{
				localOnlineEnabled = false;
			}

			// Runs before AuthenticatePlayer, because that call uses systemUserName as the default
			// when PlayerPrefs has no stored identifier.
			GetSystemUserName();
			AuthenticatePlayer();

            // Only the offline LOCAL case loads the ten-entry leaderboards and the achievement
            // fields from PlayerPrefs, with false meaning read. An online LOCAL session leaves
            // them as they are.
            if (!localOnlineEnabled)
            {
            	CreateDefaultPlayersForLeaderboards(false);
            	CreateDefaultAchievements(false);
			}
		}
		else
		{
			// PLAY GAMES
			if(platform == PLAY_GAMES)
			{
				// Starts as DISCONNECTED. AuthenticatePlayer raises it to CONNECTING, or to CONNECTED
				// when already signed in, and the GPGManager callbacks below set the final state.
				state = DISCONNECTED;
				// localOnlineEnabled is not set on this path, so the name depends on its current
				// value. At start that value is false, which gives "Player".
				GetSystemUserName();
				
				// Hooks the Prime31 sign-in, score and achievement callbacks to the static
				// handlers below. += keeps duplicates, so each further call with PLAY_GAMES makes
				// every handler run once more per event.
				Prime31.GPGManager.authenticationSucceededEvent += AuthenticationSucceededEvent;
				Prime31.GPGManager.authenticationFailedEvent += AuthenticationFailedEvent;
				Prime31.GPGManager.userSignedOutEvent += UserSignedOutEvent;
				Prime31.GPGManager.submitScoreSucceededEvent += SubmitScoreSucceededEvent;
				Prime31.GPGManager.submitScoreFailedEvent += SubmitScoreFailedEvent;
				Prime31.GPGManager.unlockAchievementSucceededEvent += UnlockAchievementSucceededEvent;
				Prime31.GPGManager.unlockAchievementFailedEvent += UnlockAchievementFailedEvent;
				
				// Places the welcome-back toast at the top of the screen and achievement toasts at
				// the bottom.
				Prime31.PlayGameServices.setWelcomeBackToastSettings(Prime31.GPGToastPlacement.Top, 0);
				Prime31.PlayGameServices.setAchievementToastSettings(Prime31.GPGToastPlacement.Bottom, 0);
				
				// Called after the handlers are attached, so a sign-in result from this call
				// reaches AuthenticationSucceededEvent or AuthenticationFailedEvent.
				AuthenticatePlayer();
			}
			else
			{
				// GAMECENTER
				if(platform == GAME_CENTER)
				{
					// Only platform and the cleared playerIdentifier change here. State keeps its
					// earlier value, so UpdateSocialGaming still returns early if that value was
					// DISCONNECTED.
					return;
				}
				else
				{
					// An unknown platform disables the methods that check state, but the user name
					// is still filled in.
					state = DISABLED;
					GetSystemUserName();
				}
			}
		}
	}
	
	/// <summary>
	/// Marks the player as signed in without touching playerIdentifier, unlike
	/// AuthenticationSucceededEvent.
	/// </summary>
	public static void PlayerAuthenticatedEvent()
	{
		state = CONNECTED;
	}
	
	/// <summary>
	/// The error text is ignored; only the state changes.
	/// </summary>
	public static void PlayerFailedToAuthenticateEvent(string error)
	{
		state = DISCONNECTED;
	}
	
	/// <summary>
	/// Drops back to DISCONNECTED and clears the identifier, the same as UserSignedOutEvent.
	/// </summary>
	public static void PlayerLoggedOutEvent()
	{
		state = DISCONNECTED;
		playerIdentifier = string.Empty;
	}
	
	public static void ReportScoreFinishedEvent(string leaderboardId)
	{
		
	}
	
	public static void ReportScoreFailedEvent(string leaderboardId)
	{
		
	}
	
	public static void ReportAchievementFinishedEvent(string achievementId)
	{
		
	}
	
	public static void ReportAchievementFailedEvent(string achievementId)
	{
		
	}
	
	/// <summary>
	/// Subscribed to GPGManager in InitGameSession. It stores the Play Games user id as
	/// playerIdentifier and marks the session connected, which lets UpdateSocialGaming run.
	/// </summary>
	public static void AuthenticationSucceededEvent(string user_id)
	{
		state = CONNECTED;
		playerIdentifier = user_id;
	}
	
	/// <summary>
	/// Subscribed in InitGameSession; the error text is not kept. DISCONNECTED makes
	/// UpdateSocialGaming return at once until a later sign-in succeeds.
	/// </summary>
	public static void AuthenticationFailedEvent(string error)
	{
		state = DISCONNECTED;
	}
	
	/// <summary>
	/// Subscribed in InitGameSession. It resets state and clears the identifier.
	/// </summary>
	public static void UserSignedOutEvent()
	{
		state = DISCONNECTED;
		playerIdentifier = string.Empty;
	}
	
	public static void SubmitScoreSucceededEvent(string leaderboardId, Dictionary<string, object> dict)
	{
		
	}
	
	public static void SubmitScoreFailedEvent(string leaderboardId, string error)
	{
		
	}
	
	public static void UnlockAchievementSucceededEvent(string achievementId, bool unlockedNew)
	{
		
	}
	
	public static void UnlockAchievementFailedEvent(string achievementId, string error)
	{
		
	}
	
	/// <summary>
	/// Starts or checks sign-in for the current platform. For Play Games it asks the library
	/// whether a player is signed in and, if not, starts a silent sign-in whose result comes back
	/// through the GPGManager handlers. For LOCAL it only loads playerIdentifier from PlayerPrefs,
	/// falling back to systemUserName, so GetSystemUserName has to run first. GAME_CENTER and
	/// DISABLED return with no effect.
	/// </summary>
	public static void AuthenticatePlayer()
	{
		// state == DISABLED (-1)
		if(state == DISABLED)
		{
			// DISABLED
			return;
		}
		else
		{
			// GAMECENTER
			if(platform == GAME_CENTER)
			{
				return;
			}
			else
			{
				// PLAY GAMES
				if(platform == PLAY_GAMES)
				{
					if(!Prime31.PlayGameServices.isSignedIn())
					{
						Prime31.PlayGameServices.attemptSilentAuthentication();

						// CONNECTED is kept if state already holds it. Any other value becomes
						// CONNECTING until a GPGManager callback sets CONNECTED or DISCONNECTED.
						if(state != CONNECTED)
						{
							state = CONNECTING;
						}
					}
					else
					{
						// Already signed in, so no callback is awaited and state is set here.
						// playerIdentifier is not filled on this path.
						state = CONNECTED;
					}
				}
				else
				{
					// LOCAL
					if(platform == LOCAL)
					{
						// The "playerIdentifier" key is written by PostScore. On a first run it is
						// missing, so systemUserName is used, for example "Player".
						playerIdentifier = PlayerPrefs.GetString("playerIdentifier", systemUserName);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Play Games is answered by the library's live sign-in check rather than by state, so the
	/// answer can differ from state while a sign-in is pending. LOCAL counts as signed in whenever
	/// state is not DISABLED. GAME_CENTER and any other platform value return false.
	/// </summary>
	public static bool IsPlayerAuthenticated()
	{
		if(state == DISABLED)
		{
			return false;
		}
		else
		{
			if(platform == GAME_CENTER)
			{
				return false;
			}
			else
			{
				if(platform == PLAY_GAMES)
				{
					return Prime31.PlayGameServices.isSignedIn();
				}
				else
				{
					if(platform == LOCAL)
					{
						return true;
					}
					else
					{
						return false;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Acts only on LOCAL. It reloads playerIdentifier from PlayerPrefs. When offline, it writes
	/// the in-memory leaderboard arrays to PlayerPrefs and saves them (true means write), then
	/// reads the achievement fields and the point total back (false means read). If the achievement
	/// keys have been removed from PlayerPrefs, that read gives 0 for each field and for the total.
	/// </summary>
	public static void ClearSocialGamingData()
	{
		// state == DISABLED (-1)
		if(state == DISABLED)
		{
			// DISABLED
			return;
		}
		else
		{
			// GAMECENTER
			if(platform == GAME_CENTER)
			{
				return;
			}
			else
			{
				// PLAY GAMES
				if(platform == PLAY_GAMES)
				{
					return;
				}
				else
				{
					// LOCAL
					if(platform == LOCAL)
					{
						playerIdentifier = PlayerPrefs.GetString("playerIdentifier", systemUserName);

				        if (!localOnlineEnabled)
				        {
				        	CreateDefaultPlayersForLeaderboards(true);
				        	CreateDefaultAchievements(false);
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Sends a finished run's score to the current platform. Play Games gets it on one of three
	/// leaderboards chosen by mode. An offline LOCAL session inserts it into the mode's ten-entry
	/// LoopHandler arrays and saves all three boards, while an online LOCAL session only stores the
	/// identifier.
	/// </summary>
	public static void PostScore(int score, int gameMode)
	{
		// state == DISABLED (-1)
		if(state == DISABLED)
		{
			// DISABLED
			return;
		}
		else
		{
			// GAMECENTER
			if(platform == GAME_CENTER)
			{
				return;
			}
			else
			{
				// PLAY GAMES
				if(platform == PLAY_GAMES)
				{
					// A gameMode that matches none of the three sends nothing.
					if(gameMode == InGameHandler.ARCADE_MODE)
					{
						Prime31.PlayGameServices.submitScore("PLAY_GAMES_LEADERBOARD_ARCADE", score, string.Empty);
					}
					else if(gameMode == InGameHandler.INFINITY_MODE)
					{
						Prime31.PlayGameServices.submitScore("PLAY_GAMES_LEADERBOARD_INFINITY", score, string.Empty);
					}
					else if(gameMode == InGameHandler.PANIC_MODE)
					{
						Prime31.PlayGameServices.submitScore("PLAY_GAMES_LEADERBOARD_PANIC", score, string.Empty);
					}
				}
				else
				{
					// LOCAL
					if(platform == LOCAL)
					{
				        // Each board is kept in descending score order, with index 0 highest, and
				        // holds the player at most once. The slot freed for the new entry is the
				        // player's own old row if there is one; otherwise it is the last row,
				        // whose entry drops off.
				        if (!localOnlineEnabled)
				        {
							int i = 0;
							int myPos = -1;
							string[] playerNames = null;
							int[] playerTimes = null;
							int[] playerScores = null;
							
							// Arcade has no time column, so playerTimes stays null and the time
							// writes below are skipped.
							if(gameMode == InGameHandler.ARCADE_MODE)
							{
								playerNames = LoopHandler.playersNamesLeaderboardArcade;
								playerScores = LoopHandler.playersScoresLeaderboardArcade;
							}
							else if(gameMode == InGameHandler.INFINITY_MODE)
							{
								playerNames = LoopHandler.playersNamesLeaderboardInfinity;
								playerTimes = LoopHandler.playersTimesLeaderboardInfinity;
								playerScores = LoopHandler.playersScoresLeaderboardInfinity;
							}
							else if(gameMode == InGameHandler.PANIC_MODE)
							{
								playerNames = LoopHandler.playersNamesLeaderboardPanic;
								playerTimes = LoopHandler.playersTimesLeaderboardPanic;
								playerScores = LoopHandler.playersScoresLeaderboardPanic;
							}
							
							// Scans from the bottom row up for the player's name. If the name is
							// found, myPos is that row; if the scan reaches row 0 without a match,
							// myPos becomes the last row. If the name is in two rows, the lower
							// one is found first.
							for(i=playerScores.Length-1;i>=0;i--)
							{
								if(playerNames[i] == playerIdentifier)
								{
									myPos = i;
									break;
								}
								if(i == 0)
								{
									myPos = playerScores.Length-1;
								}
							}

							// Walks up from myPos. While the row above scores lower than the new
							// score, that row moves down one place. The player is written in the
							// first row whose upper neighbour scores at least as much, or in row
							// 0.
							for(i=myPos;i>=0;i--)
							{
								// A row at myPos that already scores at or above the new score
								// stops the walk with no change, so a worse run never replaces a
								// better one. Example on the default Arcade board, with the player
								// absent and a score of 8000: myPos is 9, rows 8 to 4 (2000, 3100,
								// 4300, 5500, 7400) each move down one place, the 1000 is lost,
								// and row 3 holds 9200, so the player lands in row 4.
								if(playerScores[i] >= score)
								{
									break;
								}
								else
								{
									if(i-1 >= 0)
									{
										// A tie goes below the existing entry, because >= ends the
										// walk there.
										if(playerScores[i-1] >= score)
										{
											playerNames[i] = playerIdentifier;

											if(playerTimes != null)
											{
												// ScoreHandler.playTime is cast to int, dropping any
												// fraction.
												playerTimes[i] = (int)ScoreHandler.playTime;
											}

											playerScores[i] = score;
											break;
										}
										else if(playerScores[i-1] < score)
										{
											// Copies the row above down one place. That upper row
											// is then overwritten, either on a later pass or by
											// the player, so no entry appears twice.
											playerNames[i] = playerNames[i-1];

											if(playerTimes != null)
											{
												playerTimes[i] = playerTimes[i-1];
											}

											playerScores[i] = playerScores[i-1];
										}
									}
									else
									{
										// Reached only at row 0, whose score is already known to
										// be lower, so the player takes the top place.
										if(playerScores[i] < score)
										{
											playerNames[i] = playerIdentifier;

											if(playerTimes != null)
											{
												playerTimes[i] = (int)ScoreHandler.playTime;
											}

											playerScores[i] = score;
											break;
										}
									}
								}
							}
							
							// Stores the identifier so the next AuthenticatePlayer or
							// ClearSocialGamingData finds the same name. It then writes all three
							// boards and calls PlayerPrefs.Save.
							PlayerPrefs.SetString("playerIdentifier", playerIdentifier);
							CreateDefaultPlayersForLeaderboards(true);
						}
						else
						{
							if(localOnlineEnabled)
							{
								PlayerPrefs.SetString("playerIdentifier", playerIdentifier);	// probably unnecesary
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Opens the Play Games leaderboard screen. On LOCAL, on GAME_CENTER, or while state is
	/// DISABLED it does nothing.
	/// </summary>
	public static void ShowLeaderboards()
	{
		// state == DISABLED (-1)
		if(state == DISABLED)
		{
			// DISABLED
			return;
		}
		else
		{
			// GAMECENTER
			if(platform == GAME_CENTER)
			{
				return;
			}
			else
			{
				// PLAY GAMES
				if(platform == PLAY_GAMES)
				{
					Prime31.PlayGameServices.showLeaderboards();
				}
			}
		}
	}
	
	/// <summary>
	/// Opens the Play Games achievement screen, with the same early returns as ShowLeaderboards.
	/// </summary>
	public static void ShowAchievements()
	{
		// state == DISABLED (-1)
		if(state == DISABLED)
		{
			// DISABLED
			return;
		}
		else
		{
			// GAMECENTER
			if(platform == GAME_CENTER)
			{
				return;
			}
			else
			{
				// PLAY GAMES
				if(platform == PLAY_GAMES)
				{
					Prime31.PlayGameServices.showAchievements();
				}
			}
		}
	}
	
	/// <summary>
	/// Checks the current run against every achievement not yet earned and unlocks those whose
	/// condition holds. Each block is independent, so one call can unlock several, and a field that
	/// is already nonzero is never unlocked again. An unlock sets the field to its point value and
	/// writes it to PlayerPrefs on every platform. Play Games then gets an unlock call by ID, LOCAL
	/// adds points and bumps a medal counter in LoopHandler, and GAME_CENTER records the unlock
	/// locally only.
	/// </summary>
	public static void UpdateSocialGaming()
	{
		// A CONNECTING Play Games session passes this check, so unlock calls can be made before
		// the sign-in result arrives.
		if(state == DISABLED || state == DISCONNECTED)
		{
			return;
		}
		
		// Infinity belts have seven score thresholds, from 2500 to 30000, checked in rising order.
		// A first check at a totalScore of 12000 unlocks white, yellow and orange in the same
		// call, adding 5 + 10 + 15 = 30 points on LOCAL.
		if(InGameHandler.gameMode == InGameHandler.INFINITY_MODE && INFINITY_WHITE_BELT == 0 && ScoreHandler.totalScore >= 2500)
		{
			INFINITY_WHITE_BELT = 5;
			// Stored at once, before any platform call, so CreateDefaultAchievements(false) later
			// sees the achievement as unlocked. This method itself never calls PlayerPrefs.Save.
			PlayerPrefs.SetInt("INFINITY_WHITE_BELT", INFINITY_WHITE_BELT);

			if(platform == GAME_CENTER)
			{
				// gamecenter
			}
			else
			{
				// playgames
				if(platform == PLAY_GAMES)
				{
					// Play Games keeps its own record, and achievementsPoints and the medal
					// counters are not changed on this path.
					Prime31.PlayGameServices.unlockAchievement("PLAY_GAMES_ACHIEVEMENT_INFINITY_WHITE_BELT", true);
				}
				else
				{
					// local
					if(platform == LOCAL)
					{
						// The total is stored right after it grows, so the saved points include
						// this unlock as soon as the field itself is stored.
						achievementsPoints += INFINITY_WHITE_BELT;
						PlayerPrefs.SetInt("achievementsPoints", achievementsPoints);
						
						// Within the Infinity set, the first three belts count as bronze medals,
						// the next three as silver, and black as gold.
						LoopHandler.newBronzeMedalsUnlockedCount++;
					}
				}
			}
		}
		
		if(InGameHandler.gameMode == InGameHandler.INFINITY_MODE && INFINITY_YELLOW_BELT == 0 && ScoreHandler.totalScore >= 5000)
		{
			INFINITY_YELLOW_BELT = 10;
			PlayerPrefs.SetInt("INFINITY_YELLOW_BELT", INFINITY_YELLOW_BELT);

			if(platform == GAME_CENTER)
			{
				// gamecenter
			}
			else
			{
				// playgames
				if(platform == PLAY_GAMES)
				{
					Prime31.PlayGameServices.unlockAchievement("PLAY_GAMES_ACHIEVEMENT_INFINITY_YELLOW_BELT", true);
				}
				else
				{
					// local
					if(platform == LOCAL)
					{
						achievementsPoints += INFINITY_YELLOW_BELT;
						PlayerPrefs.SetInt("achievementsPoints", achievementsPoints);
						
						LoopHandler.newBronzeMedalsUnlockedCount++;
					}
				}
			}
		}
		
		if(InGameHandler.gameMode == InGameHandler.INFINITY_MODE && INFINITY_ORANGE_BELT == 0 && ScoreHandler.totalScore >= 10000)
		{
			INFINITY_ORANGE_BELT = 15;
			PlayerPrefs.SetInt("INFINITY_ORANGE_BELT", INFINITY_ORANGE_BELT);

			if(platform == GAME_CENTER)
			{
				// gamecenter
			}
			else
			{
				// playgames
				if(platform == PLAY_GAMES)
				{
					Prime31.PlayGameServices.unlockAchievement("PLAY_GAMES_ACHIEVEMENT_INFINITY_ORANGE_BELT", true);
				}
				else
				{
					// local
					if(platform == LOCAL)
					{
						achievementsPoints += INFINITY_ORANGE_BELT;
						PlayerPrefs.SetInt("achievementsPoints", achievementsPoints);
						
						LoopHandler.newBronzeMedalsUnlockedCount++;
					}
				}
			}
		}
		
		// From green upward the medal counter switches to silver.
		if(InGameHandler.gameMode == InGameHandler.INFINITY_MODE && INFINITY_GREEN_BELT == 0 && ScoreHandler.totalScore >= 15000)
		{
			INFINITY_GREEN_BELT = 20;
			PlayerPrefs.SetInt("INFINITY_GREEN_BELT", INFINITY_GREEN_BELT);

			if(platform == GAME_CENTER)
			{
				// gamecenter
			}
			else
			{
				// playgames
				if(platform == PLAY_GAMES)
				{
					Prime31.PlayGameServices.unlockAchievement("PLAY_GAMES_ACHIEVEMENT_INFINITY_GREEN_BELT", true);
				}
				else
				{
					// local
					if(platform == LOCAL)
					{
						achievementsPoints += INFINITY_GREEN_BELT;
						PlayerPrefs.SetInt("achievementsPoints", achievementsPoints);
						
						LoopHandler.newSilverMedalsUnlockedCount++;
					}
				}
			}
		}
		
		if(InGameHandler.gameMode == InGameHandler.INFINITY_MODE && INFINITY_BLUE_BELT == 0 && ScoreHandler.totalScore >= 20000)
		{
			INFINITY_BLUE_BELT = 30;
			PlayerPrefs.SetInt("INFINITY_BLUE_BELT", INFINITY_BLUE_BELT);

			if(platform == GAME_CENTER)
			{
				// gamecenter
			}
			else
			{
				// playgames
				if(platform == PLAY_GAMES)
				{
					Prime31.PlayGameServices.unlockAchievement("PLAY_GAMES_ACHIEVEMENT_INFINITY_BLUE_BELT", true);
				}
				else
				{
					// local
					if(platform == LOCAL)
					{
						achievementsPoints += INFINITY_BLUE_BELT;
						PlayerPrefs.SetInt("achievementsPoints", achievementsPoints);
						
						LoopHandler.newSilverMedalsUnlockedCount++;
					}
				}
			}
		}
		
		if(InGameHandler.gameMode == InGameHandler.INFINITY_MODE && INFINITY_BROWN_BELT == 0 && ScoreHandler.totalScore >= 25000)
		{
			INFINITY_BROWN_BELT = 50;
			PlayerPrefs.SetInt("INFINITY_BROWN_BELT", INFINITY_BROWN_BELT);

			if(platform == GAME_CENTER)
			{
				// gamecenter
			}
			else
			{
				// playgames
				if(platform == PLAY_GAMES)
				{
					Prime31.PlayGameServices.unlockAchievement("PLAY_GAMES_ACHIEVEMENT_INFINITY_BROWN_BELT", true);
				}
				else
				{
					// local
					if(platform == LOCAL)
					{
						achievementsPoints += INFINITY_BROWN_BELT;
						PlayerPrefs.SetInt("achievementsPoints", achievementsPoints);
						
						LoopHandler.newSilverMedalsUnlockedCount++;
					}
				}
			}
		}
		
		// Black is the only gold in the Infinity set. The set totals 5 + 10 + 15 + 20 + 30 + 50 +
		// 80 = 210 points.
		if(InGameHandler.gameMode == InGameHandler.INFINITY_MODE && INFINITY_BLACK_BELT == 0 && ScoreHandler.totalScore >= 30000)
		{
			INFINITY_BLACK_BELT = 80;
			PlayerPrefs.SetInt("INFINITY_BLACK_BELT", INFINITY_BLACK_BELT);

			if(platform == GAME_CENTER)
			{
				// gamecenter
			}
			else
			{
				// playgames
				if(platform == PLAY_GAMES)
				{
					Prime31.PlayGameServices.unlockAchievement("PLAY_GAMES_ACHIEVEMENT_INFINITY_BLACK_BELT", true);
				}
				else
				{
					// local
					if(platform == LOCAL)
					{
						achievementsPoints += INFINITY_BLACK_BELT;
						PlayerPrefs.SetInt("achievementsPoints", achievementsPoints);
						
						LoopHandler.newGoldMedalsUnlockedCount++;
					}
				}
			}
		}
		
		// The Panic set uses the same point values and medal split as the Infinity belts: three
		// bronze, three silver and one gold, 210 points in all. Its thresholds run from 500 to
		// 7500.
		if(InGameHandler.gameMode == InGameHandler.PANIC_MODE && PANIC_10T == 0 && ScoreHandler.totalScore >= 500)
		{
			PANIC_10T = 5;
			PlayerPrefs.SetInt("PANIC_10T", PANIC_10T);

			if(platform == GAME_CENTER)
			{
				// gamecenter
			}
			else
			{
				// playgames
				if(platform == PLAY_GAMES)
				{
					Prime31.PlayGameServices.unlockAchievement("PLAY_GAMES_ACHIEVEMENT_PANIC_10T", true);
				}
				else
				{
					// local
					if(platform == LOCAL)
					{
						achievementsPoints += PANIC_10T;
						PlayerPrefs.SetInt("achievementsPoints", achievementsPoints);
						
						LoopHandler.newBronzeMedalsUnlockedCount++;
					}
				}
			}
		}
		
		if(InGameHandler.gameMode == InGameHandler.PANIC_MODE && PANIC_25T == 0 && ScoreHandler.totalScore >= 1000)
		{
			PANIC_25T = 10;
			PlayerPrefs.SetInt("PANIC_25T", PANIC_25T);

			if(platform == GAME_CENTER)
			{
				// gamecenter
			}
			else
			{
				// playgames
				if(platform == PLAY_GAMES)
				{
					Prime31.PlayGameServices.unlockAchievement("PLAY_GAMES_ACHIEVEMENT_PANIC_25T", true);
				}
				else
				{
					// local
					if(platform == LOCAL)
					{
						achievementsPoints += PANIC_25T;
						PlayerPrefs.SetInt("achievementsPoints", achievementsPoints);
						
						LoopHandler.newBronzeMedalsUnlockedCount++;
					}
				}
			}
		}
		
		if(InGameHandler.gameMode == InGameHandler.PANIC_MODE && PANIC_50T == 0 && ScoreHandler.totalScore >= 2000)
		{
			PANIC_50T = 15;
			PlayerPrefs.SetInt("PANIC_50T", PANIC_50T);

			if(platform == GAME_CENTER)
			{
				// gamecenter
			}
			else
			{
				// playgames
				if(platform == PLAY_GAMES)
				{
					Prime31.PlayGameServices.unlockAchievement("PLAY_GAMES_ACHIEVEMENT_PANIC_50T", true);
				}
				else
				{
					// local
					if(platform == LOCAL)
					{
						achievementsPoints += PANIC_50T;
						PlayerPrefs.SetInt("achievementsPoints", achievementsPoints);
						
						LoopHandler.newBronzeMedalsUnlockedCount++;
					}
				}
			}
		}
		
		// Silver from here up to 300T.
		if(InGameHandler.gameMode == InGameHandler.PANIC_MODE && PANIC_100T == 0 && ScoreHandler.totalScore >= 3000)
		{
			PANIC_100T = 20;
			PlayerPrefs.SetInt("PANIC_100T", PANIC_100T);

			if(platform == GAME_CENTER)
			{
				// gamecenter
			}
			else
			{
				// playgames
				if(platform == PLAY_GAMES)
				{
					Prime31.PlayGameServices.unlockAchievement("PLAY_GAMES_ACHIEVEMENT_PANIC_100T", true);
				}
				else
				{
					// local
					if(platform == LOCAL)
					{
						achievementsPoints += PANIC_100T;
						PlayerPrefs.SetInt("achievementsPoints", achievementsPoints);
						
						LoopHandler.newSilverMedalsUnlockedCount++;
					}
				}
			}
		}
		
		if(InGameHandler.gameMode == InGameHandler.PANIC_MODE && PANIC_150T == 0 && ScoreHandler.totalScore >= 4500)
		{
			PANIC_150T = 30;
			PlayerPrefs.SetInt("PANIC_150T", PANIC_150T);

			if(platform == GAME_CENTER)
			{
				// gamecenter
			}
			else
			{
				// playgames
				if(platform == PLAY_GAMES)
				{
					Prime31.PlayGameServices.unlockAchievement("PLAY_GAMES_ACHIEVEMENT_PANIC_150T", true);
				}
				else
				{
					// local
					if(platform == LOCAL)
					{
						achievementsPoints += PANIC_150T;
						PlayerPrefs.SetInt("achievementsPoints", achievementsPoints);
						
						LoopHandler.newSilverMedalsUnlockedCount++;
					}
				}
			}
		}
		
		if(InGameHandler.gameMode == InGameHandler.PANIC_MODE && PANIC_300T == 0 && ScoreHandler.totalScore >= 6000)
		{
			PANIC_300T = 50;
			PlayerPrefs.SetInt("PANIC_300T", PANIC_300T);

			if(platform == GAME_CENTER)
			{
				// gamecenter
			}
			else
			{
				// playgames
				if(platform == PLAY_GAMES)
				{
					Prime31.PlayGameServices.unlockAchievement("PLAY_GAMES_ACHIEVEMENT_PANIC_300T", true);
				}
				else
				{
					// local
					if(platform == LOCAL)
					{
						achievementsPoints += PANIC_300T;
						PlayerPrefs.SetInt("achievementsPoints", achievementsPoints);
						
						LoopHandler.newSilverMedalsUnlockedCount++;
					}
				}
			}
		}
		
		// The last Panic step and its only gold medal.
		if(InGameHandler.gameMode == InGameHandler.PANIC_MODE && PANIC_500T == 0 && ScoreHandler.totalScore >= 7500)
		{
			PANIC_500T = 80;
			PlayerPrefs.SetInt("PANIC_500T", PANIC_500T);

			if(platform == GAME_CENTER)
			{
				// gamecenter
			}
			else
			{
				// playgames
				if(platform == PLAY_GAMES)
				{
					Prime31.PlayGameServices.unlockAchievement("PLAY_GAMES_ACHIEVEMENT_PANIC_500T", true);
				}
				else
				{
					// local
					if(platform == LOCAL)
					{
						achievementsPoints += PANIC_500T;
						PlayerPrefs.SetInt("achievementsPoints", achievementsPoints);
						
						LoopHandler.newGoldMedalsUnlockedCount++;
					}
				}
			}
		}
		
		// Arcade checkpoints are compared with ==, so an unlock happens only on a call made while
		// arcadeLatestCheckPoint holds exactly that value. If the checkpoint moves past 7 between
		// calls, this achievement stays locked until a later run is checked at 7. At most one of
		// the fifteen checkpoint blocks can match in a single call.
		if(InGameHandler.gameMode == InGameHandler.ARCADE_MODE && ARCADE_W1_1_COMPLETE == 0 && InGameHandler.arcadeLatestCheckPoint == 7)
		{
			ARCADE_W1_1_COMPLETE = 5;
			PlayerPrefs.SetInt("ARCADE_W1_1_COMPLETE", ARCADE_W1_1_COMPLETE);

			if(platform == GAME_CENTER)
			{
				// gamecenter
			}
			else
			{
				// playgames
				if(platform == PLAY_GAMES)
				{
					Prime31.PlayGameServices.unlockAchievement("PLAY_GAMES_ACHIEVEMENT_ARCADE_W1_1_COMPLETE", true);
				}
				else
				{
					// local
					if(platform == LOCAL)
					{
						achievementsPoints += ARCADE_W1_1_COMPLETE;
						PlayerPrefs.SetInt("achievementsPoints", achievementsPoints);
						
						LoopHandler.newBronzeMedalsUnlockedCount++;
					}
				}
			}
		}
		
		// In every world the first stage gives bronze, the next two give silver and the boss gives
		// gold. World 1 uses checkpoints 7, 11, 14 and 15.
		if(InGameHandler.gameMode == InGameHandler.ARCADE_MODE && ARCADE_W1_2_COMPLETE == 0 && InGameHandler.arcadeLatestCheckPoint == 11)
		{
			ARCADE_W1_2_COMPLETE = 10;
			PlayerPrefs.SetInt("ARCADE_W1_2_COMPLETE", ARCADE_W1_2_COMPLETE);

			if(platform == GAME_CENTER)
			{
				// gamecenter
			}
			else
			{
				// playgames
				if(platform == PLAY_GAMES)
				{
					Prime31.PlayGameServices.unlockAchievement("PLAY_GAMES_ACHIEVEMENT_ARCADE_W1_2_COMPLETE", true);
				}
				else
				{
					// local
					if(platform == LOCAL)
					{
						achievementsPoints += ARCADE_W1_2_COMPLETE;
						PlayerPrefs.SetInt("achievementsPoints", achievementsPoints);
						
						LoopHandler.newSilverMedalsUnlockedCount++;
					}
				}
			}
		}
		
		if(InGameHandler.gameMode == InGameHandler.ARCADE_MODE && ARCADE_W1_3_COMPLETE == 0 && InGameHandler.arcadeLatestCheckPoint == 14)
		{
			ARCADE_W1_3_COMPLETE = 10;
			PlayerPrefs.SetInt("ARCADE_W1_3_COMPLETE", ARCADE_W1_3_COMPLETE);

			if(platform == GAME_CENTER)
			{
				// gamecenter
			}
			else
			{
				// playgames
				if(platform == PLAY_GAMES)
				{
					Prime31.PlayGameServices.unlockAchievement("PLAY_GAMES_ACHIEVEMENT_ARCADE_W1_3_COMPLETE", true);
				}
				else
				{
					// local
					if(platform == LOCAL)
					{
						achievementsPoints += ARCADE_W1_3_COMPLETE;
						PlayerPrefs.SetInt("achievementsPoints", achievementsPoints);
						
						LoopHandler.newSilverMedalsUnlockedCount++;
					}
				}
			}
		}
		
		// The boss checkpoint is one past the third stage's: 15 after 14 here, then 29 and 43.
		// World 4's boss uses arcadeComplete instead.
		if(InGameHandler.gameMode == InGameHandler.ARCADE_MODE && ARCADE_W1_BOSS_DEFEATED == 0 && InGameHandler.arcadeLatestCheckPoint == 15)
		{
			ARCADE_W1_BOSS_DEFEATED = 20;
			PlayerPrefs.SetInt("ARCADE_W1_BOSS_DEFEATED", ARCADE_W1_BOSS_DEFEATED);

			if(platform == GAME_CENTER)
			{
				// gamecenter
			}
			else
			{
				// playgames
				if(platform == PLAY_GAMES)
				{
					Prime31.PlayGameServices.unlockAchievement("PLAY_GAMES_ACHIEVEMENT_ARCADE_W1_BOSS_DEFEATED", true);
				}
				else
				{
					// local
					if(platform == LOCAL)
					{
						achievementsPoints += ARCADE_W1_BOSS_DEFEATED;
						PlayerPrefs.SetInt("achievementsPoints", achievementsPoints);
						
						LoopHandler.newGoldMedalsUnlockedCount++;
					}
				}
			}
		}
		
		// World 2 starts at checkpoint 21, six past world 1's boss. Every world uses the offsets
		// 0, 4, 7 and 8 from its first checkpoint, here 21, 25, 28 and 29.
		if(InGameHandler.gameMode == InGameHandler.ARCADE_MODE && ARCADE_W2_1_COMPLETE == 0 && InGameHandler.arcadeLatestCheckPoint == 21)
		{
			ARCADE_W2_1_COMPLETE = 10;
			PlayerPrefs.SetInt("ARCADE_W2_1_COMPLETE", ARCADE_W2_1_COMPLETE);

			if(platform == GAME_CENTER)
			{
				// gamecenter
			}
			else
			{
				// playgames
				if(platform == PLAY_GAMES)
				{
					Prime31.PlayGameServices.unlockAchievement("PLAY_GAMES_ACHIEVEMENT_ARCADE_W2_1_COMPLETE", true);
				}
				else
				{
					// local
					if(platform == LOCAL)
					{
						achievementsPoints += ARCADE_W2_1_COMPLETE;
						PlayerPrefs.SetInt("achievementsPoints", achievementsPoints);
						
						LoopHandler.newBronzeMedalsUnlockedCount++;
					}
				}
			}
		}
		
		if(InGameHandler.gameMode == InGameHandler.ARCADE_MODE && ARCADE_W2_2_COMPLETE == 0 && InGameHandler.arcadeLatestCheckPoint == 25)
		{
			ARCADE_W2_2_COMPLETE = 15;
			PlayerPrefs.SetInt("ARCADE_W2_2_COMPLETE", ARCADE_W2_2_COMPLETE);

			if(platform == GAME_CENTER)
			{
				// gamecenter
			}
			else
			{
				// playgames
				if(platform == PLAY_GAMES)
				{
					Prime31.PlayGameServices.unlockAchievement("PLAY_GAMES_ACHIEVEMENT_ARCADE_W2_2_COMPLETE", true);
				}
				else
				{
					// local
					if(platform == LOCAL)
					{
						achievementsPoints += ARCADE_W2_2_COMPLETE;
						PlayerPrefs.SetInt("achievementsPoints", achievementsPoints);
						
						LoopHandler.newSilverMedalsUnlockedCount++;
					}
				}
			}
		}
		
		if(InGameHandler.gameMode == InGameHandler.ARCADE_MODE && ARCADE_W2_3_COMPLETE == 0 && InGameHandler.arcadeLatestCheckPoint == 28)
		{
			ARCADE_W2_3_COMPLETE = 15;
			PlayerPrefs.SetInt("ARCADE_W2_3_COMPLETE", ARCADE_W2_3_COMPLETE);

			if(platform == GAME_CENTER)
			{
				// gamecenter
			}
			else
			{
				// playgames
				if(platform == PLAY_GAMES)
				{
					Prime31.PlayGameServices.unlockAchievement("PLAY_GAMES_ACHIEVEMENT_ARCADE_W2_3_COMPLETE", true);
				}
				else
				{
					// local
					if(platform == LOCAL)
					{
						achievementsPoints += ARCADE_W2_3_COMPLETE;
						PlayerPrefs.SetInt("achievementsPoints", achievementsPoints);
						
						LoopHandler.newSilverMedalsUnlockedCount++;
					}
				}
			}
		}
		
		// Boss points grow by world: 20, 40, 70, and 100 for the last. The sixteen Arcade entries
		// total 45 + 80 + 125 + 170 = 420 points.
		if(InGameHandler.gameMode == InGameHandler.ARCADE_MODE && ARCADE_W2_BOSS_DEFEATED == 0 && InGameHandler.arcadeLatestCheckPoint == 29)
		{
			ARCADE_W2_BOSS_DEFEATED = 40;
			PlayerPrefs.SetInt("ARCADE_W2_BOSS_DEFEATED", ARCADE_W2_BOSS_DEFEATED);

			if(platform == GAME_CENTER)
			{
				// gamecenter
			}
			else
			{
				// playgames
				if(platform == PLAY_GAMES)
				{
					Prime31.PlayGameServices.unlockAchievement("PLAY_GAMES_ACHIEVEMENT_ARCADE_W2_BOSS_DEFEATED", true);
				}
				else
				{
					// local
					if(platform == LOCAL)
					{
						achievementsPoints += ARCADE_W2_BOSS_DEFEATED;
						PlayerPrefs.SetInt("achievementsPoints", achievementsPoints);
						
						LoopHandler.newGoldMedalsUnlockedCount++;
					}
				}
			}
		}
		
		// World 3 uses checkpoints 35, 39, 42 and 43.
		if(InGameHandler.gameMode == InGameHandler.ARCADE_MODE && ARCADE_W3_1_COMPLETE == 0 && InGameHandler.arcadeLatestCheckPoint == 35)
		{
			ARCADE_W3_1_COMPLETE = 15;
			PlayerPrefs.SetInt("ARCADE_W3_1_COMPLETE", ARCADE_W3_1_COMPLETE);

			if(platform == GAME_CENTER)
			{
				// gamecenter
			}
			else
			{
				// playgames
				if(platform == PLAY_GAMES)
				{
					Prime31.PlayGameServices.unlockAchievement("PLAY_GAMES_ACHIEVEMENT_ARCADE_W3_1_COMPLETE", true);
				}
				else
				{
					// local
					if(platform == LOCAL)
					{
						achievementsPoints += ARCADE_W3_1_COMPLETE;
						PlayerPrefs.SetInt("achievementsPoints", achievementsPoints);
						
						LoopHandler.newBronzeMedalsUnlockedCount++;
					}
				}
			}
		}
		
		if(InGameHandler.gameMode == InGameHandler.ARCADE_MODE && ARCADE_W3_2_COMPLETE == 0 && InGameHandler.arcadeLatestCheckPoint == 39)
		{
			ARCADE_W3_2_COMPLETE = 20;
			PlayerPrefs.SetInt("ARCADE_W3_2_COMPLETE", ARCADE_W3_2_COMPLETE);

			if(platform == GAME_CENTER)
			{
				// gamecenter
			}
			else
			{
				// playgames
				if(platform == PLAY_GAMES)
				{
					Prime31.PlayGameServices.unlockAchievement("PLAY_GAMES_ACHIEVEMENT_ARCADE_W3_2_COMPLETE", true);
				}
				else
				{
					// local
					if(platform == LOCAL)
					{
						achievementsPoints += ARCADE_W3_2_COMPLETE;
						PlayerPrefs.SetInt("achievementsPoints", achievementsPoints);
						
						LoopHandler.newSilverMedalsUnlockedCount++;
					}
				}
			}
		}
		
		if(InGameHandler.gameMode == InGameHandler.ARCADE_MODE && ARCADE_W3_3_COMPLETE == 0 && InGameHandler.arcadeLatestCheckPoint == 42)
		{
			ARCADE_W3_3_COMPLETE = 20;
			PlayerPrefs.SetInt("ARCADE_W3_3_COMPLETE", ARCADE_W3_3_COMPLETE);

			if(platform == GAME_CENTER)
			{
				// gamecenter
			}
			else
			{
				// playgames
				if(platform == PLAY_GAMES)
				{
					Prime31.PlayGameServices.unlockAchievement("PLAY_GAMES_ACHIEVEMENT_ARCADE_W3_3_COMPLETE", true);
				}
				else
				{
					// local
					if(platform == LOCAL)
					{
						achievementsPoints += ARCADE_W3_3_COMPLETE;
						PlayerPrefs.SetInt("achievementsPoints", achievementsPoints);
						
						LoopHandler.newSilverMedalsUnlockedCount++;
					}
				}
			}
		}
		
		if(InGameHandler.gameMode == InGameHandler.ARCADE_MODE && ARCADE_W3_BOSS_DEFEATED == 0 && InGameHandler.arcadeLatestCheckPoint == 43)
		{
			ARCADE_W3_BOSS_DEFEATED = 70;
			PlayerPrefs.SetInt("ARCADE_W3_BOSS_DEFEATED", ARCADE_W3_BOSS_DEFEATED);

			if(platform == GAME_CENTER)
			{
				// gamecenter
			}
			else
			{
				// playgames
				if(platform == PLAY_GAMES)
				{
					Prime31.PlayGameServices.unlockAchievement("PLAY_GAMES_ACHIEVEMENT_ARCADE_W3_BOSS_DEFEATED", true);
				}
				else
				{
					// local
					if(platform == LOCAL)
					{
						achievementsPoints += ARCADE_W3_BOSS_DEFEATED;
						PlayerPrefs.SetInt("achievementsPoints", achievementsPoints);
						
						LoopHandler.newGoldMedalsUnlockedCount++;
					}
				}
			}
		}
		
		// World 4 uses checkpoints 49, 53 and 56 for its three stages.
		if(InGameHandler.gameMode == InGameHandler.ARCADE_MODE && ARCADE_W4_1_COMPLETE == 0 && InGameHandler.arcadeLatestCheckPoint == 49)
		{
			ARCADE_W4_1_COMPLETE = 20;
			PlayerPrefs.SetInt("ARCADE_W4_1_COMPLETE", ARCADE_W4_1_COMPLETE);

			if(platform == GAME_CENTER)
			{
				// gamecenter
			}
			else
			{
				// playgames
				if(platform == PLAY_GAMES)
				{
					Prime31.PlayGameServices.unlockAchievement("PLAY_GAMES_ACHIEVEMENT_ARCADE_W4_1_COMPLETE", true);
				}
				else
				{
					// local
					if(platform == LOCAL)
					{
						achievementsPoints += ARCADE_W4_1_COMPLETE;
						PlayerPrefs.SetInt("achievementsPoints", achievementsPoints);
						
						LoopHandler.newBronzeMedalsUnlockedCount++;
					}
				}
			}
		}
		
		if(InGameHandler.gameMode == InGameHandler.ARCADE_MODE && ARCADE_W4_2_COMPLETE == 0 && InGameHandler.arcadeLatestCheckPoint == 53)
		{
			ARCADE_W4_2_COMPLETE = 25;
			PlayerPrefs.SetInt("ARCADE_W4_2_COMPLETE", ARCADE_W4_2_COMPLETE);

			if(platform == GAME_CENTER)
			{
				// gamecenter
			}
			else
			{
				// playgames
				if(platform == PLAY_GAMES)
				{
					Prime31.PlayGameServices.unlockAchievement("PLAY_GAMES_ACHIEVEMENT_ARCADE_W4_2_COMPLETE", true);
				}
				else
				{
					// local
					if(platform == LOCAL)
					{
						achievementsPoints += ARCADE_W4_2_COMPLETE;
						PlayerPrefs.SetInt("achievementsPoints", achievementsPoints);
						
						LoopHandler.newSilverMedalsUnlockedCount++;
					}
				}
			}
		}
		
		if(InGameHandler.gameMode == InGameHandler.ARCADE_MODE && ARCADE_W4_3_COMPLETE == 0 && InGameHandler.arcadeLatestCheckPoint == 56)
		{
			ARCADE_W4_3_COMPLETE = 25;
			PlayerPrefs.SetInt("ARCADE_W4_3_COMPLETE", ARCADE_W4_3_COMPLETE);

			if(platform == GAME_CENTER)
			{
				// gamecenter
			}
			else
			{
				// playgames
				if(platform == PLAY_GAMES)
				{
					Prime31.PlayGameServices.unlockAchievement("PLAY_GAMES_ACHIEVEMENT_ARCADE_W4_3_COMPLETE", true);
				}
				else
				{
					// local
					if(platform == LOCAL)
					{
						achievementsPoints += ARCADE_W4_3_COMPLETE;
						PlayerPrefs.SetInt("achievementsPoints", achievementsPoints);
						
						LoopHandler.newSilverMedalsUnlockedCount++;
					}
				}
			}
		}
		
		// The last boss is tied to arcadeComplete being nonzero rather than to a checkpoint, so it
		// unlocks on any call made in Arcade mode while that holds.
		if(InGameHandler.gameMode == InGameHandler.ARCADE_MODE && ARCADE_W4_BOSS_DEFEATED == 0 && InGameHandler.arcadeComplete != 0)
		{
			ARCADE_W4_BOSS_DEFEATED = 100;
			PlayerPrefs.SetInt("ARCADE_W4_BOSS_DEFEATED", ARCADE_W4_BOSS_DEFEATED);

			if(platform == GAME_CENTER)
			{
				// gamecenter
			}
			else
			{
				// playgames
				if(platform == PLAY_GAMES)
				{
					Prime31.PlayGameServices.unlockAchievement("PLAY_GAMES_ACHIEVEMENT_ARCADE_W4_BOSS_DEFEATED", true);
				}
				else
				{
					// local
					if(platform == LOCAL)
					{
						achievementsPoints += ARCADE_W4_BOSS_DEFEATED;
						PlayerPrefs.SetInt("achievementsPoints", achievementsPoints);
						
						LoopHandler.newGoldMedalsUnlockedCount++;
					}
				}
			}
		}
		
		// The combo achievements apply in every mode, but in Arcade only once
		// InGameHandler.arcadeBlockCompleted is true. Until then the field stays 0 and the check
		// repeats on later calls. The maxHits thresholds 7, 14, 18, 24 and 28 give 5, 10, 15, 20
		// and 30 points, 80 in all.
		if(HITS_COMBO_NOVICE == 0 && ScoreHandler.maxHits >= 7)
		{
			if(InGameHandler.gameMode != InGameHandler.ARCADE_MODE || InGameHandler.arcadeBlockCompleted)
			{
				HITS_COMBO_NOVICE = 5;
				PlayerPrefs.SetInt("HITS_COMBO_NOVICE", HITS_COMBO_NOVICE);

				if(platform == GAME_CENTER)
				{
					// gamecenter
				}
				else
				{
					// playgames
					if(platform == PLAY_GAMES)
					{
						Prime31.PlayGameServices.unlockAchievement("PLAY_GAMES_ACHIEVEMENT_HITS_COMBO_NOVICE", true);
					}
					else
					{
						// local
						if(platform == LOCAL)
						{
							achievementsPoints += HITS_COMBO_NOVICE;
							PlayerPrefs.SetInt("achievementsPoints", achievementsPoints);
							
							LoopHandler.newBronzeMedalsUnlockedCount++;
						}
					}
				}
			}
		}
		
		if(HITS_COMBO_ADVANCE == 0 && ScoreHandler.maxHits >= 14)
		{
			if(InGameHandler.gameMode != InGameHandler.ARCADE_MODE || InGameHandler.arcadeBlockCompleted)
			{
				HITS_COMBO_ADVANCE = 10;
				PlayerPrefs.SetInt("HITS_COMBO_ADVANCE", HITS_COMBO_ADVANCE);

				if(platform == GAME_CENTER)
				{
					// gamecenter
				}
				else
				{
					// playgames
					if(platform == PLAY_GAMES)
					{
						Prime31.PlayGameServices.unlockAchievement("PLAY_GAMES_ACHIEVEMENT_HITS_COMBO_ADVANCE", true);
					}
					else
					{
						// local
						if(platform == LOCAL)
						{
							achievementsPoints += HITS_COMBO_ADVANCE;
							PlayerPrefs.SetInt("achievementsPoints", achievementsPoints);
							
							LoopHandler.newBronzeMedalsUnlockedCount++;
						}
					}
				}
			}
		}
		
		// Expert and master count as silver medals, and god as gold.
		if(HITS_COMBO_EXPERT == 0 && ScoreHandler.maxHits >= 18)
		{
			if(InGameHandler.gameMode != InGameHandler.ARCADE_MODE || InGameHandler.arcadeBlockCompleted)
			{
				HITS_COMBO_EXPERT = 15;
				PlayerPrefs.SetInt("HITS_COMBO_EXPERT", HITS_COMBO_EXPERT);

				if(platform == GAME_CENTER)
				{
					// gamecenter
				}
				else
				{
					// playgames
					if(platform == PLAY_GAMES)
					{
						Prime31.PlayGameServices.unlockAchievement("PLAY_GAMES_ACHIEVEMENT_HITS_COMBO_EXPERT", true);
					}
					else
					{
						// local
						if(platform == LOCAL)
						{
							achievementsPoints += HITS_COMBO_EXPERT;
							PlayerPrefs.SetInt("achievementsPoints", achievementsPoints);
							
							LoopHandler.newSilverMedalsUnlockedCount++;
						}
					}
				}
			}
		}
		
		if(HITS_COMBO_MASTER == 0 && ScoreHandler.maxHits >= 24)
		{
			if(InGameHandler.gameMode != InGameHandler.ARCADE_MODE || InGameHandler.arcadeBlockCompleted)
			{
				HITS_COMBO_MASTER = 20;
				PlayerPrefs.SetInt("HITS_COMBO_MASTER", HITS_COMBO_MASTER);

				if(platform == GAME_CENTER)
				{
					// gamecenter
				}
				else
				{
					// playgames
					if(platform == PLAY_GAMES)
					{
						Prime31.PlayGameServices.unlockAchievement("PLAY_GAMES_ACHIEVEMENT_HITS_COMBO_MASTER", true);
					}
					else
					{
						// local
						if(platform == LOCAL)
						{
							achievementsPoints += HITS_COMBO_MASTER;
							PlayerPrefs.SetInt("achievementsPoints", achievementsPoints);
							
							LoopHandler.newSilverMedalsUnlockedCount++;
						}
					}
				}
			}
		}
		
		if(HITS_COMBO_GOD == 0 && ScoreHandler.maxHits >= 28)
		{
			if(InGameHandler.gameMode != InGameHandler.ARCADE_MODE || InGameHandler.arcadeBlockCompleted)
			{
				HITS_COMBO_GOD = 30;
				PlayerPrefs.SetInt("HITS_COMBO_GOD", HITS_COMBO_GOD);

				if(platform == GAME_CENTER)
				{
					// gamecenter
				}
				else
				{
					// playgames
					if(platform == PLAY_GAMES)
					{
						Prime31.PlayGameServices.unlockAchievement("PLAY_GAMES_ACHIEVEMENT_HITS_COMBO_GOD", true);
					}
					else
					{
						// local
						if(platform == LOCAL)
						{
							achievementsPoints += HITS_COMBO_GOD;
							PlayerPrefs.SetInt("achievementsPoints", achievementsPoints);
							
							LoopHandler.newGoldMedalsUnlockedCount++;
						}
					}
				}
			}
		}
		
		// The same Arcade rule applies here on ScoreHandler.numCombos, with thresholds 15, 30, 60,
		// 90 and 120 and the same points and medals as the hits set.
		if(COMBO_MAKER_NOVICE == 0 && ScoreHandler.numCombos >= 15)
		{
			if(InGameHandler.gameMode != InGameHandler.ARCADE_MODE || InGameHandler.arcadeBlockCompleted)
			{
				COMBO_MAKER_NOVICE = 5;
				PlayerPrefs.SetInt("COMBO_MAKER_NOVICE", COMBO_MAKER_NOVICE);

				if(platform == GAME_CENTER)
				{
					// gamecenter
				}
				else
				{
					// playgames
					if(platform == PLAY_GAMES)
					{
						Prime31.PlayGameServices.unlockAchievement("PLAY_GAMES_ACHIEVEMENT_COMBO_MAKER_NOVICE", true);
					}
					else
					{
						// local
						if(platform == LOCAL)
						{
							achievementsPoints += COMBO_MAKER_NOVICE;
							PlayerPrefs.SetInt("achievementsPoints", achievementsPoints);
							
							LoopHandler.newBronzeMedalsUnlockedCount++;
						}
					}
				}
			}
		}
		
		if(COMBO_MAKER_ADVANCE == 0 && ScoreHandler.numCombos >= 30)
		{
			if(InGameHandler.gameMode != InGameHandler.ARCADE_MODE || InGameHandler.arcadeBlockCompleted)
			{
				COMBO_MAKER_ADVANCE = 10;
				PlayerPrefs.SetInt("COMBO_MAKER_ADVANCE", COMBO_MAKER_ADVANCE);

				if(platform == GAME_CENTER)
				{
					// gamecenter
				}
				else
				{
					// playgames
					if(platform == PLAY_GAMES)
					{
						Prime31.PlayGameServices.unlockAchievement("PLAY_GAMES_ACHIEVEMENT_COMBO_MAKER_ADVANCE", true);
					}
					else
					{
						// local
						if(platform == LOCAL)
						{
							achievementsPoints += COMBO_MAKER_ADVANCE;
							PlayerPrefs.SetInt("achievementsPoints", achievementsPoints);
							
							LoopHandler.newBronzeMedalsUnlockedCount++;
						}
					}
				}
			}
		}
		
		if(COMBO_MAKER_EXPERT == 0 && ScoreHandler.numCombos >= 60)
		{
			if(InGameHandler.gameMode != InGameHandler.ARCADE_MODE || InGameHandler.arcadeBlockCompleted)
			{
				COMBO_MAKER_EXPERT = 15;
				PlayerPrefs.SetInt("COMBO_MAKER_EXPERT", COMBO_MAKER_EXPERT);

				if(platform == GAME_CENTER)
				{
					// gamecenter
				}
				else
				{
					// playgames
					if(platform == PLAY_GAMES)
					{
						Prime31.PlayGameServices.unlockAchievement("PLAY_GAMES_ACHIEVEMENT_COMBO_MAKER_EXPERT", true);
					}
					else
					{
						// local
						if(platform == LOCAL)
						{
							achievementsPoints += COMBO_MAKER_EXPERT;
							PlayerPrefs.SetInt("achievementsPoints", achievementsPoints);
							
							LoopHandler.newSilverMedalsUnlockedCount++;
						}
					}
				}
			}
		}
		
		if(COMBO_MAKER_MASTER == 0 && ScoreHandler.numCombos >= 90)
		{
			if(InGameHandler.gameMode != InGameHandler.ARCADE_MODE || InGameHandler.arcadeBlockCompleted)
			{
				COMBO_MAKER_MASTER = 20;
				PlayerPrefs.SetInt("COMBO_MAKER_MASTER", COMBO_MAKER_MASTER);

				if(platform == GAME_CENTER)
				{
					// gamecenter
				}
				else
				{
					// playgames
					if(platform == PLAY_GAMES)
					{
						Prime31.PlayGameServices.unlockAchievement("PLAY_GAMES_ACHIEVEMENT_COMBO_MAKER_MASTER", true);
					}
					else
					{
						// local
						if(platform == LOCAL)
						{
							achievementsPoints += COMBO_MAKER_MASTER;
							PlayerPrefs.SetInt("achievementsPoints", achievementsPoints);
							
							LoopHandler.newSilverMedalsUnlockedCount++;
						}
					}
				}
			}
		}
		
		// The top combo-maker step, gold and 30 points, closes the list of checks.
		if(COMBO_MAKER_GOD == 0 && ScoreHandler.numCombos >= 120)
		{
			if(InGameHandler.gameMode != InGameHandler.ARCADE_MODE || InGameHandler.arcadeBlockCompleted)
			{
				COMBO_MAKER_GOD = 30;
				PlayerPrefs.SetInt("COMBO_MAKER_GOD", COMBO_MAKER_GOD);

				if(platform == GAME_CENTER)
				{
					// gamecenter
				}
				else
				{
					// playgames
					if(platform == PLAY_GAMES)
					{
						Prime31.PlayGameServices.unlockAchievement("PLAY_GAMES_ACHIEVEMENT_COMBO_MAKER_GOD", true);
					}
					else
					{
						// local
						if(platform == LOCAL)
						{
							achievementsPoints += COMBO_MAKER_GOD;
							PlayerPrefs.SetInt("achievementsPoints", achievementsPoints);
							
							LoopHandler.newGoldMedalsUnlockedCount++;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Moves the three local leaderboards between LoopHandler's arrays and PlayerPrefs. With false
	/// it reads each slot, using a built-in default when the key is missing; with true it writes
	/// every slot and saves. Keys end in 01 to 10 for indexes 0 to 9, so each array needs at least
	/// ten elements. The Arcade board has names and scores only, while Infinity and Panic also keep
	/// times.
	/// </summary>
	public static void CreateDefaultPlayersForLeaderboards(bool update)
	{	
		if(!update)
		{
	        // On a first run no key exists, so the built-in names fill the board. Once PostScore
	        // writes the board, the stored names take their place.
	        LoopHandler.playersNamesLeaderboardArcade[0] = PlayerPrefs.GetString("arcade-leaderboard-pname-01", "Andy");
	        LoopHandler.playersNamesLeaderboardArcade[1] = PlayerPrefs.GetString("arcade-leaderboard-pname-02", "Alex");
	        LoopHandler.playersNamesLeaderboardArcade[2] = PlayerPrefs.GetString("arcade-leaderboard-pname-03", "Chris");
	        LoopHandler.playersNamesLeaderboardArcade[3] = PlayerPrefs.GetString("arcade-leaderboard-pname-04", "Jimbo");
	        LoopHandler.playersNamesLeaderboardArcade[4] = PlayerPrefs.GetString("arcade-leaderboard-pname-05", "Milla");
	        LoopHandler.playersNamesLeaderboardArcade[5] = PlayerPrefs.GetString("arcade-leaderboard-pname-06", "Pablo");
	        LoopHandler.playersNamesLeaderboardArcade[6] = PlayerPrefs.GetString("arcade-leaderboard-pname-07", "Willy");
	        LoopHandler.playersNamesLeaderboardArcade[7] = PlayerPrefs.GetString("arcade-leaderboard-pname-08", "Rick");
	        LoopHandler.playersNamesLeaderboardArcade[8] = PlayerPrefs.GetString("arcade-leaderboard-pname-09", "Seth");
	        LoopHandler.playersNamesLeaderboardArcade[9] = PlayerPrefs.GetString("arcade-leaderboard-pname-10", "Abdul");
	        
	        LoopHandler.playersNamesLeaderboardInfinity[0] = PlayerPrefs.GetString("infinity-leaderboard-pname-01", "Hiro");
	        LoopHandler.playersNamesLeaderboardInfinity[1] = PlayerPrefs.GetString("infinity-leaderboard-pname-02", "Sally");
	        LoopHandler.playersNamesLeaderboardInfinity[2] = PlayerPrefs.GetString("infinity-leaderboard-pname-03", "Jinx");
	        LoopHandler.playersNamesLeaderboardInfinity[3] = PlayerPrefs.GetString("infinity-leaderboard-pname-04", "Iggy");
	        LoopHandler.playersNamesLeaderboardInfinity[4] = PlayerPrefs.GetString("infinity-leaderboard-pname-05", "Kiko");
	        LoopHandler.playersNamesLeaderboardInfinity[5] = PlayerPrefs.GetString("infinity-leaderboard-pname-06", "Dave");
	        LoopHandler.playersNamesLeaderboardInfinity[6] = PlayerPrefs.GetString("infinity-leaderboard-pname-07", "Matt");
	        LoopHandler.playersNamesLeaderboardInfinity[7] = PlayerPrefs.GetString("infinity-leaderboard-pname-08", "Ray");
	        LoopHandler.playersNamesLeaderboardInfinity[8] = PlayerPrefs.GetString("infinity-leaderboard-pname-09", "Joey");
	        LoopHandler.playersNamesLeaderboardInfinity[9] = PlayerPrefs.GetString("infinity-leaderboard-pname-10", "Sato");
	        
	        LoopHandler.playersNamesLeaderboardPanic[0] = PlayerPrefs.GetString("panic-leaderboard-pname-01", "Kim");
	        LoopHandler.playersNamesLeaderboardPanic[1] = PlayerPrefs.GetString("panic-leaderboard-pname-02", "Bill");
	        LoopHandler.playersNamesLeaderboardPanic[2] = PlayerPrefs.GetString("panic-leaderboard-pname-03", "Tony");
	        LoopHandler.playersNamesLeaderboardPanic[3] = PlayerPrefs.GetString("panic-leaderboard-pname-04", "Penny");
	        LoopHandler.playersNamesLeaderboardPanic[4] = PlayerPrefs.GetString("panic-leaderboard-pname-05", "Ozzy");
	        LoopHandler.playersNamesLeaderboardPanic[5] = PlayerPrefs.GetString("panic-leaderboard-pname-06", "Bob");
	        LoopHandler.playersNamesLeaderboardPanic[6] = PlayerPrefs.GetString("panic-leaderboard-pname-07", "Jane");
	        LoopHandler.playersNamesLeaderboardPanic[7] = PlayerPrefs.GetString("panic-leaderboard-pname-08", "Vicky");
	        LoopHandler.playersNamesLeaderboardPanic[8] = PlayerPrefs.GetString("panic-leaderboard-pname-09", "Vita");
	        LoopHandler.playersNamesLeaderboardPanic[9] = PlayerPrefs.GetString("panic-leaderboard-pname-10", "Chen");

	        // Default times are written as minutes*60 plus seconds, so the first row is 10*60 + 25
	        // = 625. PostScore later stores (int)ScoreHandler.playTime in the same slots.
	        LoopHandler.playersTimesLeaderboardInfinity[0] = PlayerPrefs.GetInt("infinity-leaderboard-ptime-01", ((10*60) + (25)));
	        LoopHandler.playersTimesLeaderboardInfinity[1] = PlayerPrefs.GetInt("infinity-leaderboard-ptime-02", ((8*60) + (50)));
	        LoopHandler.playersTimesLeaderboardInfinity[2] = PlayerPrefs.GetInt("infinity-leaderboard-ptime-03", ((6*60) + (30)));
	        LoopHandler.playersTimesLeaderboardInfinity[3] = PlayerPrefs.GetInt("infinity-leaderboard-ptime-04", ((4*60) + (55)));
	        LoopHandler.playersTimesLeaderboardInfinity[4] = PlayerPrefs.GetInt("infinity-leaderboard-ptime-05", ((3*60) + (20)));
	        LoopHandler.playersTimesLeaderboardInfinity[5] = PlayerPrefs.GetInt("infinity-leaderboard-ptime-06", ((2*60) + (55)));
	        LoopHandler.playersTimesLeaderboardInfinity[6] = PlayerPrefs.GetInt("infinity-leaderboard-ptime-07", ((2*60) + (40)));
	        LoopHandler.playersTimesLeaderboardInfinity[7] = PlayerPrefs.GetInt("infinity-leaderboard-ptime-08", ((2*60) + (10)));
	        LoopHandler.playersTimesLeaderboardInfinity[8] = PlayerPrefs.GetInt("infinity-leaderboard-ptime-09", ((1*60) + (50)));
	        LoopHandler.playersTimesLeaderboardInfinity[9] = PlayerPrefs.GetInt("infinity-leaderboard-ptime-10", ((1*60) + (30)));

	        LoopHandler.playersTimesLeaderboardPanic[0] = PlayerPrefs.GetInt("panic-leaderboard-ptime-01", ((9*60) + (40)));
	        LoopHandler.playersTimesLeaderboardPanic[1] = PlayerPrefs.GetInt("panic-leaderboard-ptime-02", ((9*60) + (10)));
	        LoopHandler.playersTimesLeaderboardPanic[2] = PlayerPrefs.GetInt("panic-leaderboard-ptime-03", ((8*60) + (00)));
	        LoopHandler.playersTimesLeaderboardPanic[3] = PlayerPrefs.GetInt("panic-leaderboard-ptime-04", ((6*60) + (50)));
	        LoopHandler.playersTimesLeaderboardPanic[4] = PlayerPrefs.GetInt("panic-leaderboard-ptime-05", ((5*60) + (55)));
	        LoopHandler.playersTimesLeaderboardPanic[5] = PlayerPrefs.GetInt("panic-leaderboard-ptime-06", ((5*60) + (20)));
	        LoopHandler.playersTimesLeaderboardPanic[6] = PlayerPrefs.GetInt("panic-leaderboard-ptime-07", ((4*60) + (00)));
	        LoopHandler.playersTimesLeaderboardPanic[7] = PlayerPrefs.GetInt("panic-leaderboard-ptime-08", ((2*60) + (40)));
	        LoopHandler.playersTimesLeaderboardPanic[8] = PlayerPrefs.GetInt("panic-leaderboard-ptime-09", ((1*60) + (30)));
	        LoopHandler.playersTimesLeaderboardPanic[9] = PlayerPrefs.GetInt("panic-leaderboard-ptime-10", ((0*60) + (50)));

	        // Default scores fall from row 0 to row 9, from 22000 down to 1000, which is the
	        // descending order PostScore's insertion walk relies on.
	        LoopHandler.playersScoresLeaderboardArcade[0] = PlayerPrefs.GetInt("arcade-leaderboard-pscore-01", 22000);
	        LoopHandler.playersScoresLeaderboardArcade[1] = PlayerPrefs.GetInt("arcade-leaderboard-pscore-02", 17500);
	        LoopHandler.playersScoresLeaderboardArcade[2] = PlayerPrefs.GetInt("arcade-leaderboard-pscore-03", 12700);
	        LoopHandler.playersScoresLeaderboardArcade[3] = PlayerPrefs.GetInt("arcade-leaderboard-pscore-04", 9200);
	        LoopHandler.playersScoresLeaderboardArcade[4] = PlayerPrefs.GetInt("arcade-leaderboard-pscore-05", 7400);
	        LoopHandler.playersScoresLeaderboardArcade[5] = PlayerPrefs.GetInt("arcade-leaderboard-pscore-06", 5500);
	        LoopHandler.playersScoresLeaderboardArcade[6] = PlayerPrefs.GetInt("arcade-leaderboard-pscore-07", 4300);
	        LoopHandler.playersScoresLeaderboardArcade[7] = PlayerPrefs.GetInt("arcade-leaderboard-pscore-08", 3100);
	        LoopHandler.playersScoresLeaderboardArcade[8] = PlayerPrefs.GetInt("arcade-leaderboard-pscore-09", 2000);
	        LoopHandler.playersScoresLeaderboardArcade[9] = PlayerPrefs.GetInt("arcade-leaderboard-pscore-10", 1000);
	        
	        // Infinity defaults run from 19500 down to 500, also in descending order.
	        LoopHandler.playersScoresLeaderboardInfinity[0] = PlayerPrefs.GetInt("infinity-leaderboard-pscore-01", 19500);
	        LoopHandler.playersScoresLeaderboardInfinity[1] = PlayerPrefs.GetInt("infinity-leaderboard-pscore-02", 16500);
	        LoopHandler.playersScoresLeaderboardInfinity[2] = PlayerPrefs.GetInt("infinity-leaderboard-pscore-03", 12800);
	        LoopHandler.playersScoresLeaderboardInfinity[3] = PlayerPrefs.GetInt("infinity-leaderboard-pscore-04", 9200);
	        LoopHandler.playersScoresLeaderboardInfinity[4] = PlayerPrefs.GetInt("infinity-leaderboard-pscore-05", 7700);
	        LoopHandler.playersScoresLeaderboardInfinity[5] = PlayerPrefs.GetInt("infinity-leaderboard-pscore-06", 5100);
	        LoopHandler.playersScoresLeaderboardInfinity[6] = PlayerPrefs.GetInt("infinity-leaderboard-pscore-07", 3400);
	        LoopHandler.playersScoresLeaderboardInfinity[7] = PlayerPrefs.GetInt("infinity-leaderboard-pscore-08", 2100);
	        LoopHandler.playersScoresLeaderboardInfinity[8] = PlayerPrefs.GetInt("infinity-leaderboard-pscore-09", 1000);
	        LoopHandler.playersScoresLeaderboardInfinity[9] = PlayerPrefs.GetInt("infinity-leaderboard-pscore-10", 500);

	        // Panic defaults run from 5000 down to 100, also in descending order.
	        LoopHandler.playersScoresLeaderboardPanic[0] = PlayerPrefs.GetInt("panic-leaderboard-pscore-01", 5000);
	        LoopHandler.playersScoresLeaderboardPanic[1] = PlayerPrefs.GetInt("panic-leaderboard-pscore-02", 4600);
	        LoopHandler.playersScoresLeaderboardPanic[2] = PlayerPrefs.GetInt("panic-leaderboard-pscore-03", 3800);
	        LoopHandler.playersScoresLeaderboardPanic[3] = PlayerPrefs.GetInt("panic-leaderboard-pscore-04", 3200);
	        LoopHandler.playersScoresLeaderboardPanic[4] = PlayerPrefs.GetInt("panic-leaderboard-pscore-05", 2400);
	        LoopHandler.playersScoresLeaderboardPanic[5] = PlayerPrefs.GetInt("panic-leaderboard-pscore-06", 1900);
	        LoopHandler.playersScoresLeaderboardPanic[6] = PlayerPrefs.GetInt("panic-leaderboard-pscore-07", 1200);
	        LoopHandler.playersScoresLeaderboardPanic[7] = PlayerPrefs.GetInt("panic-leaderboard-pscore-08", 600);
	        LoopHandler.playersScoresLeaderboardPanic[8] = PlayerPrefs.GetInt("panic-leaderboard-pscore-09", 300);
	        LoopHandler.playersScoresLeaderboardPanic[9] = PlayerPrefs.GetInt("panic-leaderboard-pscore-10", 100);
		}
		else
		{
	        // Write path: every slot of all three boards is written, not only the board that
	        // changed, and all of it is flushed by PlayerPrefs.Save.
	        PlayerPrefs.SetString("arcade-leaderboard-pname-01", LoopHandler.playersNamesLeaderboardArcade[0]);
	        PlayerPrefs.SetString("arcade-leaderboard-pname-02", LoopHandler.playersNamesLeaderboardArcade[1]);
	        PlayerPrefs.SetString("arcade-leaderboard-pname-03", LoopHandler.playersNamesLeaderboardArcade[2]);
	        PlayerPrefs.SetString("arcade-leaderboard-pname-04", LoopHandler.playersNamesLeaderboardArcade[3]);
	        PlayerPrefs.SetString("arcade-leaderboard-pname-05", LoopHandler.playersNamesLeaderboardArcade[4]);
	        PlayerPrefs.SetString("arcade-leaderboard-pname-06", LoopHandler.playersNamesLeaderboardArcade[5]);
	        PlayerPrefs.SetString("arcade-leaderboard-pname-07", LoopHandler.playersNamesLeaderboardArcade[6]);
	        PlayerPrefs.SetString("arcade-leaderboard-pname-08", LoopHandler.playersNamesLeaderboardArcade[7]);
	        PlayerPrefs.SetString("arcade-leaderboard-pname-09", LoopHandler.playersNamesLeaderboardArcade[8]);
	        PlayerPrefs.SetString("arcade-leaderboard-pname-10", LoopHandler.playersNamesLeaderboardArcade[9]);
	        
	        PlayerPrefs.SetString("infinity-leaderboard-pname-01", LoopHandler.playersNamesLeaderboardInfinity[0]);
	        PlayerPrefs.SetString("infinity-leaderboard-pname-02", LoopHandler.playersNamesLeaderboardInfinity[1]);
	        PlayerPrefs.SetString("infinity-leaderboard-pname-03", LoopHandler.playersNamesLeaderboardInfinity[2]);
	        PlayerPrefs.SetString("infinity-leaderboard-pname-04", LoopHandler.playersNamesLeaderboardInfinity[3]);
	        PlayerPrefs.SetString("infinity-leaderboard-pname-05", LoopHandler.playersNamesLeaderboardInfinity[4]);
	        PlayerPrefs.SetString("infinity-leaderboard-pname-06", LoopHandler.playersNamesLeaderboardInfinity[5]);
	        PlayerPrefs.SetString("infinity-leaderboard-pname-07", LoopHandler.playersNamesLeaderboardInfinity[6]);
	        PlayerPrefs.SetString("infinity-leaderboard-pname-08", LoopHandler.playersNamesLeaderboardInfinity[7]);
	        PlayerPrefs.SetString("infinity-leaderboard-pname-09", LoopHandler.playersNamesLeaderboardInfinity[8]);
	        PlayerPrefs.SetString("infinity-leaderboard-pname-10", LoopHandler.playersNamesLeaderboardInfinity[9]);
	        
	        PlayerPrefs.SetString("panic-leaderboard-pname-01", LoopHandler.playersNamesLeaderboardPanic[0]);
	        PlayerPrefs.SetString("panic-leaderboard-pname-02", LoopHandler.playersNamesLeaderboardPanic[1]);
	        PlayerPrefs.SetString("panic-leaderboard-pname-03", LoopHandler.playersNamesLeaderboardPanic[2]);
	        PlayerPrefs.SetString("panic-leaderboard-pname-04", LoopHandler.playersNamesLeaderboardPanic[3]);
	        PlayerPrefs.SetString("panic-leaderboard-pname-05", LoopHandler.playersNamesLeaderboardPanic[4]);
	        PlayerPrefs.SetString("panic-leaderboard-pname-06", LoopHandler.playersNamesLeaderboardPanic[5]);
	        PlayerPrefs.SetString("panic-leaderboard-pname-07", LoopHandler.playersNamesLeaderboardPanic[6]);
	        PlayerPrefs.SetString("panic-leaderboard-pname-08", LoopHandler.playersNamesLeaderboardPanic[7]);
	        PlayerPrefs.SetString("panic-leaderboard-pname-09", LoopHandler.playersNamesLeaderboardPanic[8]);
	        PlayerPrefs.SetString("panic-leaderboard-pname-10", LoopHandler.playersNamesLeaderboardPanic[9]);
	        
	        PlayerPrefs.SetInt("infinity-leaderboard-ptime-01", LoopHandler.playersTimesLeaderboardInfinity[0]);
	        PlayerPrefs.SetInt("infinity-leaderboard-ptime-02", LoopHandler.playersTimesLeaderboardInfinity[1]);
	        PlayerPrefs.SetInt("infinity-leaderboard-ptime-03", LoopHandler.playersTimesLeaderboardInfinity[2]);
	        PlayerPrefs.SetInt("infinity-leaderboard-ptime-04", LoopHandler.playersTimesLeaderboardInfinity[3]);
	        PlayerPrefs.SetInt("infinity-leaderboard-ptime-05", LoopHandler.playersTimesLeaderboardInfinity[4]);
	        PlayerPrefs.SetInt("infinity-leaderboard-ptime-06", LoopHandler.playersTimesLeaderboardInfinity[5]);
	        PlayerPrefs.SetInt("infinity-leaderboard-ptime-07", LoopHandler.playersTimesLeaderboardInfinity[6]);
	        PlayerPrefs.SetInt("infinity-leaderboard-ptime-08", LoopHandler.playersTimesLeaderboardInfinity[7]);
	        PlayerPrefs.SetInt("infinity-leaderboard-ptime-09", LoopHandler.playersTimesLeaderboardInfinity[8]);
	        PlayerPrefs.SetInt("infinity-leaderboard-ptime-10", LoopHandler.playersTimesLeaderboardInfinity[9]);

	        PlayerPrefs.SetInt("panic-leaderboard-ptime-01", LoopHandler.playersTimesLeaderboardPanic[0]);
	        PlayerPrefs.SetInt("panic-leaderboard-ptime-02", LoopHandler.playersTimesLeaderboardPanic[1]);
	        PlayerPrefs.SetInt("panic-leaderboard-ptime-03", LoopHandler.playersTimesLeaderboardPanic[2]);
	        PlayerPrefs.SetInt("panic-leaderboard-ptime-04", LoopHandler.playersTimesLeaderboardPanic[3]);
	        PlayerPrefs.SetInt("panic-leaderboard-ptime-05", LoopHandler.playersTimesLeaderboardPanic[4]);
	        PlayerPrefs.SetInt("panic-leaderboard-ptime-06", LoopHandler.playersTimesLeaderboardPanic[5]);
	        PlayerPrefs.SetInt("panic-leaderboard-ptime-07", LoopHandler.playersTimesLeaderboardPanic[6]);
	        PlayerPrefs.SetInt("panic-leaderboard-ptime-08", LoopHandler.playersTimesLeaderboardPanic[7]);
	        PlayerPrefs.SetInt("panic-leaderboard-ptime-09", LoopHandler.playersTimesLeaderboardPanic[8]);
	        PlayerPrefs.SetInt("panic-leaderboard-ptime-10", LoopHandler.playersTimesLeaderboardPanic[9]);

	        PlayerPrefs.SetInt("arcade-leaderboard-pscore-01", LoopHandler.playersScoresLeaderboardArcade[0]);
	        PlayerPrefs.SetInt("arcade-leaderboard-pscore-02", LoopHandler.playersScoresLeaderboardArcade[1]);
	        PlayerPrefs.SetInt("arcade-leaderboard-pscore-03", LoopHandler.playersScoresLeaderboardArcade[2]);
	        PlayerPrefs.SetInt("arcade-leaderboard-pscore-04", LoopHandler.playersScoresLeaderboardArcade[3]);
	        PlayerPrefs.SetInt("arcade-leaderboard-pscore-05", LoopHandler.playersScoresLeaderboardArcade[4]);
	        PlayerPrefs.SetInt("arcade-leaderboard-pscore-06", LoopHandler.playersScoresLeaderboardArcade[5]);
	        PlayerPrefs.SetInt("arcade-leaderboard-pscore-07", LoopHandler.playersScoresLeaderboardArcade[6]);
	        PlayerPrefs.SetInt("arcade-leaderboard-pscore-08", LoopHandler.playersScoresLeaderboardArcade[7]);
	        PlayerPrefs.SetInt("arcade-leaderboard-pscore-09", LoopHandler.playersScoresLeaderboardArcade[8]);
	        PlayerPrefs.SetInt("arcade-leaderboard-pscore-10", LoopHandler.playersScoresLeaderboardArcade[9]);
	        
	        PlayerPrefs.SetInt("infinity-leaderboard-pscore-01", LoopHandler.playersScoresLeaderboardInfinity[0]);
	        PlayerPrefs.SetInt("infinity-leaderboard-pscore-02", LoopHandler.playersScoresLeaderboardInfinity[1]);
	        PlayerPrefs.SetInt("infinity-leaderboard-pscore-03", LoopHandler.playersScoresLeaderboardInfinity[2]);
	        PlayerPrefs.SetInt("infinity-leaderboard-pscore-04", LoopHandler.playersScoresLeaderboardInfinity[3]);
	        PlayerPrefs.SetInt("infinity-leaderboard-pscore-05", LoopHandler.playersScoresLeaderboardInfinity[4]);
	        PlayerPrefs.SetInt("infinity-leaderboard-pscore-06", LoopHandler.playersScoresLeaderboardInfinity[5]);
	        PlayerPrefs.SetInt("infinity-leaderboard-pscore-07", LoopHandler.playersScoresLeaderboardInfinity[6]);
	        PlayerPrefs.SetInt("infinity-leaderboard-pscore-08", LoopHandler.playersScoresLeaderboardInfinity[7]);
	        PlayerPrefs.SetInt("infinity-leaderboard-pscore-09", LoopHandler.playersScoresLeaderboardInfinity[8]);
	        PlayerPrefs.SetInt("infinity-leaderboard-pscore-10", LoopHandler.playersScoresLeaderboardInfinity[9]);

	        PlayerPrefs.SetInt("panic-leaderboard-pscore-01", LoopHandler.playersScoresLeaderboardPanic[0]);
	        PlayerPrefs.SetInt("panic-leaderboard-pscore-02", LoopHandler.playersScoresLeaderboardPanic[1]);
	        PlayerPrefs.SetInt("panic-leaderboard-pscore-03", LoopHandler.playersScoresLeaderboardPanic[2]);
	        PlayerPrefs.SetInt("panic-leaderboard-pscore-04", LoopHandler.playersScoresLeaderboardPanic[3]);
	        PlayerPrefs.SetInt("panic-leaderboard-pscore-05", LoopHandler.playersScoresLeaderboardPanic[4]);
	        PlayerPrefs.SetInt("panic-leaderboard-pscore-06", LoopHandler.playersScoresLeaderboardPanic[5]);
	        PlayerPrefs.SetInt("panic-leaderboard-pscore-07", LoopHandler.playersScoresLeaderboardPanic[6]);
	        PlayerPrefs.SetInt("panic-leaderboard-pscore-08", LoopHandler.playersScoresLeaderboardPanic[7]);
	        PlayerPrefs.SetInt("panic-leaderboard-pscore-09", LoopHandler.playersScoresLeaderboardPanic[8]);
	        PlayerPrefs.SetInt("panic-leaderboard-pscore-10", LoopHandler.playersScoresLeaderboardPanic[9]);

			// Writes the PlayerPrefs changes to storage now, including the playerIdentifier that
			// PostScore sets just before this call.
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Turns a fetched top ten into the mode's formatted data for PopulateLeaderboard: five strings
	/// a row (name, time, score, ID, then a _SKIP_NOW_ marker), so that ten rows make the 50
	/// strings of a page. The list ends at the first entry that is what ReceiveData reads past the
	/// end of a short list: a score that is not a number above 0, a time that is not a number, or
	/// the entry before less the first character of its name and score. That entry and the ones
	/// after it are markers only and show as blank rows. The fetch carries no IDs, so the ID is
	/// empty. The screen is told that new data is there.
	/// </summary>
	public static void ReplaceLeaderboardData(string[] names, string[] scores, string[] times, int mode)
	{
		// Five slots per name. scores and times are read with the same index, so they need at
		// least as many elements as names.
		string[] data = new string[names.Length * 5];
		// Once set, listEnded stays true, because the test below runs only while it is false, so
		// every row after the first end marker is blanked too.
		bool listEnded = false;
		int score;
		int time;
		for(int i=0;i<names.Length;i++)
		{
			// names[i-1].Length > 0 keeps Substring(1) from being called on an empty string.
			// scores[i-1] has already passed the positive-number test on the row before, so it has
			// at least one character. Example: names "abc" then "bc", with scores "1200" then
			// "200", end the list at the second row.
			if(!listEnded)
				listEnded = !int.TryParse(scores[i], out score) || score <= 0 || !int.TryParse(times[i], out time) ||
					(i > 0 && names[i-1].Length > 0 && names[i] == names[i-1].Substring(1) && scores[i] == scores[i-1].Substring(1));
			// A blank row is five markers in slots 5*i to 5*i+4, so row 2 fills data[10] to
			// data[14].
			if(listEnded)
			{
				for(int j=0;j<5;j++)
					data[i*5+j] = "_SKIP_NOW_";
			}
			else
			{
				// The parsed numbers are discarded, and the original strings are kept as they came
				// in.
				data[i*5] = names[i];
				data[i*5+1] = times[i];
				data[i*5+2] = scores[i];
				data[i*5+3] = string.Empty;
				data[i*5+4] = "_SKIP_NOW_";
			}
		}
		// A mode other than the three leaves every formatted array unchanged, though the update
		// flag below is still raised.
		if(mode == GAME_MODE_ARCADE)
			arcadeFormattedData = data;
		else if(mode == GAME_MODE_INFINITY)
			infinityFormattedData = data;
		else if(mode == GAME_MODE_PANIC)
			panicFormattedData = data;
		needUpdateLeaderboardData = 1;
	}

	/// <summary>
	/// Moves the forty achievement fields and achievementsPoints between memory and PlayerPrefs,
	/// keyed by field name. With false it reads, giving 0 (locked) for any missing key; with true
	/// it writes them all and saves. UpdateSocialGaming already writes each field as it unlocks, so
	/// the read path brings those unlocks back in the next session.
	/// </summary>
	public static void CreateDefaultAchievements(bool update)
	{
		if(!update)
		{
			INFINITY_WHITE_BELT = PlayerPrefs.GetInt("INFINITY_WHITE_BELT", 0);
			INFINITY_YELLOW_BELT = PlayerPrefs.GetInt("INFINITY_YELLOW_BELT", 0);
			INFINITY_ORANGE_BELT = PlayerPrefs.GetInt("INFINITY_ORANGE_BELT", 0);
			INFINITY_GREEN_BELT = PlayerPrefs.GetInt("INFINITY_GREEN_BELT", 0);
			INFINITY_BLUE_BELT = PlayerPrefs.GetInt("INFINITY_BLUE_BELT", 0);
			INFINITY_BROWN_BELT = PlayerPrefs.GetInt("INFINITY_BROWN_BELT", 0);
			INFINITY_BLACK_BELT = PlayerPrefs.GetInt("INFINITY_BLACK_BELT", 0);
			PANIC_10T = PlayerPrefs.GetInt("PANIC_10T", 0);
			PANIC_25T = PlayerPrefs.GetInt("PANIC_25T", 0);
			PANIC_50T = PlayerPrefs.GetInt("PANIC_50T", 0);
			PANIC_100T = PlayerPrefs.GetInt("PANIC_100T", 0);
			PANIC_150T = PlayerPrefs.GetInt("PANIC_150T", 0);
			PANIC_300T = PlayerPrefs.GetInt("PANIC_300T", 0);
			PANIC_500T = PlayerPrefs.GetInt("PANIC_500T", 0);
			ARCADE_W1_1_COMPLETE = PlayerPrefs.GetInt("ARCADE_W1_1_COMPLETE", 0);
			ARCADE_W1_2_COMPLETE = PlayerPrefs.GetInt("ARCADE_W1_2_COMPLETE", 0);
			ARCADE_W1_3_COMPLETE = PlayerPrefs.GetInt("ARCADE_W1_3_COMPLETE", 0);
			ARCADE_W1_BOSS_DEFEATED = PlayerPrefs.GetInt("ARCADE_W1_BOSS_DEFEATED", 0);
			ARCADE_W2_1_COMPLETE = PlayerPrefs.GetInt("ARCADE_W2_1_COMPLETE", 0);
			ARCADE_W2_2_COMPLETE = PlayerPrefs.GetInt("ARCADE_W2_2_COMPLETE", 0);
			ARCADE_W2_3_COMPLETE = PlayerPrefs.GetInt("ARCADE_W2_3_COMPLETE", 0);
			ARCADE_W2_BOSS_DEFEATED = PlayerPrefs.GetInt("ARCADE_W2_BOSS_DEFEATED", 0);
			ARCADE_W3_1_COMPLETE = PlayerPrefs.GetInt("ARCADE_W3_1_COMPLETE", 0);
			ARCADE_W3_2_COMPLETE = PlayerPrefs.GetInt("ARCADE_W3_2_COMPLETE", 0);
			ARCADE_W3_3_COMPLETE = PlayerPrefs.GetInt("ARCADE_W3_3_COMPLETE", 0);
			ARCADE_W3_BOSS_DEFEATED = PlayerPrefs.GetInt("ARCADE_W3_BOSS_DEFEATED", 0);
			ARCADE_W4_1_COMPLETE = PlayerPrefs.GetInt("ARCADE_W4_1_COMPLETE", 0);
			ARCADE_W4_2_COMPLETE = PlayerPrefs.GetInt("ARCADE_W4_2_COMPLETE", 0);
			ARCADE_W4_3_COMPLETE = PlayerPrefs.GetInt("ARCADE_W4_3_COMPLETE", 0);
			ARCADE_W4_BOSS_DEFEATED = PlayerPrefs.GetInt("ARCADE_W4_BOSS_DEFEATED", 0);
			HITS_COMBO_NOVICE = PlayerPrefs.GetInt("HITS_COMBO_NOVICE", 0);
			HITS_COMBO_ADVANCE = PlayerPrefs.GetInt("HITS_COMBO_ADVANCE", 0);
			HITS_COMBO_EXPERT = PlayerPrefs.GetInt("HITS_COMBO_EXPERT", 0);
			HITS_COMBO_MASTER = PlayerPrefs.GetInt("HITS_COMBO_MASTER", 0);
			HITS_COMBO_GOD = PlayerPrefs.GetInt("HITS_COMBO_GOD", 0);
			COMBO_MAKER_NOVICE = PlayerPrefs.GetInt("COMBO_MAKER_NOVICE", 0);
			COMBO_MAKER_ADVANCE = PlayerPrefs.GetInt("COMBO_MAKER_ADVANCE", 0);
			COMBO_MAKER_EXPERT = PlayerPrefs.GetInt("COMBO_MAKER_EXPERT", 0);
			COMBO_MAKER_MASTER = PlayerPrefs.GetInt("COMBO_MAKER_MASTER", 0);
			COMBO_MAKER_GOD = PlayerPrefs.GetInt("COMBO_MAKER_GOD", 0);

			// The total is read as stored and is not recomputed from the fields above.
			achievementsPoints = PlayerPrefs.GetInt("achievementsPoints", 0);
		}
		else
		{
			PlayerPrefs.SetInt("INFINITY_WHITE_BELT", INFINITY_WHITE_BELT);
			PlayerPrefs.SetInt("INFINITY_YELLOW_BELT", INFINITY_YELLOW_BELT);
			PlayerPrefs.SetInt("INFINITY_ORANGE_BELT", INFINITY_ORANGE_BELT);
			PlayerPrefs.SetInt("INFINITY_GREEN_BELT", INFINITY_GREEN_BELT);
			PlayerPrefs.SetInt("INFINITY_BLUE_BELT", INFINITY_BLUE_BELT);
			PlayerPrefs.SetInt("INFINITY_BROWN_BELT", INFINITY_BROWN_BELT);
			PlayerPrefs.SetInt("INFINITY_BLACK_BELT", INFINITY_BLACK_BELT);
			PlayerPrefs.SetInt("PANIC_10T", PANIC_10T);
			PlayerPrefs.SetInt("PANIC_25T", PANIC_25T);
			PlayerPrefs.SetInt("PANIC_50T", PANIC_50T);
			PlayerPrefs.SetInt("PANIC_100T", PANIC_100T);
			PlayerPrefs.SetInt("PANIC_150T", PANIC_150T);
			PlayerPrefs.SetInt("PANIC_300T", PANIC_300T);
			PlayerPrefs.SetInt("PANIC_500T", PANIC_500T);
			PlayerPrefs.SetInt("ARCADE_W1_1_COMPLETE", ARCADE_W1_1_COMPLETE);
			PlayerPrefs.SetInt("ARCADE_W1_2_COMPLETE", ARCADE_W1_2_COMPLETE);
			PlayerPrefs.SetInt("ARCADE_W1_3_COMPLETE", ARCADE_W1_3_COMPLETE);
			PlayerPrefs.SetInt("ARCADE_W1_BOSS_DEFEATED", ARCADE_W1_BOSS_DEFEATED);
			PlayerPrefs.SetInt("ARCADE_W2_1_COMPLETE", ARCADE_W2_1_COMPLETE);
			PlayerPrefs.SetInt("ARCADE_W2_2_COMPLETE", ARCADE_W2_2_COMPLETE);
			PlayerPrefs.SetInt("ARCADE_W2_3_COMPLETE", ARCADE_W2_3_COMPLETE);
			PlayerPrefs.SetInt("ARCADE_W2_BOSS_DEFEATED", ARCADE_W2_BOSS_DEFEATED);
			PlayerPrefs.SetInt("ARCADE_W3_1_COMPLETE", ARCADE_W3_1_COMPLETE);
			PlayerPrefs.SetInt("ARCADE_W3_2_COMPLETE", ARCADE_W3_2_COMPLETE);
			PlayerPrefs.SetInt("ARCADE_W3_3_COMPLETE", ARCADE_W3_3_COMPLETE);
			PlayerPrefs.SetInt("ARCADE_W3_BOSS_DEFEATED", ARCADE_W3_BOSS_DEFEATED);
			PlayerPrefs.SetInt("ARCADE_W4_1_COMPLETE", ARCADE_W4_1_COMPLETE);
			PlayerPrefs.SetInt("ARCADE_W4_2_COMPLETE", ARCADE_W4_2_COMPLETE);
			PlayerPrefs.SetInt("ARCADE_W4_3_COMPLETE", ARCADE_W4_3_COMPLETE);
			PlayerPrefs.SetInt("ARCADE_W4_BOSS_DEFEATED", ARCADE_W4_BOSS_DEFEATED);
			PlayerPrefs.SetInt("HITS_COMBO_NOVICE", HITS_COMBO_NOVICE);
			PlayerPrefs.SetInt("HITS_COMBO_ADVANCE", HITS_COMBO_ADVANCE);
			PlayerPrefs.SetInt("HITS_COMBO_EXPERT", HITS_COMBO_EXPERT);
			PlayerPrefs.SetInt("HITS_COMBO_MASTER", HITS_COMBO_MASTER);
			PlayerPrefs.SetInt("HITS_COMBO_GOD", HITS_COMBO_GOD);
			PlayerPrefs.SetInt("COMBO_MAKER_NOVICE", COMBO_MAKER_NOVICE);
			PlayerPrefs.SetInt("COMBO_MAKER_ADVANCE", COMBO_MAKER_ADVANCE);
			PlayerPrefs.SetInt("COMBO_MAKER_EXPERT", COMBO_MAKER_EXPERT);
			PlayerPrefs.SetInt("COMBO_MAKER_MASTER", COMBO_MAKER_MASTER);
			PlayerPrefs.SetInt("COMBO_MAKER_GOD", COMBO_MAKER_GOD);

			PlayerPrefs.SetInt("achievementsPoints", achievementsPoints);

			// This call and the one in CreateDefaultPlayersForLeaderboards are the class's only
			// two Save calls, and either one flushes the achievement values that
			// UpdateSocialGaming has set.
			PlayerPrefs.Save();
		}
	}
}
