/*
 * Runs the battle loop for the clicking player and the computer opponent. Battle turns clicks on
 * GUILayer buttons into attacks, menu toggles and card picks. Level0_AI to Level5_AI drive the
 * opponent on a shared thinking timer, with growing skill at choosing between plain attacks, hand
 * cards and exchanges. Each side builds the shared damage field from an element multiplier
 * (RateOfDamage), a success rate capped at 1, two-decimal rounding and the level's damage
 * multiplier. StartAction sets isOnAction, which blocks both click handling and AI ticks until
 * FinishAction clears it. Hits that would drop a side under one thirtieth of its maximum health
 * become finisher or defend sequences, or are clamped.
 */
using UnityEngine;

public class BattleMode : BattleModeGeneric {


	/// <summary>
	/// Set by EvaluationOfActions_Level2 after two hand cards are swapped for a super hit; while
	/// true, Level5_AI skips all evaluation and plays the first hand card.
	/// </summary>
	private bool sneakyMovementPrepared = false;

	/*****************AI******************/
	public float thinkingTimeAI    = 2.0f;
	/// <summary>
	/// Seconds left before the next AI decision. It only counts down while no action is running,
	/// and it resets to thinkingTimeAI each time it reaches zero.
	/// </summary>
	public float thinkingTimeAICountdown = 2.0f;
	
	/*****************************************************************/
	public int numberOfAttackAnimations = 6;
	/// <summary>
	/// Starts at 6, which is numberOfAttackAnimations - 1 or more, so the first attack wraps to 0.
	/// Later attacks cycle 0,1,...,5,0.
	/// </summary>
	private int lastAttackAnimationPlayed = 6;




	public BattleMode() {
	
	}



	/// <summary>
	/// Handles at most one left click per frame, and only while no action is running. The hit GUI
	/// element's name picks the branch; names that match no case, and "Special", do nothing.
	/// </summary>
	public override void Battle()
	{

		if(Input.GetMouseButtonDown(0) && !isOnAction)
		{
			if(guilayer.HitTest(Input.mousePosition) != null)
			{
				switch(guilayer.HitTest(Input.mousePosition).name)
				{
				case "Special":
					break;
				case "Attack1":
				{

                    MyAudioController.instance.PlaySound(Sounds.BTI_Attack_Button);

					// Besides returning the element multiplier, RateOfDamage may add cards to
					// player 1's hand as a side effect.
					damage = RateOfDamage(true);

					float colissionRate;

					// A feedback rate of exactly 0 falls back to the same random 0.6 to 1.1 range
					// used when feedback is off.
					if(gameFeedbackEnable)
					{
						colissionRate = gameFeedback.GetAttackMultiplier(player1.health,player2.health);
						if(colissionRate == 0f)
							colissionRate = Random.Range(0.6f,1.1f);
					}

					else
						colissionRate = Random.Range(0.6f,1.1f);

					// Rates of 1 or more deal full damage and mark the hit as a full hit for the
					// damage display. For example, a base of 1.5 at rate 0.8 becomes 1.2, and with
					// a multiplier of 1.25 it becomes 1.5.
					damage *= (colissionRate >= 1f ? 1f : colissionRate);
					damage = Mathf.Round(damage * 100) / 100; 
					// The second rounding keeps two decimals after the level multiplier is
					// applied; RoundToInt returns an int, so dividing by 100f is what restores the
					// decimals.
					damage = Mathf.RoundToInt(damage * levelEconomics.GetDamageMultiplier() * 100) / 100f; 

					//RESET INCREASED STATUS
					if(player1.increasedStats != el.none)
					{
						player1.increasedStats = el.none;
						guiPlayer1Increased.SetActive(false);
					}

					// A normal hit is allowed only if player 2 would stay at or above one
					// thirtieth of max health. For example, with a max of 30, health 2.0 and
					// damage 1.5 leave 0.5, which is under 1, so the lightning finisher runs
					// instead. The damage value is only stored here, not subtracted.
					if(player2.health - damage >= levelEconomics.GetPlayer2Health()/30f)
					{
                        //VOICES
                        MyAudioController.instance.PlayVoice(player1.GetName(), Voices.Attack);

						//ANIMATION
						if(lastAttackAnimationPlayed >= numberOfAttackAnimations - 1)
							lastAttackAnimationPlayed = 0;
						else
							lastAttackAnimationPlayed++;

						StartAction();
						seq_CamAttack.Stop();
						seq_CamAttack.Play();
						Animator attackAnimator = player1.go.GetComponent<Animator>();
						attackAnimator.SetBool("attack1",true);
						attackAnimator.SetInteger("attack",lastAttackAnimationPlayed);
						// The display is given damage scaled by 1000, so 1.2 is shown from 1200.
						guiDamage_Right.SetDamage(damage * 1000, colissionRate >= 1f ? true : false);
					}
					else
					{

                        // Players whose id is 2 do not get the three delayed weapon sounds.
                        if(player1.id != 2)
                        {
                            MyAudioController.instance.PlaySound(Sounds.BT_Basic_Attack_Weapon, 2.7f);
                            MyAudioController.instance.PlaySound(Sounds.BT_Basic_Attack_Weapon, 3.7f);
                            MyAudioController.instance.PlaySound(Sounds.BT_Basic_Attack_Weapon, 4.7f);
                        }

						// The finisher deals no stored damage. Player 2 is hidden by moving it far
						// off-screen and the environment sphere is switched off before the
						// lightning camera sequence starts.
						damage = 0;
						sphereEviroment.SetActive(false);
						player2.go.transform.position = new Vector3(10000,10000,10000);
						StartAction();
						seq_CamPreparationForLightning.Stop();
						seq_CamPreparationForLightning.Play();
						
						
						player1.go.GetComponent<Animator>().SetBool("lightning_attack_Starter",true);
						
						GACustomController.instance.Attack_CustomEvent(player1.id, player2.id, player2.level, gameFeedbackEnable, turnCounter, round);

					}

					

					
				}
					break;
				case "Attack Lightning":
				{ 
					// Opens or closes the exchange menu; nothing is spent here.
					exchangeController.ShowOrHideExchangeMenu();
				}
					break;
				case "Defend":
				{
					cardsController.ShowOrHideCardsMenu();
				}
					break;
				case "card1":
				{
                    MyAudioController.instance.PlaySound(Sounds.BTI_Card_Place);

					// Each card slot reacts only if the hand has a card at that index; the click
					// sound plays either way. The chosen slot index and its cardScript are kept
					// for the enlarged card view.
					if(cardsController.cards.Count > 0)
					{
						cardSelectedNumber = 0;
						cardSelected       = guilayer.HitTest(Input.mousePosition).GetComponent<cardScript>();
						cardSelected.startGrowing();
						uiBigCardEnable    = true;
					}
				}
					break;
				case "card2":
				{

                    MyAudioController.instance.PlaySound(Sounds.BTI_Card_Place);

					if(cardsController.cards.Count > 1)
					{
						cardSelectedNumber = 1;
						cardSelected       = guilayer.HitTest(Input.mousePosition).GetComponent<cardScript>();
						cardSelected.startGrowing();
						uiBigCardEnable    = true;
					}
				}
					break;	
				case "card3":
				{

                    MyAudioController.instance.PlaySound(Sounds.BTI_Card_Place);

					if(cardsController.cards.Count > 2)
					{
						cardSelectedNumber = 2;
						cardSelected       = guilayer.HitTest(Input.mousePosition).GetComponent<cardScript>();
						cardSelected.startGrowing();
						uiBigCardEnable    = true;
					}
				}
					break;	
				case "card4":
				{

                    MyAudioController.instance.PlaySound(Sounds.BTI_Card_Place);

					if(cardsController.cards.Count > 3)
					{
						cardSelectedNumber = 3;
						cardSelected       = guilayer.HitTest(Input.mousePosition).GetComponent<cardScript>();
						cardSelected.startGrowing();
						uiBigCardEnable    = true;
					}
				}
					break;
				case "card5":
				{

                    MyAudioController.instance.PlaySound(Sounds.BTI_Card_Place);

					if(cardsController.cards.Count > 4)
					{
						cardSelectedNumber = 4;
						cardSelected       = guilayer.HitTest(Input.mousePosition).GetComponent<cardScript>();
						cardSelected.startGrowing();
						uiBigCardEnable    = true;
					}
				}
					break;
				}
			}

		}


	}

