/*
 * Drives the arcade world-map indicator: a player marker and a flare are placed beside a
 * checkpoint button, the marker slides right toward a target button, and checkpoint buttons pulse
 * their alpha. SetPlayerIndicatorPos turns InGameHandler.arcadeLatestCheckPoint or
 * arcadeStartLevel into indicatorStartPos, indicatorEndPos, selectedWorld and selectedStage.
 * UpdatePlayerIndicatorPos reads those fields each frame, moves the marker and calls
 * UpdateArcadeModeScore on the frame it arrives. UpdateCheckPointStageAnim is separate and only
 * advances angleRot3 and button colours. A call with defaultPos true sets indicatorEndPos, which a
 * later call with defaultPos false uses as its starting point.
 */
using UnityEngine;

public partial class LoopHandler : MonoBehaviour
{
	
	/// <summary>
	/// With defaultPos true the marker and flare snap beside the button for arcadeLatestCheckPoint,
	/// and start equals end so nothing slides. With defaultPos false a slide is prepared from the
	/// previous end toward the button for arcadeStartLevel, and setPos decides whether the marker
	/// is moved to the new start now or left where it is.
	/// </summary>
	void  SetPlayerIndicatorPos ( bool defaultPos ,   bool setPos  ){
		// Both indicator objects are switched on at every call, whichever branch follows, so a
		// flare hidden during an earlier slide becomes visible again here.
		if ( ! ePlayerIndicatorRenderer.gameObject.activeSelf )
			ePlayerIndicatorRenderer.gameObject.SetActive ( true );
		if ( ! eFlareIndicatorTransform.gameObject.activeSelf )
			eFlareIndicatorTransform.gameObject.SetActive ( true );
		if ( defaultPos ){
			// Checkpoint values map to buttons in groups of four per world: 1, 7, 11, 14 are world
			// 1; 15, 21, 25, 28 world 2; 29, 35, 39, 42 world 3; 43, 49, 53, 56 world 4. Within a
			// group they are stages 1 to 4, so 21 gives world 2, stage 2.
			if ( InGameHandler .arcadeLatestCheckPoint  ==  1 ){
				indicatorStartPos = ( ( Transform )( buttonArcadeWorld01CPoint01Renderer .GetComponent ( typeof ( Transform ) ) ) ).position ;
				selectedWorld = 1 ;
				selectedStage = 1 ;
			}
			else {
				if ( InGameHandler .arcadeLatestCheckPoint  ==  7 ){
					indicatorStartPos = ( ( Transform )( buttonArcadeWorld01CPoint02Renderer .GetComponent ( typeof ( Transform ) ) ) ).position ;
					selectedWorld = 1 ;
					selectedStage = 2 ;
				}
				else {
					if ( InGameHandler .arcadeLatestCheckPoint  ==  11 ){
						indicatorStartPos = ( ( Transform )( buttonArcadeWorld01CPoint03Renderer .GetComponent ( typeof ( Transform ) ) ) ).position ;
						selectedWorld = 1 ;
						selectedStage = 3 ;
					}
					else {
						if ( InGameHandler .arcadeLatestCheckPoint  ==  14 ){
							indicatorStartPos = ( ( Transform )( buttonArcadeWorld01CPoint04Renderer .GetComponent ( typeof ( Transform ) ) ) ).position ;
							selectedWorld = 1 ;
							selectedStage = 4 ;
						}
						else {
							if ( InGameHandler .arcadeLatestCheckPoint  ==  15 ){
								indicatorStartPos = ( ( Transform )( buttonArcadeWorld02CPoint01Renderer .GetComponent ( typeof ( Transform ) ) ) ).position ;
								selectedWorld = 2 ;
								selectedStage = 1 ;
							}
							else {
								if ( InGameHandler .arcadeLatestCheckPoint  ==  21 ){
									indicatorStartPos = ( ( Transform )( buttonArcadeWorld02CPoint02Renderer .GetComponent ( typeof ( Transform ) ) ) ).position ;
									selectedWorld = 2 ;
									selectedStage = 2 ;
								}
								else {
									if ( InGameHandler .arcadeLatestCheckPoint  ==  25 ){
										indicatorStartPos = ( ( Transform )( buttonArcadeWorld02CPoint03Renderer .GetComponent ( typeof ( Transform ) ) ) ).position ;
										selectedWorld = 2 ;
										selectedStage = 3 ;
									}
									else {
										if ( InGameHandler .arcadeLatestCheckPoint  ==  28 ){
											indicatorStartPos = ( ( Transform )( buttonArcadeWorld02CPoint04Renderer .GetComponent ( typeof ( Transform ) ) ) ).position ;
											selectedWorld = 2 ;
											selectedStage = 4 ;
										}
										else {
											if ( InGameHandler .arcadeLatestCheckPoint  ==  29 ){
												indicatorStartPos = ( ( Transform )( buttonArcadeWorld03CPoint01Renderer .GetComponent ( typeof ( Transform ) ) ) ).position ;
												selectedWorld = 3 ;
												selectedStage = 1 ;
											}
											else {
												if ( InGameHandler .arcadeLatestCheckPoint  ==  35 ){
													indicatorStartPos = ( ( Transform )( buttonArcadeWorld03CPoint02Renderer .GetComponent ( typeof ( Transform ) ) ) ).position ;
													selectedWorld = 3 ;
													selectedStage = 2 ;
												}
												else {
													if ( InGameHandler .arcadeLatestCheckPoint  ==  39 ){
														indicatorStartPos = ( ( Transform )( buttonArcadeWorld03CPoint03Renderer .GetComponent ( typeof ( Transform ) ) ) ).position ;
														selectedWorld = 3 ;
														selectedStage = 3 ;
													}
													else {
														if ( InGameHandler .arcadeLatestCheckPoint  ==  42 ){
															indicatorStartPos = ( ( Transform )( buttonArcadeWorld03CPoint04Renderer .GetComponent ( typeof ( Transform ) ) ) ).position ;
															selectedWorld = 3 ;
															selectedStage = 4 ;
														}
														else {
															if ( InGameHandler .arcadeLatestCheckPoint  ==  43 ){
																indicatorStartPos = ( ( Transform )( buttonArcadeWorld04CPoint01Renderer .GetComponent ( typeof ( Transform ) ) ) ).position ;
																selectedWorld = 4 ;
																selectedStage = 1 ;
															}
															else {
																if ( InGameHandler .arcadeLatestCheckPoint  ==  49 ){
																	indicatorStartPos = ( ( Transform )( buttonArcadeWorld04CPoint02Renderer .GetComponent ( typeof ( Transform ) ) ) ).position ;
																	selectedWorld = 4 ;
																	selectedStage = 2 ;
																}
																else {
																	if ( InGameHandler .arcadeLatestCheckPoint  ==  53 ){
																		indicatorStartPos = ( ( Transform )( buttonArcadeWorld04CPoint03Renderer .GetComponent ( typeof ( Transform ) ) ) ).position ;
																		selectedWorld = 4 ;
																		selectedStage = 3 ;
																	}
																	else {
																		// The chain ends here with no final else, so a
																		// checkpoint value outside the sixteen listed leaves
																		// indicatorStartPos, selectedWorld and selectedStage
																		// with whatever they held before.
																		if ( InGameHandler .arcadeLatestCheckPoint  ==  56 ){
																			indicatorStartPos = ( ( Transform )( buttonArcadeWorld04CPoint04Renderer .GetComponent ( typeof ( Transform ) ) ) ).position ;
																			selectedWorld = 4 ;
																			selectedStage = 4 ;
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			// Making end equal to start means UpdatePlayerIndicatorPos finds the marker already at
			// end plus the 0.4 offset and returns at once, so no slide happens and
			// UpdateArcadeModeScore is not called.
			indicatorEndPos = indicatorStartPos ;
			( ( Transform )( ePlayerIndicatorRenderer .GetComponent ( typeof ( Transform ) ) ) ).position = indicatorStartPos + new Vector3 ( .4f , ( float )( 0 ), ( float )( 0 ) ) ;
			eFlareIndicatorTransform.position = indicatorStartPos + new Vector3 ( .4f , ( float )( 0 ), ( float )( 0 ) ) ;
		}
		else {
			// The new start is taken from the previous end plus the 0.4 offset, which is where the
			// marker rests after the last slide or snap.
			indicatorStartPos = indicatorEndPos + new Vector3 ( .4f , ( float )( 0 ), ( float )( 0 ) ) ;
			// The same sixteen values as above are matched against arcadeStartLevel. Only
			// selectedStage is set in this chain; selectedWorld is settled by the block further
			// down.
			if ( InGameHandler .arcadeStartLevel  ==  1 ){
				indicatorEndPos = ( ( Transform )( buttonArcadeWorld01CPoint01Renderer .GetComponent ( typeof ( Transform ) ) ) ).position ;
				// The flare becomes a child of the target button's transform, so from now on it
				// moves with that button. Its world position is still set directly later, both
				// here and in UpdatePlayerIndicatorPos.
				eFlareIndicatorTransform.parent = ( Transform )( buttonArcadeWorld01CPoint01Renderer .GetComponent ( typeof ( Transform ) ) ) ;
				selectedStage = 1 ;
			}
			else {
				if ( InGameHandler .arcadeStartLevel  ==  7 ){
					indicatorEndPos = ( ( Transform )( buttonArcadeWorld01CPoint02Renderer .GetComponent ( typeof ( Transform ) ) ) ).position ;
					eFlareIndicatorTransform.parent = ( Transform )( buttonArcadeWorld01CPoint02Renderer .GetComponent ( typeof ( Transform ) ) ) ;
					selectedStage = 2 ;
				}
				else {
					if ( InGameHandler .arcadeStartLevel  ==  11 ){
						indicatorEndPos = ( ( Transform )( buttonArcadeWorld01CPoint03Renderer .GetComponent ( typeof ( Transform ) ) ) ).position ;
						eFlareIndicatorTransform.parent = ( Transform )( buttonArcadeWorld01CPoint03Renderer .GetComponent ( typeof ( Transform ) ) ) ;
						selectedStage = 3 ;
					}
					else {
						if ( InGameHandler .arcadeStartLevel  ==  14 ){
							indicatorEndPos = ( ( Transform )( buttonArcadeWorld01CPoint04Renderer .GetComponent ( typeof ( Transform ) ) ) ).position ;
							eFlareIndicatorTransform.parent = ( Transform )( buttonArcadeWorld01CPoint04Renderer .GetComponent ( typeof ( Transform ) ) ) ;
							selectedStage = 4 ;
						}
						else {
							if ( InGameHandler .arcadeStartLevel  ==  15 ){
								indicatorEndPos = ( ( Transform )( buttonArcadeWorld02CPoint01Renderer .GetComponent ( typeof ( Transform ) ) ) ).position ;
								eFlareIndicatorTransform.parent = ( Transform )( buttonArcadeWorld02CPoint01Renderer .GetComponent ( typeof ( Transform ) ) ) ;
								selectedStage = 1 ;
							}
							else {
								if ( InGameHandler .arcadeStartLevel  ==  21 ){
									indicatorEndPos = ( ( Transform )( buttonArcadeWorld02CPoint02Renderer .GetComponent ( typeof ( Transform ) ) ) ).position ;
									eFlareIndicatorTransform.parent = ( Transform )( buttonArcadeWorld02CPoint02Renderer .GetComponent ( typeof ( Transform ) ) ) ;
									selectedStage = 2 ;
								}
								else {
									if ( InGameHandler .arcadeStartLevel  ==  25 ){
										indicatorEndPos = ( ( Transform )( buttonArcadeWorld02CPoint03Renderer .GetComponent ( typeof ( Transform ) ) ) ).position ;
										eFlareIndicatorTransform.parent = ( Transform )( buttonArcadeWorld02CPoint03Renderer .GetComponent ( typeof ( Transform ) ) ) ;
										selectedStage = 3 ;
									}
									else {
										if ( InGameHandler .arcadeStartLevel  ==  28 ){
											indicatorEndPos = ( ( Transform )( buttonArcadeWorld02CPoint04Renderer .GetComponent ( typeof ( Transform ) ) ) ).position ;
											eFlareIndicatorTransform.parent = ( Transform )( buttonArcadeWorld02CPoint04Renderer .GetComponent ( typeof ( Transform ) ) ) ;
											selectedStage = 4 ;
										}
										else {
											if ( InGameHandler .arcadeStartLevel  ==  29 ){
												indicatorEndPos = ( ( Transform )( buttonArcadeWorld03CPoint01Renderer .GetComponent ( typeof ( Transform ) ) ) ).position ;
												eFlareIndicatorTransform.parent = ( Transform )( buttonArcadeWorld03CPoint01Renderer .GetComponent ( typeof ( Transform ) ) ) ;
												selectedStage = 1 ;
											}
											else {
												if ( InGameHandler .arcadeStartLevel  ==  35 ){
													indicatorEndPos = ( ( Transform )( buttonArcadeWorld03CPoint02Renderer .GetComponent ( typeof ( Transform ) ) ) ).position ;
													eFlareIndicatorTransform.parent = ( Transform )( buttonArcadeWorld03CPoint02Renderer .GetComponent ( typeof ( Transform ) ) ) ;
													selectedStage = 2 ;
												}
												else {
													if ( InGameHandler .arcadeStartLevel  ==  39 ){
														indicatorEndPos = ( ( Transform )( buttonArcadeWorld03CPoint03Renderer .GetComponent ( typeof ( Transform ) ) ) ).position ;
														eFlareIndicatorTransform.parent = ( Transform )( buttonArcadeWorld03CPoint03Renderer .GetComponent ( typeof ( Transform ) ) ) ;
														selectedStage = 3 ;
													}
													else {
														if ( InGameHandler .arcadeStartLevel  ==  42 ){
															indicatorEndPos = ( ( Transform )( buttonArcadeWorld03CPoint04Renderer .GetComponent ( typeof ( Transform ) ) ) ).position ;
															eFlareIndicatorTransform.parent = ( Transform )( buttonArcadeWorld03CPoint04Renderer .GetComponent ( typeof ( Transform ) ) ) ;
															selectedStage = 4 ;
														}
														else {
															if ( InGameHandler .arcadeStartLevel  ==  43 ){
																indicatorEndPos = ( ( Transform )( buttonArcadeWorld04CPoint01Renderer .GetComponent ( typeof ( Transform ) ) ) ).position ;
																eFlareIndicatorTransform.parent = ( Transform )( buttonArcadeWorld04CPoint01Renderer .GetComponent ( typeof ( Transform ) ) ) ;
																selectedStage = 1 ;
															}
															else {
																if ( InGameHandler .arcadeStartLevel  ==  49 ){
																	indicatorEndPos = ( ( Transform )( buttonArcadeWorld04CPoint02Renderer .GetComponent ( typeof ( Transform ) ) ) ).position ;
																	eFlareIndicatorTransform.parent = ( Transform )( buttonArcadeWorld04CPoint02Renderer .GetComponent ( typeof ( Transform ) ) ) ;
																	selectedStage = 2 ;
																}
																else {
																	if ( InGameHandler .arcadeStartLevel  ==  53 ){
																		indicatorEndPos = ( ( Transform )( buttonArcadeWorld04CPoint03Renderer .GetComponent ( typeof ( Transform ) ) ) ).position ;
																		eFlareIndicatorTransform.parent = ( Transform )( buttonArcadeWorld04CPoint03Renderer .GetComponent ( typeof ( Transform ) ) ) ;
																		selectedStage = 3 ;
																	}
																	else {
																		// As with the default branch, an unlisted
																		// arcadeStartLevel changes neither indicatorEndPos,
																		// the flare's parent nor selectedStage.
																		if ( InGameHandler .arcadeStartLevel  ==  56 ){
																			indicatorEndPos = ( ( Transform )( buttonArcadeWorld04CPoint04Renderer .GetComponent ( typeof ( Transform ) ) ) ).position ;
																			eFlareIndicatorTransform.parent = ( Transform )( buttonArcadeWorld04CPoint04Renderer .GetComponent ( typeof ( Transform ) ) ) ;
																			selectedStage = 4 ;
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			// When the target lies in a different world than selectedWorld, the start is moved to
			// that world's first checkpoint button. For example, selectedWorld 1 and
			// arcadeStartLevel 25 give a start at world 2's first button, selectedWorld 2 and an
			// end at world 2's third button, so the slide runs only within world 2.
			if ( InGameHandler .arcadeStartLevel  ==  1 ||  InGameHandler .arcadeStartLevel  ==  7 ||  InGameHandler .arcadeStartLevel  ==  11 ||  InGameHandler .arcadeStartLevel  ==  14 ){
				// If the target is in the current world, the start from the previous end is kept
				// and selectedWorld is left unchanged.
				if ( selectedWorld  !=  1 ){
					indicatorStartPos = ( ( Transform )( buttonArcadeWorld01CPoint01Renderer .GetComponent ( typeof ( Transform ) ) ) ).position ;
					selectedWorld = 1 ;
				}
			}
			else {
				if ( InGameHandler .arcadeStartLevel  ==  15 ||  InGameHandler .arcadeStartLevel  ==  21 ||  InGameHandler .arcadeStartLevel  ==  25 ||  InGameHandler .arcadeStartLevel  ==  28 ){
					if ( selectedWorld  !=  2 ){
						indicatorStartPos = ( ( Transform )( buttonArcadeWorld02CPoint01Renderer .GetComponent ( typeof ( Transform ) ) ) ).position ;
						selectedWorld = 2 ;
					}
				}
				else {
					if ( InGameHandler .arcadeStartLevel  ==  29 ||  InGameHandler .arcadeStartLevel  ==  35 ||  InGameHandler .arcadeStartLevel  ==  39 ||  InGameHandler .arcadeStartLevel  ==  42 ){
						if ( selectedWorld  !=  3 ){
							indicatorStartPos = ( ( Transform )( buttonArcadeWorld03CPoint01Renderer .GetComponent ( typeof ( Transform ) ) ) ).position ;
							selectedWorld = 3 ;
						}
					}
					else {
						if ( InGameHandler .arcadeStartLevel  ==  43 ||  InGameHandler .arcadeStartLevel  ==  49 ||  InGameHandler .arcadeStartLevel  ==  53 ||  InGameHandler .arcadeStartLevel  ==  56 ){
							if ( selectedWorld  !=  4 ){
								indicatorStartPos = ( ( Transform )( buttonArcadeWorld04CPoint01Renderer .GetComponent ( typeof ( Transform ) ) ) ).position ;
								selectedWorld = 4 ;
							}
						}
					}
				}
			}
			// When setPos is false the marker is not moved here, so the next
			// UpdatePlayerIndicatorPos frames slide it from wherever it currently stands.
			if ( setPos ){
				( ( Transform )( ePlayerIndicatorRenderer .GetComponent ( typeof ( Transform ) ) ) ).position = indicatorStartPos + new Vector3 ( .4f , ( float )( 0 ), ( float )( 0 ) ) ;
				eFlareIndicatorTransform.position = indicatorStartPos + new Vector3 ( .4f , ( float )( 0 ), ( float )( 0 ) ) ;
			}
		}
	}
	
	/// <summary>
	/// Runs once per frame. The flare spins continuously at 15 degrees per second about z. The
	/// marker moves only along x, at 40 units per second, toward the end position plus 0.4. It
	/// keeps its own y and z until arrival, when the full end vector is copied in.
	/// </summary>
	void  UpdatePlayerIndicatorPos (){
		eFlareIndicatorTransform.Rotate ( ( float )( 0 ), ( float )( 0 ), Time .deltaTime  *  15 ) ;
		Vector3  pos = ( ( Transform )( ePlayerIndicatorRenderer .GetComponent ( typeof ( Transform ) ) ) ).position ;
		// Unity's Vector3 equality allows a small tolerance. After arrival the marker sits at
		// exactly this value, so every later frame stops here and UpdateArcadeModeScore runs only
		// once per slide.
		if ( ( ( Transform )( ePlayerIndicatorRenderer .GetComponent ( typeof ( Transform ) ) ) ).position  ==  indicatorEndPos + new Vector3 ( .4f , ( float )( 0 ), ( float )( 0 ) ) )
			return;
		// The marker is still left of the target, so it takes a step. For example, pos.x 2.0,
		// indicatorEndPos.x 3.0 and deltaTime 0.02 give a step of 0.8 to 2.8, which is below 3.4,
		// so it keeps moving. The next frame reaches 3.6 and snaps.
		if ( ! ( pos.x >= indicatorEndPos.x + .4f ) ){
			pos.x = pos.x + Time .deltaTime  *  40 ;
			// The flare stays hidden for every frame the marker is still short of the target.
			if ( ! ( pos.x >= indicatorEndPos.x + .4f ) ){
				if ( eFlareIndicatorTransform.gameObject.activeSelf )
					eFlareIndicatorTransform.gameObject.SetActive ( false );
			}
			else {
				// Overshoot is discarded: the marker is placed exactly at end plus offset, which
				// also matches y and z so the early-return test passes next frame.
				pos = indicatorEndPos + new Vector3 ( .4f , ( float )( 0 ), ( float )( 0 ) ) ;
				eFlareIndicatorTransform.gameObject.SetActive ( true );
				eFlareIndicatorTransform.position = indicatorEndPos + new Vector3 ( .4f , ( float )( 0 ), ( float )( 0 ) ) ;
				// The flare is shown at the target and the score update is triggered on the single
				// frame the marker arrives.
				UpdateArcadeModeScore ( false , true );
			}
		}
		else {
			// The marker is already at or right of the target x, for example when the target lies
			// to its left. It jumps there in one frame instead of moving left, and the flare and
			// score update follow as on a normal arrival.
			pos = indicatorEndPos + new Vector3 ( .4f , ( float )( 0 ), ( float )( 0 ) ) ;
			eFlareIndicatorTransform.gameObject.SetActive ( true );
			eFlareIndicatorTransform.position = indicatorEndPos + new Vector3 ( .4f , ( float )( 0 ), ( float )( 0 ) ) ;
			UpdateArcadeModeScore ( false , true );
		}
		( ( Transform )( ePlayerIndicatorRenderer .GetComponent ( typeof ( Transform ) ) ) ).position = pos ;
	}
	
	/// <summary>
	/// Pulses the alpha of checkpoint buttons. angleRot3 counts seconds and wraps back by 2π.
	/// Because it is multiplied by 5, the wave has a period of about 1.26 seconds. Subtracting 2π
	/// shifts 5 times the angle by 10π, a whole number of sine cycles, so the wrap causes no
	/// visible jump.
	/// </summary>
	void  UpdateCheckPointStageAnim (){
		angleRot3 = angleRot3 + Time .deltaTime ;
		// The wrap keeps angleRot3 in the range 0 to 2π so it never grows without bound during a
		// long session.
		if ( ! ( angleRot3 < ( float )( 2 )  *  Mathf .PI ) )
			angleRot3 = angleRot3 - ( float )( 2 )  *  Mathf .PI ;
		// A button pulses only if it shows the blue stage sprite or is the latest checkpoint.
		// Every other button is left untouched and keeps whatever alpha it already had.
		if ( buttonArcadeWorld01CPoint01Renderer.sprite  ==  eStageBlueSprite  ||  InGameHandler .arcadeLatestCheckPoint  ==  1 ){
			// Alpha ranges from 0.5 to 2.5, since sine lies between -1 and 1 and is shifted up by
			// 1.5.
			float  alpha1 = 1.5f + Mathf .Sin ( angleRot3  *  5 ) ;
			Color  cColor1 = buttonArcadeWorld01CPoint01Renderer .color ;
			cColor1.a = alpha1 ;
			buttonArcadeWorld01CPoint01Renderer.color = cColor1 ;
		}
		if ( buttonArcadeWorld01CPoint02Renderer.sprite  ==  eStageBlueSprite  ||  InGameHandler .arcadeLatestCheckPoint  ==  7 ){
			// The phase lags by 1, 2 and 3 radians for stages 2, 3 and 4. The four buttons of a
			// world therefore peak one after another, about 0.2 seconds apart, giving a travelling
			// wave along the row.
			float  alpha2 = 1.5f + Mathf .Sin ( angleRot3  *  5 - 1 ) ;
			Color  cColor2 = buttonArcadeWorld01CPoint02Renderer .color ;
			cColor2.a = alpha2 ;
			buttonArcadeWorld01CPoint02Renderer.color = cColor2 ;
		}
		if ( buttonArcadeWorld01CPoint03Renderer.sprite  ==  eStageBlueSprite  ||  InGameHandler .arcadeLatestCheckPoint  ==  11 ){
			float  alpha3 = 1.5f + Mathf .Sin ( angleRot3  *  5 - 2 ) ;
			Color  cColor3 = buttonArcadeWorld01CPoint03Renderer .color ;
			cColor3.a = alpha3 ;
			buttonArcadeWorld01CPoint03Renderer.color = cColor3 ;
		}
		// Stage 4 of each world is compared against the boss blue sprite instead of the ordinary
		// blue one.
		if ( buttonArcadeWorld01CPoint04Renderer.sprite  ==  eStageBossBlueSprite  ||  InGameHandler .arcadeLatestCheckPoint  ==  14 ){
			float  alpha4 = 1.5f + Mathf .Sin ( angleRot3  *  5 - 3 ) ;
			Color  cColor4 = buttonArcadeWorld01CPoint04Renderer .color ;
			cColor4.a = alpha4 ;
			buttonArcadeWorld01CPoint04Renderer.color = cColor4 ;
		}
		// World 2 restarts the phase pattern at 0, so all four worlds pulse in step with each
		// other, stage by stage.
		if ( buttonArcadeWorld02CPoint01Renderer.sprite  ==  eStageBlueSprite  ||  InGameHandler .arcadeLatestCheckPoint  ==  15 ){
			float  alpha5 = 1.5f + Mathf .Sin ( angleRot3  *  5 ) ;
			Color  cColor5 = buttonArcadeWorld02CPoint01Renderer .color ;
			cColor5.a = alpha5 ;
			buttonArcadeWorld02CPoint01Renderer.color = cColor5 ;
		}
		if ( buttonArcadeWorld02CPoint02Renderer.sprite  ==  eStageBlueSprite  ||  InGameHandler .arcadeLatestCheckPoint  ==  21 ){
			float  alpha6 = 1.5f + Mathf .Sin ( angleRot3  *  5 - 1 ) ;
			Color  cColor6 = buttonArcadeWorld02CPoint02Renderer .color ;
			cColor6.a = alpha6 ;
			buttonArcadeWorld02CPoint02Renderer.color = cColor6 ;
		}
		if ( buttonArcadeWorld02CPoint03Renderer.sprite  ==  eStageBlueSprite  ||  InGameHandler .arcadeLatestCheckPoint  ==  25 ){
			float  alpha7 = 1.5f + Mathf .Sin ( angleRot3  *  5 - 2 ) ;
			Color  cColor7 = buttonArcadeWorld02CPoint03Renderer .color ;
			cColor7.a = alpha7 ;
			buttonArcadeWorld02CPoint03Renderer.color = cColor7 ;
		}
		// World 2's stage 4 uses the boss blue sprite and the 3-radian lag, exactly as in world 1.
		if ( buttonArcadeWorld02CPoint04Renderer.sprite  ==  eStageBossBlueSprite  ||  InGameHandler .arcadeLatestCheckPoint  ==  28 ){
			float  alpha8 = 1.5f + Mathf .Sin ( angleRot3  *  5 - 3 ) ;
			Color  cColor8 = buttonArcadeWorld02CPoint04Renderer .color ;
			cColor8.a = alpha8 ;
			buttonArcadeWorld02CPoint04Renderer.color = cColor8 ;
		}
		// World 3 uses the same pattern: phase 0 for its first button and the ordinary blue sprite
		// test.
		if ( buttonArcadeWorld03CPoint01Renderer.sprite  ==  eStageBlueSprite  ||  InGameHandler .arcadeLatestCheckPoint  ==  29 ){
			float  alpha9 = 1.5f + Mathf .Sin ( angleRot3  *  5 ) ;
			Color  cColor9 = buttonArcadeWorld03CPoint01Renderer .color ;
			cColor9.a = alpha9 ;
			buttonArcadeWorld03CPoint01Renderer.color = cColor9 ;
		}
		if ( buttonArcadeWorld03CPoint02Renderer.sprite  ==  eStageBlueSprite  ||  InGameHandler .arcadeLatestCheckPoint  ==  35 ){
			float  alpha10 = 1.5f + Mathf .Sin ( angleRot3  *  5 - 1 ) ;
			Color  cColor10 = buttonArcadeWorld03CPoint02Renderer .color ;
			cColor10.a = alpha10 ;
			buttonArcadeWorld03CPoint02Renderer.color = cColor10 ;
		}
		if ( buttonArcadeWorld03CPoint03Renderer.sprite  ==  eStageBlueSprite  ||  InGameHandler .arcadeLatestCheckPoint  ==  39 ){
			float  alpha11 = 1.5f + Mathf .Sin ( angleRot3  *  5 - 2 ) ;
			Color  cColor11 = buttonArcadeWorld03CPoint03Renderer .color ;
			cColor11.a = alpha11 ;
			buttonArcadeWorld03CPoint03Renderer.color = cColor11 ;
		}
		if ( buttonArcadeWorld03CPoint04Renderer.sprite  ==  eStageBossBlueSprite  ||  InGameHandler .arcadeLatestCheckPoint  ==  42 ){
			float  alpha12 = 1.5f + Mathf .Sin ( angleRot3  *  5 - 3 ) ;
			Color  cColor12 = buttonArcadeWorld03CPoint04Renderer .color ;
			cColor12.a = alpha12 ;
			buttonArcadeWorld03CPoint04Renderer.color = cColor12 ;
		}
		// World 4 follows the same pattern; its buttons light up alongside the matching stages in
		// the other worlds.
		if ( buttonArcadeWorld04CPoint01Renderer.sprite  ==  eStageBlueSprite  ||  InGameHandler .arcadeLatestCheckPoint  ==  43 ){
			float  alpha13 = 1.5f + Mathf .Sin ( angleRot3  *  5 ) ;
			Color  cColor13 = buttonArcadeWorld04CPoint01Renderer .color ;
			cColor13.a = alpha13 ;
			buttonArcadeWorld04CPoint01Renderer.color = cColor13 ;
		}
		if ( buttonArcadeWorld04CPoint02Renderer.sprite  ==  eStageBlueSprite  ||  InGameHandler .arcadeLatestCheckPoint  ==  49 ){
			float  alpha14 = 1.5f + Mathf .Sin ( angleRot3  *  5 - 1 ) ;
			Color  cColor14 = buttonArcadeWorld04CPoint02Renderer .color ;
			cColor14.a = alpha14 ;
			buttonArcadeWorld04CPoint02Renderer.color = cColor14 ;
		}
		if ( buttonArcadeWorld04CPoint03Renderer.sprite  ==  eStageBlueSprite  ||  InGameHandler .arcadeLatestCheckPoint  ==  53 ){
			float  alpha15 = 1.5f + Mathf .Sin ( angleRot3  *  5 - 2 ) ;
			Color  cColor15 = buttonArcadeWorld04CPoint03Renderer .color ;
			cColor15.a = alpha15 ;
			buttonArcadeWorld04CPoint03Renderer.color = cColor15 ;
		}
		// This is the last button checked; checkpoint 56 pulses even if the button's sprite has
		// been changed away from the boss blue one.
		if ( buttonArcadeWorld04CPoint04Renderer.sprite  ==  eStageBossBlueSprite  ||  InGameHandler .arcadeLatestCheckPoint  ==  56 ){
			float  alpha16 = 1.5f + Mathf .Sin ( angleRot3  *  5 - 3 ) ;
			Color  cColor16 = buttonArcadeWorld04CPoint04Renderer .color ;
			cColor16.a = alpha16 ;
			buttonArcadeWorld04CPoint04Renderer.color = cColor16 ;
		}
	}
}
