/*
 * Activates two arrows in turn on a repeating timer: the first after waittingTimeForFirstArrow
 * seconds, the second waittingTimeForSecondArrow later, then the cycle restarts.
 */
using UnityEngine;

public class DoubleArrowFX_Controller : MonoBehaviour {


    public Transform[] arrows = new Transform[2];

    public float waittingTimeForFirstArrow = 0.5f;
    public float waittingTimeForSecondArrow = 0.5f;

    private float countDown1, countDown2;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // A negative countDown2 marks the first phase; with both waits at 0.5, arrow 0 activates
        // about 0.5 s after enabling and arrow 1 at about 1.0 s.
        if (countDown2 < 0f)
        {
            countDown1 -= Time.deltaTime;
            if(countDown1 <= 0f)
            {
               arrows[0].gameObject.SetActive(true);
               countDown2 = waittingTimeForSecondArrow;
               
            }
        }
        else
        {
            countDown2 -= Time.deltaTime;
            if (countDown2 <= 0f)
            {
                arrows[1].gameObject.SetActive(true);
                countDown1 = waittingTimeForFirstArrow;
                countDown2 = -1f;
            }
        }
	}

    void OnEnable()
    {
        countDown1 = waittingTimeForFirstArrow;
        countDown2 = -1f;
        
    }
}