	/// <summary>
	/// Returns the element multiplier for the attacking side from compareElementWith: 0 gives 0.5,
	/// 1 gives 1, and any other value gives 1.5. With a boosted stat, 1 and other values give 2.5
	/// and 5 instead. A result of 0 grants the attacker one card, or two when boosted. A boosted
	/// result of 1 grants one card.
	/// </summary>
	public override float RateOfDamage(bool isPlayer1)
	{
		if(!isPlayer1)
		{
			switch(player2.compareElementWith(player1))
			{
			case 0:
				if (player2.increasedStats == el.none)
				{
					cardsController.NewCard(isPlayer1);
				}
				else
				{
					cardsController.NewCard(isPlayer1);
					cardsController.NewCard(isPlayer1);
				}
				
				return 0.5f;

			case 1:
				if (player2.increasedStats == el.none)
				{
					return 1f;
				}
				cardsController.NewCard(isPlayer1);
				return 2.5f;

			default:
				if (player2.increasedStats == el.none)
				{
					return 1.5f;
				}
				return 5f;
			}

		}
		else
		{
			switch(player1.compareElementWith(player2))
			{
			case 0:
				if (player1.increasedStats == el.none)
				{
					// Player 1's cards come from the feedback system when it is on, and from the
					// plain card controller otherwise.
					if(gameFeedbackEnable)
						gameFeedback.GetNewPlayer1Card(player1,player2,cardsController);
					else
						cardsController.NewCard(isPlayer1);
				}
				else
				{
					if(gameFeedbackEnable){
						gameFeedback.GetNewPlayer1Card(player1,player2,cardsController);
						gameFeedback.GetNewPlayer1Card(player1,player2,cardsController);
					}
					else
					{
						cardsController.NewCard(isPlayer1);
						cardsController.NewCard(isPlayer1);
					}
				}
				return 0.5f;
				
			case 1:
				if (player1.increasedStats == el.none)
				{
					return 1f;
				}
				if(gameFeedbackEnable)
					gameFeedback.GetNewPlayer1Card(player1,player2,cardsController);
				else
					cardsController.NewCard(isPlayer1);
				
				return 2.5f;
				
			default:
				if (player1.increasedStats == el.none)
				{
					return 1.5f;
				}
				return 5f;
			}

		}
	}

