using UnityEngine;

/// <summary>
/// A card's id, from 0 to 19, fixes both its element (blocks of four ids) and its type (id modulo
/// 4). For example, id 9 is metal and attack2.
/// </summary>
public class Card {
    public bool enable;
    public int id;
    public string name;
    public el e;//element
    public enum type{attack1,attack2,increase,cure};
    public type t;//card's type
    public int l;//level
    
    public Card() {
    
    
    }
    
    /// <summary>
    /// A level of 0 marks a locked card: it is stored as level 1 but left disabled. Any other level
    /// enables it.
    /// </summary>
    public Card(int num, int level = 0) 
    {//constructor
        id = num;
        // Ids of 16 and above, however large, are all earth. A negative id falls into the first
        // branch and becomes water.
        if (num < 4)//if it's an water element type
            e = el.water;
        else if (num < 8)//if it's an fire element type
            e = el.fire;
        else if (num < 12)//if it's an metal element type
            e = el.metal;
        else if (num < 16)//if it's an wood element type
            e = el.wood;
        else//if it's an earth element type
            e = el.earth;
        // Remainder 2 is cure and 3 is increase, which is not the enum's order. A negative id
        // gives a negative remainder, so t stays at attack1, the enum default.
        switch (num%4){//which of the 4 kinds of type this card is?
            case 0:
                t = type.attack1;
                break;
            case 1:
                t = type.attack2;
                break;
            case 2:
                t = type.cure;
                break;
            case 3:
                t = type.increase;
                break;
		default:
			break;
        }
		
        if(level == 0)
		{
            l = 1;//level is 1 after being unlocked
            enable = false;
			
        }
        else
		{
            l = level;//passing from xml file
            enable = true;
        }
		
        setName(num);
    }  
    
    public void setName(int num)
    {
        // An id outside 0 to 19 leaves name unchanged, so a new card keeps a null name.
        switch (num){
            case 0://water card -1- (universal flood)
                name = "Universal Flood";
                break;
            case 1://water card -2- (wrath from the sea type 1)
                name = "Wrath of the Seas";
                break;
            case 2://water card -3- (Iceberg)
                name = "Glaciers Winds";
                break;
            case 3://water card -4- (Holy Grail)
                name = "Holy Grail";
                break;
            case 4://fire card -1- (asteroid)
                name = "Asteroids Rain";
                break;
            case 5://fire card -2- (wrath from the fire type 2)
                name = "Blast of the Apocalypse";
                break;
            case 6://fire card -3- (wrath from the fire type 3)
                name = "Fire of Hell";
                break;
            case 7://fire card -4- (water root)
                name = "Heat of the Dessert";
                break;
            case 8://metal card -1- (weapons)
                name = "Weapons of the Gods";
                break;
            case 9://metal card -2- (sword from heaven)
                name = "Scaliburn";
                break;
            case 10://metal card -3- (mining)
                name = "Metal Sacrifice";
                break;
            case 11://metal card -4- (power of the metal)
                name = "Iron Power";
                break;    
            case 12://wood card -1- (poisonous forest)
                name = "Poisonous Plant";
                break;
            case 13://wood card -2- (wrath from the wood type 2)
                name = "Revenge of the Jungle";
                break;
            case 14://wood card -3- (entity)
                name = "Sacred Tree(Yggdrasil)";
                break;
            case 15://wood card -4- (tree of life)
                name = "Fruit of the Paradise";
                break;
            case 16://earth card -1- (sandstorm)
                name = "Natural Disasters Fury";
                break;
            case 17://earth card -2- (earthquake)
                name = "Journey to the Center of the Earth";
                break;
            case 18://earth card -3- (wrath from the earth)
                name = "Invocation to Mother Earth";
                break;
            case 19://earth card -4- (sun lava)
                name = "Oasis Care";
                break;
        }
    }
    public void setLevel(int level)
    {
        enable = true;
        l = level;
    }
    public void increaseLevel()
    {
        l++;
    }
    
    /// <summary>
    /// We precalculation logic: How much one element throught another.
    /// </summary>
    /// <returns>The element number.</returns>
    public int getElementNumber()
    {
        if(e == el.water)
			return 0;
		if(e == el.fire)
			return 1;
		if(e == el.metal)
			return 2;
		if(e == el.wood)
			return 3;
		if(e == el.earth)
			return 4;
		// Neutral, or any other value, maps to 0, the same number as water.
		return 0;
    }
    
    
    /// <summary>
    /// A negative result heals. An increase card returns 0 and instead writes its element into
    /// increasedStats through the ref. Attack types call enemy.compareElementWith, so they need a
    /// non-null enemy.
    /// </summary>
    public float damage(int ownerLevel, ref el increasedStats,Player enemy = null)
    {
    	float damage = 0;
    	if (t == type.cure){ //CURE
    		// The boost counts only when the stored element matches this card's element and is not
    		// neutral. A boosted cure heals 5 instead of 2.5.
    		if (increasedStats == e && increasedStats != el.neutral){
    				damage = -5.0f;
    		}
    		else{
    				damage = -2.5f;
    		}
    	}
    	else if (t == type.increase){ // INCREASE
    		// The stored boost lasts until another increase card overwrites it. This method never
    		// clears it.
    		increasedStats = e;
    	}
    	else{
    		// Boosting only raises the case where compareElementWith returns 0, from 2.5 to 7.5.
    		// Results 1 and others are the same either way.
    		if (increasedStats == e && increasedStats != el.neutral){
    			
    			switch(enemy.compareElementWith(e))
    			{
    				case 0:// Neyade is strongest
    					damage = 7.5f;
    					break;
    				case 1:// Neyades's state is neutral
    					damage = 1.5f;
    					break;
    				default://other cases
    					damage = 0.5f;
    					break;
    			}
			}
			else{
				switch(enemy.compareElementWith(e))
    			{
    				case 0:// Neyade is strongest
    					damage = 2.5f;
    					break;
    				case 1:// Player enemy is neutral
    					damage = 1.5f;
    					break;
    				default://other cases
    					damage = 0.5f;
    					break;
    			}
			}
    	}
    	
    	return damage;
    }
    
    /// <summary>
    /// Gets the random success rate.
    /// </summary>
    /// <returns>value between 0.0... and 1.0</returns>
    public float GetRandomSuccessRate(){
    	float rate;
    	// Higher levels move the range upward. Levels below 0 or above 4 always succeed with 1.0.
    	switch(l)
    	{
    		case 0:
    			rate = Random.Range(0.6f,1.05f);
    			break;
    		case 1:
    			rate = Random.Range(0.65f,1.1f);
    			break;
    		case 2:
    			rate = Random.Range(0.77f,1.1f);
    			break;
    		case 3:
    			rate = Random.Range(0.9f,1.1f);
    			break;
    		case 4:
    			rate = Random.Range(0.9f,1.2f);
    			break;
    		default:
    			rate = 1.0f;
    			break;
    	}
    	// Draws above 1.0 are clamped. At level 4 the range is 0.9 to 1.2, so about two-thirds of
    	// draws return exactly 1.0.
    	return rate >= 1.0f ? 1.0f: rate; //if > 1.0 (or 100%) then 1.0(or 100%).
    }
}
