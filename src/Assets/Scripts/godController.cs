/*
 * Switches a god's visible parts: one element effect at a time, the weapon, and the fire and
 * energy balls by index. setElement with no argument steps through the five effects and then to
 * none, which getElement reports as el.none.
 */
using UnityEngine;

public class godController : MonoBehaviour {

	// The effect shown for each element: water, fire, metal, wood, earth.
	public GameObject[] elements = new GameObject[5];
	public GameObject weapon;
	public GameObject[] fireBalls;
	public GameObject[] energyBalls;
	private int element = -1;

	// -1 shows no element.
	public void setElement(int e) {
		element = e;
		for (int i = 0; i < elements.Length; i++) {
			elements[i].SetActive(i == e);
		}
	}

	public void setElement() {
		setElement(element < elements.Length - 1 ? element + 1 : -1);
	}

	public el getElement() {
		return element < 0 ? el.none : (el)element;
	}

	public void enableWeapon() { weapon.SetActive(true); }
	public void disableWeapon() { weapon.SetActive(false); }
	public void enableFireBall(int i) { fireBalls[i].SetActive(true); }
	public void enableEnergyBall(int i) { energyBalls[i].SetActive(true); }
}