	/// <summary>
	/// Plays a hand card for player 1 and costs 2 ki without checking the ki balance here. The
	/// card's damage call may read and change player1.increasedStats through the ref argument. The
	/// card's element becomes the player's element and updates the god and GUI element displays.
	/// </summary>
	public override void Cards_attack(Card c)
	{
		damage = c.damage(player1.level,ref player1.increasedStats,player2);
		player1.element = c.e;
		player1._godController.setElement(c.getElementNumber());
		guiPlayer1Element.SetElementTexture(c.getElementNumber());
		player1.ki -= 2f;

		float colissionRate;

		if(gameFeedbackEnable)
		{
			// As with basic attacks, a feedback rate of exactly 0 falls back to the card's own
			// random success rate.
			colissionRate = gameFeedback.GetCardMultiplier(player1.health, player2.health);
			if(colissionRate == 0f)
				colissionRate = c.GetRandomSuccessRate();
		}

		else
			colissionRate = c.GetRandomSuccessRate();

		// Keeps the card's raw damage from before the rate and rounding, so the finisher check
		// below can spot raw values of 2.5 and 7.5.
		float oldValue = damage;

		damage *= (colissionRate >= 1f ? 1f : colissionRate);
		damage = Mathf.Round(damage * 100) / 100; 
		damage = Mathf.RoundToInt(damage * levelEconomics.GetDamageMultiplier() * 100) / 100f; 

		// Negative damage is healing. Subtracting it raises player 1's health, capped at the level
		// maximum, and no damage is left to apply.
		if(damage < 0)
		{
			guiHeal_Left.SetDamage(damage*-1000, colissionRate >= 1f ? true : false);
			player1.health -= damage;
			damage = 0;
			if(player1.health > levelEconomics.GetPlayer1Health())
				player1.health = levelEconomics.GetPlayer1Health();

			//RESET INCREASED STATUS
			if(player1.increasedStats != el.none)
			{
				player1.increasedStats = el.none;
				guiPlayer1Increased.SetActive(false);
			}

			GACustomController.instance.Card_CustomEvent(player1.id, player2.id, player2.level, gameFeedbackEnable, turnCounter, round, CardType.cure);
		}
		else if(damage == 0)
		{
			player1.increasedStats = c.e;
			guiPlayer1Increased.SetActive(true);
			
			GACustomController.instance.Card_CustomEvent(player1.id, player2.id, player2.level, gameFeedbackEnable, turnCounter, round, CardType.increase);
		}
		else
		{
			// If the hit would leave player 2 at or under one thirtieth of max health, it is
			// clamped. Raw 2.5 or 7.5 cards take all remaining health; any other card leaves
			// exactly the threshold. For example, with max 30 and health 2.2, damage becomes 2.2 -
			// 1 = 1.2.
			if(player2.health - damage <= levelEconomics.GetPlayer2Health()/30f)
			{
				if(oldValue == 2.5f || oldValue == 7.5f)
					damage = player2.health;
				else
					damage = 1*-(levelEconomics.GetPlayer2Health()/30f) + player2.health;

				guiDamage_Right.SetDamage(Mathf.RoundToInt(damage * 1000), true);
			}
			else
			{
				guiDamage_Right.SetDamage(damage * 1000, colissionRate >= 1f ? true : false);
			}

			//RESET INCREASED STATUS
			if(player1.increasedStats != el.none)
			{
				player1.increasedStats = el.none;
				guiPlayer1Increased.SetActive(false);
			}

			GACustomController.instance.Card_CustomEvent(player1.id, player2.id, player2.level, gameFeedbackEnable, turnCounter, round, CardType.attack);
		}
		// Clears the AI target after each card play.
		target_AI = TargetAI.none;


	}






	/// <summary>
	/// The simplest opponent: whenever the timer expires, it always uses a plain attack.
	/// </summary>
	public override void Level0_AI ()
	{
		if(!isOnAction)
		{
			thinkingTimeAICountdown -= Time.deltaTime;
			if(thinkingTimeAICountdown <= 0)
			{
				thinkingTimeAICountdown = thinkingTimeAI;
				
				Attack_damage_AI();
			}
		}
	}
	
	/// <summary>
	/// Plays the first hand card whenever ki is at least 2 and the hand is not empty; otherwise it
	/// attacks.
	/// </summary>
	public override void Level1_AI ()
	{
		if(!isOnAction)
		{
			thinkingTimeAICountdown -= Time.deltaTime;
			if(thinkingTimeAICountdown <= 0)
			{
				thinkingTimeAICountdown = thinkingTimeAI;



				// The card is passed by its id to Card_damage_AI and then removed from the hand by
				// its position.
				if(player2.ki >= 2 && cardsController.cards_player2.Count > 0)
				{
					Card_damage_AI(cardsController.cards_player2[0].id);
					cardsController.cards_player2.RemoveAt(0);
				}
				else
				{
					Attack_damage_AI();
				}
			}
		}
	}

