/*
 * Runs two scripted tutorial battles on top of the generic battle mode, with isTutorial1 choosing
 * between the first and the third script. Each frame Update hands off to one tutorial updater.
 * That updater reads mouse clicks through the main camera's GUILayer hit test and, depending on
 * tutorialStepIndex, starts a scripted attack, opens a card or advances with NextStep. NextStep
 * moves the pop-up slide, the voice clip and two shockwave markers together, so the slide arrays
 * and the shockwave position arrays share one step index. StartAction sets isOnAction and pauses
 * the general camera. FinishAction clears the flag and calls FinishTurn, which applies damage,
 * passes the turn every two rounds and can advance the step.
 */
using UnityEngine;

public class BattleModeTutorial : BattleModeGenericTutorial{
	
	/// <summary>
	/// Value the LevelN_AI methods reset the countdown to after each action. The tutorial player-2
	/// handlers only count the countdown down and never reset it, so once it reaches zero they
	/// react to the very next click.
	/// </summary>
	public float thinkingTimeAI = 2;
	public float thinkingTimeAICountdown = 2;
	
	/// <summary>
	/// The attack animation index cycles from 0 to numberOfAttackAnimations-1. Because it starts at
	/// 6 and the count is 6, the first attack finds 6 &gt;= 5 and wraps to 0, then plays 1, 2 and
	/// so on up to 5 before wrapping again.
	/// </summary>
	public int numberOfAttackAnimations = 6;
	int lastAttackAnimationPlayed = 6;
	
	/// <summary>
	/// Passed to every PlayMinotoro call, and chooses the "_SP" scene name when leaving tutorial 1.
	/// </summary>
	public bool spanishLanguage;
	
	
	/// <summary>
	/// When false, every path uses the third tutorial's slides, shockwave positions and voice
	/// clips, which are offset by 21.
	/// </summary>
	public bool isTutorial1 = true;
	
	public GameObject cameraShockwaves;
	
	/// <summary>
	/// Shows slidesTutorial1 or slidesTutorial3 at tutorialStepIndex. Scripted actions hide it, and
	/// NextStep shows it again.
	/// </summary>
	public GUITexture tutorialPopUP;
	public Texture2D[] slidesTutorial1;
	public Texture2D[] slidesTutorial3;
	
	public GameObject shockWave1GameObject;
	public GameObject shockWave2GameObject;
	
	/// <summary>
	/// Current tutorial step. It starts at 0 and only NextStep changes it, always by +1 and never
	/// past the last slide index.
	/// </summary>
	int tutorialStepIndex = 0;
	
	/// <summary>
	/// Read by NextStep at each new step index, so each of these arrays must be at least as long as
	/// its tutorial's slide array. Step 0 positions are never applied, because Start does not move
	/// the shockwaves.
	/// </summary>
	public Vector3[] tutorial1Shockwave1;
	public Vector3[] tutorial1Shockwave2;
	public Vector3[] tutorial3Shockwave1;
	public Vector3[] tutorial3Shockwave2;
	
	
	/// <summary>
	/// Activated on the last slide by NextStep, and at step 8 by UpdateTutorial3.
	/// </summary>
	public GameObject guiLoadNextLevel;
	
	void Start(){
		// gameStorage is checked right after this call, and the UI is disabled only when it
		// exists.
		InitInformationStorage();
		
		if(gameStorage != null){
			gameStorage.DisableUI();
		}
		
		//dynamic sound controller
        GameObject dscGO = GameObject.FindGameObjectWithTag("DynamicSoundController");
        dsc = dscGO.GetComponent<DynamicSoundtrackController>();
				
		
		// The camera pose and character transforms captured here are what LightningEnd and
		// InitPositionOfCharacters restore after the lightning sequence.
		guilayer = Camera.main.GetComponent<GUILayer>();
		state = stateMachine.battleMode;
		mCam = Camera.mainCamera.gameObject;
		cam_idlePosition = mCam.transform.position;
		cam_idleRotation = mCam.transform.rotation;
		battleModeInitialPosition = transform.position;
		characterInitialPosition[0] = player1.go.transform.position;
		characterInitialPosition[1] = player2.go.transform.position;
		characterInitialRotation[0] = player1.go.transform.rotation;
		characterInitialRotation[1] = player2.go.transform.rotation;
		// The shared animator parameter "player1" tells the two characters' animators which side
		// they play.
		player1.go.GetComponent<Animator>().SetBool("player1",true);
		player2.go.GetComponent<Animator>().SetBool("player1",false);
		
		
		// Both lookups go by scene object name, and the "cards" object must carry a
		// CardsControllerTutorial for the tutorial card calls to work.
		cardsController = GameObject.Find("cards").GetComponent<CardsControllerTutorial>();
		exchangeController = GameObject.Find("exchange").GetComponent<ExchangeController>();
		
		LightningStart();
		DefendStart();		
		
		// Tutorial 1 turns off audio looping (tutorial 3's exit turns it back on) and shows slide
		// 0 with clip 0.
		if(isTutorial1){
			MyAudioController.instance.DisableLoop();
			
			tutorialPopUP.texture = slidesTutorial1[tutorialStepIndex];
			MyAudioController.instance.PlayMinotoro(0,spanishLanguage);
		}else{
			// Tutorial 3 starts from a preset state: player 1 at 0.5 health, player 2 at 8.2, and
			// 4 ki, which is enough for two card plays at 2 ki each. Player 2 is forced to the
			// element with index 0, and clip 0+21 plays with slide 0.
			player2.health = 8.2f;
			player1.health = 0.5f;
			player1.ki = 4;
			
			round = 0;
			
			MyAudioController.instance.PlayMinotoro(tutorialStepIndex+21,spanishLanguage);
			
			tutorialPopUP.texture = slidesTutorial3[tutorialStepIndex];
			
			player2.element = el.fire;
			player2._godController.setElement(0);
			guiPlayer2Element.SetElementTexture(0);
		}
		
		
		UpdateUI();
	}
	
	// Update is called once per frame
	void Update () {
		if(isTutorial1){
			UpdateTutorial1();
		}else{
			UpdateTutorial3();
		}
	}
	
