/*
 * Holds a fighter's runtime state (health, ki, element, deck) and its scene object with
 * godController and Animator. All three constructors set 15 health, 2 ki and no element, and build
 * a Deck with its level constructor. The first wraps an existing object, while the others
 * instantiate the asset at a position, the last also with a rotation. compareElementWith applies
 * one five-element table to a player, a card or a bare element and returns 2 for a win, 1 for a
 * tie, 0 for a loss.
 */
using UnityEngine;

public class Player {

	public int id;
	
	public GameObject go;
	public godController _godController;
	public Animator animator;
	public Vector3 initialPosition;
	public Vector3 initialRotation;
	public int level;
	public float health;
	public float initialHealth;
	public float ki;
	public el element;
	public Deck deck;

	public el increasedStats;

	public Player()
	{}

	//Constructor for the hero
	public Player(int l, GameObject asset)
	{
		level = l;
		health = 15.0f + 0.0f;
		initialHealth = health;
		ki = 2.0f;
		deck = new Deck(level);
		increasedStats = el.none;

		go = asset;
		_godController = go.GetComponent<godController> ();
		animator = go.GetComponent<Animator> ();
		initialPosition = go.transform.position;
		// Records zero rotation whatever the wrapped object's actual rotation is.
		initialRotation = Vector3.zero;

		element = el.none;
		// Sets the visual element to -1 to match el.none.
		_godController.setElement (-1);

	}

	public Player(int idNum, int l, GameObject asset, Vector3 initPosition){
		id = idNum;
		level = l;
		health = 15.0f + 0.0f;
		initialHealth = health;
		ki = 2.0f;

		deck = new Deck(level);

		increasedStats = el.none;
		go = (GameObject)GameObject.Instantiate (asset, initPosition, Quaternion.identity);
		animator = go.GetComponent<Animator> ();
		_godController = go.GetComponent<godController> ();
		initialPosition = initPosition;
		initialRotation = Vector3.zero;
		element = el.none;
		_godController.setElement (-1);
		
	}

	public Player(int idNum, int l, GameObject asset, Vector3 initPosition, Vector3 initRotation)
	{
		id = idNum;
		level = l;
		health = 15.0f + 0.0f;
		initialHealth = health;
		ki = 2.0f;
		deck = new Deck(level);
		increasedStats = el.none;

		go = (GameObject)GameObject.Instantiate (asset, initPosition, Quaternion.Euler(initRotation));
		animator = go.GetComponent<Animator> ();
		_godController = go.GetComponent<godController> ();
		initialPosition = initPosition;
		initialRotation = initRotation;
		element = el.none;
		_godController.setElement (-1);
	}

	//Compares this card with the played card in the case of this card is the enemy one
	public int compareElementWith(Player p)
	{
		// Table: water beats fire and earth; fire beats wood and metal; metal beats water and
		// wood; wood beats earth and water; earth beats metal and fire. Every element beats none.
		// For example, fire against metal returns 2 and fire against water returns 0. A player
		// with none loses to any element.
		if (element == p.element) 
			return(1); // tie
		
		switch (element) {
		case el.water:
			if (p.element == el.fire || p.element == el.earth || p.element == el.none)
				return(2); // gana
			break;
		case el.fire:
			if (p.element == el.wood || p.element == el.metal || p.element == el.none)
				return(2);
			break;
		case el.metal:
			if (p.element == el.water || p.element == el.wood || p.element == el.none)
				return(2);
			break;
		case el.wood:
			if (p.element == el.earth || p.element == el.water || p.element == el.none)
				return(2);
			break;
		case el.earth:
			if (p.element == el.metal || p.element == el.fire || p.element == el.none)
				return(2);
			break;
		default:
			break;
		}		
		
		return(0);// lost
	}