	/// <summary>
	/// First gives EvaluationOfActions_Level1 the chance to act or to reshape the hand. Then it
	/// branches on how player 2's element compares with player 1's. A comparison value not handled
	/// by the switch takes no action this tick, but the timer has already been reset.
	/// </summary>
	public override void Level2_AI()
	{
		if(!isOnAction)
		{
			thinkingTimeAICountdown -= Time.deltaTime;
			
			if(thinkingTimeAICountdown <= 0)
			{
				thinkingTimeAICountdown = thinkingTimeAI;

				print("AI 2 action");




				bool firstEvaluation = EvaluationOfActions_Level1();

				// A true result means an action was already taken this tick; a false result can
				// still mean the hand was changed.
				if(firstEvaluation)
					return;









				int elementNumber = player2.compareElementWith(player1);
				switch(elementNumber)
				{
				case 0:{
					// For comparison 0, the card is picked by EvaluationOfCardsAI_Level1, which
					// returns a valid index only when the hand is not empty, so the count check
					// guards it.
					if(player2.ki >= 2 && cardsController.cards_player2.Count > 0)
					{
						int cardID = EvaluationOfCardsAI_Level1(); //KI-SMART (Coge la carta que te hace mas daño)
						Card_damage_AI(cardsController.cards_player2[cardID].id);
						cardsController.cards_player2.RemoveAt(cardID);
					}
					else
					{
						Attack_damage_AI();
					}
					
					
				}break;
					
				case 1:{
					// For comparison 1 there is no count check here, because an empty hand makes
					// the search return -1, which leads to a plain attack.
					int cardID = EvaluationOfCardsAI_Level2();
					if(cardID >=0 && player2.ki >= 2)
					{
						Card_damage_AI(cardsController.cards_player2[cardID].id);
						cardsController.cards_player2.RemoveAt(cardID);
						
					}
					else
					{
						Attack_damage_AI();
					}
					
				}break;
					
				case 2:
				{
					Attack_damage_AI();
					
				}break;
				
				}
			}
		}
	}

	/// <summary>
	/// Always attacks when the element comparison is 2. Otherwise it plays the first card whose
	/// element compares as 0 against player 1, if ki allows, and falls back to a plain attack.
	/// </summary>
	public override void Level3_AI()
	{
		if(!isOnAction)
		{
			thinkingTimeAICountdown -= Time.deltaTime;
			
			if(thinkingTimeAICountdown <= 0)
			{
				thinkingTimeAICountdown = thinkingTimeAI;

				print("AI 3 action");






				bool firstEvaluation = EvaluationOfActions_Level1();

				if(firstEvaluation)
					return;

				int elementNumber = player2.compareElementWith(player1);
				int cardID;
				switch(elementNumber)
				{
				case 2:
				{
					print("COMO ESTOY MAS CACHAS QUE TU. PUUUUUUUUUUMBAAAA! :D");

					Attack_damage_AI();
					
				}break;
				
				default:{
					if(player2.ki >= 2 && cardsController.cards_player2.Count > 0)
					{
						cardID = EvaluationOfCardsAI_Level2(); //KI-SMART (Coge la carta que te hace mas daño)
						if(cardID >=0)
						{
							print("CONTRATAQUE IN YA FACE!!!!");
							Card_damage_AI(cardsController.cards_player2[cardID].id);
							cardsController.cards_player2.RemoveAt(cardID);
						}
						else
						{
							print("TE METO Y PIYO CARTA ;)");
							Attack_damage_AI();
						}
					}
					else
					{
						print("TE METO Y PIYO CARTA. QUE REMEDIO!");
						Attack_damage_AI();
					}
					
					
				}break;
					
				}
			}
		}
	}

	
	/// <summary>
	/// Builds on Level3_AI by using exchanges as fallbacks. With cards and ki but no suitable card,
	/// it tries to trade three cards for one, then 3 ki for one card, then attacks. Without a
	/// playable card it trades health for ki when ki is low, or ki for a card when ki is above 3.
	/// </summary>
	public override void Level4_AI()
	{
		if(!isOnAction)
		{
			thinkingTimeAICountdown -= Time.deltaTime;
			
			if(thinkingTimeAICountdown <= 0)
			{
				thinkingTimeAICountdown = thinkingTimeAI;

				print("AI 4 action");






				bool firstEvaluation = EvaluationOfActions_Level1();

				if(firstEvaluation)
					return;

				int elementNumber = player2.compareElementWith(player1);
				int cardID;
				bool actionTaken;
				switch(elementNumber)
				{
				case 2:
				{
					print("COMO ESTOY MAS CACHAS QUE TU. PUUUUUUUUUUMBAAAA! :D");
					
					Attack_damage_AI();
					
				}break;
				
				default:{
					if(player2.ki >= 2 && cardsController.cards_player2.Count > 0)
					{
						cardID = EvaluationOfCardsAI_Level2(); //KI-SMART (Coge la carta que te hace mas daño)
						if(cardID >=0)
						{
							print("CONTRATAQUE IN YA FACE!!!!");
							Card_damage_AI(cardsController.cards_player2[cardID].id);
							cardsController.cards_player2.RemoveAt(cardID);
						}
						else
						{
							if(player2CanUseExchange)
							{
								
								actionTaken = Exchange_AI(1);
								if(!actionTaken)
								{
									actionTaken = Exchange_AI(2);
									if(!actionTaken)
									{
										print("TE METO Y PIYO CARTA. TE LIBRA QUE NO PUEDO NI HACER UN CAMBIO ;)");
										Attack_damage_AI();
									}
								}
							}
							else
							{
								print("TE METO Y PIYO CARTA ;)");
								Attack_damage_AI();
							}
						}
					}
					else
					{
						
						// A ki of exactly 2 or 3 with an empty hand reaches neither exchange
						// branch and goes straight to a plain attack.
						if(player2.ki < 2 && player2CanUseExchange)
						{
							actionTaken = Exchange_AI(0);
							if(actionTaken)
							{
								print("HAGO UN CHANGE POR KI ;)");
								// A successful exchange ends the decision; the exchange has
								// already started its own action.
								return;
							}
							else
							{
								print("TE METO Y PIYO CARTA ;)");
								Attack_damage_AI();
							}
						}
						else if(player2.ki > 3 && player2CanUseExchange)
						{
							actionTaken = Exchange_AI(2);
							if(!actionTaken)
							{
								print("TE METO Y PIYO CARTA. TE LIBRA QUE NO PUEDO NI HACER UN CAMBIO ;)");
								Attack_damage_AI();
							}
						}
						else
						{
							print("TE METO Y PIYO CARTA. QUE REMEDIO!");
							Attack_damage_AI();
						}
					}
					
					
				}break;
					
				}
			}
		}
	}

	

	
	/// <summary>
	/// Same decision tree as Level4_AI, but it uses EvaluationOfActions_Level2, which can set up a
	/// super hit. Once set up, the next decision plays the first hand card.
	/// </summary>
	public override void Level5_AI()
	{
		if(!isOnAction)
		{
			thinkingTimeAICountdown -= Time.deltaTime;
			
			if(thinkingTimeAICountdown <= 0)
			{
				thinkingTimeAICountdown = thinkingTimeAI;


				print("AI 5 action");



				if(!sneakyMovementPrepared)
				{

					bool firstEvaluation = EvaluationOfActions_Level2();
					
					if(firstEvaluation)
						return;
					
					int elementNumber = player2.compareElementWith(player1);
					int cardID;
					bool actionTaken;
					switch(elementNumber)
					{
					case 2:
					{
						print("COMO ESTOY MAS CACHAS QUE TU. PUUUUUUUUUUMBAAAA! :D");
						
						Attack_damage_AI();
						
					}break;
						
					default:{
						if(player2.ki >= 2 && cardsController.cards_player2.Count > 0)
						{
							cardID = EvaluationOfCardsAI_Level2(); //KI-SMART (Coge la carta que te hace mas daño)
							if(cardID >=0)
							{
								print("CONTRATAQUE IN YA FACE!!!!");
								Card_damage_AI(cardsController.cards_player2[cardID].id);
								cardsController.cards_player2.RemoveAt(cardID);
							}
							else
							{
								if(player2CanUseExchange)
								{
									
									actionTaken = Exchange_AI(1);
									if(!actionTaken)
									{
										actionTaken = Exchange_AI(2);
										if(!actionTaken)
										{
											print("TE METO Y PIYO CARTA. TE LIBRA QUE NO PUEDO NI HACER UN CAMBIO ;)");
											Attack_damage_AI();
										}
									}
								}
								else
								{
									print("TE METO Y PIYO CARTA ;)");
									Attack_damage_AI();
								}
							}
						}
						else
						{
							
							if(player2.ki < 2 && player2CanUseExchange)
							{
								actionTaken = Exchange_AI(0);
								if(actionTaken)
								{
									print("HAGO UN CHANGE POR KI ;)");
									return;
								}
								else
								{
									print("TE METO Y PIYO CARTA ;)");
									Attack_damage_AI();
								}
							}
							else if(player2.ki > 3 && player2CanUseExchange)
							{
								actionTaken = Exchange_AI(2);
								if(!actionTaken)
								{
									print("TE METO Y PIYO CARTA. TE LIBRA QUE NO PUEDO NI HACER UN CAMBIO ;)");
									Attack_damage_AI();
								}
							}
							else
							{
								print("TE METO Y PIYO CARTA. QUE REMEDIO!");
								Attack_damage_AI();
							}
						}
						
						
					}break;
						
					}
				}
				else
				{
					// Plays hand index 0 with no ki or element check. The flag is cleared only if
					// round equals 1 at that moment, so while round stays 0 each later decision
					// again plays the first card.
					Card_damage_AI(cardsController.cards_player2[0].id);
					cardsController.cards_player2.RemoveAt(0);

					if(round == 1)
						sneakyMovementPrepared = false;
				}
			}
		}
	}