	void UpdateTutorial1(){
		// The shockwave camera is switched back on whenever no action is running. Nothing in this
		// method switches it off.
		if(!isOnAction && !cameraShockwaves.activeSelf){
			cameraShockwaves.SetActive(true);
		}
		
		print("Tutorial1:"+tutorialStepIndex);
		
		// While a card is enlarged, all clicks go to TouchControllerWhenBigCardIsShown and the
		// step logic below is skipped.
		if(!uiBigCardEnable){
			
			switch (state){
				
				case stateMachine.battleMode:
				
					// The general camera sequence is restarted whenever it is idle. StartAction
					// pauses it, so it resumes as soon as isOnAction is cleared.
					if(!isOnAction && !isPause && !seq_CamGeneral.IsPlaying){
						seq_CamGeneral.Play();
					}
				
					// turn is true during player 1's turn. Otherwise the scripted opponent for the
					// current step runs.
					if(turn){
						if(Input.GetMouseButtonDown(0) && !isOnAction){
							// Steps 6, 9 and 11 wait for one specific button. Every other step
							// advances on any click.
							switch(tutorialStepIndex){
								// Step 6 is a fixed 1-damage attack, which the display shows as
								// 1000. FinishTurn applies the damage once the attack action
								// finishes.
								case 6:
									if(guilayer.HitTest(Input.mousePosition) != null){
										string touch = (guilayer.HitTest(Input.mousePosition)).name;
										switch (touch)
										{
											case "Attack1":
												damage = 1;
												StartAction();
												seq_CamAttack.Stop();
												seq_CamAttack.Play();
												
												Animator animator = player1.go.GetComponent<Animator>();
												animator.SetBool("attack1",true);
												if(lastAttackAnimationPlayed >= numberOfAttackAnimations-1){
													lastAttackAnimationPlayed = 0;
												}else{
													lastAttackAnimationPlayed++;
												}
												animator.SetInteger("attack",lastAttackAnimationPlayed);
												
												guiDamage_Right.SetDamage(damage*1000,true);
												tutorialPopUP.gameObject.SetActive(false);
												
												break;
										}
									}
								break;
									
								// Step 9 is a fixed 0.5-damage attack. It also opens the card menu
								// and adds card id 0, so step 11 has a card to pick.
								case 9:
									if(guilayer.HitTest(Input.mousePosition) != null){
										string touch = (guilayer.HitTest(Input.mousePosition)).name;
										switch (touch)
										{
											case "Attack1":
												damage = 0.5f;
												StartAction();
												seq_CamAttack.Stop();
												seq_CamAttack.Play();
												
												Animator animator = player1.go.GetComponent<Animator>();
												animator.SetBool("attack1",true);
												if(lastAttackAnimationPlayed >= numberOfAttackAnimations-1){
													lastAttackAnimationPlayed = 0;
												}else{
													lastAttackAnimationPlayed++;
												}
												animator.SetInteger("attack",lastAttackAnimationPlayed);
												
												guiDamage_Right.SetDamage(damage*1000,true);
												tutorialPopUP.gameObject.SetActive(false);
												
												cardsController.ShowCardsMenu();
												cardsController.AddNewCardByID(0, true);
												break;
										}
									}
								break;
									
								// The card menu is reopened on each click, and only "card1" (hand
								// index 0) can be enlarged here.
								case 11:
									cardsController.ShowCardsMenu();
									if(guilayer.HitTest(Input.mousePosition) != null){
										string touch = (guilayer.HitTest(Input.mousePosition)).name;
										print("touch = "+touch);
										switch (touch)
										{
											case "card1":
												cardSelectedNumber = 0;
												cardSelected = guilayer.HitTest(Input.mousePosition).GetComponent(typeof(cardScriptTutorial)) as cardScriptTutorial;
												cardSelected.startGrowing();
												uiBigCardEnable = true;
												break;
										
											default:
												break;
										}
									}
									break;
								
								default:
								
								if(true){
										NextStep();
									}
									break;
								
							}
							
						}
					}else{
						Tutorial1_Player2Turn();
					}
					break;
			}
		}else{
			TouchControllerWhenBigCardIsShown();
		}
	}
	
	/// <summary>
	/// Scripted player-2 behaviour for tutorial 1. It runs only while no action is playing and
	/// after the thinking countdown has run out.
	/// </summary>
	void Tutorial1_Player2Turn(){
		if(!isOnAction){
			if(!isOnAction){
				thinkingTimeAICountdown -= Time.deltaTime;
				if(thinkingTimeAICountdown <= 0){
					print("!IS ON ACTION TUTORIAL1_AI"+tutorialStepIndex);
					switch (tutorialStepIndex){
							// On step 6 with round 0, the opponent plays deck card id 4.
							// Card_damage_AI calls StartAction, so the card is not replayed on
							// later frames. When the action finishes, FinishTurn's player-2 branch
							// sets round to 1 and advances to step 7.
							case 6:
								if(round == 0){
									Card_damage_AI(4);
								}
								break;
								
							case 7:
								if(Input.GetMouseButtonDown(0)){
									NextStep();
								}
								break;
								
							// A click on step 8 makes the opponent attack and hides the pop-up.
							// The AI's FinishTurn then calls NextStep.
							case 8:
								if(Input.GetMouseButtonDown(0)){
									Attack_damage_AI();
									tutorialPopUP.gameObject.SetActive(false);
								}
								break;
								
							case 9:
								break;
								
							case 11:
								break;
						
						case 12:
						
							// The exit button is checked here because step 12 can be reached
							// during player 2's turn. It destroys the stored game object and loads
							// the second tutorial scene for the chosen language.
							if(Input.GetMouseButtonDown(0) && guilayer.HitTest(Input.mousePosition) != null){
								string touch = (guilayer.HitTest(Input.mousePosition)).name;
								switch (touch)
								{
									case "GUI_GoToTutorial2":
										Object.Destroy(gameStorage.gameObject);
										
										if(!spanishLanguage){
											Application.LoadLevel("Tutorial2");
										}else{
											Application.LoadLevel("Tutorial2_SP");
										}
										
										break;
									default:
										break;
									}
								}	
							break;
							
						default:
								break;
						}
				}
			}
		}
	}
	