	//Compares this card with the played card in the case of this card is the enemy one
	public int compareElementWith(Card c)
	{
		
		// Same table as the Player overload, applied to the card's e.
		if (element == c.e) 
			return(1); // tie
		
		
		switch (element) {
		case el.water:
			if (c.e == el.fire || c.e == el.earth || c.e == el.none)
				return(2); // gana
			break;
		case el.fire:
			if (c.e == el.wood || c.e == el.metal || c.e == el.none)
				return(2);
			break;
		case el.metal:
			if (c.e == el.water || c.e == el.wood || c.e == el.none)
				return(2);
			break;
		case el.wood:
			if (c.e == el.earth || c.e == el.water || c.e == el.none )
				return(2);
			break;
		case el.earth:
			if (c.e == el.metal || c.e == el.fire || c.e == el.none )
				return(2);
			break;
		default:
			break;
		}
		
		return(0);// lost
	}

	//Compares this card with the played card in the case of this card is the enemy one
	public int compareElementWith(el element2)
	{
		
		// Same table again, against a bare element.
		if (element == element2) 
			return(1); // tie
		
		
		switch (element) {
		case el.water:
			if (element2 == el.fire || element2 == el.earth || element2 == el.none)
				return(2); // gana
			break;
		case el.fire:
			if (element2 == el.wood || element2 == el.metal || element2 == el.none )
				return(2);
			break;
		case el.metal:
			if (element2 == el.water || element2 == el.wood || element2 == el.none )
				return(2);
			break;
		case el.wood:
			if (element2 == el.earth || element2 == el.water || element2 == el.none )
				return(2);
			break;
		case el.earth:
			if (element2 == el.metal || element2 == el.fire || element2 == el.none )
				return(2);
			break;
		default:
			break;
		}
		
		return(0);// lost
	}

	/// <summary>
	/// Maps water 0, fire 1, metal 2, wood 3, earth 4. none also returns 0, so it reads the same as
	/// water.
	/// </summary>
	public int getElementNumber()
	{

		if (element == el.water) 
			return(0);

		if (element == el.fire) 
			return(1);

		if (element == el.metal) 
			return(2);

		if (element == el.wood) 
			return(3);

		if (element == el.earth) 
			return(4);
		
		return(0);
	}
	
	//returns the special skill of current player
	public specialSkills getSpecialSkills()
	{
		// Every id case breaks without a change, so the result is always none.
		specialSkills skill = specialSkills.none;
		
		switch (id) {
		case 0:
			break;
		case 1:
			break;
		case 2:
			break;
		case 3:
			break;
		case 4:
			break;
		case 5:
			break;
		case 6:
			break;
		case 7:
			break;
		case 8:
			break;
		case 9:
			break;
		case 10:
			break;
		case 11:
			break;
		case 12:
			break;
		default:
			
			break;
		}
		
		
		return skill;
	}
	
	public void SetRandomElement()
	{
		// This numbering differs from getElementNumber: earth is 2 and metal is 4 here.
		// godController receives this switch index. Random.Range(0, 5) yields 0–4, so the default
		// case is never reached.
		switch (Random.Range (0, 5)) {
		case 0:
			element = el.water;
			_godController.setElement(0);
			break;
		case 1:
			element = el.fire;
			_godController.setElement(1);
			break;
		case 2:
			element = el.earth;
			_godController.setElement(2);
			break;
		case 3:
			element = el.wood;
			_godController.setElement(3);
			break;
		case 4:
			element = el.metal;
			_godController.setElement(4);
			break;
		default:
			element = el.earth;
			break;
		}

	}

	/// <summary>
	/// Ids 0–12 map to names; any other id gives an empty string.
	/// </summary>
	public string GetName(){
		switch(id){
		case 0:return "Thor";
		case 1:return "Odin";
		case 2:return "Fenrir";
		case 3:return "Loki";
		case 4:return "Anubis";
		case 5:return "Jnum";
		case 6:return "Horus";
		case 7:return "Seth";
		case 8:return "Osiris";
		case 9:return "Hades";
		case 10:return "Poseidon";
		case 11:return "Hera";
		case 12:return "Zeus";
		}
		return string.Empty;
	}
	public void printStats(){
	}
}