	/// <summary>
	/// Returns the hand index with the lowest player1.compareElementWith result, scanning from
	/// index 0 and stopping early at the first 0. With an empty hand, the first access throws, so
	/// callers check the count first. Ties keep the earlier card because the comparison is strict.
	/// </summary>
	private int EvaluationOfCardsAI_Level1()
	{
		int elementResult = player1.compareElementWith(cardsController.cards_player2[0]);
		int elementResult2;
		int cardMostUselessID = 0;

		print("NUMBER OF CARDS OF PLAYER 2: " + cardsController.cards_player2.Count);
		print("EVALUATING:      " + cardsController.cards_player2[0].name);

		for(int i=1; i<cardsController.cards_player2.Count; i++)
		{
			print("EVALUATING:      " + cardsController.cards_player2[i].name);

			elementResult2 = player1.compareElementWith(cardsController.cards_player2[i]);
			
			if(elementResult2 <	elementResult)
			{
				cardMostUselessID = i;
				elementResult = elementResult2;

				if(elementResult2 == 0)
				{
					print("BEST OPTION:      " + cardsController.cards_player2[cardMostUselessID].name);
					return cardMostUselessID;
				}
			}
		}
		print("BEST OPTION:      " + cardsController.cards_player2[cardMostUselessID].name);
		return cardMostUselessID;
	}

	/// <summary>
	/// Returns the index of the first card whose element compares as 0 against player 1, or -1 if
	/// none does, including when the hand is empty.
	/// </summary>
	private int EvaluationOfCardsAI_Level2()
	{

		for(int i=0; i<cardsController.cards_player2.Count; i++)
		{
			
			if(player1.compareElementWith(cardsController.cards_player2[i]) == 0)
			{
				return i;
			}
		}

		return -1;
	}