	/// <summary>
	/// Same frame flow as tutorial 1, but it also runs the lightning, collision and defend states,
	/// because this script uses those minigames.
	/// </summary>
	void UpdateTutorial3(){
		if(!isOnAction && !cameraShockwaves.activeSelf){
			cameraShockwaves.SetActive(true);
		}
		
		print("Tutorial3:"+tutorialStepIndex);
		if(!uiBigCardEnable){
			
			// On step 8 the pop-up and the next-level button are forced visible once. The
			// activeSelf check keeps this from repeating each frame.
			if(tutorialStepIndex == 8 && !guiLoadNextLevel.activeSelf){
				tutorialPopUP.gameObject.SetActive(true);
				guiLoadNextLevel.SetActive(true);
			}
			
			switch (state){
				
				case stateMachine.battleMode:
				
					if(!isOnAction && !isPause && !seq_CamGeneral.IsPlaying){
						seq_CamGeneral.Play();
					}
				
					if(turn){
						if(Input.GetMouseButtonDown(0) && !isOnAction){
							switch(tutorialStepIndex){
							
								// Step 1 deals player 1 five cards (ids 3, 0, 7, 10, 15), opens
								// the menu and advances, all on the same click.
								case 1:
									cardsController.AddNewCardByID(3, true);
									cardsController.AddNewCardByID(0, true);
									cardsController.AddNewCardByID(7, true);
									cardsController.AddNewCardByID(10, true);
									cardsController.AddNewCardByID(15, true);
									cardsController.ShowCardsMenu();
									NextStep();
									break;
								
								// On steps 3 and 4 only the first card in the hand can be
								// enlarged. FinishTurn advances from step 4 once the turn passes.
								case 3:
								case 4:
									cardsController.ShowCardsMenu();
									if(guilayer.HitTest(Input.mousePosition) != null){
										string touch = (guilayer.HitTest(Input.mousePosition)).name;
										print("touch = "+touch);
										if(touch == "card1"){
											cardSelectedNumber = 0;
											cardSelected = guilayer.HitTest(Input.mousePosition).GetComponent<cardScriptTutorial>();
											cardSelected.startGrowing();
											uiBigCardEnable = true;
										}
									}
									break;
								
								// Step 7 starts the lightning finisher directly with no damage.
								// Player 2 is moved far off view at 10000 on each axis, and the
								// surrounding sphere is hidden, the same as Battle's finishing
								// branch.
								case 7:
									tutorialPopUP.gameObject.SetActive(false);
									damage = 0;
									sphereEviroment.SetActive(false);
									player2.go.transform.position = new Vector3(10000,10000,10000);
									StartAction();
									
									seq_CamPreparationForLightning.Stop();
									seq_CamPreparationForLightning.Play();
									
									player1.go.GetComponent<Animator>().SetBool("lightning_attack_Starter",true);
									break;
								
								// The exit button marks character 2 to unlock and sets the next
								// menu, stores isFirstTimePlayed as 0, destroys the stored game
								// object, turns audio looping back on and loads "MenuBegin".
								case 8:
									if(guilayer.HitTest(Input.mousePosition) != null){
										string touch = (guilayer.HitTest(Input.mousePosition)).name;
										if(touch == "GUI_GoToTutorial2"){
											LoadMenuInformationStorage loadMenuInfo = GameObject.Find("LoadMenuInformationStorage_Spawn").GetComponent<LoadMenuInformationStorage>();
											loadMenuInfo.SetNextMenu(Menus.CharacterMenu);
											loadMenuInfo.SetCharacterToUnlock(2);
											
											PlayerPrefs.SetInt("isFirstTimePlayed",0);
											Object.Destroy(gameStorage.gameObject);
											
											MyAudioController.instance.EnableLoop();
											Application.LoadLevel("MenuBegin");
										}
									}
									break;
							
								default:
								
									if(true){
										NextStep();
									}
									break;
								
							}
							
						}
					}else{
						Tutorial3_Player2Turn();
					}
					break;
				
				case stateMachine.strike:
					LightningUpdate();
					break;
				
				// Waits for the 3.4-second timer set in OnCollisionInLightning, then resets the
				// failed animation flag and positions before LightningEnd hands the turn over.
				case stateMachine.onCollisionLightning:
					onCollisionLightningCounter -= Time.deltaTime;
					if(onCollisionLightningCounter <= 0){
						player1.go.GetComponent<Animator>().SetBool("lightning_attack_Failed",false);
						InitPositionOfCharacters();
						LightningEnd();
					}
					break;
				
				case stateMachine.defend:
					DefendUpdate();
					break;
			}
		}else{
			TouchControllerWhenBigCardIsShown();
		}
		
	}
	
	/// <summary>
	/// Tutorial 3's opponent. On steps other than 6 and 8, any click advances the slides during
	/// player 2's turn.
	/// </summary>
	void Tutorial3_Player2Turn(){
		if(!isOnAction){
			if(!isOnAction){
				thinkingTimeAICountdown -= Time.deltaTime;
				if(thinkingTimeAICountdown <= 0){
					print("!IS ON ACTION TUTORIAL3_AI"+tutorialStepIndex);
					switch (tutorialStepIndex){
							case 6:
								// The round == 0 check limits the scripted attack to the first
								// round. With player 1 at 0.5 health from Start, any positive
								// damage goes to the defend minigame in Attack_damage_AI.
								if(Input.GetMouseButtonDown(0) && round == 0){
									Attack_damage_AI();
									tutorialPopUP.gameObject.SetActive(false);
								}
								break;
								
							case 8:
							
								// The same exit as in UpdateTutorial3, so the exit button works
								// whichever side holds the turn.
								if(Input.GetMouseButtonDown(0) && guilayer.HitTest(Input.mousePosition) != null){
									string touch = (guilayer.HitTest(Input.mousePosition)).name;
									switch (touch)
									{
										case "GUI_GoToTutorial2":
											LoadMenuInformationStorage loadMenuInfo = GameObject.Find("LoadMenuInformationStorage_Spawn").GetComponent<LoadMenuInformationStorage>();
											loadMenuInfo.SetNextMenu(Menus.CharacterMenu);
											loadMenuInfo.SetCharacterToUnlock(2);
											
											PlayerPrefs.SetInt("isFirstTimePlayed",0);
											Object.Destroy(gameStorage.gameObject);
											
											MyAudioController.instance.EnableLoop();
											Application.LoadLevel("MenuBegin");
											
											break;
										default:
											break;
										}
									}
								break;
							
							default:
									if(Input.GetMouseButtonDown(0)){
										NextStep();
									}
									break;
						}
				}
			}
		}
	}
	
