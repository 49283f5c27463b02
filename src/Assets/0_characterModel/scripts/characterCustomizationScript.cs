/*
 * Draws a debug panel of buttons that drive the Animator and godController components on the
 * assigned character object. Start caches both components from character, and every button relies
 * on them. Most action buttons first call disableEverything to clear the action flags and the hit
 * integer, then set their own flags, so earlier requests don't linger. A second column calls
 * godController methods directly, and one button resets the character's position and facing.
 */
using UnityEngine;

public class characterCustomizationScript : MonoBehaviour {

	public GameObject character;
	Animator animator;
	godController charController;
	
	/// <summary>
	/// Copied into the Animator's attack integer on each attack press, so it can be changed in the
	/// Inspector between presses.
	/// </summary>
	public int attackAnimationID;

	// Use this for initialization
	void Start () {
	
		// Both lookups need character assigned before Start runs; OnGUI uses the cached references
		// on every click.
		animator = character.GetComponent<Animator>();
		charController = character.GetComponent<godController>();

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI(){
		if(GUI.Button(new Rect(10,10,100,40), "None")){
			disableEverything();
		}
		
		if(GUI.Button(new Rect(10,55,100,40), "player1")){
			// This toggles rather than sets, and disableEverything never touches this flag, so it
			// stays on across other actions.
			if(animator.GetBool("player1")){
				animator.SetBool("player1", false);
			}
			else{
				animator.SetBool("player1", true);	
			}
		}
		
		if(GUI.Button(new Rect(10,100,100,40), "attack")){
			disableEverything();
			animator.SetBool("attack1",true);
			animator.SetInteger("attack", attackAnimationID);
		}
		
		if(GUI.Button(new Rect(10,150,100,40), "lightning")){
			disableEverything();
			animator.SetBool("lightning_attack_Starter",true);
		}
		
		if(GUI.Button(new Rect(10,200,100,40), "lightning end")){
			disableEverything();
			animator.SetBool("lightning_attack_End",true);
		}

		if(GUI.Button(new Rect(10,250,100,40), "lightning fail")){
			disableEverything();
			animator.SetBool("lightning_attack_Failed",true);
		}

		if(GUI.Button(new Rect(10,300,100,40), "magic")){
			disableEverything();
			animator.SetBool("magic1",true);
		}
		
		if(GUI.Button(new Rect(10,350,100,40), "defend")){
			disableEverything();
			animator.SetBool("defend_Starter",true);
			animator.SetBool("defend_End",true);
		}
		
		if(GUI.Button(new Rect(10,400,100,40), "attack 2")){
			disableEverything();
			animator.SetBool("enemy_attack",true);
		}
		
		if(GUI.Button(new Rect(10,450,100,40), "lightning 2")){
			disableEverything();
			animator.SetBool("enemy_lightning",true);
		}

		if(GUI.Button(new Rect(10,500,100,40), "magic 2")){
			disableEverything();
			animator.SetBool("enemy_magic1",true);
		}
		
		if(GUI.Button(new Rect(10,550,100,40), "defend 2")){
			disableEverything();
			animator.SetBool("enemy_defend",true);
		}

		if(GUI.Button(new Rect(10,600,100,40), "Win")){
			disableEverything();
			animator.SetBool("win", true);
		}

		if(GUI.Button(new Rect(10,650,100,40), "Lose")){
			disableEverything();
			animator.SetBool("die", true);
		}
		
		if(GUI.Button(new Rect(10,700,100,40), "Postion=0")){
			character.transform.position = Vector3.zero;
			// Euler (0, 180, 0) turns the character half a turn about the vertical axis.
			character.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
		}

		
		if(GUI.Button(new Rect(110,10,100,40), "EnableWeapon")){
			charController.enableWeapon();
		}
		
		if(GUI.Button(new Rect(110,55,100,40), "DisableWeapon")){
			charController.disableWeapon();
		}
		
		if(GUI.Button(new Rect(110,100,100,40), "FireBall1")){
			charController.enableFireBall(0);
		}
		if(GUI.Button(new Rect(110,145,100,40), "EnergyBall1")){
			charController.enableEnergyBall(0);
		}
		
		if(GUI.Button(new Rect(110,190,100,40), "changeElement")){
			charController.setElement();
		}

		if(GUI.Button(new Rect(110,235,100,40), "hit")){
			// Unlike the first-column actions, this does not clear other flags first; the next
			// disableEverything call sets hitted back to 0.
			animator.SetInteger("hitted", 6);
		}

	}


	/// <summary>
	/// Resets hitted to 0 and clears the action flags; player1 and defend_End are left as they are.
	/// </summary>
	void disableEverything(){
		animator.SetInteger("hitted", 0);

		animator.SetBool("attack1",false);
		animator.SetBool("lightning_attack_Starter",false);
		animator.SetBool("lightning_attack_End",false);
		animator.SetBool("magic1",false);
		animator.SetBool("defend_Starter",false);
		animator.SetBool("enemy_attack",false);
		animator.SetBool("enemy_lightning",false);
		animator.SetBool("enemy_defend",false);
		animator.SetBool("enemy_magic1",false);
		animator.SetBool("lightning_attack_Failed",false);
		animator.SetBool("die",false);
		animator.SetBool("win",false);
	}


}