	/// <summary>
	/// With false, searches player 2's hand exactly as EvaluationOfCardsAI_Level2 does. With true,
	/// searches player 1's hand for the first attack1 or attack2 card that compares as 0 against
	/// player 2. Returns -1 when nothing matches.
	/// </summary>
	private int EvaluationOfCardsAI_Level3(bool isPlayer1)
	{
		if(!isPlayer1)
		{
			for(int i=0; i<cardsController.cards_player2.Count; i++)
			{
				if(player1.compareElementWith(cardsController.cards_player2[i]) == 0)
					return i;
			}
		}
		else
		{
			for(int i=0; i<cardsController.cards.Count; i++)
			{
				if(player2.compareElementWith(cardsController.cards[i]) == 0)
				{
					if(cardsController.cards[i].t == Card.type.attack1 || cardsController.cards[i].t == Card.type.attack2)
						return i;
				}
			}
		}


		return -1;
	}

	/// <summary>
	/// Shared emergency rules that run before the element-based choice. With feedback on and player
	/// 2 low on health, it reshapes the hand or forces an action. Whether feedback is on or off, a
	/// player 1 under 2.51 health gets finished with a matching card when ki allows. Returns true
	/// only when an action was taken.
	/// </summary>
	private bool EvaluationOfActions_Level1()
	{
		if(gameFeedbackEnable)
		{
			// The low-health rule fires under 3.1 health if a matching card exists, or under 1.6
			// health if none does.
			if((player2.health < 3.1f && EvaluationOfCardsAI_Level3(false) >= 0)
			   || (player2.health < 1.6f && EvaluationOfCardsAI_Level3(false) < 0)
			   )
			{
				print("TEJEMANEJES EN TU PUTA CARA! :D");

				//ATTACK CARD RULES: Cards with step 2, or if you deck is [bad] or if you don't have ki.
				if(cardsController.cards_player2.Count >= 1 && player2.ki >= 2)
				{
					// Swaps the first hand card for a feedback attack card and returns false, so
					// the caller's normal card choice can then play it this same tick.
					cardsController.cards_player2.RemoveAt(0);
					gameFeedback.GetNewPlayer2FeedbackAttackCard(player1, cardsController);
					return false;
				}
					//TRANSFER: Cards with step 3;
				else if(cardsController.cards_player2.Count == 0 && player2.ki >= 3)
				{
					// Reached with an empty hand and at least 3 ki, so the ki-for-card exchange is
					// tried first, and a plain attack follows if exchanges are already used.
					bool actionTaken = Exchange_AI(2);
					if(!actionTaken)
					{
						print("TE METO Y PIYO CARTA. TE LIBRA QUE NO PUEDO NI HACER UN CAMBIO ;)");
						Attack_damage_AI();
					}
					return true;
					//TRANSFORM: Step 2 with ki < 2;
				}
				else if(cardsController.cards_player2.Count > 1 && player2.ki < 2)
				{
					bool actionTaken = Exchange_AI(1);
					if(!actionTaken)
					{
						print("TE METO Y PIYO CARTA. TE LIBRA QUE NO PUEDO NI HACER UN CAMBIO ;)");
						Attack_damage_AI();
					}
					return true;
				}
				else
				{
					// This also catches the case of exactly one card with ki below 2, as well as
					// an empty hand with ki under 3.
					Attack_damage_AI();
					return true;
				}
			}
		}

		// EvaluationOfCardsAI_Level3 runs twice, first as the test and then for the index; both
		// calls read the same hand, so they agree.
		if(player1.health < 2.51f && player2.ki >= 2 && EvaluationOfCardsAI_Level3(false) >= 0)
		{
			int cardID = EvaluationOfCardsAI_Level3(false);
			Card_damage_AI(cardsController.cards_player2[cardID].id);
			cardsController.cards_player2.RemoveAt(cardID);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Like EvaluationOfActions_Level1, but its low-health test does not look at the hand. It fires
	/// under 3.1 health while player 1 has more than 6, or under 1.6 health in any case, and it
	/// adds the super-hit setup as its first choice.
	/// </summary>
	private bool EvaluationOfActions_Level2()
	{
		if(gameFeedbackEnable)
		{
			if((player2.health < 3.1f && player1.health > 6)
			   || player2.health < 1.6f)
			{
				print("TEJEMANEJES EN TU PUTA CARA! :D");
				
				//SUPERHIT CARD RULES: Cards with step 2, or if you deck is [bad] or if you don't have ki.
				if(cardsController.cards_player2.Count > 1 && player2.ki >= 3 &&  round == 0)
				{
					print("LO Q ESTOY TRAMANDO ES GORDO! ;)");
					
					cardsController.cards_player2.RemoveAt(0);
					cardsController.cards_player2.RemoveAt(0);
					gameFeedback.GetNewPlayer2SuperHit(player1, cardsController);
					sneakyMovementPrepared = true;
					return true;
				}
					//ATTACK CARD RULES: Cards with step 2, or if you deck is [bad] or if you don't have ki.
				else if(cardsController.cards_player2.Count >= 1 && player2.ki >= 2)
				{
					cardsController.cards_player2.RemoveAt(0);
					gameFeedback.GetNewPlayer2FeedbackAttackCard(player1, cardsController);
					return false;
				}
					//TRANSFER: Cards with step 3;
				else if(cardsController.cards_player2.Count == 0 && player2.ki >= 3)
				{
					bool actionTaken = Exchange_AI(2);
					if(!actionTaken)
					{
						print("TE METO Y PIYO CARTA. TE LIBRA QUE NO PUEDO NI HACER UN CAMBIO ;)");
						Attack_damage_AI();
					}
					return true;
					//TRANSFORM: Step 2 with ki < 2;
				}
				else if(cardsController.cards_player2.Count > 1 && player2.ki < 2)
				{
					bool actionTaken = Exchange_AI(1);
					if(!actionTaken)
					{
						print("TE METO Y PIYO CARTA. TE LIBRA QUE NO PUEDO NI HACER UN CAMBIO ;)");
						Attack_damage_AI();
					}
					return true;
				}
				else
				{
					Attack_damage_AI();
					return true;
				}
			}
		}
			
		if(player1.health < 2.51f && player2.ki >= 2 && EvaluationOfCardsAI_Level3(false) >= 0)
		{
			int cardID = EvaluationOfCardsAI_Level3(false);
			Card_damage_AI(cardsController.cards_player2[cardID].id);
			cardsController.cards_player2.RemoveAt(cardID);
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// The opponent's plain attack. The action starts before the damage is worked out, and the rate
	/// range comes from the level economics instead of the feedback system.
	/// </summary>
	private void Attack_damage_AI()
	{
        MyAudioController.instance.PlayVoice(player2.GetName(), Voices.Attack, 0.5f);
		StartAction();
		player2.go.GetComponent<Animator>().SetBool("enemy_attack",true);
		damage = RateOfDamage(false);
		
		float colissionRate;

		if(levelEconomics != null)
			colissionRate = Random.Range(levelEconomics.GetRateOfDamage()[0],levelEconomics.GetRateOfDamage()[1]);
		else
			colissionRate = 1f;

		damage *= (colissionRate >= 1f ? 1f : colissionRate);
		damage = Mathf.Round(damage * 100) / 100; 
		damage = Mathf.RoundToInt(damage * levelEconomics.GetDamageMultiplier() * 100) / 100f; 
		
		// If player 1 would stay at or above one thirtieth of max health, the hit plays normally;
		// the value is only stored in damage. Otherwise the stored damage is zeroed and the defend
		// minigame starts.
		if(player1.health - damage >= levelEconomics.GetPlayer1Health()/30f)
		{
			guiDamage_Left.SetDamage(damage * 1000, colissionRate >= 1f ? true : false);
			
			//RESET INCREASED STATUS
			if(player2.increasedStats != el.none)
			{
				player2.increasedStats = el.none;
				guiPlayer2Increased.SetActive(false);
			}

			seq_EnemyAttack1.Stop();
			seq_EnemyAttack1.Play();
		}
		
		else
		{
			//RESET INCREASED STATUS
			if(player2.increasedStats != el.none)
			{
				player2.increasedStats = el.none;
				guiPlayer2Increased.SetActive(false);
			}
			damage = 0;
			CallDefendMinigame();
		}
	}
	
	/// <summary>
	/// cardID is looked up in player2.deck.deck, so callers pass a card's id, not its hand
	/// position, and remove the hand entry themselves. Costs 2 ki. Unlike player 1's card path, a
	/// damaging card subtracts from player 1's health right here, and damage is reset to 0 on every
	/// branch.
	/// </summary>
	private void Card_damage_AI(int cardID)
	{
		damage = player2.deck.deck[cardID].damage(player2.level,ref player2.increasedStats,player1);
		player2.element = player2.deck.deck[cardID].e;
		player2._godController.setElement(player2.deck.deck[cardID].getElementNumber());
		guiPlayer2Element.SetElementTexture(player2.deck.deck[cardID].getElementNumber());
		
		
		player2.ki -= 2;

		float oldValue = damage;
		float colissionRate;
		
		if(levelEconomics != null)
			colissionRate = Random.Range(levelEconomics.GetCardsRateOfDamage()[0],levelEconomics.GetCardsRateOfDamage()[1]);
		else
			colissionRate = 1f;


		damage *= (colissionRate >= 1f ? 1f : colissionRate);
		damage = Mathf.Round(damage * 100) / 100; 
		damage = Mathf.RoundToInt(damage * levelEconomics.GetDamageMultiplier() * 100) / 100f; 
		
		if(damage < 0)//DAMAGE WAS NEGATIVE SO PLAYER WAS CURED
		{
            MyAudioController.instance.PlayVoice(player2.GetName(), Voices.Cure);
			guiHeal_Right.SetDamage(damage*-1000, colissionRate >= 1f ? true : false);
			player2.health -= damage;
			if(player2.health > levelEconomics.GetPlayer2Health())
				player2.health = levelEconomics.GetPlayer2Health();
			print("Enemy uses MAGIC CARD:" + player2.deck.deck[cardID].name + "\nEnemy ki: " + player2.ki + "\nCured: " + damage*-1);
			damage = 0;
			
			//RESET INCREASED STATUS
			if(player2.increasedStats != el.none)
			{
				player2.increasedStats = el.none;
				guiPlayer2Increased.SetActive(false);
			}
			
			StartAction();
			player2.go.GetComponent<Animator>().SetBool("enemy_magic3",true);
			seq_EnemyMagic3.Stop();
			seq_EnemyMagic3.Play();
		}
		else if(damage > 0) //DAMAGE WAS POSITIVE SO PLAYER WAS DAMAGED (NORMAL CASE)
		{
			MyAudioController.instance.PlayVoice(player2.GetName(), Voices.Magic, 0.5f);

			// Uses the same finisher clamp as player 1's cards: raw 2.5 or 7.5 takes all remaining
			// health, and any other card leaves player 1 at exactly one thirtieth of max.
			if(player1.health - damage <= levelEconomics.GetPlayer1Health()/30f)
			{
				if(oldValue == 2.5f || oldValue == 7.5f)
					damage = player1.health;
				else
					damage = 1*-(levelEconomics.GetPlayer1Health()/30f) + player1.health;

				guiDamage_Left.SetDamage(Mathf.RoundToInt(damage * 1000), true);
			}
			else
			{
				guiDamage_Left.SetDamage(damage * 1000, colissionRate >= 1f ? true : false);
			}

			player1.health -= damage;
			print("Enemy uses MAGIC CARD:" + player2.deck.deck[cardID].name + "\nEnemy ki: " + player2.ki + "\nDamage: " + damage);
			damage = 0;
			
			//RESET INCREASED STATUS
			if(player2.increasedStats != el.none)
			{
				player2.increasedStats = el.none;
				guiPlayer2Increased.SetActive(false);
			}
			
			StartAction();
			player2.go.GetComponent<Animator>().SetBool("enemy_magic1",true);
			seq_EnemyMagic1.Stop();
			seq_EnemyMagic1.Play();
		}
		else				//DAMAGE WAS 0 SO PLAYER INCREASED STATS (NORMAL CASE)
		{
            MyAudioController.instance.PlayVoice(player2.GetName(), Voices.PowerUp, 0.5f);

			print("Enemy uses MAGIC CARD:" + player2.deck.deck[cardID].name + "\nEnemy ki: " + player2.ki + "\nEnemy increases the stats!!!!");
			damage = 0;
			player2.increasedStats = player2.deck.deck[cardID].e;
			guiPlayer2Increased.SetActive(true);
			
			StartAction();
			player2.go.GetComponent<Animator>().SetBool("enemy_magic2",true);
			seq_EnemyMagic2.Stop();
			seq_EnemyMagic2.Play();
		}
	}

	/// <summary>
	/// Type 0 trades 1 health and the first card for 1 ki and needs at least 1.5 health. Type 1
	/// trades the first three cards for one new card. Type 2 trades 3 ki for one new card. Each
	/// type needs the exchange to be unused and then marks it used. Any unmet condition, or any
	/// other type value, returns false with no changes.
	/// </summary>
	private bool Exchange_AI(int type)
	{

		if(type == 0)
		{
			if(cardsController.cards_player2.Count >= 1 && player2.health >= 1.5f && player2CanUseExchange)
			{
				StartAction();
				MyAudioController.instance.PlaySound(Sounds.BTI_Exchange);
				player2.health-=1;
				cardsController.cards_player2.RemoveAt(0);
				player2.ki+=1;
				player2CanUseExchange = false;
				player2.go.GetComponent<Animator>().SetBool("exchange1",true);
				seq_EnemyExchange.Stop();
				seq_EnemyExchange.Play();
				return true;
			}
		}
		else if(type == 1)
		{
			if(cardsController.cards_player2.Count >= 3 && player2CanUseExchange)
			{
				StartAction();
				MyAudioController.instance.PlaySound(Sounds.BTI_Exchange);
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
		}
		else if(type == 2)
		{
			if(player2.ki >= 3 && player2CanUseExchange)
			{
				StartAction();
				MyAudioController.instance.PlaySound(Sounds.BTI_Exchange);
				player2.ki-=3;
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

	/// <summary>
	/// Blocks clicks and AI ticks and pauses the general camera sequence until FinishAction runs.
	/// </summary>
	public override void StartAction()
	{
		print("START Action");
		isOnAction = true;
		seq_CamGeneral.Pause();
	}

	/// <summary>
	/// Clears the action lock, and by default also ends the turn; pass false to unlock without
	/// passing the turn.
	/// </summary>
	public void FinishAction(bool mustFinishTurn = true)
	{
		isOnAction = false;

		if(mustFinishTurn)
			FinishTurn();


	}

	private void CallDefendMinigame()
	{
        MyAudioController.instance.PlayVoice(player1.GetName(), Voices.Defend_Game, 0.5f);

		StartAction();
		seq_CamPreparationForDefend.Stop();
		seq_CamPreparationForDefend.Play();
		player2.go.GetComponent<Animator>().SetBool("enemy_attack",true);
		player2.go.GetComponent<Animator>().SetBool("enemyMagicForDefendStart",true);
		player1.go.GetComponent<Animator>().SetBool("defend_Starter",true);
	}

	/// <summary>
	/// Player 1's exchange animation: id 2 plays exchange3, id 1 plays exchange2, and any other
	/// value plays exchange1. The exchange is marked used before the action starts.
	/// </summary>
	public void StartExchangeSequence(int id = 0)
	{
		canUseExchange = false;
		StartAction();
		seq_CamExchange.Stop();
		seq_CamExchange.Play();
		if(id == 2)
			player1.animator.SetBool("exchange3",true);
		else if(id == 1)
			player1.animator.SetBool("exchange2",true);
		else
			player1.animator.SetBool("exchange1",true);

		
		UpdateUI();
	}

	/// <summary>
	/// Brings player 1 back with one fifth of max health. It returns the turn to player 1, resets
	/// round and the exchange, clears pending damage, and puts the state machine back into battle
	/// mode with the win and die animations turned off.
	/// </summary>
	public void Resurrection()
	{
        MyAudioController.instance.PlayVoice(player1.GetName(), Voices.Success, 0.5f);

		player1.health = levelEconomics.GetPlayer1Health()/5f;
		turn = true;
		round = 0;
		canUseExchange = true;
		damage = 0;
		UpdateUI();
		
		state = stateMachine.battleMode;
		player2.animator.SetBool("win",false);
		player1.animator.SetBool("die",false);
		seq_EndFight.Stop();
	}
}