	/// <summary>
	/// Declared with new, so it hides the base NextStep instead of overriding it. Code that calls
	/// NextStep through the base class type runs the base version, not this one.
	/// </summary>
	new void NextStep(){
		
		// The pop-up is re-shown on every advance because scripted actions hide it.
		if(!tutorialPopUP.gameObject.activeSelf){
			tutorialPopUP.gameObject.SetActive(true);
		}
		
		// Only one of the two blocks can run, since they test isTutorial1 in opposite ways. At the
		// last slide the index stops: with 13 slides it never goes past 12, and reaching 12 shows
		// the next-level button.
		if(isTutorial1 && tutorialStepIndex < slidesTutorial1.Length-1){
			tutorialStepIndex++;
			
			tutorialPopUP.texture = slidesTutorial1[tutorialStepIndex];
			shockWave1GameObject.transform.position = tutorial1Shockwave1[tutorialStepIndex];
			shockWave2GameObject.transform.position = tutorial1Shockwave2[tutorialStepIndex];
			
			// In tutorial 1 the voice clip index equals the step. Tutorial 3 uses step+21, so its
			// step 1 plays clip 22.
			MyAudioController.instance.PlayMinotoro(tutorialStepIndex,spanishLanguage);
			
			if(tutorialStepIndex == slidesTutorial1.Length-1){
				guiLoadNextLevel.SetActive(true);
			}
		}
		
		if(!isTutorial1 && tutorialStepIndex < slidesTutorial3.Length-1){
			tutorialStepIndex++;
			tutorialPopUP.texture = slidesTutorial3[tutorialStepIndex];
			
			MyAudioController.instance.PlayMinotoro(tutorialStepIndex+21,spanishLanguage);
			
			shockWave1GameObject.transform.position = tutorial3Shockwave1[tutorialStepIndex];
			shockWave2GameObject.transform.position = tutorial3Shockwave2[tutorialStepIndex];
			
			// Reaching tutorial 3's last slide already stores isFirstTimePlayed as 0, before the
			// exit button is pressed.
			if(tutorialStepIndex == slidesTutorial3.Length-1){
				guiLoadNextLevel.SetActive(true);
				PlayerPrefs.SetInt("isFirstTimePlayed",0);
			}
			
			// If the cure card's camera sequence is still playing when the step advances, it is
			// stopped and the general camera is resumed.
			if(seq_CamPreparationMagic3.IsPlaying){
				seq_CamPreparationMagic3.Stop();
				seq_CamGeneral.Play();
			}
		}
	}
	
	/// <summary>
	/// Moves the first shockwave marker by (2.5, 2, 0) from its current spot and parks the second
	/// at -1000 on each axis, out of view.
	/// </summary>
	public void CardGrowing(){
		shockWave1GameObject.transform.position += new Vector3(2.5f,2f,0);
		shockWave2GameObject.transform.position = new Vector3(-1000,-1000,-1000);
	}
	
	
	/// <summary>
	/// A turn is two rounds. On player 1's side, round 0 advances the step and sets round to 1.
	/// Round 1 passes the turn to player 2, resets round to 0, re-enables player 2's exchange and
	/// advances only on the listed steps (11 in tutorial 1, 4 and 7 in tutorial 3).
	/// </summary>
	public override void FinishTurn(){
		if(turn){
			// Only positive damage is applied here. Heals and stat boosts are already settled by
			// the card methods, which leave damage at 0.
			if(damage > 0){
				player2.health -= damage;
			}
			deadOrAlive();
			player1.ki++;
			if(round == 1){
				turn = false;
				round = 0;
				player2CanUseExchange = true;
				
				
				if(tutorialStepIndex == 11 && isTutorial1){
					NextStep();
				}
				
				if(tutorialStepIndex == 4 && !isTutorial1){
					NextStep();
				}
				if(tutorialStepIndex == 7 && !isTutorial1){
					NextStep();
				}
				
			}else{
				NextStep();
				
				round++;
			}
		}else{
			// Player 2's side uses the same two-round rule but always calls NextStep afterwards.
			// Card_damage_AI has already subtracted its damage and zeroed it, so only
			// Attack_damage_AI damage lands here.
			if(damage > 0){
				player1.health -= damage;
			}
			deadOrAlive();
			player2.ki++;
			if(round == 1){
				turn = true;
				round = 0;
				canUseExchange = true;
			}else{
				round++;
			}
			
			NextStep();
		}
		// Clearing damage keeps one action's value from being applied again by the next
		// FinishTurn.
		damage = 0;
		UpdateUI();
	}
	
	
/// <summary>
/// Free-play click handler. "Special" is ignored, "Attack1" attacks or starts the lightning
/// finisher, and the card buttons enlarge a hand card.
/// </summary>
public override void Battle(){
		if(Input.GetMouseButtonDown(0) && !isOnAction){
			if(guilayer.HitTest(Input.mousePosition) != null){
				string touch = (guilayer.HitTest(Input.mousePosition)).name;
				switch (touch)
				{
					case "Special":
						return;
						
					case "Attack1":
						
						// The multiplier comes from gameFeedback when enabled, but a result of 0
						// falls back to a random value between 0.6 and 1.1. It is capped at 1, so
						// 1.05 has no effect. For example, base 1.5 times 0.8 gives 1.2, then the
						// value is rounded to two decimals.
						damage = RateOfDamage(true);
						float randomForDamage;
						if(gameFeedbackEnable){
							randomForDamage = gameFeedback.GetAttackMultiplier(player1.health,player2.health);
							if(randomForDamage == 0){
								randomForDamage = Random.Range(0.6f,1.1f);
							}
						}else{
							randomForDamage = Random.Range(0.6f,1.1f);
						}
						
						damage *= randomForDamage >= 1 ? 1 : randomForDamage;
						damage = Mathf.Round(damage*100)/100;
						
						// An attack uses up any stat boost player 1 had.
						if(player1.increasedStats != el.none){
							player1.increasedStats = el.none;
							guiPlayer1Increased.SetActive(false);
						}
						
						// Normal attacks never take player 2 below 0.5 health. With 1.2 health and
						// 0.93 damage, 0.27 would remain, so damage is zeroed and the lightning
						// finisher starts instead.
						if(player2.health-damage >= 0.5f){
							
							if(lastAttackAnimationPlayed >= numberOfAttackAnimations-1){
								lastAttackAnimationPlayed = 0;
							}else{
								lastAttackAnimationPlayed++;
							}
							
							
							StartAction();
							seq_CamAttack.Stop();
							seq_CamAttack.Play();
							
							Animator animator = player1.go.GetComponent<Animator>();
							animator.SetBool("attack1",true);
							animator.SetInteger("attack",lastAttackAnimationPlayed);
							
							
							// The second argument is true only when the uncapped multiplier was 1
							// or more.
							guiDamage_Right.SetDamage(damage*1000,(randomForDamage >= 1 ? true : false));
						}else{
							damage = 0;
							sphereEviroment.SetActive(false);
							player2.go.transform.position = new Vector3(10000,10000,10000);
							StartAction();
							
							seq_CamPreparationForLightning.Stop();
							seq_CamPreparationForLightning.Play();
							
							player1.go.GetComponent<Animator>().SetBool("lightning_attack_Starter",true);
							
						}
						break;
					
					case "Attack Lightning":
						
						exchangeController.ShowOrHideExchangeMenu();	
						break;
					
					case "Defend":
						cardsController.ShowOrHideCardsMenu();
						break;
					
					// Each card button works only if the hand holds at least that many cards:
					// "card3" needs three cards and selects index 2.
					case "card1":
						if(cardsController.cards.Count > 0){
							cardSelectedNumber = 0;
							cardSelected = guilayer.HitTest(Input.mousePosition).GetComponent(typeof(cardScriptTutorial)) as cardScriptTutorial;
							cardSelected.startGrowing();
							uiBigCardEnable = true;
						}
						break;
					case "card2":
						if(cardsController.cards.Count > 1){
							cardSelectedNumber = 1;
							cardSelected = guilayer.HitTest(Input.mousePosition).GetComponent(typeof(cardScriptTutorial)) as cardScriptTutorial;
							cardSelected.startGrowing();
							uiBigCardEnable = true;
						}
						break;
					case "card3":
						if(cardsController.cards.Count > 2){
							cardSelectedNumber = 2;
							cardSelected = guilayer.HitTest(Input.mousePosition).GetComponent(typeof(cardScriptTutorial)) as cardScriptTutorial;
							cardSelected.startGrowing();
							uiBigCardEnable = true;
						}
						break;
					case "card4":
						if(cardsController.cards.Count > 3){
							cardSelectedNumber = 3;
							cardSelected = guilayer.HitTest(Input.mousePosition).GetComponent(typeof(cardScriptTutorial)) as cardScriptTutorial;
							cardSelected.startGrowing();
							uiBigCardEnable = true;
						}
						break;
					case "card5":
						if(cardsController.cards.Count > 4){
							cardSelectedNumber = 4;
							cardSelected = guilayer.HitTest(Input.mousePosition).GetComponent(typeof(cardScriptTutorial)) as cardScriptTutorial;
							cardSelected.startGrowing();
							uiBigCardEnable = true;
						}
						break;
				}
			}
		}
	}
	
	/// <summary>
	/// Maps compareElementWith results to a base damage. A result of 0 gives 0.5 and a result of 1
	/// gives 1.0. Any other result gives 1.5, and an active stat boost raises the last two to 2.5
	/// and 5.0.
	/// </summary>
	public override float RateOfDamage(bool isPlayer1){
		if(!isPlayer1){
			switch (player2.compareElementWith(player1))
        	{
        		case 0:
        			return 0.5f;
				case 1:
        			return player2.increasedStats == el.none ? 1.0f : 2.5f;
        		default:	
        			return player2.increasedStats == el.none ? 1.5f : 5.0f;
        	}
		}else{
			switch (player1.compareElementWith(player2))
        	{
        		case 0:
        			return 0.5f;
				case 1:
        			return player1.increasedStats == el.none ? 1.0f : 2.5f;
        		default:	
        			return player1.increasedStats == el.none ? 1.5f : 5.0f;
        	}
		}
	}
	
	/// <summary>
	/// Resolves player 1's card: damage comes from the card (which may change increasedStats
	/// through ref), player 1 takes the card's element, and the play costs 2 ki.
	/// </summary>
	public override void Cards_attack(Card c){
		
		damage = c.damage(player1.level,ref player1.increasedStats,player2);
		player1.element = c.e;
		player1._godController.setElement(c.getElementNumber());
		guiPlayer1Element.SetElementTexture(c.getElementNumber());
		
		player1.ki -=2;
		
		// The multiplier is fixed at 1 here, so card damage is never scaled and always shows the
		// true flag.
		float randomForDamage = 1;
		float oldDamage = damage;
		
		damage *= randomForDamage;
		damage = Mathf.Round(damage*100)/100;
		  	
		// Negative damage is a heal. Subtracting it raises player 1's health, capped at 15, and
		// damage is zeroed so FinishTurn applies nothing.
		if(damage < 0){
			guiHeal_Left.SetDamage(damage*-1000,(randomForDamage >= 1 ? true : false));
			player1.health -= damage;
			damage = 0;
			if(player1.health > 15f){
				player1.health = 15f;
			}
			if(player1.increasedStats != el.none){
				player1.increasedStats = el.none;
				guiPlayer1Increased.SetActive(false);
			}
		}else if(damage == 0){
			player1.increasedStats = c.e;
			guiPlayer1Increased.SetActive(true);
			
		}else{
			// A hit that would leave player 2 at 0.5 or less is clamped. For example, with health
			// 2 and damage 1.8, damage becomes 1.5 and 0.5 remains. Only an original value of
			// exactly 2.5 or 7.5 takes the whole health. The damage itself is applied later by
			// FinishTurn.
			if(player2.health-damage <= 0.5f){
				if(oldDamage == 2.5f || oldDamage == 7.5f){
					damage = player2.health;
				}else{
					damage = -0.5f+player2.health;
				}
				guiDamage_Right.SetDamage(damage*1000,true);
			}else{
				guiDamage_Right.SetDamage(damage*1000,(randomForDamage >= 1 ? true : false));
			}
			if(player1.increasedStats != el.none){
				player1.increasedStats = el.none;
				guiPlayer1Increased.SetActive(false);
			}
		}
		target_AI = TargetAI.none;
	}
	
	
	
	/// <summary>
	/// Each LevelN_AI acts once per thinkingTimeAI seconds of idle time, then restarts the
	/// countdown.
	/// </summary>
	public override void Level0_AI(){
		if(!isOnAction){
			thinkingTimeAICountdown -= Time.deltaTime;
			if(thinkingTimeAICountdown <= 0){
				thinkingTimeAICountdown = thinkingTimeAI;
				Attack_damage_AI();
			}
		}
	}
	
	public override void Level1_AI(){
		if(!isOnAction){
			thinkingTimeAICountdown -= Time.deltaTime;
			if(thinkingTimeAICountdown <= 0){
				thinkingTimeAICountdown = thinkingTimeAI;
				// Plays the first card in player 2's hand whenever ki allows, and removes it from
				// the hand by index after the play.
				if(player2.ki >= 2 && cardsController.cards_player2.Count > 0){
					Card_damage_AI(cardsController.cards_player2[0].id);
					cardsController.cards_player2.RemoveAt(0);
				}else{
					Attack_damage_AI();
				}
			}
			
		}
	}
	
	public override void Level2_AI(){
	}
	
	public override void Level3_AI(){
		if(!isOnAction){
			thinkingTimeAICountdown -= Time.deltaTime;
			if(thinkingTimeAICountdown <= 0){
				thinkingTimeAICountdown = thinkingTimeAI;
				print("AI 3 action");
				
					// A comparison result of 2 always means a plain attack. Otherwise a card is
					// played only when EvaluationOfCardsAI_Level2 finds one that matches.
					switch(player2.compareElementWith(player1)){
						
						case 2:
						{
							//play too aggressive
                             print("COMO ESTOY MAS CACHAS QUE TU. PUUUUUUUUUUMBAAAA! :D");
                             Attack_damage_AI();
                             break;
                         }
						
						default:
                         if(player2.ki >= 2 && cardsController.cards_player2.Count > 0){
                             int counterAttack = EvaluationOfCardsAI_Level2();
                             if(counterAttack >= 0){
                                 print("CONTRATAQUE IN YA FACE!!!!");
                                 Card_damage_AI(cardsController.cards_player2[counterAttack].id);
                                 cardsController.cards_player2.RemoveAt(counterAttack);
                             }else{
                                 	print("TE METO Y PIYO CARTA ;)");
									Attack_damage_AI();
                             }
                         }else{
                         	print("TE METO Y PIYO CARTA. QUE REMEDIO!");
                              Attack_damage_AI();
                         }
                         break;
                 }
			}
		}
	}
	
	public override void Level4_AI(){
		if(!isOnAction){
			thinkingTimeAICountdown -= Time.deltaTime;
			if(thinkingTimeAICountdown <= 0){
				thinkingTimeAICountdown = thinkingTimeAI;
				print("AI 4 action");
				
					switch(player2.compareElementWith(player1))
                	{
                		case 2:
                   		 //play too aggressive
                        	print("COMO ESTOY MAS CACHAS QUE TU. PUUUUUUUUUUMBAAAA! :D");
                             Attack_damage_AI();
                             break;
                        default:
						 if(player2.ki >= 2 && cardsController.cards_player2.Count > 0){
                             int counterAttack = EvaluationOfCardsAI_Level2();
                             if(counterAttack >= 0){
                                 print("CONTRATAQUE IN YA FACE!!!!");
                                 Card_damage_AI(cardsController.cards_player2[counterAttack].id);
                                 cardsController.cards_player2.RemoveAt(counterAttack);
                             }else if(player2CanUseExchange){
								if(!Exchange_AI(1) && !Exchange_AI(2)){
                                 	print("TE METO Y PIYO CARTA. TE LIBRA QUE NO PUEDO NI HACER UN CAMBIO ;)");
									Attack_damage_AI();
								}
                             }else{
                                 	print("TE METO Y PIYO CARTA ;)");
									Attack_damage_AI();
                             }
                         }else if(player2.ki < 2 && player2CanUseExchange){
							 if(Exchange_AI(0)){
								 print("HAGO UN CHANGE POR KI ;)");
							 }else{
								 print("TE METO Y PIYO CARTA ;)");
								 Attack_damage_AI();
							 }
                         }else if(player2.ki > 3 && player2CanUseExchange){
							 if(!Exchange_AI(2)){
								 print("TE METO Y PIYO CARTA. TE LIBRA QUE NO PUEDO NI HACER UN CAMBIO ;)");
								 Attack_damage_AI();
							 }
                         }else{
                         		print("TE METO Y PIYO CARTA. QUE REMEDIO!");
                              	Attack_damage_AI();
                         }
                         break;
                 }
			}
		}
	}
	
	
	
	/// <summary>
	/// Returns the index of player 2's card with the lowest comparison value. It stops early at 0,
	/// and on ties it keeps the earlier index. At least one card is required, because index 0 is
	/// read first.
	/// </summary>
	int EvaluationOfCardsAI_Level1(){
		int oldValue = player1.compareElementWith(cardsController.cards_player2[0]);
		int newValue;
		int index = 0;
		
		print("NUMBER OF CARDS OF PLAYER 2: "+cardsController.cards_player2.Count);
		print("EVALUATING:      "+cardsController.cards_player2[0].name);
		
		for(int i = 1; i < cardsController.cards_player2.Count; i++){
			print("EVALUATING:      "+cardsController.cards_player2[i].name);
			newValue = player1.compareElementWith(cardsController.cards_player2[i]);
			if(newValue < oldValue){
				index = i;
				oldValue = newValue;
				if(newValue == 0){
					print("BEST OPTION:      "+cardsController.cards_player2[index].name);
					return index;
				}
			}
		}
		print("BEST OPTION:      "+cardsController.cards_player2[index].name);
		return index;
	}
	
	/// <summary>
	/// Returns the first card in player 2's hand that player 1's comparison rates 0, or -1 if there
	/// is none.
	/// </summary>
	int EvaluationOfCardsAI_Level2(){
		
		for(int i = 0; i < cardsController.cards_player2.Count; i++){
			if(player1.compareElementWith(cardsController.cards_player2[i]) == 0){
				return i;
			}
		}
		return -1;
	}
	
	/// <summary>
	/// For true, this is the same scan as Level2. For false, it scans player 1's hand for a card
	/// that player 2's comparison rates 0 and that is of the cure or attack2 type.
	/// </summary>
	int EvaluationOfCardsAI_Level3(bool isPlayer1){
		
		if(isPlayer1){
			for(int i = 0; i < cardsController.cards_player2.Count; i++){
				if(player1.compareElementWith(cardsController.cards_player2[i]) == 0){
					return i;
				}
			}
		}else{
			for(int i = 0; i < cardsController.cards.Count; i++){
				if(player2.compareElementWith(cardsController.cards[i]) == 0){
					if(cardsController.cards[i].t == Card.type.cure || cardsController.cards[i].t == Card.type.attack2){
						return i;
					}
				}
			}			
		}
		return -1;
	}
	
	/// <summary>
	/// StartAction runs first, so the attack is marked as an action before any branch is taken. The
	/// random range comes from levelEconomics, or is 1 without it, and is capped at 1 like the
	/// player's attack.
	/// </summary>
	void Attack_damage_AI(){
		StartAction();
		damage = RateOfDamage(false);
		float oldDamage = damage;
		float randomForDamage;
		if(levelEconomics != null){
			randomForDamage = Random.Range(levelEconomics.GetRateOfDamage()[0], levelEconomics.GetRateOfDamage()[1]);
		}else{
			randomForDamage = 1;
		}
		
		damage *= randomForDamage >= 1 ? 1 : randomForDamage;
		damage = Mathf.Round(damage*100)/100;
		
		// As with the player's attack, player 1 is never taken below 0.5 by a plain hit. Otherwise
		// damage is zeroed and the defend minigame starts.
		if(player1.health-damage >= 0.5f){
			player2.go.GetComponent<Animator>().SetBool("enemy_attack",true);
			guiDamage_Left.SetDamage(damage*1000,(randomForDamage >= 1 ? true : false));
			if(player2.increasedStats != el.none){
				player2.increasedStats = el.none;
				guiPlayer2Increased.SetActive(false);
			}
			
			seq_EnemyAttack1.Stop();
			seq_EnemyAttack1.Play();
		}else{
			damage = 0;
			CallDefendMinigame();
		}
	}
	
	/// <summary>
	/// cardID indexes player 2's deck directly, not the hand. Unlike Cards_attack, the damage is
	/// applied here, and damage is zeroed so FinishTurn does not apply it again.
	/// </summary>
	void Card_damage_AI(int cardID){
		
		damage = player2.deck.deck[cardID].damage(player2.level,ref player2.increasedStats, player1);
		player2.element = player2.deck.deck[cardID].e;
		player2._godController.setElement(player2.deck.deck[cardID].getElementNumber());
		guiPlayer2Element.SetElementTexture(player2.deck.deck[cardID].getElementNumber());
		player2.ki -=2;
		
		float oldDamage = damage;
		
		float randomForDamage = 1;
		
		damage = Mathf.Round(damage*100)/100;
		
		if(damage < 0){
			guiHeal_Right.SetDamage(damage*-1000,(randomForDamage >= 1 ? true : false));
			player2.health -= damage;
			if(player2.health > 15f){
				player2.health = 15f;
			}
			print("Enemy uses MAGIC CARD:"+player2.deck.deck[cardID].name+"\nEnemy ki: "+player2.ki+"\nCured: "+damage*-1);
			damage = 0;
			if(player2.increasedStats != el.none){
				player2.increasedStats = el.none;
				guiPlayer2Increased.SetActive(false);
			}
			
		}else if(damage > 0){
			// Same clamp as Cards_attack: 0.5 health remains unless the original value was 2.5 or
			// 7.5.
			if(player1.health-damage <= 0.5f){
				if(oldDamage == 2.5f || oldDamage == 7.5f){
					damage = player1.health;
				}else{
					damage = -0.5f+player1.health;
				}
				guiDamage_Left.SetDamage(damage*1000,true);
			}else{
				guiDamage_Left.SetDamage(damage*1000,(randomForDamage >= 1 ? true : false));
			}
			player1.health -= damage;
			print("Enemy uses MAGIC CARD:"+player2.deck.deck[cardID].name+"\nEnemy ki: "+player2.ki+"\nDamage: "+damage);
			damage = 0;
			if(player2.increasedStats != el.none){
				player2.increasedStats = el.none;
				guiPlayer2Increased.SetActive(false);
			}
		}else{
			print("Enemy uses MAGIC CARD:"+player2.deck.deck[cardID].name+"\nEnemy ki: "+player2.ki+"\nEnemy increases the stats!!!!");
			damage = 0;
			player2.increasedStats = player2.deck.deck[cardID].e;
			guiPlayer2Increased.SetActive(true);
		}
		StartAction();
		player2.go.GetComponent<Animator>().SetBool("enemy_magic1",true);
		seq_EnemyMagic.Stop();
		seq_EnemyMagic.Play();
	}
	
	/// <summary>
	/// StartAction runs before the checks, so isOnAction is set even when false is returned. Each
	/// successful exchange clears player2CanUseExchange until FinishTurn gives player 2 the turn
	/// again.
	/// </summary>
	bool Exchange_AI(int type){
		StartAction();
		if(type == 0){
			// Type 0 trades 1 health and the first card for 1 ki. Requiring 1.5 health keeps
			// player 2 at 0.5 or more afterwards.
			if(cardsController.cards_player2.Count >= 1 && player2.health >= 1.5f && player2CanUseExchange){
				player2.health -= 1f;
				cardsController.cards_player2.RemoveAt(0);
				player2.ki += 1;
				player2CanUseExchange = false;
				player2.go.GetComponent<Animator>().SetBool("exchange1",true);
				seq_EnemyExchange.Stop();
				seq_EnemyExchange.Play();
				return true;
			}
		}else if(type == 1){
			if(cardsController.cards_player2.Count >= 3 && player2CanUseExchange){
				// Removing indices 2, 1, 0 in that order keeps each index valid, because removing
				// a higher index never shifts a lower one.
				cardsController.cards_player2.RemoveAt(2);
				cardsController.cards_player2.RemoveAt(1);
				cardsController.cards_player2.RemoveAt(0);
				cardsController.NewCard(false);
				player2CanUseExchange = false;
				player2.go.GetComponent<Animator>().SetBool("exchange2",true);
				seq_EnemyExchange.Stop();
				seq_EnemyExchange.Play();
				return true;
			}
		}else if(type == 2){
			// Type 2 spends 3 ki for one new card.
			if(player2.ki >= 3 && player2CanUseExchange){
				player2.ki -= 3f;
				cardsController.NewCard(false);
				player2CanUseExchange = false;
				player2.go.GetComponent<Animator>().SetBool("exchange3",true);
				seq_EnemyExchange.Stop();
				seq_EnemyExchange.Play();
				return true;
			}
		}
		return false;
	}
	
	public override void StartAction(){
		print("START Action");
		isOnAction = true;
		seq_CamGeneral.Pause();
	}
	
	/// <summary>
	/// Pass false to clear the action flag without ending the turn.
	/// </summary>
	public void FinishAction(bool mustFinishTurn = true){
		isOnAction = false;
		if(mustFinishTurn){
			FinishTurn();
		}
	}
	
	void CallDefendMinigame(){
		StartAction();
		seq_CamPreparationForDefend.Stop();
		seq_CamPreparationForDefend.Play();
		player2.go.GetComponent<Animator>().SetBool("enemyMagicForDefendStart",true);
		player1.go.GetComponent<Animator>().SetBool("defend_Starter",true);
	}
	
	/// <summary>
	/// id 2 and id 1 pick the exchange3 and exchange2 animations. Any other id, including the
	/// default 0, picks exchange1.
	/// </summary>
	public void StartExchangeSequence(int id = 0){
		canUseExchange = false;
		StartAction();
		seq_CamExchange.Stop();
		seq_CamExchange.Play();
			if(id == 2){
				player1.animator.SetBool("exchange3",true);
			}else if (id == 1){
				player1.animator.SetBool("exchange2",true);
			}else{
				player1.animator.SetBool("exchange1",true);
			}
			
		UpdateUI();
	}
	
	
/// <summary>
/// Clicking anywhere other than the enlarged card shrinks it and returns to normal input. Clicking
/// the card itself plays it only with at least 2 ki; otherwise it stays enlarged.
/// </summary>
protected override void TouchControllerWhenBigCardIsShown(){
		if(Input.GetMouseButtonDown(0) && !isOnAction){
			if(guilayer.HitTest(Input.mousePosition) != null){
				string touch = (guilayer.HitTest(Input.mousePosition)).name;
				if(touch != cardSelected.gameObject.name){
					cardSelected.startDwarfing();
					uiBigCardEnable = false;
				}else{
					if(player1.ki >= 2){
						if(cardsController.cards.Count > 0){
							Cards_attack(cardsController.cards[cardSelectedNumber]);
							backgroundCards.setCard(cardsController.cards[cardSelectedNumber].id);
							magicCylinder.SetActive(true);
							tutorialPopUP.gameObject.SetActive(false);
							
							// The card type is read before removeUsedCard in each branch.
							// Reordering would read the card that shifts into that slot.
							switch(cardsController.cards[cardSelectedNumber].t){
								case Card.type.attack2:
									StartAction();
									seq_CamPreparationMagic2.Stop();
									seq_CamPreparationMagic2.Play();
									
									player1.go.GetComponent<Animator>().SetBool("magic2",true);
									state = stateMachine.magic;
									cardSelected.startDwarfing();
									uiBigCardEnable = false;
									cardsController.removeUsedCard(cardSelectedNumber);
									
									break;
								case Card.type.cure:
									StartAction();
									seq_CamPreparationMagic3.Stop();
									seq_CamPreparationMagic3.Play();
									
									player1.go.GetComponent<Animator>().SetBool("magic3",true);
									state = stateMachine.magic;
									cardSelected.startDwarfing();
									uiBigCardEnable = false;
									cardsController.removeUsedCard(cardSelectedNumber);
									
									break;
								case Card.type.increase:
									StartAction();
									
									guiPlayer1Increased.SetActive(true);
									
									seq_CamPreparationMagic4.Stop();
									seq_CamPreparationMagic4.Play();
									player1.go.GetComponent<Animator>().SetBool("magic4",true);
									state = stateMachine.magic;
									cardSelected.startDwarfing();
									uiBigCardEnable = false;
									cardsController.removeUsedCard(cardSelectedNumber);
									
									break;
								default:
									StartAction();
									seq_CamPreparationMagic1.Stop();
									seq_CamPreparationMagic1.Play();
									player1.go.GetComponent<Animator>().SetBool("magic1",true);
									state = stateMachine.magic;
									cardSelected.startDwarfing();
									uiBigCardEnable = false;
									cardsController.removeUsedCard(cardSelectedNumber);
									break;
							}
						}else{
							return;
						}
						
						
					}else{
						print("It's not possible. No enough ki ");
						return;
					}
					
					
				}	
			}else{
				cardSelected.startDwarfing();
				uiBigCardEnable = false;	
			}
		}
	} 
	
	
	/// <summary>
	/// Starts the 3.4-second collision wait that UpdateTutorial3 counts down, and clears damage so
	/// the failed strike deals nothing.
	/// </summary>
	public override void OnCollisionInLightning(Vector3 pos){
		state = stateMachine.onCollisionLightning;
		poolIn_Everything();
		Instantiate(explosionFX[0],pos,Quaternion.identity);
		damage = 0;
		onCollisionLightningCounter = 3.4f;
		cylinder.enabled = false;
		
		Animator animator = player1.go.GetComponent<Animator>();
		animator.SetBool("lightning_attack_Starter",false);
		animator.SetBool("lightning_attack_Failed",true);
		
		if(round == 0){
			round = 1;
		}
	}
	
	/// <summary>
	/// round is forced to 1 before FinishTurn, so a lightning attempt always ends the acting side's
	/// turn. Afterwards the camera, path and countdown state are reset, and the music drops one
	/// intensity level.
	/// </summary>
	public override void LightningEnd(){
		sphereEviroment.SetActive(true);
		state = stateMachine.battleMode;
		player1.go.transform.position = characterInitialPosition[0];
		
		
		isOnAction = false;
		round = 1;
		FinishTurn();
		
		mCam.transform.position = cam_idlePosition;
		mCam.transform.rotation = cam_idleRotation;
		
		centerOfRotation.transform.position = Vector3.zero;
		lateralSpeed = new Vector3(1,0,0);
		currentNode = -1;
		direction = Vector3.forward;
		spawnDirection = Vector3.forward;
		
		countDownTime_lightning = 3;
		player1.go.GetComponent<Animator>().SetBool("lightning_attack_End",false);
		seq_CamPreparationForLightning.Stop();
		seq_CamEndLightning.Stop();
		poolIn_Everything();
		currentIntensityMusic--;
		SetMusicIntensity(currentIntensityMusic);
	}
	
	
	/// <summary>
	/// Checks the side that was just hit. When turn is true, player 1 acted, so player 2 is
	/// checked.
	/// </summary>
	public override void deadOrAlive(){
		if(turn){
			if(player2.health <= 0){
				print("YOU WIN!!!!!!\n-------------------------------------------\nplayer1 Health"+player1.health+"\nplayer2 Health"+player2.health+"\n-------------------------------------------");
				player1.animator.SetBool("win", true);
				player2.animator.SetBool("die",true);
				return;
			}else if(player2.health <= 6 && currentIntensityMusic <= 1){
				currentIntensityMusic++;
				SetMusicIntensity(currentIntensityMusic);
			}else if(player2.health <= 2 && currentIntensityMusic <= 2){
				currentIntensityMusic++;
				SetMusicIntensity(currentIntensityMusic);
			}
		}else{
			if(player1.health <= 0){
				print("YOU LOSE!!!!!!\n-------------------------------------------\nplayer1 Health"+player1.health+"\nplayer2 Health"+player2.health+"\n-------------------------------------------");
				// On a loss the state machine is stopped and the next menu is set to
				// SelectCharacterMenu before the win and die animations start.
				state = stateMachine.none;
				LoadMenuInformationStorage loadMenuInfo = GameObject.Find("LoadMenuInformationStorage_Spawn").GetComponent<LoadMenuInformationStorage>();
				//load the select character menu
				loadMenuInfo.SetNextMenu(Menus.SelectCharacterMenu);
				
				player2.animator.SetBool("win", true);
				player1.animator.SetBool("die",true);
				
				return;
			}else if(player1.health <= 6 && currentIntensityMusic <= 1){
				currentIntensityMusic++;
				SetMusicIntensity(currentIntensityMusic);
			}else if(player1.health <= 2 && currentIntensityMusic <= 2){
				currentIntensityMusic++;
				SetMusicIntensity(currentIntensityMusic);
			}
		}
		
		print("-------------------------------------------\nplayer1 Health"+player1.health+"\nplayer2 Health"+player2.health+"\n-------------------------------------------");
	}
}
